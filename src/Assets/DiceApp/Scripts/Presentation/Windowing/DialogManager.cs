/*
 * Keeps a registry of dialog windows keyed by DialogCode and opens, closes and queries them by
 * code. Dialogs added through AddDialog before Start are activated there and closed immediately,
 * so they begin in the closed state. Lookups use the dictionary indexer, so an unregistered code
 * throws KeyNotFoundException. Adding the same code twice throws ArgumentException.
 */
using Sirenix.OdinInspector;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    [HideMonoScript]
    public class DialogManager : MonoBehaviour
    {
        readonly Dictionary<DialogCode, Window> dialogs = new Dictionary<DialogCode, Window>(new DialogCodeComparer());

        public bool AreAllDialogsClosed
        {
            get
            {
                // Also true when no dialogs are registered. A dialog that is opening or closing
                // counts as not closed.
                return dialogs.Values.All(dialog => dialog.CurrentState == WindowState.Closed);
            }
        }

        public void Start()
        {
            foreach (Window dialog in dialogs.Values)
            {
                dialog.gameObject.SetActive(true);
                dialog.CloseImmediate();
            }
        }

        public void AddDialog(DialogCode dialogCode, Window window)
        {
            dialogs.Add(dialogCode, window);
        }

        public void OpenDialog(DialogCode dialogCode)
        {
            Window panel = GetPanel(dialogCode);
            panel.Open();
        }

        public void CloseDialog(DialogCode dialogCode)
        {
            Window panel = GetPanel(dialogCode);
            panel.Close();
        }

        public void OpenDialogImmediate(DialogCode dialogCode)
        {
            Window panel = GetPanel(dialogCode);
            panel.OpenImmediate();
        }

        public void CloseDialogImmediate(DialogCode dialogCode)
        {
            Window panel = GetPanel(dialogCode);
            panel.CloseImmediate();
        }

        public Window GetTopOpenDialog()
        {
            // "Top" means the last open or opening dialog in the dictionary's enumeration order,
            // not the most recently opened one. Returns null when none qualifies.
            return dialogs.Values.LastOrDefault(WindowExtensions.IsOpenOrOpening);
        }

        public IList<DialogCode> GetDialogCodes()
        {
            // Returns a new list, so callers can change it without affecting the registry.
            return dialogs.Keys.ToList();
        }

        public bool IsDialogOpenOrOpening(DialogCode dialogCode)
        {
            Window panel = dialogs[dialogCode];
            return panel.IsOpenOrOpening();
        }

        private Window GetPanel(DialogCode dialogCode)
        {
            return dialogs[dialogCode];
        }
    }
}
