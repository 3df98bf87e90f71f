/*
 * Switches the phone between read and unread looks and, when the object at child index 2 is
 * active, records that object's name as a new mission in the DataTransfer found by name.
 */
using UnityEngine;

public class Phone : MonoBehaviour
{
    public Material[] mat;

    public void ChangeImage(bool readPhone)
    {

        // Record the data transfer
        DataTransfer dt = GameObject.Find("Data Transfer").GetComponent<DataTransfer>();
        if (transform.GetChild(2).gameObject.active)
        {
            dt.SetNewMissionNames(transform.GetChild(2).name);
        }


        Material[] changedMaterial;
        // The materials getter returns an array copy, so the changed slot only takes effect once
        // the whole array is assigned back.
        changedMaterial = transform.GetChild(1).GetComponent<MeshRenderer>().materials;
        if (readPhone)
        {
            transform.GetChild(3).gameObject.SetActive(false);
            changedMaterial[2] = mat[0];
            transform.GetChild(1).GetComponent<MeshRenderer>().materials = changedMaterial;        
        }
        else
        {
            transform.GetChild(3).gameObject.SetActive(true);
            changedMaterial[2] = mat[1];
            transform.GetChild(1).GetComponent<MeshRenderer>().materials = changedMaterial;        
            
        }

    }
}
