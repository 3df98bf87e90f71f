/*
 * Opens a group of doors that share one id: addAmmount raises a target counter, destroyTarget
 * lowers it, and reaching zero destroys every "Door"-tagged object with that id.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public int destroyAmmount;
    public int id;


    // Start is called before the first frame update
    void Start()
    {
        destroyAmmount = 0;
    }

    public void destroyTarget()
    {
        destroyAmmount--;
        // Using <= means a call with no targets added (0 becomes -1) still opens the doors.
        if (destroyAmmount <= 0)
        {
            GameObject[] targets = GameObject.FindGameObjectsWithTag("Door");
            foreach(GameObject target in targets)
            {
                if (target.GetComponent<Door>().id == id)
                {
                    Destroy(target);
                }
            }

            Destroy(this.gameObject, 2);
        }
    }

    public void addAmmount()
    {
        this.destroyAmmount++;
    }


}
