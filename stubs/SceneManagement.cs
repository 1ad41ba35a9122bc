// Stand-in for the engine's scene loading (stubs/, see README): a load asked for is carried out at the end of the frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int buildIndex;

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadSceneAsync(World.SceneIndex(sceneName), mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= World.scenes.Count)
            {
                throw new System.ArgumentException("No scene with build index " + sceneBuildIndex + ".");
            }
            AsyncOperation op = new AsyncOperation { buildIndex = sceneBuildIndex };
            World.loads.Add(op);
            return op;
        }
    }
}
