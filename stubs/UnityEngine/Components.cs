// Stand-in for the Unity engine: sprites, camera, sound, UI text, input, logging and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A blank placeholder: it has a name and no picture.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    // There is no sound device here: playing prints a line.
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("AudioSource " + gameObject.name + " plays");
        }
    }

    public enum KeyCode
    {
        W,
        A,
        S,
        D
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
