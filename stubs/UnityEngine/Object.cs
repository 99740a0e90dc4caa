// Stand-in for the Unity engine (no rendering, no sound): objects, components, scripts and the frame loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Comme dans Unity, un objet détruit est égal à null
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Le clone et ses enfants, placés puis activés; les champs qui visent l'original visent le clone
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var clone = original.Clone(map, null);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Unlike Unity, where an inactive original gives an inactive clone, the clone is
            // always activated, so inactive prefabs come out live and run Awake and OnEnable here.
            clone.SetActive(true);
            return clone;
        }

        // À la fin de la frame, ou après t secondes; un second appel ne retarde pas le premier
        public static void Destroy(GameObject obj, float t = 0)
        {
            int at = Time.frame + Mathf.RoundToInt(t / Time.deltaTime);
            if (!Engine.doomed.TryGetValue(obj, out var due) || at < due) Engine.doomed[obj] = at;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool activeSelf = true;
        public string tag;
        public Transform transform;
        public GameObject gameObject => this;

        public GameObject(string name = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Un objet qui devient actif : Awake une fois puis OnEnable, pour lui et ses enfants actifs
        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            // Unlike Unity, deactivating never sends OnDisable.
            activeSelf = value;
            if (!was && activeInHierarchy) Enable();
        }

        void Enable()
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) m.Wake();
            foreach (var t in transform.children.ToList())
                if (t.gameObject.activeSelf) t.gameObject.Enable();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) m.Wake();
            return c;
        }

        internal static List<T> Live<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        internal GameObject Clone(Dictionary<Object, Object> map, Transform parent)
        {
            var g = new GameObject(name) { tag = tag, activeSelf = parent != null && activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.parent = parent;
            g.transform.local = transform.local;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => c != transform))
            {
                var copy = c.Copy();
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var t in transform.children) t.gameObject.Clone(map, g.transform);
            return g;
        }

        /// <summary>
        /// Unlike Unity, no OnDisable or OnDestroy message is sent; the tree is simply removed from
        /// the scene and marked destroyed.
        /// </summary>
        internal void Kill()
        {
            transform.parent = null;
            foreach (var t in transform.Tree().ToList())
            {
                all.Remove(t.gameObject);
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // L'objet lui-même d'abord, puis ses enfants
        public T GetComponentInChildren<T>() => transform.Tree().SelectMany(t => t.gameObject.components).OfType<T>().FirstOrDefault();

        internal Component Copy()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
    }

    // Les messages sont appelés par leur nom, même privés
    public class MonoBehaviour : Component
    {
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        internal void Wake()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
            Send("OnEnable");
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Vector3 local;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Unlike Unity, parent scale is ignored, so localScale never affects world position.
            get => parentTransform == null ? local : parentTransform.position + parentTransform.rotation * local;
            set => local = parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value;
        }

        // Changer de parent garde la position dans le monde
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);

        // World : la rotation passe avant la rotation actuelle; Self : après
        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            var q = Quaternion.Euler(x, y, z);
            rotation = relativeTo == Space.World ? q * rotation : rotation * q;
        }

        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
    }

    // La boucle du moteur, pour le lecteur et les tests
    public static class Engine
    {
        internal static Dictionary<GameObject, int> doomed = new Dictionary<GameObject, int>();

        // Une frame : Start, Update, la physique, les Destroy dus, puis le temps avance
        public static void Step()
        {
            // Unlike Unity, where FixedUpdate and physics run before Update, Update runs before
            // physics here, and FixedUpdate and LateUpdate are never sent.
            var scripts = GameObject.Live<MonoBehaviour>();
            foreach (var m in scripts.Where(m => !m.started))
            {
                m.started = true;
                m.Send("Start");
            }
            foreach (var m in scripts)
                if (m.gameObject.activeInHierarchy) m.Send("Update");
            Physics.Step();
            foreach (var d in doomed.Where(d => d.Value <= Time.frame).ToList())
            {
                doomed.Remove(d.Key);
                d.Key.Kill();
            }
            Time.frame++;
            Input.down = false;
        }

        // Les frames de tant de secondes
        public static void Wait(float seconds)
        {
            for (int frame = Mathf.RoundToInt(seconds / Time.deltaTime); frame > 0; frame--) Step();
        }

        // Vide la scène et remet le temps à zéro
        public static void Clear()
        {
            GameObject.all.Clear();
            doomed.Clear();
            Physics.touching.Clear();
            Time.frame = 0;
            Input.down = false;
        }
    }
}
