using UnityEngine;

public class CanvasCameraSetter : MonoBehaviour
{
	public Canvas canvas;

	// Start is called before the first frame update
	void Start()
	{
		if (canvas)
			canvas.worldCamera = Camera.main;
	}
}
