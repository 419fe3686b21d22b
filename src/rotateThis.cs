using UnityEngine;

/// <summary>
/// Spins the object about its local y axis at speed degrees per second.
/// </summary>
public class rotateThis : MonoBehaviour
{
    public float speed = 800;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime * speed);
    }
}
