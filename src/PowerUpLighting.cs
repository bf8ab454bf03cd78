/*
 * A one-hp pickup that turns the first shooting ball to hit it into a lightning-storm ball, then
 * plays the pickup sound and destroys itself.
 */
using UnityEngine;


public class PowerUpLighting : PowerUp
{

    public bool gotHit = false;

    public void Start()
    {
        hp = 1;
    }

    public override void OnHit(BulletBall ball)
    {
        // The base call already queues destruction, but Destroy takes effect at the end of the
        // frame, so the effect below still applies.
        base.OnHit(ball);

        if (!gotHit)
        {
            // Only a ball in Shooting state triggers the effect, and gotHit limits it to once.
            if (ball.ballState == BallStates.Shooting)
            {
                gotHit = true;
                ball.IsLightingStorm = true;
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
