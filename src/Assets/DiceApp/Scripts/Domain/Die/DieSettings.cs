/*
 * Data for one die, built by DieFactory: the die type plus per-face lists of angles and result
 * sets, both indexed by face.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.DieResult;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieSettings
    {
        public DieSettings(DieType dieType, List<float> faceAngles, List<DieResultSet> faceResultSets)
        {
            DieType = dieType;
            FaceAngles = faceAngles;
            FaceResultSets = faceResultSets;
        }

        public DieType DieType { get; private set; }

        // Offset angle around the up axis of each face, in degrees.
        public List<float> FaceAngles { get; private set; }

        /// <summary>
        /// Holds one entry per face, empty sets included, in the same order as FaceAngles.
        /// </summary>
        public List<DieResultSet> FaceResultSets { get; private set; }
    }
}
