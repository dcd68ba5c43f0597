/*
 * Pairs a UI button with its text label as one value.
 */
using UnityEngine;
using UnityEngine.UI;

public struct ButtonGroup
{
	public Button button;
	public Text text;
}
