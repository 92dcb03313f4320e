/*
 * Marks a numbered achievement as done in PlayerPrefs when the player enters this trigger, showing
 * the panel only the first time.
 */
using UnityEngine;


public class ArchivementBoxCollider : MonoBehaviour
{
   public int ArchivementNumber;
   public Animator animator;
   public AchievementPanelManager achievementPanelManager;
   private void OnTriggerEnter2D(Collider2D collision)
   {
      if (collision.gameObject.CompareTag("Player"))
      {
         Complete(ArchivementNumber);
      }
   }

   public void Complete(int archivementNumber){
      // The key embeds the number, e.g. 3 gives "archivement[3]"; a stored 1 means already
      // unlocked, so repeat entries do nothing.
      if(PlayerPrefs.GetInt($"archivement[{archivementNumber}]") != 1){
         PlayerPrefs.SetInt($"archivement[{archivementNumber}]", 1);
         achievementPanelManager.ShowPanel();
         Debug.Log("Archivement (" + archivementNumber + ") completed");
      }
   }
}
