/*
 * The visible, pooled die. OnSpawn binds it to a domain DieFacade, subscribes to its collision
 * signal and activates it. BeginDisappearing unbinds early so the die can fade out while its
 * getters fall back to the pattern and transform, and OnDespawn deactivates it for reuse. While
 * bound, each LateUpdate copies the facade's position, rotation and explodable flag onto the
 * object, and pointer events are forwarded to the IDieEventHandler with the die's id. Construct
 * must run before OnSpawn.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.DiceApp.Scripts.Presentation.Die {
	public class DiePresenter : MonoBehaviour, ISpawnable<DiePresenterSpawnInfo>,
		IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
		IPointerEnterHandler, IPointerExitHandler, IDragHandler {
		[Attributes.EnumMenu]
		public SoundCode CollideWithDieSound;

		[Attributes.EnumMenu]
		public SoundCode CollideWithWallSound;
		
		public Collider TapCollider;

		public GameObject SelectionRing;

		public float DisappearingDuration;

		public DieId Id { get; private set; }

		/// <summary>
		/// The getters below read the bound facade and fall back to pattern, transform or neutral
		/// values when unbound, such as while disappearing.
		/// </summary>
		public DieType DieType {
			get { return die != null ? die.DieType : diePattern.DieType; }
		}

		public DieShapeType ShapeType {
			get { return die != null ? die.ShapeType : diePattern.ShapeType; }
		}

		public int FaceCount {
			get { return die != null ? die.FaceCount : diePattern.FaceCount; }
		}

		public DieStateCode CurrentState {
			get { return die != null ? die.CurrentState : DieStateCode.Despawned; }
		}
		
		/// <summary>
		/// -1 stands for no face while unbound.
		/// </summary>
		public int ResultFace {
			get { return die != null ? die.ResultFace : -1; }
		}

		public Vector3 Position {
			get { return die != null ? die.Position : transform.localPosition; }
		}

		public Quaternion Rotation {
			get { return die != null ? die.Rotation : transform.localRotation; }
		}

		public Vector3 Velocity {
			get { return die != null ? die.Velocity : Vector3.zero; }
		}
		
		public Vector3 AngularVelocity {
			get { return die != null ? die.AngularVelocity : Vector3.zero; }
		}

		public bool IsExplodable {
			get { return die != null && die.IsExplodable; }
		}

		public bool IsDisappearing { get; private set; }
		
		public bool IsSelected { get; private set; }
		
		public float DisappearingTime { get; private set; }

		/// <summary>
		/// Set by UpdateDisappearing once the timer passes DisappearingDuration;
		/// DiePresenterManager.Update polls it.
		/// </summary>
		public bool IsFinishedDisappearing { get; set; }
		
		private bool isStarted;
		
		private IDieEventHandler dieEventHandler;
		private IAudioPlayer audioPlayer;
		
		private DieFacade die;
		private DiePattern diePattern;
		
		public void Construct(DiePattern diePattern, IDieEventHandler dieEventHandler, IAudioPlayer audioPlayer) {
			this.diePattern = diePattern;
			this.dieEventHandler = dieEventHandler;
			this.audioPlayer = audioPlayer;
		}

		public void SetIsSelected(bool value) {
			IsSelected = value;
		}

		/// <summary>
		/// Unity calls OnEnable before the first Start, so the guard leaves that first refresh to
		/// Start and refreshes only on later re-enables.
		/// </summary>
		public void OnEnable() {
			if (isStarted) {
				UpdateAppearance();	
			}
		}

		public void Start() {
			isStarted = true;
			UpdateAppearance();
		}
		
		public void LateUpdate() {
			UpdateDisappearing(Time.deltaTime);
			UpdateAppearance();
		}
		
		/// <summary>
		/// The pointer handlers read die.Id and so need a bound facade; BeginDisappearing clears
		/// the facade and disables TapCollider together.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData) {
			dieEventHandler.OnPointerDownOnDie(die.Id, eventData);
		}
		
		public void OnPointerUp(PointerEventData eventData) {
			dieEventHandler.OnPointerUpOnDie(die.Id, eventData);
		}
		
		public void OnPointerClick(PointerEventData eventData) {
			dieEventHandler.OnPointerClickOnDie(die.Id, eventData);
		}
		
		public void OnDrag(PointerEventData eventData) {
			dieEventHandler.OnDragOnDie(die.Id, eventData);
		}
		
		public void OnPointerEnter(PointerEventData eventData) {
			dieEventHandler.OnPointerEnterOnDie(die.Id, eventData);
		}
	
		public void OnPointerExit(PointerEventData eventData) {
			dieEventHandler.OnPointerExitOnDie(die.Id, eventData);
		}

		/// <summary>
		/// A collider on the die's own layer is taken as another die; anything else, or a null
		/// collision, plays the wall sound.
		/// </summary>
		public void OnDieCollisionEnter(Collision collision) {
			if (collision != null && collision.gameObject.layer == gameObject.layer) {
				audioPlayer.PlaySound(CollideWithDieSound);
			}
			else {
				audioPlayer.PlaySound(CollideWithWallSound);
			}
		}

		public void OnSpawn(DiePresenterSpawnInfo spawnInfo) {
			die = spawnInfo.Die;
			// Removed again in BeginDisappearing, before the facade reference is cleared.
			die.CollisionEnterSignal.AddAction(this.OnDieCollisionEnter);

			Id = die.Id;
			gameObject.SetActive(true);
			
			TapCollider.enabled = true;
			
			IsDisappearing = false;
			IsSelected = false;

			diePattern.OnAppear();
		}

		public void OnDespawn() {
			die = null;
			Id = DieId.Nothing;
			gameObject.SetActive(false);
			
			IsDisappearing = false;
			DisappearingTime = 0f;
		}

		public void BeginDisappearing() {
			die.CollisionEnterSignal.RemoveAction(this.OnDieCollisionEnter);
			die = null;
			
			TapCollider.enabled = false;
			
			IsDisappearing = true;
			IsFinishedDisappearing = false;
			DisappearingTime = 0f;	

			diePattern.OnDisappear();
		}
		
		private void UpdateAppearance() {
			if (die != null) {
				transform.localPosition = die.Position;
				transform.localRotation = die.Rotation;
			
				diePattern.SetIsExplodable(die.IsExplodable);
			}
			
			SelectionRing.SetActive(IsSelected);
            // Zero world angles keep the ring level however the die itself is rotated.
            SelectionRing.transform.eulerAngles = Vector3.zero;
		}
	
		/// <summary>
		/// Counts up to DisappearingDuration and flags completion one frame after passing it: with
		/// a duration of 0.5 and steps of 0.2, the time goes 0.2, 0.4, 0.6, and the fourth frame
		/// sets IsFinishedDisappearing.
		/// </summary>
		private void UpdateDisappearing(float deltaTime) {
			if (IsDisappearing == false) return;
			
			if (IsFinishedDisappearing == false) {
				if (DisappearingTime < DisappearingDuration) {
					DisappearingTime += deltaTime;
				} else {
					IsFinishedDisappearing = true;
				}	
			}
		}

		public void Reposition(Vector3 position) {
			die.Reposition(position);
		}
	}
}
