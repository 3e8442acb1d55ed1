/*
 * Quits the application after recording quit status 5 on the startup object.
 */
using UnityEngine;

public class ClickToCloseGameError : MonoBehaviour
{
    public void CloseGameError()
    {
        Globals.Startup.ApplicationQuitStatus = 5;
        Application.Quit();
    }
}
