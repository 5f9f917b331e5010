using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The armor bar over a unit: the indicator is filled by Value over MaxValue.
/// </summary>
public class ArmorIndicator : MonoBehaviour
{
    public Image indicator;
    public float Value;
    public float MaxValue;

    public void Init(float value, Color color)
    {
        MaxValue = value;
        Value = value;
        indicator.color = color;
    }

    void Update()
    {
        indicator.fillAmount = Value / MaxValue;
    }
}
