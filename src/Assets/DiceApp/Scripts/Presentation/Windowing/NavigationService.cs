/*
 * Acts as the single navigation entry point over the dialog and screen managers. Dialog calls are
 * forwarded to DialogManager, screen calls to ScreenManager, and the state properties read
 * straight through. Going up or back closes a dialog while any dialog is not closed, and only
 * moves the screen up once every dialog is closed. GetTopOpenWindow prefers the top open dialog
 * and falls back to the current screen.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public class NavigationService
    {
        private readonly DialogManager dialogManager;
        private readonly ScreenManager screenManager;

        public NavigationService
        (
            ScreenManager screenManager,
            DialogManager dialogManager
        )
        {
            this.screenManager = screenManager;
            this.dialogManager = dialogManager;
        }

        public void OpenDialog(DialogCode dialogCode)
        {
            dialogManager.OpenDialog(dialogCode);
        }

        public void CloseDialog(DialogCode dialogCode)
        {
            dialogManager.CloseDialog(dialogCode);
        }

        public void OpenDialogImmediate(DialogCode dialogCode)
        {
            dialogManager.OpenDialogImmediate(dialogCode);
        }

        public void CloseDialogImmediate(DialogCode dialogCode)
        {
            dialogManager.CloseDialogImmediate(dialogCode);
        }

        public bool IsInTransition
        {
            get { return screenManager.IsInTransition; }
        }

        public ScreenCode CurrentScreenCode
        {
            get { return screenManager.CurrentScreenCode; }
        }

        public ScreenCode NextScreenCode
        {
            get { return screenManager.NextScreenCode; }
        }

        public bool AreAllDialogsClosed
        {
            get { return dialogManager.AreAllDialogsClosed; }
        }

        public void NavigateUp()
        {
            // Any dialog that is not in the Closed state blocks screen navigation.
            // GetTopOpenDialog only returns a dialog that IsOpenOrOpening accepts, so the result
            // can be null, and then the press does nothing.
            if (!dialogManager.AreAllDialogsClosed)
            {
                Window dialog = dialogManager.GetTopOpenDialog();
                if (dialog != null)
                {
                    dialog.Close();
                }
            }
            else
            {
                screenManager.NavigateUp();
            }
        }

        /// <summary>
        /// Back behaves exactly like up.
        /// </summary>
        public void NavigateBack()
        {
            NavigateUp();
        }

        public void NavigateToScreenImmediate(ScreenCode nextScreenCode)
        {
            screenManager.NavigateToScreenImmediate(nextScreenCode);
        }

        public void NavigateToScreen(ScreenCode nextScreenCode)
        {
            screenManager.NavigateToScreen(nextScreenCode);
        }

        public Window GetTopOpenWindow()
        {
            // If GetTopOpenDialog returns null, the current screen is returned instead.
            return dialogManager.GetTopOpenDialog() ?? screenManager.GetCurrentScreen();
        }
    }
}
