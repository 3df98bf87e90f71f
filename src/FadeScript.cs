using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Both Unity callbacks are empty, so this component changes no state.
/// </summary>
public class FadeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
