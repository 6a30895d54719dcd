// Stand-in for the Unity engine, not Unity's own code: the frame loop, messages, coroutines, the
// small 2D physics and Instantiate, plus the host calls (not Unity's) with which the example and
// the tests run frames, hold input, keep prefabs out of the scene and clear the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Coroutine
        {
            public System.Collections.IEnumerator routine;
            public MonoBehaviour owner;
            public string name;
            public int frame;
            public float due;
            public bool stopped;
        }

        const float Gravity = 9.81f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(BoxCollider2D, BoxCollider2D)> contacts = new List<(BoxCollider2D, BoxCollider2D)>();
        internal static int frame;

        /// <summary>
        /// One frame of 0.02 s times Time.timeScale: wake, FixedUpdate, physics, Update, coroutines,
        /// then destroyed objects leave.
        /// </summary>
        public static void RunFrame()
        {
            frame++;
            // Unlike Unity, where deltaTime is the real frame time and FixedUpdate may run zero or
            // several times per frame, each frame here advances exactly 0.02 s times timeScale and
            // runs FixedUpdate once.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Wake();
            Call("FixedUpdate");
            Physics();
            Call("Update");
            foreach (var coroutine in coroutines.ToArray())
            {
                if (!coroutine.stopped && coroutine.frame < frame && Time.time + 1e-4f >= coroutine.due)
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.stopped);
            foreach (var gone in objects.Where(o => o.destroyed).ToArray())
            {
                gone.transform.SetParent(null);
                objects.Remove(gone);
            }
        }

        /// <summary>
        /// Takes the object and its children out of the scene, to be copied by Instantiate.
        /// </summary>
        public static void KeepAsPrefab(GameObject prefab)
        {
            foreach (var item in prefab.Hierarchy())
            {
                item.prefab = true;
                objects.Remove(item);
                pending.RemoveAll(b => b.gameObject == item);
            }
        }

        /// <summary>
        /// A button pressed now reads as down on the next frame only.
        /// </summary>
        public static void SetButton(string buttonName, bool held)
        {
            if (!held)
            {
                Input.heldSince.Remove(buttonName);
            }
            else if (!Input.heldSince.ContainsKey(buttonName))
            {
                Input.heldSince[buttonName] = frame + 1;
            }
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void ClearScene()
        {
            objects.Clear();
            pending.Clear();
            coroutines.Clear();
            contacts.Clear();
            Input.heldSince.Clear();
            Input.axes.Clear();
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>
        /// Unity calls Awake and OnEnable inside AddComponent or Instantiate; this stub waits for
        /// the start of the next frame and calls Start in the same pass.
        /// </summary>
        static void Wake()
        {
            var woken = pending.Where(b => b.gameObject.activeInHierarchy).ToList();
            pending.RemoveAll(woken.Contains);
            foreach (var behaviour in woken)
            {
                behaviour.awake = true;
                Invoke(behaviour, "Awake", null);
                if (behaviour.enabled)
                {
                    Invoke(behaviour, "OnEnable", null);
                }
            }
            foreach (var behaviour in woken)
            {
                Invoke(behaviour, "Start", null);
            }
            // No camera here: every sprite counts as in view on its first frame.
            foreach (var item in objects.Where(o => !o.seen && o.activeInHierarchy && o.GetComponent<SpriteRenderer>() != null).ToArray())
            {
                item.seen = true;
                Send(item, "OnBecameVisible", null);
            }
        }

        static void Call(string methodName)
        {
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                if (behaviour.awake && behaviour.enabled)
                {
                    Invoke(behaviour, methodName, null);
                }
            }
        }

        internal static void Send(GameObject target, string methodName, object value)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.enabled)
                {
                    Invoke(behaviour, methodName, value);
                }
            }
        }

        /// <summary>
        /// Calls the method of that name, private ones included, taking no argument or the value, and
        /// returns what it returns.
        /// </summary>
        internal static object Invoke(Behaviour behaviour, string methodName, object value)
        {
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var parameters = method.GetParameters();
                    if (method.Name == methodName && (value == null ? parameters.Length == 0 : parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value)))
                    {
                        return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
                    }
                }
            }
            return null;
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.stopped = true;
                return;
            }
            coroutine.frame = frame;
            coroutine.due = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void StopCoroutines(GameObject item)
        {
            foreach (var coroutine in coroutines.Where(c => c.owner.gameObject == item))
            {
                coroutine.stopped = true;
            }
        }

        /// <summary>
        /// Far simpler than Unity's 2D physics: only dynamic bodies move, under gravity 9.81 with
        /// no gravity scale or mass. A body stops only on top of a solid box and passes through
        /// sides and undersides.
        /// </summary>
        static void Physics()
        {
            float dt = Time.deltaTime;
            var boxes = Active<BoxCollider2D>();
            foreach (var body in Active<Rigidbody2D>())
            {
                if (body.bodyType != RigidbodyType2D.Dynamic)
                {
                    continue;
                }
                var velocity = body.velocity;
                velocity.y -= Gravity * dt;
                var next = body.position + velocity * dt;
                var own = body.GetComponent<BoxCollider2D>();
                // Lands on top of a solid box outside its own hierarchy; friction slows it there.
                var grounds = own == null || own.isTrigger ? new List<BoxCollider2D>() : boxes.Where(b => !b.isTrigger && Root(b) != Root(own));
                foreach (var ground in grounds)
                {
                    float top = ground.center.y + ground.half.y;
                    if (velocity.y <= 0 && body.position.y - own.half.y >= top - 1e-3f && next.y - own.half.y <= top
                        && Math.Abs(next.x - ground.center.x) < own.half.x + ground.half.x)
                    {
                        next.y = top + own.half.y;
                        velocity.y = 0;
                        velocity.x = Math.Sign(velocity.x) * Math.Max(0, Math.Abs(velocity.x) - 0.4f * Gravity * dt);
                        break;
                    }
                }
                body.velocity = velocity;
                body.position = next;
            }

            var touching = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (Root(boxes[i]) != Root(boxes[j]) && boxes[i].Overlaps(boxes[j]))
                    {
                        touching.Add((boxes[i], boxes[j]));
                    }
                }
            }
            // OnTriggerEnter2D and OnTriggerStay2D go to both objects, but this stub never sends
            // OnTriggerExit2D, which Unity does.
            foreach (var (a, b) in touching.Where(pair => pair.Item1.isTrigger || pair.Item2.isTrigger))
            {
                string message = contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
            // Of the collision messages, only OnCollisionExit2D is sent; Unity also sends
            // OnCollisionEnter2D and OnCollisionStay2D.
            foreach (var (a, b) in contacts.Except(touching).Where(pair => !pair.Item1.isTrigger && !pair.Item2.isTrigger))
            {
                Send(a.gameObject, "OnCollisionExit2D", new Collision2D(b.gameObject));
                Send(b.gameObject, "OnCollisionExit2D", new Collision2D(a.gameObject));
            }
            contacts = touching;
        }

        static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static Transform Root(Component component)
        {
            var root = component.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return root;
        }

        /// <summary>
        /// Copies the object and its children with their components' field values; references into
        /// the copied hierarchy point at the copies. The copy is active and in the scene.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            var copies = new Dictionary<object, object>();
            var copy = CopyObjects(original, copies);
            copy.active = true;
            foreach (var pair in copies.Where(p => p.Key is Component))
            {
                for (var type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false)))
                    {
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out var redirected) ? redirected : value);
                    }
                }
            }
            return copy;
        }

        static GameObject CopyObjects(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copies[original] = copy;
            foreach (var component in original.components)
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in original.transform.children)
            {
                CopyObjects(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }
}
