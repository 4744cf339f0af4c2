/*
 * A per-frame component that advances the jerk sensor and exposes its latest jerk. It fires
 * deviceShookSignal when the jerk in the device's x-y plane exceeds a threshold derived from the
 * user's shake-sensitivity preference. A shake is considered only after a startup delay and a
 * minimum gap since the previous shake, and only while the shake-enabled preference is on.
 * Construct must run before the first Update.
 */
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Utility;
using System.Diagnostics;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.ShakeSensor
{
    public class ShakeSensor : MonoBehaviour
    {
        private ShakeSensorConfig config;
        private Signal deviceShookSignal;
        private PreferencesService preferences;
        private JerkSensor jerkSensor;

        private float previousShakeTime;

        public void Construct
        (
            ShakeSensorConfig config,
            JerkSensor jerkSensor,
            Signal deviceShookSignal, 
            PreferencesService preferences
        )
        {
            this.deviceShookSignal = deviceShookSignal;
            this.preferences = preferences;
            this.jerkSensor = jerkSensor;
            this.config = config;
        }

        public Vector3 Jerk { get; private set; }

        public void Update()
        {
            jerkSensor.Update(Time.deltaTime);
            Jerk = jerkSensor.Jerk;

            if (config.IsDebugGraphEnabled)
            {
                DebugToGraph();
            }

            // Timing is checked first. Within ShakeDelay seconds of a shake, or before
            // StartupDelay seconds of play time, the jerk is not compared at all.
            if (IsReadyForShake())
            {
                if (IsShake(jerkSensor.Jerk))
                {
                    // Recording the time here starts the cooldown that IsReadyForShake checks.
                    previousShakeTime = Time.time;
                    deviceShookSignal.Fire();
                }
            }
        }

        /// <summary>
        /// The Conditional attribute removes calls to this method when DEBUG is not defined, so
        /// IsDebugGraphEnabled only has an effect in DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugToGraph()
        {
            DebugGraph.MultiLog("Jerk", Color.red, CalculateJerkThreshold());
            DebugGraph.MultiLog("Jerk", Color.cyan, jerkSensor.Jerk.magnitude);
        }

        private bool IsShake(Vector3 jerk)
        {
            if (!preferences.GetIsShakeEnabled())
            {
                return false;
            }

            float threshold = CalculateJerkThreshold();

            // Only the x and y components count toward a shake; jerk along z is ignored.
            return new Vector2(jerk.x, jerk.y).magnitude > threshold;
        }

        private float CalculateJerkThreshold()
        {
            // A higher preference moves the threshold toward MaxShakeSensitivityJerk. For example,
            // min 10, max 2 and preference 0.25 give 10 + (2 - 10) * 0.25 = 8. Mathf.Lerp clamps
            // the preference to 0..1.
            return Mathf.Lerp(config.MinShakeSensitivityJerk, config.MaxShakeSensitivityJerk, preferences.GetShakeSensativity());
        }

        private bool IsReadyForShake()
        {
            // Both comparisons are strict and use Time.time. previousShakeTime starts at 0, so the
            // first shake needs Time.time to exceed both ShakeDelay and StartupDelay.
            return Time.time > previousShakeTime + config.ShakeDelay && Time.time > config.StartupDelay;
        }
    }

    [System.Serializable]
    public class ShakeSensorConfig
    {
        [Tooltip("Delay in seconds after startup before shake events will be generated.")]
        public float StartupDelay;
        [Tooltip("Delay in seconds between shake events.")]
        public float ShakeDelay;

        [Tooltip("Jerk value corresponding to minimum shake sensitivity.")]
        public float MinShakeSensitivityJerk;
        [Tooltip("Jerk value corresponding to maximum shake sensitivity.")]
        public float MaxShakeSensitivityJerk;

        public bool IsDebugGraphEnabled;
        public JerkSensorSettings JerkSensorSettings;
    }
}
