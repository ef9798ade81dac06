// Stand-in for the Unity engine, not the engine itself: the scene's objects and their components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>().FirstOrDefault();

        /// <summary>True where the object is there.</summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public int layer;

        /// <summary>A new object joins the scene, at the origin.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>
        /// Only flips the flag: Unity would also send OnEnable or OnDisable, which this stub never
        /// does.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, where Unity sends them at once; the script's
            // first call is the Start that Engine.Frame sends.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: setting it keeps localPosition, so the world position moves, whereas
        /// Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Turns by angle degrees about axis, taken in the object's own frame.</summary>
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    /// <summary>The only shape of collider; every collider is a trigger.</summary>
    public class SphereCollider : Collider
    {
        public float radius = .5f;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;

        /// <summary>This renderer's own copy of its material, made at the first read after another was set.</summary>
        public Material material
        {
            get => sharedMaterial.owner == this ? sharedMaterial : sharedMaterial = new Material(sharedMaterial, this);
            set => sharedMaterial = value;
        }
    }

    public class Material : Object
    {
        /// <summary>How many materials have been made, loaded or copied.</summary>
        public static int made;
        internal readonly MeshRenderer owner;
        public Color color = Color.white;

        public Material() => made++;

        internal Material(Material source, MeshRenderer owner) : this()
        {
            name = source.name + " (Instance)";
            color = source.color;
            this.owner = owner;
        }
    }

    public class Texture2D : Object
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Mouse0 }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Has no members, unlike Unity's enum of the same name.
    /// </summary>
    public enum ShadowCastingMode { }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}
