// Stand-in for Rewired's Player: actions read by name (as written) from the host's feed, and its controllers.
using System.Collections.Generic;

namespace Rewired
{
    public sealed class Player
    {
        public readonly string name;
        public readonly ControllerHelper controllers = new ControllerHelper();

        internal Player(string name) { this.name = name; }

        public bool GetButtonDown(string actionName) => InputFeed.Read(InputFeed.Actions, actionName)?.down ?? false;
        public bool GetButton(string actionName) => (InputFeed.Read(InputFeed.Actions, actionName)?.value ?? 0f) != 0f;
        public bool GetButtonUp(string actionName) => InputFeed.Read(InputFeed.Actions, actionName)?.up ?? false;
        public float GetAxis(string actionName) => InputFeed.Read(InputFeed.Actions, actionName)?.value ?? 0f;

        public sealed class ControllerHelper
        {
            /// <summary>
            /// Both are fixed at true in this stub, whereas Rewired reports whether that device is
            /// assigned to the player.
            /// </summary>
            public bool hasMouse => true;
            public bool hasKeyboard => true;
            public Mouse Mouse => InputFeed.MouseDevice;
            public Keyboard Keyboard => InputFeed.KeyboardDevice;
            public int joystickCount => InputFeed.JoystickDevices.Count;
            public IList<Joystick> Joysticks => InputFeed.JoystickDevices.AsReadOnly();
        }
    }
}
