// Stand-in for Unity's scene manager: a load acts at the end of the frame, destroys what was not
// kept with DontDestroyOnLoad and hands the new scene to the host, which builds its objects.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static Scene active;
        static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            active = new Scene { name = pending };
            pending = null;
            Engine.DestroyObjects(Engine.objects.Where(o => !o.dontDestroyOnLoad && o.transform.parent == null).ToList());
            Engine.Print("scene loaded: " + active.name);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            active = default;
            pending = null;
        }
    }
}
