/*
 * Builds a complete die GameObject for a die type. It clones the die prefab and puts a shape model
 * from the type's config under it. It turns the config's pattern into per-face angles and result
 * sets, and wraps the transform and rigidbody for physics. It then wires all of this into a
 * DieContext that holds one state object per DieStateCode.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Config;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Presentation.Die;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieFactory
    {
        private readonly DieFacade diePrefab;
        private readonly DieConfigProvider dieConfigProvider;

        public DieFactory(DieFacade diePrefab, DieConfigProvider dieConfigProvider)
        {
            this.diePrefab = diePrefab;
            this.dieConfigProvider = dieConfigProvider;
        }

        public DieFacade Create(DieType dieType)
        {
            DieConfig dieConfig = dieConfigProvider.GetDieConfig(dieType);

            DieFacade die = Object.Instantiate(diePrefab);
            die.name = dieType + "Die";

            // Passing false puts the shape at its prefab's local pose relative to the die, rather
            // than keeping the pose it would have in world space.
            DieShape shape = Object.Instantiate(dieConfig.DieShapePrefab, die.transform, false);
            shape.name = dieConfig.DieShapePrefab.name;

            DieSettings settings = CreateSettings(dieType, dieConfig.DiePatternPrefab);
            DiePhysics physics = new DiePhysics(die.transform, die.GetComponent<Rigidbody>());

            // All four DieStateCode values map to a new state object for this die alone.
            Dictionary<DieStateCode, DieState> stateDictionary = new Dictionary<DieStateCode, DieState>
            {
                { DieStateCode.Despawned, new DieDespawnedState() },
                { DieStateCode.Aligning, new DieAligningState() },
                { DieStateCode.Rolling, new DieRollingState() },
                { DieStateCode.Lifting, new DieLiftingState() },
            };

            DieContext context = new DieContext(settings, die.transform, shape, physics, stateDictionary);
            die.Construct(context);

            return die;
        }

        private DieSettings CreateSettings(DieType dieType, DiePattern diePattern)
        {
            List<float> faceAngles = new List<float>();
            List<DieResultSet> faceResultSets = new List<DieResultSet>();

            for (int i = 0; i < diePattern.FaceCount; i++)
            {
                faceAngles.Add(diePattern.GetFaceOffsetRotationY(i));

                DieResultSet resultSet = new DieResultSet();
                var results = diePattern.GetFaceResultSet(i).Results;
                // A face with a null results array still gets an empty set, which keeps
                // FaceResultSets in the same order and count as the pattern's faces.
                if (results != null)
                {
                    for (int j = 0; j < results.Length; j++)
                    {
                        // Adding through the set merges repeated result types into one summed
                        // entry and drops totals that are not positive.
                        resultSet.Add(results[j]);
                    }
                }

                faceResultSets.Add(resultSet);
            }

            return new DieSettings(dieType, faceAngles, faceResultSets);
        }
    }
}
