// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loading by build index, done at
// the end of the frame by EngineHost. Not Unity's code; written for this project.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.RequestScene(sceneBuildIndex);
        }
    }
}
