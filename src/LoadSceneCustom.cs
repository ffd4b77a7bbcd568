using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneCustom : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Key 4 loads the scene named "Custom", which must be in the build settings.
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            SceneManager.LoadScene("Custom");
        }
    }
}
