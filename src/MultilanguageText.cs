/*
 * Base for localized components: it stores English and Spanish strings, returns the one for the
 * current language, and registers with LanguageManager so that a subclass's SetText runs when the
 * language changes.
 */
using UnityEngine;
using TMPro;

public class MultilanguageText : MonoBehaviour
{
    public string english;
    public string spanish;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        if (!LanguageManager.Instance.multiLanguageTextList.Contains(this))
        {
            LanguageManager.Instance.multiLanguageTextList.Add(this);
        }
    }

    /// <summary>
    /// SetText also runs each time the object is enabled, and on the first enable this comes before
    /// Start.
    /// </summary>
    private void OnEnable()
    {
        SetText();
    }

    public string GetPhrase()
    {
        if(LanguageManager.Instance)
        {
            switch (LanguageManager.Instance.language)
            {
                case LANGUAGES.ES:

                    return spanish;

                case LANGUAGES.EN:

                    return english;

                default:

                    return "";
            }
        }

        else
        {
            return "";
        }

    }

    public virtual void SetText()
    {

    }
}
