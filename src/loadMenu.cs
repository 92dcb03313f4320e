/*
 * Waits two seconds after the scene starts, then loads the scene named "Menu".
 */
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using UnityEngine;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class loadMenu : MonoBehaviour
{
    void Start()
    {
        LoadMenu();
    }

    async void LoadMenu()
    {
        await Task.Delay(2000);
        SceneManager.LoadScene("Menu");
    }
}
