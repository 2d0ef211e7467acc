/*
 * Keeps the current language in a persistent singleton and switches language-dependent content.
 * UpdateLanguage is the entry point: it asks the narrative, bone launcher and face managers to
 * swap their lists, then refreshes every registered MultilanguageText.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;
    public LANGUAGES language;
    public List<MultilanguageText> multiLanguageTextList;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);

        // Starts empty; MultilanguageText components add themselves in their Start.
        multiLanguageTextList = new List<MultilanguageText>();
    }
    public List<ScriptableEvent> ChangeEventsListLanguage(List<ScriptableEvent> listToSwap)
    {
        List<ScriptableEvent> temporalList = new List<ScriptableEvent>();

        foreach (ScriptableEvent scriptEvent in listToSwap)
        {
            // Each event name needs at least two underscore-separated parts; for a name A_B_EN the
            // tag is A and the color is B.
            string[] currentEventNameArray = scriptEvent.name.Split('_');
            string eventTag = currentEventNameArray[0];
            string eventColor = currentEventNameArray[1];

            // Loads the matching asset from Resources; with language ES, A_B becomes
            // Events/ES/A/A_B_ES, and a missing asset adds null to the list.
            temporalList.Add(Resources.Load<ScriptableEvent>("Events/" + language + "/" + eventTag + "/" + eventTag + "_" + eventColor + "_" + language));

            print(Resources.Load<ScriptableEvent>("Events/" + language + "/" + eventTag + "/" + eventTag + "_" + eventColor + "_" + language).name);
        }

        listToSwap = temporalList;

        return temporalList;

    }

    public void SetMultilanguageTexts()
    {        
        for (int i = 0; i < multiLanguageTextList.Count - 1; i++)
        {
            if(multiLanguageTextList[i] == null)
            {
                multiLanguageTextList.RemoveAt(i);
            }
        }

        foreach (MultilanguageText item in multiLanguageTextList)
        {
            if(item)
            {
                item.SetText();
           
            }
        }
    }

    public void UpdateLanguage()
    {
        NarrativeManager.Instance.UpdateCurrentListLanguage();
        BoneLauncher.Instance.SetProphecyListLanguage();
        FaceManager.Instance.SetFaceEventsListLanguage();
        LanguageManager.Instance.SetMultilanguageTexts();
    }
}
