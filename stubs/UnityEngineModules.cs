// A plain stand-in for the Unity engine's navigation and scene modules; see UnityEngine.cs.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public bool isStopped;
        public float speed = 3.5f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) {
            Console.WriteLine(sceneName);
            World.sceneToLoad = sceneName;
        }
    }
}
