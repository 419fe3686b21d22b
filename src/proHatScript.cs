using UnityEngine;

/// <summary>
/// Moves HitPoint each frame to where a 30-unit ray cast toward world −x hits.
/// </summary>
public class proHatScript : MonoBehaviour
{

    public ParticleSystem HitPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        RaycastHit hit;

        // On a miss HitPoint stays where it was.
        if (Physics.Raycast(transform.position, Vector3.left, out hit, 30))
            HitPoint.transform.position = hit.point;

    }
}
