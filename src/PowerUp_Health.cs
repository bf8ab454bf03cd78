/*
 * A one-hp pickup that gives the turret one PowerUpHP when a shooting ball hits it, then plays the
 * pickup sound and destroys itself.
 */
using UnityEngine;



public class PowerUp_Health : PowerUp
{
        
    public bool gotHit = false;

    public void Start()
    {
        hp = 1;
    }

    public override void OnHit(BulletBall ball)
    {
        base.OnHit(ball);

        if (!gotHit)
        {
            // Only a ball in Shooting state grants the point, and gotHit keeps it to one grant.
            if (ball.ballState == BallStates.Shooting)
            {
                gotHit = true;
                Turret.instance.PowerUpHP++;
            }

        }
    }

    public void Update()
    {
        if (gotHit)
        {
            SoundManager.instance.PlaySoundOneShot(SoundManager.SoundTheme.HP_PickUp, SoundManager.SoundTheme.HP_PickUp_Volume);
            Destroy(gameObject);
        }
    }
}
