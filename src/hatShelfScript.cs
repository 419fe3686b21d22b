/*
 * Builds a hat display from hatController's list. Each hat's NoDie-tagged part is cloned, stripped
 * of physics and line parts, and given a putOnColision so it can be worn. The clones are laid into
 * a grid of horizontalHatsCount columns by verticalHatsCount rows, each with a spinning rotateThis
 * and a name sign. Start computes cell sizes, and LateStart waits 0.05 seconds before stripping,
 * filling and drawing the splitters in that order. Columns run along world z and rows along world
 * y from this object's position. Open reveals and unlocks one hat by its list index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hatShelfScript : MonoBehaviour
{
    public GameObject splitter;

    /// <summary>
    /// These are the shelf's size in world units. Cell sizes are these values minus one splitter
    /// thickness, divided by the hat counts.
    /// </summary>
    public float totalWidth = 20;
    public float totalHeight = 14.5f;
    public float horizontalSplitterHeight = 0.5f;
    public float verticalSplitterWidth = 0.3f;

    public int horizontalHatsCount=8;
    public int verticalHatsCount=6;

    public List<GameObject> StrippedSeparateHatList = new List<GameObject>();

    public wearHat wear;

    /// <summary>
    /// Cell width and height are set in Start; with the defaults they are (20-0.3)/8 = 2.4625 and
    /// (14.5-0.5)/6 ≈ 2.333.
    /// </summary>
    private float horDist;
    private float vertDist;

    /// <summary>
    /// Indexed as [column, row], and cells past the last hat stay null.
    /// </summary>
    public GameObject[,] Hat2DArray;

    public hatController hatContScript;

    public GameObject SignPosHolder;

    public GameObject SignMesh;
    public TextMesh SignText;

    public GameObject[,] ShelfElements;

    // Start is called before the first frame update
    void Start() {
        // The coroutine's first step is the wait, so horDist and vertDist below are set before it
        // uses them.
        StartCoroutine(LateStart());

        horDist = (totalWidth - verticalSplitterWidth) / horizontalHatsCount;
        vertDist = (totalHeight - horizontalSplitterHeight) / verticalHatsCount;
    }

    IEnumerator LateStart()
    {
        yield return new WaitForSeconds(0.05f);
        // The reference is replaced at once by the stripped copy, which is a new list, so
        // hatController's list itself is left unchanged.
        StrippedSeparateHatList = hatContScript.HatList;
        StrippedSeparateHatList = StripHats(StrippedSeparateHatList);
        Hat2DArray = new GameObject[horizontalHatsCount, verticalHatsCount];
        FillArray();
        InstSplitter();
    }


    /// <summary>
    /// Returns one prepared clone per hat in the list's order, each carrying its hat's myIndex.
    /// </summary>
    List<GameObject> StripHats(List<GameObject> List) {
        List<GameObject> Dest = new List<GameObject>();

        foreach (GameObject obj in List) {
            Hat h = obj.GetComponent<Hat>();
            GameObject Hatmesh = null;

            // GetComponentsInChildren(true) includes the root and the children of a hidden hat, and
            // every matching descendant is cloned, so several NoDie parts leave stray copies; only
            // the last one is kept.
            foreach (Transform t in obj.GetComponentsInChildren<Transform>(true)) {
                if (t.tag == "NoDie") {
                    Hatmesh = t.gameObject;
                    Hatmesh = Instantiate(Hatmesh);
                }
            }


            if (Hatmesh == obj) {
                print("HatMesh " + Hatmesh.name + " doesn't have a NoDie Tag!");
                return null;
            }



            // Cloth, line, joint, custom velocity and rigidbody parts are removed so the clone
            // stays still on the shelf. Destroy only takes effect at the end of the frame.
            if (Hatmesh.GetComponent<LineRenderer>()) {
                Destroy(Hatmesh.GetComponent<LineRenderer>());
            }
            if (Hatmesh.GetComponentInChildren<Cloth>()) {
                Destroy(Hatmesh.GetComponentInChildren<Cloth>());
            }
            if (Hatmesh.GetComponent<reduceVelocity>()) {
                Destroy(Hatmesh.GetComponent<reduceVelocity>());
            }
            if (Hatmesh.GetComponent<lineConnector>()) {
                Destroy(Hatmesh.GetComponent<lineConnector>());
            }
            if (Hatmesh.GetComponent<BoxCollider>()) {

                // The box collider is only disabled, not removed.
                Hatmesh.GetComponent<BoxCollider>().enabled = false;
            }
            if (Hatmesh.GetComponent<SpringJoint>()) {
                Destroy(Hatmesh.GetComponent<SpringJoint>());
                // Hats that hung from a spring joint are tagged MoveDown, and PutAtPosition lowers
                // them by a fifth of a row.
                Hatmesh.tag = "MoveDown";


            }
            if (Hatmesh.GetComponent<Rigidbody>()) {
                Hatmesh.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                Hatmesh.GetComponent<Rigidbody>().isKinematic = true;
                Destroy(Hatmesh.GetComponent<Rigidbody>());
            }

            putOnColision putOn = Hatmesh.AddComponent<putOnColision>();
            putOn.myIndex = h.myIndex;
            putOn.h = hatContScript;
            putOn.wear = wear;

            // Unbought hats cannot be put on, and because PutAtPosition only shows allowed hats,
            // they stay hidden until Open.
            if (!h.Bought) {
                putOn.allowed = false;
            }

            Hatmesh.SetActive(false);

            Hatmesh.transform.parent = gameObject.transform;

            // Turned half a turn about y, and since the clone is parented first, the 0.008 scale
            // is relative to the shelf.
            Hatmesh.transform.Rotate(new Vector3(0,180,0));
            Hatmesh.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);

            Dest.Add(Hatmesh);
        }

        return Dest;


    }

    /// <summary>
    /// Places horizontalHatsCount+1 vertical dividers stepped along z and verticalHatsCount+1
    /// horizontal ones stepped along y. Each is a copy of splitter moved toward the middle of the
    /// shelf.
    /// </summary>
    void InstSplitter() {

        for (int i = 0; i < horizontalHatsCount+1; i++) {



            GameObject splittedMesh = Instantiate(splitter, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + i * horDist) , splitter.transform.localRotation);
            // This raises the divider by half the height minus one shelf thickness: 7.25 - 0.5 =
            // 6.75 with the defaults.
            splittedMesh.transform.position += new Vector3(0,totalHeight/2-horizontalSplitterHeight,0);
            
            // The last divider keeps the template's scale and is nudged 0.08 along z, while the
            // others are stretched to the shelf height. Unlike the horizontal ones, these are not
            // parented to the shelf.
            if(i < horizontalHatsCount) {
                splittedMesh.transform.localScale = new Vector3(verticalSplitterWidth, totalHeight - horizontalSplitterHeight, splittedMesh.transform.lossyScale.z / 1.5f);
            }
            else {
                splittedMesh.transform.position += new Vector3(0, 0, 0.08f);
            }



        }

        for (int i = 0; i < verticalHatsCount + 1; i++) {



            GameObject splittedMesh = Instantiate(splitter, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + i * vertDist, gameObject.transform.position.z), splitter.transform.localRotation);

            splittedMesh.transform.Rotate(new Vector3(0, 0, 90));

            // Shifted half the width along z so the rotated bar spans the whole width.
            splittedMesh.transform.position += new Vector3(0, 0,totalWidth / 2);

            splittedMesh.transform.localScale = new Vector3(horizontalSplitterHeight,totalWidth ,splittedMesh.transform.lossyScale.z);

            splittedMesh.transform.parent = gameObject.transform;


        }


    }

    /// <summary>
    /// Fills row by row, columns first: with 8 columns, list index 10 goes to column 2, row 1.
    /// </summary>
    void FillArray() {
        int counter = 0;

        for (int i = 0; i < verticalHatsCount ; i++) {
            for (int j = 0; j < horizontalHatsCount; j++) {

                Hat2DArray[j, i] = StrippedSeparateHatList[counter];
                counter++;

                PutAtPosition(Hat2DArray[j, i], j, i, horDist, vertDist);

                // Stops once every hat is placed; if the grid fills first, the loops end and the
                // final print counts the hats left out.
                if (counter >= StrippedSeparateHatList.Count) {
                    print( "All Hats in there! Remaining space: " + ((verticalHatsCount * horizontalHatsCount) - counter));
                    return;
                }

            }
        }

        print("Shelf full! Hats not in there: " + (StrippedSeparateHatList.Count - counter));
    }

    /// <summary>
    /// Shows the hat at ListIndex and allows it to be worn. The loop then walks the grid in
    /// FillArray's order to print that slot's row and column.
    /// </summary>
    public void Open(int ListIndex) {

        int i = 0;

        putOnColision put = StrippedSeparateHatList[ListIndex].GetComponent<putOnColision>();
        StrippedSeparateHatList[ListIndex].SetActive(true);
        put.allowed = true;

        for (int j = 0; j < verticalHatsCount; j++) {
            for (int k = 0; k < horizontalHatsCount; k++) {

                // Example: ListIndex 10 with 8 columns breaks at row 1, column 2.
                if (i == ListIndex) {
                    print ("Open shelf element v:"+j+" h:"+k);

                    break;
                }

                i++;

            }

            if (i == ListIndex) {


                break;
            }
        }

        
    }

    /// <summary>
    /// Centres the hat in cell (hor, vert) and adds a rotateThis with a random speed. It also puts
    /// a name sign offset by (1.5, -1.7, 0) from that centre.
    /// </summary>
    void PutAtPosition(GameObject hatObject, float hor, float vert, float horDist, float vertDist) {

        putOnColision On = hatObject.GetComponent<putOnColision>();

        if (On.allowed) {
            hatObject.SetActive(true);
        }


        // Example with the defaults: cell (2,1) sits at z + 2*2.4625 + 1.23125 = z + 6.15625 and y
        // + 2.333 + 1.167 = y + 3.5.
        hatObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + vert * vertDist + vertDist / 2, gameObject.transform.position.z + hor * horDist + horDist / 2);

        rotateThis rotThis = hatObject.AddComponent<rotateThis>();

        // One shared generator, so hats placed in the same frame still get their own speeds.
        rotThis.speed = UnityEngine.Random.Range(20, 100);


        if (hatObject.tag == "MoveDown") {
            // With the defaults this lowers the hat by 14.5/6/5 ≈ 0.483.
            hatObject.transform.position -= new Vector3(0, (totalHeight / verticalHatsCount) / 5, 0);
        }


        GameObject newSign = Instantiate(SignPosHolder);
        newSign.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + vert * vertDist + vertDist / 2, gameObject.transform.position.z + hor * horDist + horDist / 2) + new Vector3(1.5f, -1.7f, 0);
        // Drops the last seven characters, which Instantiate's "(Clone)" suffix fills; a name
        // shorter than seven characters makes Substring throw.
        newSign.GetComponentInChildren<TextMesh>().text = hatObject.name.Substring(0, hatObject.name.Length - 7) ;
        
        newSign.transform.parent = gameObject.transform;
    }

}
