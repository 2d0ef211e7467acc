/*
 * On Start, writes the configured package title into an object named Text Package Title if one is
 * found, and its button handler opens the configured target address.
 */
using UnityEngine;
using UnityEngine.UI;

public class GE_UIResponder : MonoBehaviour
{
    public string m_PackageTitle = "-";
    public string m_TargetURL = "www.unity3d.com";

    private void Start()
    {
        GameObject GrottoTitle = GameObject.Find ("Text Package Title");
        if (GrottoTitle != null)
            GrottoTitle.GetComponent<Text> ().text = m_PackageTitle; 
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnButton_AssetName ()
    {
        Application.OpenURL (m_TargetURL);
    }
}
