// Stand-in for Rewired's controllers (Controller, Mouse, Keyboard, Joystick): when each was last used.
namespace Rewired
{
    public abstract class Controller
    {
        internal float lastActive;

        public float GetLastTimeActive() => lastActive;
    }

    public sealed class Mouse : Controller { }

    public sealed class Keyboard : Controller { }

    public sealed class Joystick : Controller { }
}
