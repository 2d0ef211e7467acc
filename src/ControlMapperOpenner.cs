/*
 * Opens the Rewired control mapper after choosing its language data from LanguageManager: Spanish
 * gets spanishData, and English or any other language falls back to englishData.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired.UI.ControlMapper;

public class ControlMapperOpenner : MonoBehaviour
{
    public ControlMapper.LanguageData spanishData;
    public ControlMapper.LanguageData englishData;
    public ControlMapper controlMapper;

    public void Open()
	{
        {
            // The language is assigned before Open so the mapper shows its text in the chosen
            // language from the start.
            switch (LanguageManager.Instance.language)
            {
                case (LANGUAGES.ES):

                    controlMapper.language = spanishData;

                    break;

                case (LANGUAGES.EN):

                    controlMapper.language = englishData;

                    break;

                default:

                    controlMapper.language = englishData;

                    break;
            }
        }

        controlMapper.Open();
	}

    public void SetLenguage()
	{
        
    }
}
