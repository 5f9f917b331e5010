using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ship's row in the team lists of the HUD: its avatar and its armor bar.
/// </summary>
public class IngameTankInfo : ArmorIndicator
{
    public Image avatar;
    /// <summary>
    /// Bar colours: index 0 for allies, 2 for enemies.
    /// </summary>
    public Color[] sliderColor;

    public void Init(float armor)
    {
        Init(armor, indicator.color);
    }
}
