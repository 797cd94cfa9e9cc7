using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelOne : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Loads build index 1 at once, so this scene only serves as an entry point.
        SceneManager.LoadScene(1);

    }

    // Update is called once per frame
    void Update()
    {

    }

}
