//  ===================================================================
//  STAND-IN for the Unity engine, not Unity itself: only the members the FMC scripts call,
//  so that they build and run outside the editor. example/ plays the player loop's part.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        //  calls the named method (public or not) on this component, as Unity's SendMessage does
        public void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Mathf
    {
        public static int Abs(int value) { return Math.Abs(value); }
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
        public static int RoundToInt(float value) { return (int)Math.Round(value); }
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }
}
