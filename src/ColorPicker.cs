using UnityEngine;

/// <summary>
/// The colour test panel's picker. TestingColorPanel sets the slot number, then the colour it
/// shows; every colour set here, shown or picked, goes back to the panel for that slot.
/// </summary>
public class ColorPicker : MonoBehaviour
{
    public int currentSelectedColorNumber;
    private Color currentColor;

    public Color CurrentColor
    {
        get { return currentColor; }
        set
        {
            currentColor = value;
            TestingColorPanel._instance.ColorValueChanged(value, currentSelectedColorNumber);
        }
    }

    /// <summary>
    /// Called by the picker UI when the player picks a colour.
    /// </summary>
    public void PickColor(Color color)
    {
        CurrentColor = color;
    }
}
