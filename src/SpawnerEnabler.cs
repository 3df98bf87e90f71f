using UnityEngine;

// One of the most important bits of survival mode.
// This is what enables the spawners throughout the survival mode.
public class SpawnerEnabler : MonoBehaviour {

	[Header("Values that you can and should change.")]

    [Tooltip("An array of the spawners that needs to be enabled")]
	public GameObject[] activateDisabledSpawners;

    [Tooltip("How long this enabler stays active. This is used to make the survival mode change it's spawners. Makes it more 'wave based' but it's still a shitshow bullet hell and these 'waves' can't be seen by the player.")]
    public float activeTimer;

	[Header("Only shown for debugging purposes.")]

    [Tooltip("Is this enabler active. Only visible in inspector for now. This will be enabled/disabled by the script in the future.")]
	public bool SpawnerEnablerActive = true;

	/// <summary>
	/// While active, any listed spawner found inactive is switched back on in the next fixed step,
	/// even if something else disabled it.
	/// </summary>
	void FixedUpdate ()
	{
		//If the enabler is active, then go through the list of spawners,
		//Check if a spawner is disabled, and if disabled then enable the spawner.
		if (SpawnerEnablerActive)
        {
            foreach (GameObject item in activateDisabledSpawners)
            {
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                }
            }
        }
        else
        {
            return;
        }
	}
}
