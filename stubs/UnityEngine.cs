// Stand-in for the Unity engine: only the members the scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Every object made, for FindObjectOfType
        static readonly List<Object> scene = new List<Object>();

        public string name;

        public Object()
        {
            scene.Add(this);
        }

        /// <summary>
        /// Unity also treats a destroyed object as false; this stub tests only for null, so an
        /// object passed to Destroy still counts as true.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return scene.OfType<T>().FirstOrDefault();
        }

        public static void Destroy(Object obj)
        {
            scene.Remove(obj);
        }
    }

    public class Component : Object
    {
        public Transform transform = new Transform();

        // Calls the named method, private ones too, as the engine sends Update
        public void SendMessage(string methodName)
        {
            // A method that is not found is skipped here without a word, while Unity by default
            // logs an error when nothing receives the message.
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x, y, z;

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Playing clip '" + clip.name + "' at " + transform.position);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time
    {
        // Set by the host each frame
        public static float time;
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
