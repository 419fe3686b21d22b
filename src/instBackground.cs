/*
 * Keeps one persistent spawner that clones its own object as background pieces placed ever farther
 * back as the score grows; clones disable their copy of this script, and a second original is
 * destroyed.
 */
using UnityEngine;

public class instBackground : MonoBehaviour {
	private static instBackground instance = null;
	public static instBackground Instance{
		get {return instance; }
	}

	int _RunDistance;
	public float distanceMin =100f;
	public float distanceMax = 150f;
	public int RunDistance = 7;
	public int startAmount = 5;
	scoreCounter Controller;
	// Use this for initialization

	void Awake()	{
			// Instantiate names copies with "(Clone)", so spawned pieces stop here before touching
			// the singleton.
			if (gameObject.name.Contains ("Clone")) {
				GetComponent<instBackground>().enabled = false;
				return;
			}
		if (instance != null && instance != this) {
			Destroy (gameObject);		
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (gameObject);
	}
	void Start () {
		_RunDistance = RunDistance;
		for(int o=0;o<startAmount;o++){
			// Each piece is offset along negative x by ten times the threshold plus 100 to 150;
			// with RunDistance 7 the first lands 170 to 220 back.
			Instantiate(gameObject,gameObject.transform.position - new Vector3(Random.Range(_RunDistance*10+distanceMin,_RunDistance*10+distanceMax),0),UnityEngine.Random.rotation);
			_RunDistance+=RunDistance;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Each time the score reaches the threshold, one piece spawns and the threshold rises by
		// RunDistance; after five starting pieces it is 42 by default.
		if (scoreCounter.currentScore >= _RunDistance) {
			print ("Boom");
			Instantiate(gameObject,gameObject.transform.position - new Vector3(Random.Range(_RunDistance*10+distanceMin,_RunDistance*10+distanceMax),0),UnityEngine.Random.rotation);
			_RunDistance+=RunDistance;
		}
	}
}
