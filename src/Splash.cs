/*
 * Starts a coroutine that waits six seconds of scaled time and then loads the scene at build index
 * sceneNum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    [SerializeField]
    private int sceneNum;

    // Start is called before the first frame update
    void Start()
    {
        // Starting it by name ties it to this component, so the load happens only if the object
        // stays active that long.
        StartCoroutine("Countdown");
    }

    IEnumerator Countdown()
    {
        yield return new WaitForSeconds(6.0f);
        SceneManager.LoadScene(sceneNum);
    }   
}
