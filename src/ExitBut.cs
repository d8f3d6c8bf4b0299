/*
 * Quits the application when Exit is called, for example from a button.
 */
using UnityEngine;

public class ExitBut : MonoBehaviour
{
    public void Exit()
    {
        Application.Quit();
    }
}
