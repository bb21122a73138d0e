// Stand-in for UnityEngine.SceneManagement: a scene is a builder that the host registered by name;
// loading happens at the start of the next frame, an async load waits for allowSceneActivation.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestSceneAsync(sceneName);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;

        public bool isDone { get; internal set; }

        public float progress
        {
            get { return isDone ? 1f : 0.9f; }
        }
    }
}
