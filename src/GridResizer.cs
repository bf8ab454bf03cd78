using UnityEngine;
using UnityEngine.UI;

public class GridResizer : MonoBehaviour 
{
	public GridLayoutGroup grid;
	public int referenceSlotPixelSize = 100; //Pixel size of one grid slot in grid on Google Nexus 5
	public int referenceXWidth = 1080; //Width of Google Nexus 5

	// Use this for initialization
	void Start () {
		grid = GetComponent<GridLayoutGroup>();

		float sizeCorrher = Screen.width*1.0f*referenceSlotPixelSize/referenceXWidth;

		//resize gradien padding
		grid.padding.left = (int)(grid.padding.left * sizeCorrher);
		grid.padding.right = (int)(grid.padding.right * sizeCorrher);
		grid.padding.top = (int)(grid.padding.top * sizeCorrher);
		grid.padding.bottom = (int)(grid.padding.bottom * sizeCorrher);

		//resize grid slot sizes
		grid.cellSize = grid.cellSize * sizeCorrher;	

		//resize grid spacing
		grid.spacing = grid.spacing * sizeCorrher;
	}

}
