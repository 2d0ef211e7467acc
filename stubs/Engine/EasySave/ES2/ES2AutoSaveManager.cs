// Stand-in for Easy Save 2's ES2AutoSaveManager component: ES2Init registers a handler for its type;
// the game puts none in its scenes.
using UnityEngine;

public class ES2AutoSaveManager : MonoBehaviour { }
