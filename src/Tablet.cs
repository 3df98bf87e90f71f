/*
 * Sets the first child's third mesh material to mat[0] when readNews is true and mat[1] otherwise.
 */
using UnityEngine;

/// <summary>
/// This script is for the lighting up off the tablet
/// </summary>
public class Tablet : MonoBehaviour
{
    [Tooltip("Material element 0 is black, element 1 is lit up")]
    public Material[] mat = new Material[2];

    public void ChangeImage(bool readNews)
    {
        // Renderer.materials returns a copy, so the edited array must be assigned back for the
        // change to show.
        var materials = transform.GetChild(0).GetComponent<MeshRenderer>().materials;
        if (readNews)
        {
            materials[2] = mat[0];
            transform.GetChild(0).GetComponent<MeshRenderer>().materials = materials;
        }
        else
        {
            materials[2] = mat[1];
            transform.GetChild(0).GetComponent<MeshRenderer>().materials = materials;
        }
    }
}
