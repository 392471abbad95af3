/*
 * Waits two and a half seconds after Clicked is called, then loads the scene named by SceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonLoadScene : MonoBehaviour
{
    [SerializeField]
    string SceneName;

    public void Clicked()
    {
        Invoke("LoadScene", 2.5f);
    }

    void LoadScene()
    {
        SceneManager.LoadScene(SceneName);
    }
}
