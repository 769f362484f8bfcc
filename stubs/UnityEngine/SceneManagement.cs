// Stand-in for the engine's scene loading (UnityEngine.SceneManagement): the load happens at the start
// of the next frame, with the builder the host registered under that name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
