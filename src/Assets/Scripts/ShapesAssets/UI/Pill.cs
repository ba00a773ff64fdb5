/*
 * Animates a Shapes line toward the position, endpoints and color of the currently assigned
 * MenuDriver pill, shows its text, and passes clicks to that pill's event.
 */
using UnityEngine;
using UnityEngine.Assertions;
using Shapes;
using TMPro;

[ExecuteAlways]
public class Pill : MonoBehaviour
{
	public Shapes.Line pill;
	public Transform pillContainer;
	public TMP_Text pillText;
	public float transitionSpeed;
	public MenuDriver.State.Pill activePill;
	public Color normalColor;
	public Color hoverColor;
	public bool hovering;

	private void Start()
	{
		hovering = false;
	}

	public void OnClick()
	{
		if (activePill != null)
			activePill.pillClick.Invoke();
	}

	void Update()
	{
		if (activePill == null || !pill)
			return;
		// Each frame covers deltaTime × transitionSpeed of the remaining distance: at speed 10 and
		// 0.02 s frames that is 20%, so the pill eases in.
		pillContainer.transform.localPosition = Vector3.Lerp(pillContainer.transform.localPosition, activePill.pos, Time.deltaTime * transitionSpeed);
		pill.Start = Vector3.Lerp(pill.Start, activePill.start, Time.deltaTime * transitionSpeed);
		pill.End = Vector3.Lerp(pill.End, activePill.end, Time.deltaTime * transitionSpeed);
		Color c = hovering ? hoverColor : normalColor;
		pill.Color = Color.Lerp(pill.Color, c, Time.deltaTime * transitionSpeed);
		if (pillText)
			pillText.text = activePill.text;
	}
}
