/*
 * Declares an empty component type that B derives from.
 */
using UnityEngine;

public class A : MonoBehaviour
{
}
