/*
 * A thing that overrides the hit reaction to do nothing, without calling the base reaction.
 */
using UnityEngine;

public class SolidThing : ThingMB
{
    public override void OnHit(BulletBall ball)
    {
        
    }
}
