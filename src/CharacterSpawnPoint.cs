/*
 * Shows and hides the visiting character. Spawning looks up the character's prefab in graphics,
 * initializes the shared characterObject with it and enables the conversation collider. Leaving
 * disables the collider at once and tears the graphics down 0.9 seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterSpawnPoint : MonoBehaviour
{
    public List<GraphicsPerCharacter> graphics;

    [Space(10)]
    public NarrativeCharacter characterObject;
    public Collider conversationCollider;

    public static CharacterSpawnPoint Instance;

    private void Awake()
    {
        // The last instance to wake is the one other classes reach.
        Instance = this;
    }

    public void SpawnCharacter(ScriptableEvent e)
    {
        SpawnCharacter(e.character);
        Debug.Log("<color=red>This character text is:</color>");
        Debug.Log(e.text);
    }

    public void SpawnCharacter(EVENT_CHARACTERS character)
    {
        characterObject.graphicsPivot.gameObject.SetActive(true);
        // graphics needs an entry for every character that can be spawned, since the found entry
        // is dereferenced directly.
        characterObject.InitGraphics(character, graphics.Find(x => x.character == character).graphicPrefab);
        conversationCollider.enabled = true;
    }

    public void CharacterLeaves()
    {
        Debug.Log("Current character leaves");
        conversationCollider.enabled = false;
        // DelayedLeave is called by name through Invoke, so renaming it breaks the delayed
        // teardown.
        Invoke("DelayedLeave", 0.9f);
    }

    void DelayedLeave()
    {
        characterObject.graphicsPivot.gameObject.SetActive(false);
        characterObject.FinishGraphics();
        // Clears the fade that OnTurnEnds starts just before calling CharacterLeaves.
        GameManager.Instance.ActivateFade(false, .7f);
        WaterManager.Instance.StartDarkMode();
    }



}
