// Stand-in for Unity's UnityEngine.UI.ToggleGroup: of its active toggles at most one is on; unless allowSwitchOff,
// clicking the toggle that is on keeps it on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool m_AllowSwitchOff = false;

        [NonSerialized]
        private List<Toggle> toggles;

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!Toggles.Contains(toggle))
            {
                Toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            Toggles.Remove(toggle);
        }

        internal bool AnyOtherToggleOn(Toggle except)
        {
            return Toggles.Any(toggle => toggle != null && toggle != except && toggle.isOn);
        }

        // Switches off every other registered toggle that is on.
        internal void NotifyToggleOn(Toggle toggle, bool sendCallback)
        {
            foreach (Toggle other in Toggles.ToArray())
            {
                if (other != null && other != toggle && other.isOn)
                {
                    other.Set(false, sendCallback);
                }
            }
        }

        private List<Toggle> Toggles
        {
            get { return toggles ?? (toggles = new List<Toggle>()); }
        }
    }
}
