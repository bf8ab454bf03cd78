/*
 * Base for hittable things: title, id, initial and current hp, and empty virtual hooks for hits
 * and new waves.
 */
using UnityEngine;

public class ThingMB : MonoBehaviour
{
    public string title;
    public string id;

    public int initialHp;
    public int hp;

    public virtual void OnHit(BulletBall ball) { }
    public virtual void OnNewWave() { }

}
