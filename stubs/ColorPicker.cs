// Replacement for the third-party colour-picker asset "Picker 2.0".
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color> { }

public class ColorPicker : MonoBehaviour
{
	public ColorChangedEvent onValueChanged = new ColorChangedEvent();

	Color currentColor;
	public Color CurrentColor
	{
		get { return currentColor; }
		set { currentColor = value; onValueChanged.Invoke(value); }
	}
}
