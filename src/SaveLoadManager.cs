/*
 * Singleton that loads the saved game one frame after start, then puts the scene into its resting
 * state. Save and Load hand off to the Easy Save 3 auto-save manager, which is found by object
 * name. DeleteSaveGame removes the save file from the persistent data path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveLoadManager : MonoBehaviour
{
    private static SaveLoadManager s_instance = null;
    public static SaveLoadManager Instance { get { return s_instance; } }

    private void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }
 
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LateStart());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator LateStart()
    {
        // Waiting one frame lets every object present run its Start before loaded values are
        // applied.
        yield return null;
        Load();
        // After loading, the turns state machine enters rest. God rays appear if the loaded state
        // allows looking at the stars.
        GameManager.Instance.turnsFsm.ChangeState(GameManager.Instance.StTRest);
        if (GameManager.Instance.canLookStars)
        {
            MonoSingleton<GodRaysController>.Instance.ShowRays();
        }

        // A further frame passes before the language refresh and before the two paintings are
        // activated.
        yield return null;
        LanguageManager.Instance.UpdateLanguage();
        LibaryPaintingManager.Instance.ActivatePainting(COMBOS.ESPADA);
        LibaryPaintingManager.Instance.ActivatePainting(COMBOS.MADRE);
        // NEW GAME: Initial tutorial message
        if (!TutorialManager.Instance.MovementBool)
        {
            TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.MovementText);
        }

    }


    public void Save()
    {
        // Needs an object named exactly "Easy Save 3 Manager" that carries an ES3AutoSaveMgr.
        GameObject.Find("Easy Save 3 Manager").GetComponent<ES3AutoSaveMgr>().Save();
    }

    public void Load()
    {
        GameObject.Find("Easy Save 3 Manager").GetComponent<ES3AutoSaveMgr>().Load();
    }

    public void DeleteSaveGame()
    {
        // File.Delete does nothing if the file does not exist.
        System.IO.File.Delete(Application.persistentDataPath + "/SaveData.es3");
    }
}
