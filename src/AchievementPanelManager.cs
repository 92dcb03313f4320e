/*
 * Raises the animator's "show" flag to display the achievement panel, then clears it three seconds
 * later.
 */
using UnityEngine;
using System.Threading.Tasks;

public class AchievementPanelManager : MonoBehaviour
{
  public static AchievementPanelManager Instance { get; private set; }
  public Animator animator;

  public async void ShowPanel()
  {
    animator.SetBool("show", true);
    await Task.Delay(3000);
    animator.SetBool("show", false);
  }
}
