/*
 * Keeps an inactive template of an egg and plays with an active copy that shatters when a chicken
 * touches it. In Start, a non-clone makes the copy and hides itself; the copy, whose name Unity
 * gives a "Clone" suffix, skips that step. Restart, called on the template, replaces the old copy
 * with a fresh one, so the shards are reset.
 */
using UnityEngine;

public class eggShellDetection : MonoBehaviour
{
    public AudioSource Audio;
    public AudioClip ExplodeClip;
    bool exploded;
    public GameObject Cloned;
	void Start ()
    {
        Cloned = null;
        if (!gameObject.name.Contains("Clone"))
        {
            Cloned = Instantiate(gameObject, transform.position, transform.rotation);
            Cloned.transform.parent = gameObject.transform.parent;
            Cloned.transform.localScale = gameObject.transform.localScale;
            gameObject.SetActive(false);
        }
    }
	
	public void Explode()
    {
        if (!exploded)
        {
            exploded = true;
            if(Audio == null)
            {
                // If no source is assigned, it falls back to the scene object named Audio.
                Audio = GameObject.Find("Audio").GetComponent<AudioSource>();
            }
            Audio.PlayOneShot(ExplodeClip, 5);
            Rigidbody[] rBodies = GetComponentsInChildren<Rigidbody>();
            foreach(Rigidbody rBody in rBodies)
            {
                // Shards stay kinematic until the egg breaks.
                rBody.isKinematic = false;
                // Each shard is pushed away from the egg's centre, divided by 100, plus a tiny jitter.
                rBody.AddForce(new Vector3(rBody.transform.position.x - transform.position.x + Random.Range(-0.01f,0.01f), rBody.transform.position.y - transform.position.y + Random.Range(-0.01f, 0.01f), rBody.transform.position.z - transform.position.z + Random.Range(-0.01f, 0.01f)) / 100);

            }
            
        }
    }

    public void Restart()
    {
        Destroy(Cloned);
        Cloned = Instantiate(gameObject, transform.position, transform.rotation);
        Cloned.transform.parent = gameObject.transform.parent;
        Cloned.transform.localScale = gameObject.transform.localScale;
        // Instantiating an inactive template yields an inactive copy, so the copy must be
        // activated here.
        Cloned.SetActive(true);
        exploded = false;
    }

    void OnTriggerEnter(Collider Other)
    {
        if(Other.name.Contains("Chicken"))
        {
            Explode();
        }
    }

    
}
