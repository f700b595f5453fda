using UnityEngine;

/// <summary>
/// The colour test panel's picker. TestingColorPanel sets the slot number, then the colour it
/// shows; a colour the player picks goes back to the panel for that slot.
/// </summary>
public class ColorPicker : MonoBehaviour
{
    public int currentSelectedColorNumber;
    private Color currentColor;

    /// <summary>
    /// Setting it only changes the colour the picker shows; it reports nothing.
    /// </summary>
    public Color CurrentColor
    {
        get { return currentColor; }
        set { currentColor = value; }
    }

    /// <summary>
    /// Called by the picker UI when the player picks a colour.
    /// </summary>
    public void PickColor(Color color)
    {
        CurrentColor = color;
        TestingColorPanel._instance.ColorValueChanged(color, currentSelectedColorNumber);
    }
}
