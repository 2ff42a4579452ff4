// Stand-in for the smaller Unity engine modules the scripts name: UnityEngine.U2D (SpriteAtlas),
// UnityEngine.AI (NavMesh: plain, a straight path with no obstacles), UnityEngine.SceneManagement
// (loading a scene finishes and adds nothing, as no engine scenes are written),
// UnityEngine.Assertions, UnityEngine.Event, and the editor's AssetDatabase, which loads from the
// project's Assets folder through UnityStandIn.Placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Event
    {
        public static Event current { get; set; }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public string tag;
        public List<Sprite> sprites = new List<Sprite>();
        public int spriteCount => sprites.Count;
        public Sprite GetSprite(string spriteName) => sprites.Find(s => s != null && s.name == spriteName);
    }

    public static class SpriteAtlasManager
    {
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;

        /// <summary>What Unity does when a sprite of a late-bound atlas is first needed.</summary>
        internal static bool Request(string tag, Action<SpriteAtlas> callback)
        {
            if (atlasRequested == null) return false;
            atlasRequested(tag, callback);
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public bool hit;
    }

    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_corners = new Vector3[0];
        public Vector3[] corners => m_corners;
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { m_corners = new Vector3[0]; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // A path is always found: straight from source to target, marked complete, whatever
            // areaMask is. Unity returns false, or a partial path, when the navmesh does not
            // connect the two points.
            path.m_corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Always a hit at the source position itself, whatever maxDistance and areaMask are.
            // Unity snaps to the nearest navmesh point and returns false when none lies within
            // maxDistance.
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; set; }
        public bool isStopped { get; set; }
        /// <summary>
        /// The target is only stored, so the agent never moves. Unity starts moving the agent along
        /// a path.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
        public string path { get; internal set; }
        public bool isLoaded => true;
    }

    public static class SceneManager
    {
        private static Scene s_active = new Scene { name = "Boot", path = "" };

        public static Scene GetActiveScene() => s_active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The active scene changes at once, even in Additive mode. In Unity, LoadScene
            // finishes in the next frame, and an additive load leaves the active scene as it was.
            s_active = new Scene { name = System.IO.Path.GetFileNameWithoutExtension(sceneName), path = sceneName };
            Time.LevelLoaded();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            int frame = Time.frameCount;
            var op = new AsyncOperation();
            bool loaded = false;
            op.m_IsDone = () =>
            {
                if (!loaded && Time.frameCount > frame)
                {
                    LoadScene(sceneName, mode);
                    loaded = true;
                }
                return loaded;
            };
            return op;
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) Debug.LogError("Assertion failed"); }
        public static void IsTrue(bool condition, string message) { if (!condition) Debug.LogError("Assertion failed: " + message); }
        public static void IsFalse(bool condition) => IsTrue(!condition);
        public static void IsNotNull(object value) => IsTrue(value != null);
        public static void AreEqual<T>(T expected, T actual) => IsTrue(EqualityComparer<T>.Default.Equals(expected, actual));
    }
}

namespace UnityEditor
{
    /// <summary>The editor's asset loader, reading the project's Assets folder.</summary>
    public static class AssetDatabase
    {
        public static T LoadAssetAtPath<T>(string assetPath) where T : UnityEngine.Object =>
            UnityStandIn.Placeholders.Load(assetPath, typeof(T)) as T;

        public static UnityEngine.Object LoadAssetAtPath(string assetPath, Type type) =>
            UnityStandIn.Placeholders.Load(assetPath, type);
    }
}
