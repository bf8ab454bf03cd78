/*
 * Draws the aiming line as a chain of raycast bounces off block colliders while the turret is
 * aiming and the cursor is over the playground. Start reads the bounce count from the lazerCount
 * ability and sizes the hit and point arrays, and a level-up sizes them again. The static CastHit
 * helpers are also what BulletBall uses, so the ball follows the same path the aim shows.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;

[RequireComponent (typeof (LineRenderer))]
public class LaserAim : MonoBehaviour
{
	/// <summary>
	/// Layer masks: bit 10 alone, or bits 10 and 12 together.
	/// </summary>
	public const int blocks = 1 << 10;
	public const int blocksAndPowerUps = 1 << 12 | blocks;
	private const float distance = 1000f;

	public LineRenderer aimLaser;

	public Vector3[] hitsPosition;
	public int hitsN;
	public float BallRadius = 0.3f;

	private float zDepth;

	public RaycastHit2D[] hits;

    void Start() 
	{
		EventManager.OnLevelUp.AddListener(Init);
		aimLaser = GetComponent<LineRenderer>();

		hitsN = AbilitiesHolder.instance.GetValue(AbilityType.lazerCount);
		zDepth = transform.position.z;
		Init ();
    }

	/// <summary>
	/// The arrays hold hitsN + 1 entries because the line needs the start point plus one point per
	/// bounce. With hitsN = 3 there are 4 points and 3 segments.
	/// </summary>
	void Init()
	{
		hitsN = AbilitiesHolder.instance.GetValue(AbilityType.lazerCount);
		hits = new RaycastHit2D[hitsN+1];
		hitsPosition = new Vector3[hitsN+1];
	}

    void Update()
    {
		aimLaser.enabled = true;
		if (Turret.instance.turretState == TurretStates.Aiming && Playground.instance.cursorOnPlayground)
		{
			hits [0] = CastHit ((Vector2)transform.position, Turret.instance.direction, LaserAim.blocks);
			hitsPosition [0] = transform.position;
			hitsPosition [1] = hits[0].point;
			hits[1] = CastHit (hitsPosition[1], Vector2.Reflect(Turret.instance.direction, hits[0].normal));
			Vector2 dir = Turret.instance.direction;

			// Each pass reflects the running direction off the previous normal and casts from the
			// previous hit point. That fills hitsPosition up to index hitsN.
			for (int i = 1; i < hitsN; i++)
			{
				hits[i] = CastHit (hitsPosition[i], dir = Vector2.Reflect(dir, hits[i-1].normal));
				hitsPosition[i+1] = MinusRadius(hitsPosition[i], hits[i].point, hits[i].normal);
			}

			// Sets every point to the aimer's own z so the line renders at a single depth.
			for (int i = 0; i <= hitsN; i++)
			{
				hitsPosition [i].z = zDepth;
			}

			aimLaser.enabled = true;
			aimLaser.positionCount = hitsPosition.Length;
			aimLaser.SetPositions (hitsPosition);
		}
		else
		{
			aimLaser.positionCount = 1;
			aimLaser.enabled = false;
		}
    }

	public static RaycastHit2D CastHit (Vector2 _pos, Vector2 _dir) 
	{
		return Physics2D.Raycast (_pos, _dir, distance, LaserAim.blocks);
    }

	public static RaycastHit2D CastHit(Vector2 _pos, Vector2 _dir, int layer) 
	{
		return Physics2D.Raycast(_pos, _dir, distance, layer);
	}

	/// <summary>
	/// Returns the hit point as given. Pos and N don't affect the result.
	/// </summary>
	public Vector3 MinusRadius(Vector3 Pos, Vector3 Hit, Vector3 N)
	{
		return Hit;
	}
}
