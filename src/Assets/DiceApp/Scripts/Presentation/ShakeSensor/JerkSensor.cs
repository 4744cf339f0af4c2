/*
 * Estimates jerk, the rate of change of acceleration. Raw accelerometer readings are smoothed with
 * an exponential low-pass filter, and the smoothed value is differentiated between successive
 * Update calls. The filter state is the previous smoothed acceleration, which starts at zero.
 * JerkSensorSettings supplies the filter's time constant.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.ShakeSensor
{
    public class JerkSensor
    {
        private readonly JerkSensorSettings settings;
        private readonly IAccelerometer accelerometer;
        private Vector3 previousSmoothAcceleration;
        
        public JerkSensor(JerkSensorSettings settings, IAccelerometer accelerometer)
        {
            this.settings = settings;
            this.accelerometer = accelerometer;
            previousSmoothAcceleration = Vector3.zero;
        }

        public Vector3 Jerk { get; private set; }
        
        public void Update(float deltaTime)
        {
            Vector3 rawAcceleration = accelerometer.Acceleration;
            Vector3 smoothAcceleration = LowPassFilter(previousSmoothAcceleration, rawAcceleration, settings.SmoothingTimeConstant, deltaTime);
            // The change in the smoothed value divided by the frame time. For example, a change of
            // 0.05 over 0.02 s gives a jerk of 2.5 units per second.
            Jerk = (smoothAcceleration - previousSmoothAcceleration) / deltaTime;

            previousSmoothAcceleration = smoothAcceleration;
        }

        private Vector3 LowPassFilter(Vector3 previousOutput, Vector3 newInput, float timeConstant, float deltaTime)
        {
            // alpha = 1 - e^(-dt/tau). For example, dt 0.016 and tau 0.1 give alpha ≈ 0.148, so
            // each frame moves the output about 15% of the way toward the raw reading.
            float alpha = 1 - Mathf.Exp(-deltaTime / timeConstant);
            return Vector3.Lerp(previousOutput, newInput, alpha);
        }
    }
    
    [System.Serializable] 
    public class JerkSensorSettings
    {
        [Tooltip("Time in seconds for smoothed acceleration to reach 63% of the raw acceleration.")]
        public float SmoothingTimeConstant;
    }
}
