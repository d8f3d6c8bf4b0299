// A plain stand-in for Unity's scene manager, not the engine itself: the start tells it how each
// named scene is built, and LoadScene builds it in place of the one loaded before.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>Each load of a scene is a scene of its own, told apart by its handle.</summary>
    public readonly record struct Scene(string name, int handle);

    public static class SceneManager
    {
        /// <summary>How each named scene is built: its objects, with their fields set as the inspector would.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly Scene dontDestroyOnLoad = new Scene("DontDestroyOnLoad", 0);
        static Scene active;
        static int loads;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys the loaded scene but for what DontDestroyOnLoad kept, then builds and wakes the named one.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.objects.Where(gameObject => gameObject.scene != dontDestroyOnLoad).ToList().ForEach(Object.Destroy);
            active = new Scene(sceneName, ++loads);
            int first = Engine.objects.Count;
            builders[sceneName]();
            Engine.Awaken(Engine.objects.Skip(first).ToArray());
        }
    }
}
