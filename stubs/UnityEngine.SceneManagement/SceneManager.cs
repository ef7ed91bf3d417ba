// Stand-in for UnityEngine.SceneManagement: the scenes the host registers, in build order. A load
// happens at the end of the frame; an async load waits there while allowSceneActivation is false.
using StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Host.SceneCount; } }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.SceneName(Host.ActiveSceneIndex), buildIndex = Host.ActiveSceneIndex };
        }

        public static void LoadScene(string sceneName) { LoadScene(Index(sceneName)); }

        public static void LoadScene(int sceneBuildIndex) { Host.RequestLoad(Check(sceneBuildIndex)); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Index(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            Host.RequestAsync(op, Check(sceneBuildIndex));
            return op;
        }

        private static int Index(string sceneName)
        {
            int index = Host.SceneIndex(sceneName);
            // A scene not in the build throws here and in Check; Unity logs an error and loads
            // nothing instead.
            if (index < 0) throw new System.ArgumentException("Scene '" + sceneName + "' is not in the build");
            return index;
        }

        private static int Check(int index)
        {
            if (index < 0 || index >= Host.SceneCount) throw new System.ArgumentException("Scene index " + index + " is not in the build");
            return index;
        }
    }
}
