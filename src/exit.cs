/*
 * Pressed quits the application; Application.Quit does nothing inside the Unity editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class exit : MonoBehaviour
{
    public void Pressed()
    {
        Application.Quit();
    }
}
