/*
 * Places a fan module on one of four random sides after a 0.2 s delay, and pushes bodies along the
 * module's up axis while they stay in the trigger. The chicken's rigidbody is cached on first
 * contact. The scene's feather particles are hidden while a chicken is inside and shown again when
 * it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ventModuleController : MonoBehaviour
{
    public int rotation;
    public GameObject ModuleObject;
    public GameObject LeftObject;
    public GameObject TopObject;
    public GameObject RightObject;
    public GameObject BottomObject;
    public float fanPressure = 50;
    public ParticleSystem FeatherSystem;
    public Rigidbody ChickenRbody;
	void Start ()
    {
        
        StartCoroutine(LateStart());
	}

    IEnumerator LateStart()
    {
        yield return new WaitForSeconds(0.2f);
        // The integer Random.Range excludes 4, so rotation is 0 to 3, one value per anchor.
        rotation = Random.Range(0, 4);

        switch(rotation)
        {
            default:
                print("VENTMODULE ERROR!");
                break;
            case 0:
                ModuleObject.transform.position = LeftObject.transform.position;
                ModuleObject.transform.rotation = LeftObject.transform.rotation;
                break;
            case 1:
                ModuleObject.transform.position = TopObject.transform.position;
                ModuleObject.transform.rotation = TopObject.transform.rotation;
                break;
            case 2:
                ModuleObject.transform.position = RightObject.transform.position;
                ModuleObject.transform.rotation = RightObject.transform.rotation;
                break;
            case 3:
                ModuleObject.transform.position = BottomObject.transform.position;
                ModuleObject.transform.rotation = BottomObject.transform.rotation;
                break;



        }
    }

    void OnTriggerStay(Collider Other)
    {
        if (Other.name.Contains("Chicken"))
        {
            if(ChickenRbody == null)
            {
                ChickenRbody = Other.gameObject.GetComponent<Rigidbody>();
            }
            // OnTriggerStay runs each physics step; with fanPressure 50 and a 0.02 s fixed step,
            // the force is 100 per step.
            ChickenRbody.AddForce(ModuleObject.transform.up * fanPressure * Time.fixedDeltaTime * 100);
        }
        else
        {
            // Colliders with a parent get no push, whether tagged Hat or not; only parentless ones
            // with a rigidbody are pushed.
            if(Other.transform.parent != null)
            {
                if(Other.transform.parent.tag == "Hat")
                {

                }
            }
            else if(Other.gameObject.GetComponent<Rigidbody>() != null)
            {

                Other.gameObject.GetComponent<Rigidbody>().AddForce(ModuleObject.transform.up * fanPressure * Time.fixedDeltaTime * 100);
            }
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.name.Contains("Chicken"))
        {
            if (FeatherSystem == null)
            {
                // The feather system is found by name on the first chicken entry, and the exit
                // handler relies on that lookup having run.
                FeatherSystem = GameObject.Find("FeatherSystem").GetComponent<ParticleSystem>();
            }
            FeatherSystem.gameObject.SetActive(false);
        }
    }

    void OnTriggerExit(Collider Other)
    {
        if (Other.name.Contains("Chicken"))
        {
            FeatherSystem.gameObject.SetActive(true);
        }
    }

}
