/*
 * Shows the splash window for a fixed time and then loads the main scene. Start runs as a
 * coroutine: it opens the window, waits SplashScreenDuration seconds and closes it. The scene load
 * happens in OnWindowClosed, after the window reports it has closed.
 */
using Assets.DiceApp.Scripts.Presentation.Windowing;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.DiceApp.Scripts.Presentation.SplashScreen
{
    [RequireComponent(typeof(Window))]
    public class SplashScreenPresenter : MonoBehaviour
    {
        public float SplashScreenDuration;
        public string MainSceneName;
        
        private Window window;

        public void Awake()
        {
            window = GetComponent<Window>();
        }

        public IEnumerator Start()
        {
            window.Open();

            yield return new WaitForSeconds(SplashScreenDuration);

            window.Close();
        }

        public void OnWindowOpening()
        {
        }

        public void OnWindowClosed()
        {
            SceneManager.LoadScene(MainSceneName);
        }
    }
}
