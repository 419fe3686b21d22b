using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the splash for 2 s and then always loads the Tutorial scene.
/// </summary>
public class splashloading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LateStart());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator LateStart() {
        yield return new WaitForSeconds(2);

        SceneManager.LoadScene("Tutorial");

    }
}
