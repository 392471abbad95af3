using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scrolls the credits upward and returns to the main menu after 24 seconds.
/// </summary>
public class Credits : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("LoadScene", 24.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // The step is applied per frame, not scaled by Time.deltaTime, so the scroll speed depends
        // on frame rate.
        this.gameObject.transform.position += transform.up * moveSpeed;
    }
    void LoadScene()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
