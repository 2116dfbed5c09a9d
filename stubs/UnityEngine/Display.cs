// Stand-in for the Unity engine: display parts and logs. Nothing is rendered, drawn or heard; these
// only hold the state that the scripts set.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class TrailRenderer : Component
    {
        public bool emitting = true;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public int renderQueue = 2000;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard error, away from the standard output that show prints; Unity
            // writes them to its Console and log.
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
