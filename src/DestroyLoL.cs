using UnityEngine;

public class DestroyLoL : MonoBehaviour
{
    public float dieTime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        // Removes this object dieTime seconds after it starts, by default 1 second.
        Destroy(gameObject, dieTime);
    }
}
