/*
 * A pickup with twice the turret's maximum ball count as hp. Each hit sends the ball off in a new
 * upward direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUp_Directional : PowerUp
{

	
	public void Start ()
    {
        hp = 2 * Turret.instance.MaximumBalls;
	}

    public override void OnHit(BulletBall ball)
    {
        base.OnHit(ball);
        if (ball != null)
        {
            // Integer Random.Range excludes its maximum, so x is a whole number from -3 to 3 and y
            // is always 1.
            ball.SetDirection(new Vector3(Random.Range(-3, 4), 1,0));
        }
    }
    
}
