/*
 * Forwards app-wide input to whichever window is on top of navigation: the Escape key, checked
 * each frame, becomes OnBackButtonPressed, and OnDeviceShook relays a shake. Delivery uses Unity's
 * SendMessage by method name, so a window's components receive it only if they define a method of
 * that name.
 */
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Global
{
    public class GlobalEventHandler : MonoBehaviour
    {
        private const string BackButtonPressedMessage = "OnBackButtonPressed";
        private const string DeviceShookMessage = "OnDeviceShook";

        private NavigationService navigation;

        public void Construct(NavigationService navigation)
        {
            this.navigation = navigation;
        }

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackButtonPressed();
            }
        }

        public void OnBackButtonPressed()
        {
            SendMessageToTopOpenWindow(BackButtonPressedMessage);
        }

        public void OnDeviceShook()
        {
            SendMessageToTopOpenWindow(DeviceShookMessage);
        }

        private void SendMessageToTopOpenWindow(string message)
        {
            Window window = navigation.GetTopOpenWindow();
            if (window != null)
            {
                // DontRequireReceiver lets a window without such a method ignore the message
                // instead of logging an error.
                window.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
