/*
 * Each frame, while the language is Spanish, replaces four fixed English movement labels in a
 * TextMeshPro text with Spanish words; any other text or language is left unchanged.
 */
using TMPro;
using UnityEngine;

public class LenguageBruteForceSetter : MonoBehaviour
{
    public TextMeshProUGUI textMesh;

    void Update()
    {
        if (LanguageManager.Instance.language == LANGUAGES.ES)
        {
            switch (textMesh.text)
            {
                case "Move right":

                    textMesh.text = "Derecha";

                    break;

                case "Move left":

                    textMesh.text = "Izquierda";

                    break;

                case "Move forward":

                    textMesh.text = "Adelante";

                    break;

                case "Move backwards":

                    textMesh.text = "Atrás";

                    break;
            }
        }
    }
}
