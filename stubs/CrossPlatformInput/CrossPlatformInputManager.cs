// Stand-in for Unity's Standard Assets CrossPlatformInputManager: the virtual axes and buttons that
// the on-screen controls set (here the start's touch command) and the player reads.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> downFrames = new Dictionary<string, int>();

        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static bool GetButtonDown(string name) => downFrames.GetValueOrDefault(name, -1) == Time.frameCount;

        public static void SetAxis(string name, float value) => axes[name] = value;
        // The button is down in the next frame only.
        public static void SetButtonDown(string name) => downFrames[name] = Time.frameCount + 1;
    }
}
