/*
 * Escape toggles the pause menu: one press adds the PauseMenu scene on top of this one, and the
 * next press unloads it asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    bool paused;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && paused == false)
        {
            SceneManager.LoadScene("PauseMenu", LoadSceneMode.Additive);
            paused = true;
        }

        else if (Input.GetKeyDown(KeyCode.Escape) && paused == true)
        {
            SceneManager.UnloadSceneAsync("PauseMenu");
            paused = false;
        }
    }
}
