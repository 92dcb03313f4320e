/*
 * Unlocks achievement 1 once, when the player enters this trigger without having been touched by a
 * bomb, and shows the achievement panel.
 */
using UnityEngine;

public class Archivement1 : MonoBehaviour
{
  public AchievementPanelManager achievementPanelManager;
  void OnTriggerEnter2D(Collider2D collision)
  {
    if (!GameManager.Instance.TochedByBomb && PlayerPrefs.GetInt("archivement[1]") != 1 && collision.gameObject.CompareTag("Player"))
    {
      PlayerPrefs.SetInt("archivement[1]", 1);
      achievementPanelManager.ShowPanel();
    }
  }
}
