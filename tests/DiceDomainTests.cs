/*
 * Tests of the dice app's domain logic. Dice made by DieFactory from an asset-space prefab settle
 * on a face and turn it up, pattern faces report their symbols' angles, and the spawner hands out
 * pooled dice only while capacity lasts. DicePositionSolver keeps dice on the table and apart, and
 * result sets add up results and apply Genesys rules. Game time moves only through
 * Driver.RunSeconds, and Random.InitState fixes the seeds so the random rotations and positions
 * repeat on every run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Composition;
using Assets.DiceApp.Scripts.Config;
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Domain.ResultRules;
using Assets.DiceApp.Scripts.Metadata;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.DieShape;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Random = UnityEngine.Random;

namespace DiceApp.Tests
{
    public class DieTests
    {
        // A die as the app makes it: Config.DiePrefab (a DieFacade beside a Rigidbody) and the shapes and patterns of Resources.
        internal static DieFactory CreateDieFactory()
        {
            // Resetting first means the prefab and the scene start empty, whatever a previous test
            // left behind.
            Driver.Reset();
            var container = new MetadataContainerProvider();
            var prefab = Driver.CreatePrefab("Die");
            prefab.AddComponent<Rigidbody>();
            return new DieFactory(prefab.AddComponent<DieFacade>(),
                new DieConfigProvider(new DieMetadataProvider(container), new DieShapeMetadataProvider(container)));
        }

        /// <summary>
        /// Each call builds a fresh factory, which also resets the driver, then spawns one
        /// unrotated die with id 1 half a unit above the origin.
        /// </summary>
        private static DieFacade SpawnDie(DieType type)
        {
            var die = CreateDieFactory().Create(type);
            die.OnSpawn(new DieSpawnInfo { Id = new DieId(1), Position = new Vector3(0f, 0.5f, 0f), Rotation = Quaternion.identity });
            return die;
        }

        /// <summary>
        /// The direction in the die's own space that the face's local rotation turns the up vector
        /// onto; the face is up when the die's rotation carries it to world up.
        /// </summary>
        private static Vector3 FaceNormal(DieFacade die, int face)
        {
            return die.GetComponentInChildren<DieShape>().GetFaceLocalRotation(face) * Vector3.up;
        }

        private static void AssertFaceIsUp(DieFacade die, int face)
        {
            // A dot product above 0.999 means the face's direction lies within about 2.6 degrees
            // of world up (acos 0.999 ≈ 2.56°).
            Assert.True(Vector3.Dot(die.Rotation * FaceNormal(die, face), Vector3.up) > 0.999f, $"{die.DieType} face {face} is not up");
        }

        [Fact]
        public void EndRollingTakesTheTopmostFaceAndTurnsItUp()
        {
            // Seed 11 gives the same 32 rotations on every run: 8 rolls for each of 4 die types.
            Random.InitState(11);
            foreach (var type in new[] { DieType.D6, DieType.Ability, DieType.Proficiency, DieType.D20 })
            {
                var die = SpawnDie(type);
                for (int roll = 0; roll < 8; roll++)
                {
                    var rotation = Random.rotationUniform;
                    die.Roll(new Vector3(0f, 2f, 0f), rotation, Vector3.zero, Vector3.zero);
                    // The expected face is taken from the rotation passed to Roll, before any
                    // frame runs, as the face whose direction points most nearly up.
                    int topmost = Enumerable.Range(0, die.FaceCount)
                        .OrderByDescending(face => Vector3.Dot(rotation * FaceNormal(die, face), Vector3.up)).First();

                    die.EndRolling(new Vector3(1f, 0.5f, 1f), 0.1f, DieAligningMode.Linear);
                    // RunSeconds(0.2) runs ceil(0.2 * 60 - 0.001) = 12 frames, which is past the
                    // 0.1 s the alignment is given.
                    Driver.RunSeconds(0.2f);

                    Assert.Equal(topmost, die.ResultFace);
                    AssertFaceIsUp(die, topmost);
                    Assert.True(Vector3.Distance(new Vector3(1f, 0.5f, 1f), die.Position) < 0.001f);
                }
            }
        }

        [Fact]
        public void ModifyResultTurnsEachFaceUpWithItsResults()
        {
            var die = SpawnDie(DieType.D20);
            for (int face = 0; face < die.FaceCount; face++)
            {
                // Each D20 face is forced up in turn; face index i must then read Number i + 1, so
                // face 0 reads 1 and face 19 reads 20.
                die.ModifyResult(face, 0.1f, DieAligningMode.Accelerating);
                Driver.RunSeconds(0.2f);

                AssertFaceIsUp(die, face);
                Assert.Equal(face + 1, die.GetResultSet().GetValueFor(DieResultType.Number));
            }
            // This is checked only once, after the loop, so it holds for the last face forced,
            // FaceCount - 1.
            Assert.Equal(1, die.GetResultSet().GetValueFor(DieResultType.Explosion));
        }

        [Fact]
        public void PatternFaceGivesItsSymbolsAngleInDegrees()
        {
            Driver.Reset();
            var face = new GameObject("Face");
            face.AddComponent<SpriteRenderer>();
            var symbol = new GameObject("Symbol");
            symbol.AddComponent<SpriteRenderer>();
            // With worldPositionStays set to false the child keeps its local values, so the 90°
            // turn about z set next is its rotation relative to the face.
            symbol.transform.SetParent(face.transform, false);
            symbol.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);

            var info = face.AddComponent<DiePatternFace>().GetDiePatternFaceInfo();

            // Angle is compared with a tolerance of 0.01, so 90 must come back in degrees, not
            // radians.
            Assert.Equal(90f, info.Symbols.Single().Angle, 0.01);
        }

        [Fact]
        public void SpawnerGivesNoDieFromAnEmptyPoolUntilCapacityIsAdded()
        {
            var spawner = new DieSpawnerFactory(new DiceSpawnerFactoryConfig { PoolInitialCapacity = 1 },
                new DieMetadataProvider(new MetadataContainerProvider()), CreateDieFactory()).Create(new IdGenerator<DieId>(value => new DieId(value)));

            var first = spawner.Spawn(DieType.D6, Vector3.zero, Quaternion.identity);
            Assert.Equal(new DieId(1), first.Id);
            Assert.True(first.gameObject.activeSelf);
            // The pool holds one D6, and with that die out a second spawn gives null.
            Assert.Null(spawner.Spawn(DieType.D6, Vector3.zero, Quaternion.identity));

            // One more unit of capacity allows exactly one more die, which takes the next id, 2.
            spawner.AddCapacity(DieType.D6, 1);
            Assert.Equal(new DieId(2), spawner.Spawn(DieType.D6, Vector3.zero, Quaternion.identity).Id);
            Assert.Null(spawner.Spawn(DieType.D6, Vector3.zero, Quaternion.identity));

            // Despawning deactivates the die and returns it to the pool.
            spawner.Despawn(DieType.D6, first);
            Assert.False(first.gameObject.activeSelf);
            // The same object is handed out again, but it gets a fresh id, 3: ids keep counting up
            // and are not reused.
            Assert.Same(first, spawner.Spawn(DieType.D6, Vector3.zero, Quaternion.identity));
            Assert.Equal(new DieId(3), first.Id);
        }
    }

    public class DicePositionSolverTests
    {
        /// <summary>
        /// The real app config, loaded through Resources, so the bounds, rest height and die width
        /// match those the app uses.
        /// </summary>
        private static PositionSolverSettings Settings => Resources.Load<GlobalConfig>("Config/GlobalConfig").DiceRoller.PositionSolverSettings;

        [Fact]
        public void SolvedDiceLieInsideTheTableAtRestHeightAndApart()
        {
            var settings = Settings;
            Random.InitState(5);
            // The dice bar drops new dice within 2 units of the centre; one die lies far off the table.
            var positions = Enumerable.Range(0, 19).Select(i => new Vector3(Random.Range(-2f, 2f), 1.5f, Random.Range(-2f, 2f))).ToList();
            // This die starts at x 50, z -50, on the floor, to check that the solver brings a die
            // far outside back within MinX..MaxX and MinZ..MaxZ.
            positions.Add(new Vector3(50f, 0f, -50f));

            var solved = new DicePositionSolver(settings).Solve(positions).Positions;

            Assert.Equal(positions.Count, solved.Count);
            foreach (var position in solved)
            {
                Assert.InRange(position.x, settings.MinX, settings.MaxX);
                Assert.InRange(position.z, settings.MinZ, settings.MaxZ);
                // Height is compared exactly: every solved die sits at RestHeight, whatever height
                // it came in at.
                Assert.Equal(settings.RestHeight, position.y);
            }
            for (int i = 0; i < solved.Count; i++)
            {
                for (int j = i + 1; j < solved.Count; j++)
                {
                    var offset = solved[j] - solved[i];
                    // Only the horizontal xz distance counts: each pair must be at least one
                    // DieWidth apart, less 0.001 for float rounding.
                    Assert.True(new Vector2(offset.x, offset.z).magnitude >= settings.DieWidth - 0.001f, $"dice {i} and {j} overlap");
                }
            }
        }

        [Fact]
        public void SolverMovesOnlyOverlappingDiceAndNoFurtherThanNeeded()
        {
            var settings = Settings;
            float height = settings.RestHeight, maxX = settings.MaxX, width = settings.DieWidth;
            var positions = new List<Vector3>
            {
                new Vector3(-2f, height, 3f),                               // apart from the others
                new Vector3(0f, height, 0f), new Vector3(0.4f, height, 0f),  // overlapping in the open
                new Vector3(maxX, height, -3f), new Vector3(maxX - 0.5f, height, -3f), // overlapping at the edge
            };

            var solved = new DicePositionSolver(settings).Solve(positions).Positions;

            // A die that overlaps no other keeps exactly the same position.
            Assert.Equal(positions[0], solved[0]);
            // Each of two dice moves half the overlap, away from the other.
            Assert.Equal(0.2f - width / 2f, solved[1].x, 0.01);
            Assert.Equal(0.2f + width / 2f, solved[2].x, 0.01);
            // Dice that overlap along x are pushed apart only along the line between them, so z
            // stays 0.
            Assert.Equal(0f, solved[1].z, 0.001);
            // The table's edge holds one die: the other moves the whole overlap.
            Assert.Equal(maxX, solved[3].x, 0.001);
            // The edge die stays at MaxX, so the other ends one full width inside it, at MaxX -
            // DieWidth.
            Assert.Equal(maxX - width, solved[4].x, 0.01);
        }
    }

    public class DieResultTests
    {
        private static DieResultSet Set(params (DieResultType Type, int Value)[] results)
        {
            var set = new DieResultSet();
            foreach (var result in results)
            {
                set.Add(new DieResult(result.Type, result.Value));
            }
            return set;
        }

        private static string Describe(IReadOnlyDieResultSet set)
        {
            // Sorting by type gives a string that does not depend on the order the results were
            // added in, such as "Number7 Success1".
            return string.Join(" ", set.Results.OrderBy(result => result.Type).Select(result => result.Type + "" + result.Value));
        }

        [Fact]
        public void ResultSetSumsEachTypeAndKeepsOnlyTypesAboveZero()
        {
            var total = Set((DieResultType.Number, 3));
            total.Add(Set((DieResultType.Number, 4), (DieResultType.Success, 1)));
            total.Add(Set((DieResultType.Threat, 0)));

            // Number adds up as 3 + 4 = 7; Threat 0 adds nothing and is not kept as a type.
            Assert.Equal("Number7 Success1", Describe(total));
            Assert.Equal(0, total.GetValueFor(DieResultType.Threat));

            total.Clear();
            Assert.Empty(total.Results);
            // After Clear no type is listed, and a type that is absent reads as 0.
            Assert.Equal(0, total.GetValueFor(DieResultType.Number));
        }

        [Theory]
        [InlineData("GenesysAddSuccessForTriumph", "Success3 Failure1 Advantage3 Threat1 Triumph1 Despair1")]
        [InlineData("GenesysAddFailureForDespair", "Success2 Failure2 Advantage3 Threat1 Triumph1 Despair1")]
        [InlineData("GenesysSubtractFailures", "Success1 Advantage3 Threat1 Triumph1 Despair1")]
        [InlineData("GenesysSubtractThreats", "Success2 Failure1 Advantage2 Triumph1 Despair1")]
        // Triumph and Despair count before Successes and Failures cancel.
        [InlineData("GenesysAddSuccessForTriumph GenesysAddFailureForDespair GenesysSubtractFailures GenesysSubtractThreats",
            "Success1 Advantage2 Triumph1 Despair1")]
        public void GenesysRulesApplyOnlyWhenActive(string activeRules, string expected)
        {
            var processor = new ResultRuleProcessor();
            // All rules are loaded, but the expected strings show that only the ones activated
            // below change the set.
            new ResultRuleLoader().LoadRules(processor);
            foreach (var rule in activeRules.Split(' '))
            {
                processor.SetRuleIsActive(Enum.Parse<ResultRuleCode>(rule), true);
            }
            var set = Set((DieResultType.Success, 2), (DieResultType.Failure, 1), (DieResultType.Advantage, 3),
                (DieResultType.Threat, 1), (DieResultType.Triumph, 1), (DieResultType.Despair, 1));

            // From Success 2, Failure 1, Advantage 3, Threat 1: subtracting failures leaves
            // Success 1 and drops Failure, and subtracting threats leaves Advantage 2 and drops
            // Threat. With all four rules active, Success is 2 + 1 = 3 and Failure 1 + 1 = 2, and
            // cancelling these leaves Success 1.
            processor.Process(set);

            Assert.Equal(expected, Describe(set));
        }
    }
}
