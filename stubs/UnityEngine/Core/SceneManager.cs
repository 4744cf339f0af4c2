// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: LoadScene drops the scene's objects and builds the
// named scene with the builder registered through Driver.RegisterScene (at the end of the frame when called in one).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            UnityEngine.StandIn.Driver.LoadScene(sceneName);
        }
    }
}
