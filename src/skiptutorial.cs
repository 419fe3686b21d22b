using UnityEngine;
using UnityEngine.SceneManagement;

public class skiptutorial : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Marks the tutorial finished, saves it to save.xml and loads the arcade level. timeScale is
    /// reset because the tutorial may have left the game paused.
    /// </summary>
    public void onClick() {
        SaveLoad save = new SaveLoad();
        gameControllerScript.GlobalSave_Record.tutorial_finished = true;
        save.Save("save.xml", gameControllerScript.GlobalSave_Record);
        Time.timeScale = 1;
        SceneManager.LoadScene("ArcadeLevel");
    }
}
