using UnityEngine;
using UnityEngine.SceneManagement;

//Empty GameObject that helps to transfer player stats throughout scenes
public class DonDestroyOnLoadScript : MonoBehaviour {

    public static DonDestroyOnLoadScript Instance { get; private set; }
    bool accesableData = false;

    /// <summary>
    /// The first instance survives scene loads. Copies from reloaded scenes destroy themselves, so
    /// only one exists.
    /// </summary>
    void Awake() {
        if(Instance == null) {
            DontDestroyOnLoad (this.gameObject);
            Instance = this;
        } else {
            Destroy(this.gameObject);
        }
    }

}
