// Stand-in for the NGUI widgets that the scripts use: a button's sprite, a label's text and a slider's value.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
	float current;

	/// <summary>Kept within 0..1, as NGUI does.</summary>
	public float value { get { return current; } set { current = Math.Clamp(value, 0, 1); } }
}
