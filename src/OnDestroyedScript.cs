/*
 * When its object is destroyed, reports the loss to whichever game systems apply and plays the
 * death effects, unless doNothingWhenDestroyed was called first. Start registers the object with
 * the gauntlet master and with its door, so door counts rise at creation and fall at destruction.
 */
using UnityEngine;

public class OnDestroyedScript : MonoBehaviour
{
    GameObject gauntletMaster;
    GameObject[] doors;
    GameObject targetDoor;

    public GameObject explosionPrefab;
    [Tooltip("0 = no sound")]
    public int playSound;
    public bool cameraShake;

    bool isPlayer;
    bool isNode;
    [Tooltip("0 = no need for door")]
    public int doorId;
    bool found;
    bool doNothing;

    // Use this for initialization
    void Start()
    {
        if (gameObject.tag == "Node")
        {
            isNode = true;
        }

        // Players and their bullets skip the gauntlet and door reports but still get shake,
        // explosion and sound.
        if (gameObject.tag == "Player" || gameObject.tag == "PlayerBullet")
        {
            isPlayer = true;
        }

        if(GameObject.FindGameObjectWithTag("GauntletMaster") != null)
        {
            gauntletMaster = GameObject.FindGameObjectWithTag("GauntletMaster");
            found = true;
        } 
        // Start runs after a spawner's Instantiate call returns, so a doorId assigned there is
        // already set; each door with a matching id counts this object, but only the last match is
        // kept as targetDoor.
        if(doorId > 0 && GameObject.FindGameObjectWithTag("Door") != null)
        {
            doors = GameObject.FindGameObjectsWithTag("Door");

            foreach(GameObject i in doors)
            {
                if(i.GetComponent<Door>().id == doorId)
                {
                    targetDoor = i;
                    targetDoor.GetComponent<Door>().addAmmount();
                }
            }
        }
    }

    void OnDestroy()
    {
        if (!doNothing)
        {
            if (isNode)
            {
                // A Node needs a GameMaster-tagged object in the scene.
                GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().nodeDestroyed();
            }

            if (!isPlayer)
            {
                if (found)
                {
                    gauntletMaster.GetComponent<GauntletMain>().targetDestroyed();
                }
                if (doorId > 0 && targetDoor != null)
                {
                    targetDoor.GetComponent<Door>().destroyTarget();
                }

            }

            if(cameraShake)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().shakeCamera();
            }

            if (explosionPrefab != null)
            {
                Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            }

            // An id of 0 plays nothing.
            if (playSound != 0)
            {
                ExtensionMethods.playSfx(playSound);
            }

        }

    }

    public void doNothingWhenDestroyed()
    {
        doNothing = true;
    }

    public void die()
    {
        Destroy(this.gameObject);
    }
}
