// Plain stand-in of the Unity runtime's player loop, not Unity: the host lays out objects, runs
// frames with the keys held, and reads the screen in words in place of a renderer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Runtime
    {
        public static readonly List<GameObject>               objects  = new List<GameObject>();
        private static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static void Frame(float step, params KeyCode[] held)
        {
            Time.deltaTime = step;
            Input.hold(held);
            List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts.Where(s => !s.awoken))
            {
                s.awoken = true;
                s.send("Awake");
            }
            foreach (MonoBehaviour s in scripts.Where(s => !s.started))
            {
                s.started = true;
                s.send("Start");
            }
            foreach (MonoBehaviour s in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                s.send("Update");
            }
            // Unity sends OnTriggerEnter in its physics step before Update, and only where a
            // trigger collider and a Rigidbody take part. This runs after Update, for any two
            // overlapping colliders.
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            foreach (Collider a in colliders)
            {
                foreach (Collider b in colliders.Where(b => b != a))
                {
                    if (!a.overlaps(b))
                    {
                        contacts.Remove((a, b));
                    }
                    else if (contacts.Add((a, b)))
                    {
                        foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>())
                        {
                            s.send("OnTriggerEnter", b);
                        }
                    }
                }
            }
        }

        /// <summary>Each sprite that would be drawn, left to right.</summary>
        public static IEnumerable<SpriteRenderer> Drawn()
        {
            return objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<SpriteRenderer>())
                          .Where(r => r != null && r.sprite != null)
                          .OrderBy(r => r.transform.position.x).ThenBy(r => r.sortingOrder);
        }

        public static string Screen()
        {
            return string.Join("\n", Drawn().GroupBy(r => r.transform.position.x).Select(g => $"{g.Key,5:0.##}: "
                + string.Join(" | ", g.Select(r => r.sprite.name
                    + (r.color.Equals(new Color(1, 1, 1, 1)) ? "" : " colour " + r.color)
                    + (r.transform.localScale.x == 1 ? "" : $" scale {r.transform.localScale.x:0.##}")
                    + (r.flipX ? " flipped" : "")))));
        }
    }
}
