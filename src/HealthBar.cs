/*
 * Wrapper over a UI Slider: SetMaxHealth sets both the top of the range and the current value,
 * SetHealth moves only the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;

    public void SetMaxHealth(float health)
    {
        slider.maxValue = health;
        slider.value = health;

    }

   public void SetHealth(float health)
    {
        slider.value = health;
    }
}
