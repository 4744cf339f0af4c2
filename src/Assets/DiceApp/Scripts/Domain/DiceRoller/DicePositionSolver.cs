using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DicePositionSolver
    {
        // Extra separation so that rounding never leaves two dice just short of a die's width apart.
        private const float SeparationMargin = 0.001f;

        // Search for a free place: rings a tenth of a die's width apart, 32 directions on each.
        private const float SearchStepFraction = 0.1f;
        private const int SearchDirectionCount = 32;

        private readonly PositionSolverSettings settings;

        public DicePositionSolver(PositionSolverSettings settings)
        {
            this.settings = settings;
        }

        public DicePositionSolution Solve(List<Vector3> positions)
        {
            List<Vector3> solvedPositions = new List<Vector3>(positions.Count);

            for (int i = 0; i < positions.Count; i++)
            {
                solvedPositions.Add(Clamp(positions[i]));
            }

            float minDistance = settings.DieWidth + SeparationMargin;

            for (int iteration = 0; iteration < settings.RelaxationIterations; iteration++)
            {
                bool hasOverlaps = false;

                for (int i = 0; i < solvedPositions.Count; i++)
                {
                    for (int j = i + 1; j < solvedPositions.Count; j++)
                    {
                        Vector3 offset = solvedPositions[j] - solvedPositions[i];
                        offset.y = 0f;
                        float distance = offset.magnitude;

                        if (distance >= settings.DieWidth)
                        {
                            continue;
                        }

                        hasOverlaps = true;

                        Vector3 direction = distance > 0.0001f ? offset / distance : GetSeparationDirection(i, j);

                        // Both dice move half of the overlap, away from each other.
                        Vector3 push = direction * ((minDistance - distance) * 0.5f);

                        Vector3 intendedPosition = solvedPositions[i] - push;
                        Vector3 clampedPosition = Clamp(intendedPosition);

                        // What the table's edge keeps one die from moving, the other moves instead.
                        solvedPositions[i] = clampedPosition;
                        solvedPositions[j] = Clamp(solvedPositions[j] + push + (clampedPosition - intendedPosition));
                    }
                }

                if (!hasOverlaps)
                {
                    break;
                }
            }

            // Dice the passes could not part (a crowded corner) move to the nearest free place.
            for (int i = 1; i < solvedPositions.Count; i++)
            {
                if (OverlapsEarlierDice(solvedPositions, i, solvedPositions[i]))
                {
                    solvedPositions[i] = FindNearestFreePosition(solvedPositions, i);
                }
            }

            return new DicePositionSolution(solvedPositions);
        }

        private bool OverlapsEarlierDice(List<Vector3> positions, int index, Vector3 position)
        {
            for (int j = 0; j < index; j++)
            {
                Vector3 offset = positions[j] - position;
                offset.y = 0f;

                if (offset.magnitude < settings.DieWidth)
                {
                    return true;
                }
            }

            return false;
        }

        private Vector3 FindNearestFreePosition(List<Vector3> positions, int index)
        {
            Vector3 origin = positions[index];
            float step = settings.DieWidth * SearchStepFraction;
            float maxRadius = Mathf.Max(settings.MaxX - settings.MinX, settings.MaxZ - settings.MinZ);

            for (float radius = step; radius <= maxRadius; radius += step)
            {
                for (int k = 0; k < SearchDirectionCount; k++)
                {
                    float angle = k * (2f * Mathf.PI / SearchDirectionCount);
                    Vector3 candidate = origin + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * radius;

                    if (candidate.x < settings.MinX || candidate.x > settings.MaxX || candidate.z < settings.MinZ || candidate.z > settings.MaxZ)
                    {
                        continue;
                    }

                    if (!OverlapsEarlierDice(positions, index, candidate))
                    {
                        return candidate;
                    }
                }
            }

            // The table is full: leave the die where the passes put it.
            return origin;
        }

        private Vector3 Clamp(Vector3 position)
        {
            return new Vector3(
                Mathf.Clamp(position.x, settings.MinX, settings.MaxX),
                settings.RestHeight,
                Mathf.Clamp(position.z, settings.MinZ, settings.MaxZ));
        }

        // A fixed direction for dice lying on top of each other, different for each pair.
        private static Vector3 GetSeparationDirection(int i, int j)
        {
            float angle = (i * 31 + j * 17) * 2.39996f;
            return new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle));
        }
    }
}
