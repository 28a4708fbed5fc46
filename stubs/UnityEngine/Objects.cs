// Stand-in for the Unity engine: scene objects and the components that the game's scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Copies the object with its children and components into the scene
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Now, or after t seconds of game time
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.After(t, null, false, () => { Destroy(obj); return null; });
            }
            else if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                Engine.Unlist(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Nothing is called on the new component here, while Unity runs Awake at once on an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.Find(c => c is T) is T found ? found : default(T);

        // Active objects only
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        /// <summary>
        /// Any tag string is accepted here, and an unknown one gives null or an empty array,
        /// whereas Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            for (int i = 1; i < components.Count; i++)
            {
                copy.components.Add(components[i].CopyTo(copy));
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Field by field, bound to the new object
        internal Component CopyTo(GameObject owner)
        {
            // References to objects inside the original still point there in the copy, whereas
            // Unity's Instantiate redirects them to the matching parts of the copy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Keeps the local position and rotation
        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position and rotation instead, changing the
            // local ones.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        // Both in its own axes
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void StopAllCoroutines() => Engine.Stop(this);

        // Goes on while the behaviour is disabled
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.After(time, this, false, () => { Send(methodName); return repeatRate; });

        // Messages are found by name, private ones too
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A box at the object's position: half size wide, or radius for a sphere
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 extent => default(Vector3);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 extent => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 extent => new Vector3(radius, radius, radius);
    }

    public class Collision
    {
        internal Collider other;

        public Transform transform => other.transform;
        public GameObject gameObject => other.gameObject;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Material : Object
    {
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        // The state it last played
        public string state;

        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;

        public MainModule main => new MainModule { system = this };

        // Writes through to its system
        public struct MainModule
        {
            internal ParticleSystem system;

            public Color startColor { set => system.startColor = value; }
        }
    }
}
