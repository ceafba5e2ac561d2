// Stand-in for the libraries the scripts import beside the engine (virtual input, two script-language runtimes); not those libraries.
using System;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    // The on-screen sticks and buttons: they feed the same input state that Input reads.
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static bool GetButton(string name) => Input.GetButton(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
        public static bool GetButtonUp(string name) => Input.GetButtonUp(name);

        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
        public static void SetButtonDown(string name) => Input.SetButtonDown(name);
        public static void SetButtonUp(string name) => Input.SetButtonUp(name);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, int rhs) => lhs + rhs;
        public static string op_Addition(int lhs, string rhs) => lhs + rhs;
    }
}

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array a) => a.Length;
    }
}
