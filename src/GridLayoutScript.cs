using UnityEngine;
using UnityEngine.UI;

public class GridLayoutScript : MonoBehaviour
{
	public RectTransform canvas;

	// Grid dimensions
	public int col;
	public int row;

	private void Start()
	{
		GridLayoutGroup glg = gameObject.GetComponent<GridLayoutGroup> ();
		// Set The size of grid item dependant on the parent dimension
		glg.cellSize = new Vector2(canvas.rect.width / col, canvas.rect.height / row);
	}
}
