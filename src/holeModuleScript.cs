/*
 * Places a square hole at a random height in a 20-unit-tall wall by resizing the cubes above and
 * below it.
 */
using UnityEngine;

public class holeModuleScript : MonoBehaviour
{
    public GameObject TopCube;
    public GameObject BottomCube;
    public GameObject LeftCube;
    public GameObject RightCube;
    float holePosx;
    float holePosy;
    float holeSize = 4;
    float totalHeight = 20;
    float totalWidth = 20;
	void Start ()
    {
        // holePosx is the hole centre, drawn from 4 to 16 so the 8-unit hole fits inside 0 to 20.
        holePosx = Random.Range(holeSize + 0, totalHeight - holeSize);
        holePosy = Random.Range(holeSize - 10, 10f - holeSize);
        // The top cube spans from the hole top to 20; with holePosx 10 its height is 6, centred at
        // 17.
        TopCube.transform.localScale = new Vector3(TopCube.transform.localScale.x, totalHeight - (holePosx + holeSize), TopCube.transform.localScale.z);
        TopCube.transform.position = new Vector3(TopCube.transform.position.x, (holePosx + holeSize) + ((totalHeight - (holePosx + holeSize))/2), TopCube.transform.position.z);
        // The bottom cube fills from 0 to the hole bottom; with holePosx 10 its height is 6, centred at 3.
        BottomCube.transform.localScale = new Vector3(BottomCube.transform.localScale.x, holePosx - holeSize, BottomCube.transform.localScale.z);
        BottomCube.transform.position = new Vector3(BottomCube.transform.position.x, (holePosx - holeSize)/2, BottomCube.transform.position.z);
        
    }
	
	void Update ()
    {

	}
}
