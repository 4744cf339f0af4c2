/*
 * Lets the user drag one die. LiftDie asks the dice roller to raise it to LiftHeight,
 * SetScreenPosition moves it under the pointer, and EndLiftingDie lets the roller end the lift.
 * LiftedDieId is the only state; it is set only once the roller is in its Lifting state and
 * cleared when lifting ends or the roller leaves that state.
 */
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class DieDragPresenter : MonoBehaviour
    {
        [Tooltip("The pointer's position will be projected from this camera.")]
        public Camera ProjectionCamera;
        [Tooltip("The pointer's position will be projected onto the XZ plane of this transform, in whose space the dice lie.")]
        public Transform RootTransform;
        [Tooltip("Height above the XZ plane of the root transform at which a lifted die is held.")]
        public float LiftHeight;

        private DiceRollerPresenter diceRoller;

        public DieId LiftedDieId { get; private set; }

        public void Construct(DiceRollerPresenter diceRoller)
        {
            this.diceRoller = diceRoller;
        }

        public void LiftDie(DieId dieId)
        {
            // Only one die is lifted at a time; a second LiftDie during a drag is ignored.
            if (LiftedDieId != DieId.Nothing || !diceRoller.CanLiftDie())
            {
                return;
            }

            var die = diceRoller.GetDie(dieId);
            if (die == null)
            {
                return;
            }

            // Keeps the die's X and Z and raises it: a die at (1, 0, 2) is lifted to (1,
            // LiftHeight, 2).
            var position = die.Position;
            position.y = LiftHeight;
            diceRoller.LiftDie(dieId, position);

            // The roller's LiftDie reports nothing, so its state is checked to learn whether the
            // lift took place.
            if (diceRoller.CurrentState == DiceRollerStateCode.Lifting)
            {
                LiftedDieId = dieId;
            }
        }

        public void SetScreenPosition(Vector2 screenPosition)
        {
            if (LiftedDieId == DieId.Nothing)
            {
                return;
            }

            var die = diceRoller.GetDie(LiftedDieId);
            // The die was removed or the roller left Lifting: the drag is dropped, so later moves
            // do nothing.
            if (die == null || diceRoller.CurrentState != DiceRollerStateCode.Lifting)
            {
                LiftedDieId = DieId.Nothing;
                return;
            }

            var cameraRay = ProjectionCamera.ScreenPointToRay(screenPosition);

            var projectionPlane = CreateProjectionPlane();
            float entryInPlane;
            // There is no hit when the ray runs parallel to the plane or meets it behind the
            // camera; the die then stays where it is.
            if (!projectionPlane.Raycast(cameraRay, out entryInPlane))
            {
                return;
            }

            var worldPosition = cameraRay.origin + cameraRay.direction * entryInPlane;
            // Converted to the root's local space, in which die positions are held; y is then
            // forced back to LiftHeight wherever the ray met the plane.
            var position = RootTransform.InverseTransformPoint(worldPosition);
            position.y = LiftHeight;
            die.Reposition(position);
        }

        public void EndLiftingDie()
        {
            if (LiftedDieId == DieId.Nothing)
            {
                return;
            }

            // Cleared before asking the roller, so the presenter is released even when the roller
            // cannot end lifting yet.
            LiftedDieId = DieId.Nothing;

            if (diceRoller.CanEndLifting())
            {
                diceRoller.EndLifting();
            }
        }

        private Plane CreateProjectionPlane()
        {
            return new Plane(RootTransform.up, RootTransform.position);
        }
    }
}
