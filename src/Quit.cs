/*
 * Exits the running application whenever QuitGame is invoked.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
