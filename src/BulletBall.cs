/*
 * Moves a shot ball in straight segments between raycast hits, bouncing off solid objects and
 * taking the ball out of play once it falls below the floor line. SetDirection casts ahead and
 * stores both the hit and the bounce direction. Move then walks toward that stored hit each frame,
 * calling OnHit and recasting along the bounce on arrival. Update switches between the Shooting
 * and OnTheFloor states, and the first ball to land sets the Turret's next firing point. The
 * critical, golden and lightning flags each toggle a child object, and all three are cleared every
 * time the ball is enabled.
 */
using UnityEngine;

public class BulletBall : MonoBehaviour
{

	public Vector2 direction = Vector2.one * 1000;

	public Vector2 reflection;

	public RaycastHit2D hit;

	public float distanceToEndPoint = 1000;

	public GameObject spikes;
    bool isCritical;

    public GameObject lightingObject;
    public bool isLightingStorm;

    SpriteRenderer spriteR;
    /// <summary>
    /// Setting this also shows or hides the spikes object. The sprite swap is a separate call to
    /// CriticalStrikeVisual.
    /// </summary>
    public bool IsCritical
    {
        get { return isCritical; }
        set
        {
            spikes.SetActive(value);
            isCritical = value;
        }
    }

    public bool IsLightingStorm
    {
        get { return isLightingStorm; }
        set
        {
            isLightingStorm = value;
            lightingObject.SetActive(value);
        }
    }

    public void CriticalStrikeVisual(bool value)
    {
        if (value)
            spriteR.sprite = Turret.instance.ballSpriteCriticalStrike;
        else
        {
            spriteR.sprite = Turret.instance.ballSprite;
        }
    }

    /// <summary>
    /// Writes isGolden directly rather than through IsGolden, so the active state of goldenSphere
    /// is left as it was.
    /// </summary>
    public void RestartBall()
	{
        IsCritical = false;
        IsLightingStorm = false;
        isGolden = false;
    }

    private void Awake()
    {
        spriteR = GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Runs each time the object is re-enabled, so a reused ball starts with all its effect flags
    /// cleared. The transform is cached only on the first run.
    /// </summary>
    private void OnEnable()
    {
		if(transformCached == null)
		{
			transformCached = transform;
		}

		RestartBall();
    }

    public BallStates ballState;
	public Transform transformCached;

	public static float minY;
	void Update()
	{
		if (ballState == BallStates.Shooting)
		{
			// ballThrowed becomes true only after the ball has reached at least one hit point, so
			// a ball that starts below -2 isn't counted before it has moved.
			if (transformCached.position.y <= -2 && ballThrowed)
			{
				Turret.instance.OnFloorCount++;

				// Only the first ball to land in a volley sets where the turret goes next. Later
				// landings only raise the count.
				if (Turret.instance.OnFloorCount == 1)
				{
					Turret.NextPoint = ClampPosition(transformCached.position);
					Turret.NextPosObj.transform.position = Turret.NextPoint;
				}

				ballState = BallStates.OnTheFloor;
			}

			// Move still runs on the landing frame. The OnTheFloor branch below then disables the
			// object in that same frame.
			Move();
		}

		if (ballState == BallStates.OnTheFloor)
		{
			ballThrowed = false;
			gameObject.SetActive(false);
		}
	}
    public static float minX = 2f;
    public static float maxX = 6.5f;
    /// <summary>
    /// Clamps x into [minX, maxX] and puts y on the shared minY line. For example, x = 1 becomes 2
    /// and x = 7 becomes 6.5, while a value in range stays as it is.
    /// </summary>
    public Vector3 ClampPosition(Vector3 input)
    {
        if (input.x < minX)
        {
            input.x = minX;
        }
        if (input.x > maxX)
        {
            input.x = maxX;
        }

		input.y = minY;
		return input;
    }
	/// <summary>
	/// Works out the bounce ahead of time so that Move can turn without casting again on arrival.
	/// The cast uses the blocks layer through the two-argument CastHit.
	/// </summary>
	public void SetDirection(Vector3 newDirection)
	{
		direction = newDirection;
		hit = LaserAim.CastHit(transformCached.position, newDirection);
		reflection = Vector2.Reflect(newDirection, hit.normal).normalized;
	}

	public void Move()
	{
		// With no stored hit, it casts again along the current direction on every frame until
		// something is found.
		if (hit.transform == null)
		{
			SetDirection(direction);
		}
		else
		{
			// Compares the squared distance with a linear step. With ballSpeed 10 and deltaTime
			// 0.02 the limit is 0.4, so the ball snaps once it is within about 0.63 units.
			if ((Vector3.SqrMagnitude(hit.point - (Vector2)transformCached.position) <= Turret.instance.ballSpeed * 2 * Time.deltaTime))
			{
				transformCached.position = hit.point;
                // Only objects with a SolidThing component bounce the ball and get OnHit.
                // Otherwise the ball stays on the hit point with the same stored hit.
                if (hit.transform.gameObject.GetComponent<SolidThing>())
                {
                    hit.transform.gameObject.GetComponent<ThingMB>().OnHit(this);
					SetDirection(reflection);
                } 
				ballThrowed = true;
			}
			else
			{
				transformCached.position = Vector2.MoveTowards(transformCached.position, hit.point, Turret.instance.ballSpeed * Time.deltaTime);
			}
		}
	}

    public bool ballThrowed;

    public GameObject goldenSphere;
    bool isGolden;
    GameObject golden;

    /// <summary>
    /// Random.Range on ints excludes the upper bound, so the roll is 0 to 100. An ability value of
    /// 25 makes rolls 0 to 24 critical, which is 25 of 101 outcomes. A value of 0 never triggers.
    /// </summary>
    public void CheckCritical()
    {
        IsCritical = Random.Range(0, 101) < AbilitiesHolder.instance.GetValue(AbilityType.ballsCriticalDamage);
    }

    public bool IsGolden
    {
        get { return isGolden; }
        set
        {
            goldenSphere.SetActive(value);
            isGolden = value;
        }
    }

    public void CheckGolden()
    {
        // Uses the same 0 to 100 roll as CheckCritical, checked against the lucky-drop chance.
        IsGolden = Random.Range(0, 101) < AbilitiesHolder.instance.GetValue(AbilityType.ballsLuckyDropChance);
    }

    public void GoldenStrikeVisual(bool value)
    {
        goldenSphere.SetActive(value);
    }

}
