/*
 * Mouse turns the pointer position into a world point 10 units in front of the main camera.
 */
using UnityEngine;

public class StaticMethods
{
}

public static class Mouse
{
    static float Zdepth = 10;

    public static Vector3 MouseWorldPos()
    {
        Vector3 pos = Input.mousePosition;

        pos.z = Zdepth;

        pos = Camera.main.ScreenToWorldPoint(pos);

        return pos;
    }
}
