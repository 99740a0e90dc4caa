// Stand-in for the Unity engine: camera, plain physics, and named placeholders for art, sound and UI.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's ScreenPointToRay, this ignores the camera's field of view and the real screen
    /// size.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Une perspective simple : un écran de 800 x 600, 60 degrés de haut
        public Ray ScreenPointToRay(Vector3 point)
        {
            const float tan30 = 0.57735f;
            var dir = new Vector3((point.x / 400 - 1) * tan30 * 4 / 3, (point.y / 300 - 1) * tan30, 1);
            return new Ray { origin = transform.position, direction = transform.rotation * dir.normalized };
        }
    }

    // Une masse de 1
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        // Une force tenue pendant un pas de physique
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    static class Physics
    {
        internal static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        // Les corps bougent, tombent et s'arrêtent au sol (y = 0); deux colliders qui se touchent préviennent leurs scripts
        internal static void Step()
        {
            foreach (var body in GameObject.Live<Rigidbody>().Where(b => !b.isKinematic))
            {
                if (body.useGravity) body.velocity.y -= 9.81f * Time.fixedDeltaTime;
                var p = body.transform.position + body.velocity * Time.fixedDeltaTime;
                // Unity has no built-in ground, but here every moving body stops at y = 0 and
                // loses all its velocity.
                if (p.y < 0)
                {
                    p.y = 0;
                    body.velocity = new Vector3();
                }
                body.transform.position = p;
            }
            var colliders = GameObject.Live<SphereCollider>();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (Vector3.Distance(pair.Item1.transform.position, pair.Item2.transform.position) > pair.Item1.radius + pair.Item2.radius) continue;
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    // Unlike Unity, this sends OnCollisionEnter when any two sphere colliders
                    // touch, even with no Rigidbody (the den) or with both kinematic, and bodies
                    // pass through each other.
                    Hit(pair.Item1, pair.Item2);
                    Hit(pair.Item2, pair.Item1);
                }
            touching = now;
        }

        static void Hit(Component self, Component other)
        {
            foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                m.Send("OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;

        // Pas de son ici
        public void Play() { }
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    // Nommé par deux scripts; rien n'y est appelé
    public static class SceneManager { }
}
