// Stand-in for the Unity engine: time, settings, input, scenes, and the host side that runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Job = (float due, UnityEngine.MonoBehaviour owner, bool routine, System.Func<float?> run);

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    // Kept in memory
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis that is not defined gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for it; values here change only through Engine.SetAxis.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    // The host side: runs the frames and holds the scene
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds the scene of each index
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int scene = -1;
        internal static int? pending;

        // Game-time timers: each returns the delay to its next run, or null when done
        static List<Job> jobs = new List<Job>();
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        // Takes the object out of the scene to serve as a prefab
        public static GameObject Prefab(GameObject gameObject)
        {
            Unlist(gameObject);
            return gameObject;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame(1 / 60f);
            }
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            GameObject[] now = objects.ToArray();
            foreach (MonoBehaviour behaviour in Behaviours(now))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            Contacts();
            foreach (MonoBehaviour behaviour in Behaviours(now))
            {
                if (behaviour.started)
                {
                    behaviour.Send("Update");
                }
            }
            RunJobs();
            if (pending != null)
            {
                scene = pending.Value;
                pending = null;
                while (objects.Count > 0)
                {
                    Unlist(objects[0]);
                }
                jobs.Clear();
                touching.Clear();
                if (scenes.TryGetValue(scene, out Action build))
                {
                    build();
                }
            }
        }

        // Enabled behaviours of active objects still in the scene, checked as they come
        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] list) => list.SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>()
            .Where(b => b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy);

        internal static void Stop(MonoBehaviour owner) => jobs.RemoveAll(job => job.owner == owner && job.routine);

        internal static void After(float delay, MonoBehaviour owner, bool routine, Func<float?> run) => jobs.Add((Time.time + delay, owner, routine, run));

        // Runs to the next yield; WaitForSeconds resumes after its time, any other yield next frame
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                After(routine.Current is WaitForSeconds wait ? wait.seconds : 0, owner, true, () => { Resume(owner, routine); return null; });
            }
        }

        static void RunJobs()
        {
            var due = jobs;
            jobs = new List<Job>();
            foreach (var job in due)
            {
                // Coroutines stop with their object's deactivation, invokes with its destruction
                if (job.owner != null && (!job.owner.gameObject.inScene || job.routine && !job.owner.gameObject.activeInHierarchy))
                {
                    continue;
                }
                if (job.due > Time.time)
                {
                    jobs.Add(job);
                    continue;
                }
                float? next = job.run();
                if (next != null)
                {
                    jobs.Add((job.due + next.Value, job.owner, job.routine, job.run));
                }
            }
        }

        // Enter messages when two boxes start to overlap; exit when trigger boxes part
        static void Contacts()
        {
            // Every enabled collider on an active object takes part here with no Rigidbody needed,
            // unlike Unity, where trigger and collision messages need a Rigidbody on at least one
            // of the two objects.
            List<Collider> all = objects.SelectMany(o => o.components).OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Vector3 d = all[i].transform.position - all[j].transform.position;
                    Vector3 reach = all[i].extent + all[j].extent;
                    if (Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z)
                    {
                        now[(all[i], all[j])] = touching.TryGetValue((all[i], all[j]), out bool trigger) ? trigger : all[i].isTrigger || all[j].isTrigger;
                    }
                }
            }
            foreach (var (pair, trigger) in now)
            {
                if (!touching.ContainsKey(pair))
                {
                    Touch(pair.Item1, pair.Item2, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                }
            }
            foreach (var (pair, trigger) in touching)
            {
                // Only trigger pairs get an exit message in this stub, unlike Unity, which also
                // sends OnCollisionExit when colliding objects stop touching.
                if (trigger && !now.ContainsKey(pair))
                {
                    Touch(pair.Item1, pair.Item2, "OnTriggerExit");
                }
            }
            touching = now;
        }

        // To every MonoBehaviour on both sides: the other's collider, or a collision with it
        static void Touch(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                foreach (Component component in self.gameObject.components.ToArray())
                {
                    (component as MonoBehaviour)?.Send(message, message == "OnCollisionEnter" ? new Collision { other = other } : other);
                }
            }
        }

        // Takes an object and its children out of the scene
        internal static void Unlist(GameObject gameObject)
        {
            gameObject.inScene = false;
            objects.Remove(gameObject);
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Unlist(gameObject.transform.GetChild(i).gameObject);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Loads at the end of the frame
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
