/*
 * An empty subclass of A that Test1 derives from.
 */
using UnityEngine;

public class B : A
{
}
