/*
 * Keeps one instance across scene loads: the first to wake becomes Instance and survives loads,
 * and later copies destroy themselves.
 */
using UnityEngine;

public class AudioSettingsManager : MonoBehaviour
{

    public static AudioSettingsManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
