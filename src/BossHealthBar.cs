/*
 * Shows a boss's remaining health as a percentage on a slider, colouring the fill green, yellow or
 * red by two thresholds and destroying the bar once the value reaches zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealthBar : MonoBehaviour
{
  public Color green = Color.green;
  public Color yellow = Color.yellow;
  public Color red = Color.red;
  public int divider1 = 70;
  public int divider2 = 30;
  Slider slider;
  public Image fillImage;
  void Awake()
  {
    slider = GetComponent<Slider>();
  }

  public void SetValue(int percent)
  {
    slider.value = percent;
    UpdateColor();

    if (percent <= 0)
    {
      Destroy(gameObject);
    }
  }

  void UpdateColor()
  {
    int value = (int)slider.value;
    // With the defaults 70 and 30, a value of 85 is green, 50 yellow and 10 red.
    if (value <= 100 && value >= divider1) //GREEN
    {
      fillImage.color = green;
    }
    else if (value < divider1 && value >= divider2) //YELLOW
    {
      fillImage.color = yellow;
    }
    else // RED
    {
      fillImage.color = red;
    }
  }
}
