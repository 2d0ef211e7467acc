/*
 * A localized menu entry that puts the current language's phrase into its TextMeshPro component
 * when SetText runs.
 */
using UnityEngine;
using TMPro;

public class MenuElement : MultilanguageText
{
    TextMeshProUGUI textMesh;

    protected override void Awake()
    {
        base.Awake();

        textMesh = GetComponent<TextMeshProUGUI>();
    }
    public override void SetText()
    {
        base.SetText();

        textMesh.text = GetComponent<MultilanguageText>().GetPhrase();
    }
}
