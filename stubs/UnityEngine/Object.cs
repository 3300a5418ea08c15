// Stand-in for the game engine's object model: objects, game objects and their components.
namespace UnityEngine
{
    using System.Reflection;

    /// <summary>Anything the engine keeps by name.</summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>Removes a component; the engine then calls its OnDestroy.</summary>
        public static void Destroy(Object obj)
        {
            SendMessage(obj, "OnDestroy");
        }

        /// <summary>Calls a message method such as Awake by name, public or not, as the engine does.</summary>
        internal static void SendMessage(Object obj, string message)
        {
            MethodInfo method = obj.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            method?.Invoke(obj, null);
        }
    }

    /// <summary>An object in the world: a name, a place and the components added to it.</summary>
    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
        }

        public Transform transform { get; } = new Transform();

        /// <summary>Creates the component on this object and calls its Awake.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            SendMessage(component, "Awake");
            return component;
        }
    }

    /// <summary>Part of a game object, sharing its place.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>Where an object stands.</summary>
    public class Transform
    {
        public Vector3 position;
    }
}
