/*
 * Each time it is enabled, it line-casts 10 units along its local up, scaled by the transform, and
 * takes 10 Hp from every BlockMB the line crosses.
 */
using UnityEngine;

public class LaserRayElement : MonoBehaviour
{
	void OnEnable()
	{

		Vector2 dir = transform.TransformVector (Vector3.up);
		RaycastHit2D[] hits = Physics2D.LinecastAll (transform.position, (Vector2)transform.position + dir * 10);

		for (int i = 0;i < hits.Length;i++)
		{
			var block = hits [i].transform.GetComponent<BlockMB> ();
			if (block != null)
			{
				block.Hp -= 10;
			}
		}
	}
}
