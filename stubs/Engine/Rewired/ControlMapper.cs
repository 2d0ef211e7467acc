// Stand-in for Rewired's Control Mapper UI (Rewired.UI.ControlMapper): opened and closed, with its language data.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
    public class ControlMapper : MonoBehaviour
    {
        public class LanguageData : ScriptableObject { }

        public LanguageData language { get; set; }
        public bool isOpen { get; private set; }

        public void Open() { isOpen = true; }

        public void Close(bool save) { isOpen = false; }
    }
}
