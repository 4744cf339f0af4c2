/*
 * Moves a GameObject's window through the states Opening, Open, Closing and Closed, kept in
 * CurrentState. Open and Close start a timed transition of TransitionDuration seconds and send
 * OnWindowOpening or OnWindowClosing to the object's components. Each frame, Update ends a
 * transition once its time is up and sends OnWindowOpen or OnWindowClosed. OpenImmediate and
 * CloseImmediate set the end state at once and send no message. A closed window's object is made
 * inactive.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public class Window : MonoBehaviour
    {
        private const string WindowOpeningMessage = "OnWindowOpening";
        private const string WindowOpenMessage = "OnWindowOpen";
        private const string WindowClosingMessage = "OnWindowClosing";
        private const string WindowClosedMessage = "OnWindowClosed";

        [Tooltip("Time in seconds the window takes to open or to close.")]
        public float TransitionDuration;

        private float transitionStartTime;

        public WindowState CurrentState { get; private set; }

        public void Open()
        {
            if (this.IsOpenOrOpening())
            {
                return;
            }

            if (CurrentState == WindowState.Closing)
            {
                // The close that this open interrupts still ends for its receivers.
                SendMessage(WindowClosedMessage, SendMessageOptions.DontRequireReceiver);
            }

            // The object is activated before the transition starts because Unity runs Update only
            // on active objects, and Update is what ends the transition.
            gameObject.SetActive(true);
            BeginTransition(WindowState.Opening);
            SendMessage(WindowOpeningMessage, SendMessageOptions.DontRequireReceiver);
        }

        public void Close()
        {
            if (this.IsClosedOrClosing())
            {
                return;
            }

            BeginTransition(WindowState.Closing);
            SendMessage(WindowClosingMessage, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Sets Open with no transition and no messages. This also abandons an Opening or Closing
        /// in progress, since Update then finds neither state.
        /// </summary>
        public void OpenImmediate()
        {
            gameObject.SetActive(true);
            CurrentState = WindowState.Open;
        }

        public void CloseImmediate()
        {
            CurrentState = WindowState.Closed;
            gameObject.SetActive(false);
        }

        public void Update()
        {
            if (CurrentState != WindowState.Opening && CurrentState != WindowState.Closing)
            {
                return;
            }

            // For example, a transition started at 2.0 with a duration of 0.25 ends on the first
            // Update at or after 2.25. With a duration of 0, it ends on the next Update.
            if (Time.time < transitionStartTime + TransitionDuration)
            {
                return;
            }

            if (CurrentState == WindowState.Opening)
            {
                CurrentState = WindowState.Open;
                SendMessage(WindowOpenMessage, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                CurrentState = WindowState.Closed;
                SendMessage(WindowClosedMessage, SendMessageOptions.DontRequireReceiver);

                // A receiver may have opened the window again.
                if (CurrentState == WindowState.Closed)
                {
                    gameObject.SetActive(false);
                }
            }
        }

        private void BeginTransition(WindowState state)
        {
            CurrentState = state;
            transitionStartTime = Time.time;
        }
    }
}
