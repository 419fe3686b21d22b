/*
 * Drives the player chicken: fixed-step physics turns jump input into short upward force bursts,
 * tilts or rolls the body from keys and virtual axes, and adds extra gravity. The rigidbody stays
 * kinematic until the first jump, which also breaks the egg and starts the camera. On a lethal
 * collision or particle hit, Die copies the chicken, hides and resets the original for the next
 * run, and lets the copy break apart under a fresh holder object according to the cause of death.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chickenmove : MonoBehaviour
{
    [SerializeField] public float forceUp = 5;
    [SerializeField] public float forceRollOriginal = 2;
    /// <summary>
    /// Roll torque for each step, rebuilt from forceRollOriginal on every fixed step and negated
    /// when steering is inverted.
    /// </summary>
    private float forceRoll;
	[SerializeField] public float flapForceTime = 0.05f;
    /// <summary>
    /// Countdown of the current force burst; flap stays true while it is above zero.
    /// </summary>
    private float _flapForceTime;
    public dogModController DogModController;
    public bool invertSteering;
    public bool died;
    /// <summary>
    /// False until the first accepted jump hands the body to physics; Die clears it on the original
    /// so that the next jump starts a new run.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// Holds the full jump cooldown copied from flapTimer in Start, while flapTimer itself is the
    /// live countdown.
    /// </summary>
    private float _flapTimer = 0;
    private bool flap = false;
    [SerializeField] public Animator Anim;
    private Rigidbody Rbody;
    public gameControllerScript Controller;
    public eggShellDetection eggScript;
    public ParticleSystem featherSystem; 
    public ParticleSystem ElecticSparks;
    public GameObject wing;
    public Transform Hats;
    public AudioSource Audio;
    public List<AudioClip> GluckClips;
    public List<AudioClip> DieClips;
    public GameObject DeathThing;
	public wearHat hatScript;


    private bool onGround = true;
    [SerializeField] public bool lockSteering = true;
    [SerializeField] public float steerMaxDegrees = 30;
    [SerializeField] public float groundAlignTimer = 1.2f;

    [SerializeField] public bool hardGravity = true;
    [SerializeField] public float flapTimer = 0.3f;

    [SerializeField] private bool arcadeControls = true;

    public bool TutorialLevel;
 
    void Start ()
    {
        _flapTimer = flapTimer;
        _flapForceTime = flapForceTime;
        Rbody = gameObject.GetComponent<Rigidbody>();
        // Kinematic until the first jump, so the chicken stays still inside its egg.
        Rbody.isKinematic = true;
        if (featherSystem == null)
        {
            featherSystem = GameObject.Find("FeatherSystem").GetComponent<ParticleSystem>();
        }
        Audio = GetComponent<AudioSource>();
    }

    void FixedUpdate ()
    {
        if (!invertSteering)
        {
            // Scaled by the step length so the torque stays the same per second: with 2 and a 0.02
            // s step this gives 0.8.
            forceRoll = forceRollOriginal*Time.fixedDeltaTime*20;
        }
        else
        {
            forceRoll = -forceRollOriginal * Time.fixedDeltaTime * 20;
        }

	    // A jump is accepted only once this drops below zero.
	    flapTimer -= Time.fixedDeltaTime;

	    _flapForceTime -= Time.fixedDeltaTime;

        if(_flapForceTime <= 0)
        {
            flap = false;
        }
        else
        {
            flap = true;
        }

	    if (flap)
	    {
	        if (onGround)
	        {
	            //Controlling jump angle on floor with horizontal and vertical axis

                float xAxis = CnControls.CnInputManager.GetAxis("Vertical");
	            // On the ground the push is tilted by the virtual stick, up to steerMaxDegrees on
	            // each axis, so the first hop can be aimed.
	            float yAxis = -CnControls.CnInputManager.GetAxis("Horizontal");

                Vector3 targetRotation = Quaternion.Euler(-yAxis * steerMaxDegrees, 0, xAxis * steerMaxDegrees) * Vector3.up;

                // Sixty times the step length keeps the push per second steady; with a 0.02 s
                // step, each step applies forceUp times 1.2.
                Rbody.AddForce(targetRotation * forceUp * Time.fixedDeltaTime * 60);
	        }
	        else
	        {
	            Rbody.AddForce(transform.up * forceUp * Time.fixedDeltaTime * 60);
	        }
	    }

	//Jump
		if (Input.GetKey (KeyCode.Space) || CnControls.CnInputManager.GetButton ("Jump")) {
			// With the defaults, a jump pushes for 0.05 s, and because flapTimer is refilled to
			// 0.3 on every step of that burst, the next jump is accepted about 0.3 s after the
			// burst ends.
			if(flapTimer < 0){
			//Start Game
			if(!initialized){
				// The first accepted jump breaks the egg if there is one, hands the body to
				// physics and starts the camera's delayed setup.
				if(eggScript != null){
					eggScript.Explode();
				}
			
				Rbody.isKinematic = false;
				StartCoroutine (GameObject.FindWithTag ("MainCamera").GetComponent<clearSight> ().LateStart (0.5f));
					Anim.SetTime(0);
		
				initialized = true;
				}

				featherSystem.Play ();

				flap = true;
				// The burst window restarts here, and the velocity is then cut to a tenth so that
				// each flap almost fully resets the direction of travel.
				_flapForceTime = flapForceTime;

		//Flap velocityreduction
		Rbody.velocity = Rbody.velocity * 0.1f;

			Anim.SetTrigger ("flap");

			// Plays a random cluck at volume 2.5; the list needs at least one clip, since the
			// integer Random.Range excludes its upper bound.
			Audio.PlayOneShot(GluckClips[Random.Range(0,GluckClips.Count)],2.5f);
			}
		}

        OnGroundCheck();



        // In the air the body is steered and, while it moves, turned back toward world forward at
        // 45 degrees per second.
        if (!onGround)
        {
            steer();
            if(Rbody.velocity != Vector3.zero)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Vector3.forward), Time.fixedDeltaTime * 45);
            //Lets reset when not in use.
        }
        else
        {
            rollOnGround();
        }

	    if (hardGravity)
	    {
	        // The extra downward pull applies only at speeds of 20 or less.
	        if (Rbody.velocity.magnitude <= 20)
	        {
	            Rbody.AddForce(Vector3.down*1500*Time.fixedDeltaTime);
	        }
	    }

	    // Because the cooldown is refilled on every step of a burst, it counts from the end of the
	    // burst.
	    if (flap)
	    {
	        flapTimer = _flapTimer;
        }

    }

    /// <summary>
    /// Rolls the body on the ground with torque around world axes from WASD and the virtual axes,
    /// and turns it upright once it has been nearly still for long enough.
    /// </summary>
    private void rollOnGround()
    {
        if (Input.GetKey(KeyCode.A))
        {
            Rbody.AddTorque(Vector3.right * -1 * forceRoll);
        }
        if (Input.GetKey(KeyCode.D))
        {
            Rbody.AddTorque(Vector3.right * forceRoll);
        }
        if (Input.GetKey(KeyCode.S))
        {
            Rbody.AddTorque(Vector3.forward * -1 * forceRoll);
        }
        if (Input.GetKey(KeyCode.W))
        {
            Rbody.AddTorque(Vector3.forward * forceRoll);
        }

        float xAxis = CnControls.CnInputManager.GetAxis("Vertical");
        Rbody.AddTorque(Vector3.right * forceRoll * CnControls.CnInputManager.GetAxis("Horizontal"));
        Rbody.AddTorque(Vector3.forward * forceRoll * xAxis);

        //Align
        if (Rbody.velocity.magnitude <= 1)
        {
            // After 1.2 s at a speed of 1 or less, the body turns upright at 300 degrees per
            // second; any faster movement resets the wait to 1.2 s.
            groundAlignTimer -= Time.fixedDeltaTime;
            if (groundAlignTimer <= 0)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Vector3.forward), Time.fixedDeltaTime * 300);
            }
        }
        else
        {
            groundAlignTimer = 1.2f;
        }
    }

    void OnGroundCheck()
    {
            // The chicken counts as grounded when something lies within one unit below its centre.
            onGround = Physics.Raycast(transform.position, -Vector3.up, 1);
        Debug.DrawRay(transform.position, -Vector3.up);
        }

    /// <summary>
    /// With lockSteering the body is rotated straight toward a target tilt; without it, torque
    /// around the body's own axes turns it.
    /// </summary>
    private void steer()
    {
        if (lockSteering)
        {
            float xTilt = 0;
            float zTilt = 0;

            if (Input.GetKey(KeyCode.A))
            {
                xTilt = 1;
            }

            if (Input.GetKey(KeyCode.D))
            {
                xTilt = -1;
            }

            if (Input.GetKey(KeyCode.S))
            {
                zTilt = -1;
            }

            if (Input.GetKey(KeyCode.W))
            {
                zTilt = 1;
            }

            //Mobile
            zTilt = CnControls.CnInputManager.GetAxis("Vertical");
            // The tilt used comes from the virtual axes, which replace the values set from the
            // keys above.
            xTilt = -CnControls.CnInputManager.GetAxis("Horizontal");

            //Invert Steering
            if (invertSteering)
            {
                zTilt *= -1;
                xTilt *= -1;
            }

    
            // Turns at most 200 degrees per second toward a tilt of up to steerMaxDegrees on each
            // axis.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(-xTilt * steerMaxDegrees, 0 , zTilt * steerMaxDegrees), Time.fixedDeltaTime * 200);
        }
        else
        {
            if (Input.GetKey(KeyCode.A))
            {
                Rbody.AddTorque(transform.right * -1 * forceRoll);
            }

            if (Input.GetKey(KeyCode.D))
            {
                Rbody.AddTorque(transform.right * forceRoll);
            }

            if (Input.GetKey(KeyCode.S))
            {
                Rbody.AddTorque(transform.forward * -1 * forceRoll);
            }

            if (Input.GetKey(KeyCode.W))
            {
                Rbody.AddTorque(transform.forward * forceRoll);
            }

            float yAxis = CnControls.CnInputManager.GetAxis("Vertical");
            //Right
            Rbody.AddTorque(transform.right * forceRoll * CnControls.CnInputManager.GetAxis("Horizontal"));
            //Forward
            Rbody.AddTorque(transform.forward * forceRoll * yAxis);
        }
    }

	/// <summary>
	/// Kills the chicken in two passes. On the original object, a copy is made, the original is
	/// hidden and reset so it can be played again, and Die is called on the copy. The copy's name
	/// contains "Clone", so it takes the second branch and plays out the death by cause.
	/// </summary>
	public void Die(string deathCause){

	// The died flag blocks repeat deaths from later collisions; a second call returns below.
	if(!died){
	        died = true;

            if (invertSteering)
            {
                DogModController.Mixer.SetFloat("Pitch",1);
            }
		
	    if(Controller != null){
	        Controller.died = true;}}
	    else {
	        return;
	    }
		if(this.gameObject.name.Contains("Clone") == false){
			GameObject obj = Instantiate (this.gameObject);
			
			this.gameObject.SetActive(false);
			    // The copy starts with died already set, copied from this object, so the flag is
			    // cleared before Die is called on it.
			    obj.GetComponent<chickenmove>().died = false;
				obj.GetComponent<chickenmove> ().Die (deathCause);
				initialized = false;
				Rbody.isKinematic = true;
		    // Clearing died again lets the hidden original die on its next run.
		    died = false;

		}else{
		  died = true;
          // Outside the tutorial the egg is reset for the next attempt.
          if(!TutorialLevel)
                eggScript.Restart ();

            //Dead Holder
	    if (GameObject.FindWithTag("DeadHolder"))
	    {
	        // Only one holder of remains exists at a time; the previous death's pieces are
	        // destroyed with it.
	        Destroy(GameObject.FindWithTag("DeadHolder"));
	    }

	    DeathThing = new GameObject();
	    DeathThing.name = "DEADHOLDER";
	    DeathThing.tag = "DeadHolder";
        // Tagging the copy as DeadHolder makes the hat controller inside it remove itself when it
        // starts.
        gameObject.tag = "DeadHolder";
        
            Audio = GameObject.Find("Audio").GetComponent<AudioSource>();
            // The death clip plays through the scene's "Audio" object, since this copy may be
            // hidden below.
            Audio.PlayOneShot(DieClips[Random.Range(0, DieClips.Count)],5);

        // The velocity is read before any part is detached, so every cause flings its pieces along
        // the chicken's last motion.
        Rbody = gameObject.GetComponent<Rigidbody> ();
        //Death
        Vector3 velocity = Rbody.velocity;

		if (deathCause == "Fire") {
			// On fire only the wing is shown: it moves under the holder and is thrown with twice
			// the velocity, and the body is hidden.
			wing.SetActive(true);
			wing.transform.parent = DeathThing.transform;
            wing.GetComponentInChildren<ParticleSystem>().Play();
            wing.GetComponent<Rigidbody>().AddForce(velocity*2,ForceMode.Impulse);
            gameObject.SetActive(false);
    }
		else if (deathCause == "Stomper") {
				//Gameobjects from player
				gameObject.GetComponent<SphereCollider> ().enabled = false;
				gameObject.GetComponent<chickenmove> ().enabled = false;
				gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				gameObject.transform.parent = GameObject.Find("Bot(dat)").transform;
				gameObject.transform.Rotate (Vector3.up);
				// When crushed by a stomper, the body is frozen under "Bot(dat)" and squashed to
				// four times the width and half the height.
				gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x * 4, gameObject.transform.localScale.y/2,gameObject.transform.localScale.z * 4);
			}
			else {
			// For any other cause, the worn hat is copied as a loose physics object, and each mesh
			// part of the body is detached and given its own rigidbody.
			GameObject DyingObject = gameObject;
            if (hatScript.CurrentHat != null)
            {
				//Gameobjects from player
				GameObject HatGameObject = hatScript.CurrentHat;
                HatGameObject.SetActive(true);
                GameObject Hatobject = Instantiate(HatGameObject, HatGameObject.transform.position, HatGameObject.transform.rotation);
                var BC = Hatobject.gameObject.AddComponent<BoxCollider>();
                // Enumerating a Transform yields its direct children, so the collider is centred
                // on the first direct child tagged NoDie, or stays at the origin when there is
                // none.
                foreach (Transform child in Hatobject.GetComponentInChildren<Transform>())
                {
                    if (child.tag == "NoDie")
                    {
                        BC.center = child.localPosition;
                        break;

                    }
                }
				//Add rigidbody if not there already
                if (!Hatobject.gameObject.GetComponent<Rigidbody>())
                {
                    Hatobject.gameObject.AddComponent<Rigidbody>();
                }
                //I wanted to ragdoll it to give it some life lmao
                //Rigidbody body for force
                var RB = Hatobject.gameObject.GetComponent<Rigidbody>();
                //only cool if hit
                if (deathCause == "Needle")
                {
                    // A needle death makes the pieces float and slow down instead of dropping.
                    RB.useGravity = false;
                    RB.drag = 2;
                    RB.velocity *= 0.2f;
                    RB.angularDrag = 1;
                }
                //remove neck if there
                if (Hatobject.GetComponentInChildren<LineRenderer>())
                {
                    Hatobject.GetComponentInChildren<LineRenderer>().enabled = false;
                }
                Hatobject.transform.parent = DeathThing.transform;
                Hatobject.SetActive(true);
                HatGameObject.SetActive(false);
            }
            else
            {
                print("Chicken not wearing a hat");
            }

            Transform[] DyingBones = DyingObject.GetComponentsInChildren<Transform>();

            //Disable players components that currently can contron..
            gameObject.GetComponent<SphereCollider>().enabled = false;
            DyingObject.GetComponent<chickenmove>().enabled = false;
            DyingObject.GetComponent<SphereCollider>().enabled = false;

            GameObject FinalObject = DyingObject;

            //Bones of the model
            foreach (var i in DyingBones)
            {

                // Each part is handled in its own try block, so a failure is printed and the
                // remaining parts still detach.
                try
                {
                    if (i.gameObject.GetComponent<MeshRenderer>() != null)
                    {
                        if (i.gameObject.GetComponent<Rigidbody>() == null)
                        {
                            i.gameObject.AddComponent<Rigidbody>()
                                .AddForce(velocity / 2, ForceMode.Impulse);

                            if (i.name == "Body")
                            {
                                // The part named Body becomes the anchor for the electric sparks.
                                FinalObject = i.gameObject;
                            }
                            if (deathCause == "Needle")
                            {
                                var RBBone = i.gameObject.GetComponent<Rigidbody>();
                                RBBone.useGravity = false;
                                RBBone.drag = 2;
                                RBBone.velocity *= 0.2f;
                                RBBone.angularDrag = 1;
                            }
                        }
                        // Parts that already have a rigidbody keep it and get no push, but every
                        // mesh part gets a collider and moves under the holder.
                        i.gameObject.AddComponent<BoxCollider>();
                        i.parent = DeathThing.transform;
                    }
                }
                catch (System.Exception E)
                {
                    print(E);
                }
            }

            //If electricfied..
            if (deathCause == "Electricity")
            {
                ElecticSparks.gameObject.SetActive(true);
                ElecticSparks.transform.parent = FinalObject.transform;
            }

            if (deathCause == "Suicide")
            {
                // A Suicide death reloads the tutorial scene after the remains are set up.
                SceneManager.LoadScene("Tutorial");
            }

            DyingObject.SetActive(false);

        }

		}
	}
	/// <summary>
	/// Name checks are taken in order: Plane means electricity and Needle means needle; anything
	/// else burns on the tutorial level and is a normal death elsewhere. NoDie objects and an
	/// already dead chicken are ignored.
	/// </summary>
	void OnCollisionEnter(Collision other){
        if (died)
        {
            return;
        }
        if (other.gameObject.tag == "NoDie")
        {
            return;
        }
	    if (other.gameObject.name.Contains("Plane"))
	    {
            Die("Electricity");
        }else if (other.gameObject.name.Contains("Needle"))
        {
            Die("Needle");
        }else if(TutorialLevel){

            Die("Fire");
        }else{
			Die ("Normal");
			}
	}

    /// <summary>
    /// Any particle that hits the chicken counts as fire.
    /// </summary>
    void OnParticleCollision(GameObject Other)
    {
      
            Die("Fire");

    }
 }
