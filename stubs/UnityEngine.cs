// A stand-in for the Unity engine and TextMesh Pro, not the engine: only the members that src/ and
// example/ call, each doing its work, and Moteur, the host's side, which runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public sealed class GameObject
    {
        // The objects of the loaded scene.
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> composants = new List<Component>();

        public string name;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Unity's Find only returns active objects. This stub has no active state and returns the
        /// first object created with that name.
        /// </summary>
        public static GameObject Find(string name) => scene.Find(o => o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T composant = new T { gameObject = this };
            composants.Add(composant);
            return composant;
        }

        public T GetComponent<T>() where T : Component => composants.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity's SendMessage requires a receiver by default and logs an error when no script has
        /// the method; here a missing method is skipped silently.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in composants.OfType<MonoBehaviour>())
            {
                script.GetType().GetMethod(methodName, Moteur.methodes)?.Invoke(script, new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public string name => gameObject.name;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Canvas : Behaviour
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parametres = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parametres[name] = value;

        public bool GetBool(string name) => (bool)parametres.GetValueOrDefault(name, false);

        public void SetFloat(string name, float value) => parametres[name] = value;

        public float GetFloat(string name) => (float)parametres.GetValueOrDefault(name, 0f);
    }

    public class WaitForSeconds
    {
        internal readonly float secondes;

        public WaitForSeconds(float seconds) => secondes = seconds;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool demarre;

        /// <summary>
        /// The coroutine runs to its first yield at once, as in Unity, but only a WaitForSeconds
        /// yield works here. Unity also accepts yield return null and other yield instructions.
        /// </summary>
        public void StartCoroutine(string methodName) => Moteur.Reprendre((IEnumerator)GetType().GetMethod(methodName, Moteur.methodes).Invoke(this, null));
    }

    public static class Input
    {
        static readonly HashSet<string> touches = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(string name) => touches.Contains(name);

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        // The host presses a key or holds an axis for the coming frame only.
        public static void Presser(string touche) => touches.Add(touche);

        public static void Tenir(string axe, float valeur) => axes[axe] = valeur;

        internal static void Relacher()
        {
            touches.Clear();
            axes.Clear();
        }
    }

    public static class Application
    {
        public static bool quitte { get; internal set; }

        /// <summary>
        /// This only sets the flag; nothing stops until the host's loop reads it.
        /// </summary>
        public static void Quit() => quitte = true;
    }

    // The host's side of the engine: it starts the game and runs one frame at a time.
    public static class Moteur
    {
        public const float dureeImage = 0.125f;

        internal const BindingFlags methodes = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static float temps;

        static readonly List<(IEnumerator routine, float reveil)> routines = new();

        public static void Demarrer(string premiereScene)
        {
            temps = 0;
            Application.quitte = false;
            SceneManager.LoadScene(premiereScene);
            Charger();
        }

        // One frame: Start, the host's events, Update, the coroutines that are due, the physics,
        // then a pending scene load. Says whether a scene was loaded.
        public static bool Image(Action evenements)
        {
            List<MonoBehaviour> scripts = GameObject.scene.SelectMany(o => o.composants.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.demarre))
            {
                script.demarre = true;
                Appeler(script, "Start");
            }
            evenements?.Invoke();
            foreach (MonoBehaviour script in scripts)
            {
                Appeler(script, "Update");
            }
            foreach (var r in routines.Where(r => r.reveil <= temps).ToList())
            {
                routines.Remove(r);
                Reprendre(r.routine);
            }
            foreach (Rigidbody2D corps in GameObject.scene.Select(o => o.GetComponent<Rigidbody2D>()).Where(c => c != null))
            {
                Transform t = corps.GetComponent<Transform>();
                t.position = (Vector2)t.position + corps.velocity * dureeImage;
            }
            temps += dureeImage;
            Input.Relacher();
            return Charger();
        }

        internal static void Reprendre(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, temps + ((WaitForSeconds)routine.Current).secondes));
            }
        }

        static void Appeler(MonoBehaviour script, string methode) => script.GetType().GetMethod(methode, methodes)?.Invoke(script, null);

        // Every object of the scene goes, with its coroutines, and the host's builder makes the next.
        static bool Charger()
        {
            if (SceneManager.enAttente == null)
            {
                return false;
            }
            GameObject.scene.Clear();
            routines.Clear();
            SceneManager.active = new Scene { name = SceneManager.enAttente };
            SceneManager.enAttente = null;
            SceneManager.constructeurs[SceneManager.active.name]();
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The host's builder for each scene name.
        public static readonly Dictionary<string, Action> constructeurs = new Dictionary<string, Action>();

        internal static Scene active;

        internal static string enAttente;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => enAttente = sceneName;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;
    }
}
