// Stand-in for the Rewired input plug-in's ReInput (Rewired namespace): the players and the input clock.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly TimeHelper time = new TimeHelper();

        public sealed class PlayerHelper
        {
            readonly List<Player> all = new List<Player> { new Player("Player") };

            public Player GetPlayer(string name) => all.Find(p => p.name == name);
        }

        public sealed class TimeHelper
        {
            public float unscaledTime => UnityEngine.Time.unscaledTime;
        }
    }
}
