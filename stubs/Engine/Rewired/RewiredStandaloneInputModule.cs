// Stand-in for Rewired's UI input module (Rewired.Integration.UnityUI.RewiredStandaloneInputModule).
using UnityEngine;

namespace Rewired.Integration.UnityUI
{
    public class RewiredStandaloneInputModule : MonoBehaviour
    {
        public bool allowMouseInput = true;
    }
}
