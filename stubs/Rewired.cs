// Stand-in for the Rewired input plug-in (stubs/, see README): players whose axes and buttons the host sets.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public sealed class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            // One Player per id, made on first ask.
            public Player GetPlayer(int playerId)
            {
                Player p;
                if (!byId.TryGetValue(playerId, out p))
                {
                    p = new Player();
                    byId[playerId] = p;
                }
                return p;
            }

            internal void Clear() => byId.Clear();
        }

        static readonly PlayerHelper helper = new PlayerHelper();

        public static PlayerHelper players => helper;

        // Drops every player (EngineHost.Reset).
        internal static void Reset() => helper.Clear();
    }

    public class Player
    {
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        readonly Dictionary<string, int> upFrame = new Dictionary<string, int>();

        // The value the host set (held until changed); 0 for an unknown name.
        public float GetAxis(string actionName)
        {
            float v;
            return axes.TryGetValue(actionName, out v) ? v : 0f;
        }

        public bool GetButtonDown(string actionName) => IsFrame(downFrame, actionName);
        public bool GetButtonUp(string actionName) => IsFrame(upFrame, actionName);

        public void SetAxis(string actionName, float value) => axes[actionName] = value;

        // Down during the next frame, up during the frame after it.
        public void PressButton(string actionName)
        {
            downFrame[actionName] = Time.frameCount + 1;
            upFrame[actionName] = Time.frameCount + 2;
        }

        static bool IsFrame(Dictionary<string, int> frames, string actionName)
        {
            int f;
            return frames.TryGetValue(actionName, out f) && f == Time.frameCount;
        }
    }
}
