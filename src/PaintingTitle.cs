/*
 * On refresh, stores the current language's phrase as the sibling LibraryPainting's description.
 */
using UnityEngine;
using TMPro;

public class PaintingTitle : MultilanguageText
{
    LibraryPainting painting;
    protected override void Awake()
    {
        base.Awake();

        painting = GetComponent<LibraryPainting>();
    }
    public override void SetText()
    {
        base.SetText();

        painting.m_description = GetPhrase();
    }
}
