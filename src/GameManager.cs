/*
 * Keeps one shared record of points, keys and lives, reachable through Instance, and requests the
 * Menu scene when lives run out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
  public static GameManager Instance { get; private set; }
  public float PuntosTotales { get; private set; }
  public int LlavesRecogidas { get; private set; }
  public bool TochedByBomb { get; private set; }
  public int vidas = 3;

  void Awake()
  {
    // A later GameManager only logs and leaves Instance on the first one.
    if (Instance != null)
    {
      Debug.LogWarning("Cuidado! Más de un GameManager en escena");
      return;
    }

    Instance = this;
  }

  public void SumarPuntos(float puntos)
  {
    PuntosTotales += puntos;
  }

  public void SumarLlave(int llaves)
  {
    LlavesRecogidas += llaves;
  }

  public void RestarLlave()
  {
    LlavesRecogidas--;
  }

  public void PerderVida()
  {
    vidas--;
    // Uses <= 0, so each hit after zero requests Menu again.
    if (vidas <= 0)
    {
      SceneManager.LoadScene("Menu");
    }
  }

  public void PerderVidaBomb()
  {
    TochedByBomb = true;
    PerderVida();
  }
}
