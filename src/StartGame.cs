using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Any key or mouse button leaves this screen; "CityScene" must be in the build.
        if (Input.anyKeyDown)
        {
            SceneManager.LoadScene("CityScene");  
        }
    }
}
