/*
 * Drives the game's MonoBehaviours through the Host harness and reads back transforms, labels and
 * component state. Most tests load the scene and step frames with Engine.Step or Scene.RunUntil.
 * The pool tests start from Engine.Reset and build their own objects. The private helpers find GUI
 * labels and named children, compare vectors within a tolerance, and add components with
 * serialized fields already set. TestPool and TestPooled are the smallest concrete ObjectPool and
 * PooledObject, configured in code.
 */
using System;
using System.Linq;
using Encounter;
using Generic;
using Host;
using JBooth.VertexPainterPro;
using ReusableScripts.ObjectPooler;
using SolroRel;
using SolroRel.CameraSystem;
using SolroRel.GameStates;
using SolroRel.UI;
using SolroRel.UI.UnitUI;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class BehaviourTests
	{
		/// <summary>
		/// A frame step of 0.0625 s gives 16 frames a second and 0.125 s gives 8. The expected
		/// labels trace the averaging. The first window shows 16.0. The next shows 12.0 = (16 + 8)
		/// / 2. Eight more 16-fps windows give (9 × 16 + 8) / 10 = 15.2. Once ten windows have been
		/// counted, the next label shows only the newest window, 08.0, padded to two digits.
		/// </summary>
		[Fact]
		public void FPSCounterDrawsTheAverageOfUpToTenQuarterSecondWindows()
		{
			Scene.Load();

			Assert.True(Engine.RunUntil(() => FPS("16.0"), 0.25f, 0.0625f));
			// The label's x lies 72 pixels in from the right edge of the screen.
			Assert.Equal(Screen.width - 72, FPSLabel().Position.x);
			Assert.True(Engine.RunUntil(() => FPS("12.0"), 0.25f, 0.125f));
			Assert.True(Engine.RunUntil(() => FPS("15.2"), 2f, 0.0625f));
			Assert.True(Engine.RunUntil(() => FPS("08.0"), 0.25f, 0.125f));
		}

		[Fact]
		public void CameraFollowersTurnWithTheCameraThePositionHelperSets()
		{
			Scene.Load();
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.PrimaryActionPhase));
			Transform pivot = SimpleCameraControls.Instance.cameraPivot;
			Camera camera = Camera.main;

			// The first helper applies its values on start. The second is set to animate and
			// applies only when SetCameraValues is called. Grid point (2,3) puts the pivot at
			// world (2,0,3).
			Add<CameraPositionHelper>(Vector3.zero, ("_triggerOnStart", true), ("_cameraGridPosition", new GridPoint(2, 3)), ("_cameraZoom", 20f), ("_cameraRotationAxisY", 90f));
			CameraPositionHelper onCall = Add<CameraPositionHelper>(Vector3.zero, ("_animateToTargetValues", true), ("_cameraGridPosition", new GridPoint(5, 6)), ("_cameraZoom", 30f), ("_cameraRotationAxisY", 200f));
			Transform look = Add<LookAtCamera>(new Vector3(6f, 0f, 1f), ("_camera", camera)).transform;
			Transform flipped = Add<LookAtCamera>(new Vector3(1f, 0f, 6f), ("_camera", camera), ("_flipTransform", true)).transform;
			Transform billboard = Add<SimpleBillboard>(Vector3.zero).transform;
			GameObject lockedObject = new GameObject("Locked Billboard");
			lockedObject.SetActive(false);
			lockedObject.transform.localEulerAngles = new Vector3(20f, 0f, 0f);
			GameScene.Set(lockedObject.AddComponent<SimpleBillboard>(), "_lockRotationX", true);
			lockedObject.SetActive(true);
			Engine.Step();

			Near(new Vector3(2f, 0f, 3f), pivot.position);
			Assert.Equal(20f, camera.fieldOfView);
			Assert.Equal(90f, pivot.eulerAngles.y, 3);
			// LookAtCamera points the forward axis toward the camera, and with _flipTransform away
			// from it. The plain billboard copies the camera's forward. The locked one keeps its
			// own x tilt of 20 and takes only the camera's yaw.
			Near((camera.transform.position - look.position).normalized, look.rotation * Vector3.forward);
			Near((flipped.position - camera.transform.position).normalized, flipped.rotation * Vector3.forward);
			Near(camera.transform.rotation * Vector3.forward, billboard.rotation * Vector3.forward);
			Assert.Equal(20f, lockedObject.transform.localEulerAngles.x, 3);
			Assert.Equal(camera.transform.eulerAngles.y, lockedObject.transform.localEulerAngles.y, 3);

			// With animation on, the yaw of 200 is in place after one frame, and the first unit's
			// selection circle turns with it. Position and zoom are still between the old and new
			// values at that point. They reach (5,0,6) and 30 within three seconds.
			onCall.SetCameraValues();
			Engine.Step();
			Assert.Equal(200f, pivot.eulerAngles.y, 3);
			Assert.InRange(Child(UnitController.GetUnits()[0].gameObject, "Selection Circle").eulerAngles.y, 199f, 201f);
			Near(camera.transform.rotation * Vector3.forward, billboard.rotation * Vector3.forward);
			Assert.Equal(200f, lockedObject.transform.localEulerAngles.y, 3);
			Assert.InRange(pivot.position.x, 2.01f, 4.99f);
			Assert.InRange(camera.fieldOfView, 20.01f, 29.99f);
			Assert.True(Scene.RunUntil(() => Vector3.Distance(new Vector3(5f, 0f, 6f), pivot.position) < 0.05f && Mathf.Abs(camera.fieldOfView - 30f) < 1e-3f, 3f));
		}

		[Fact]
		public void OffscreenTrackerPointsAtTheActiveUnitOnlyWhileItIsOffScreen()
		{
			Scene.Load();
			Engine.Step();
			GameObject tracker = Engine.SceneObjects().Single(g => g.name == "Offscreen Unit Tracker");
			Transform arrow = Child(tracker, "Arrow");
			Assert.False(tracker.activeSelf);
			Assert.True(Scene.RunUntil(() => UnitController.GetActiveUnit() != null));
			UnitScript unit = UnitController.GetActiveUnit();

			SimpleCameraControls.Instance.SetCameraZoom(15f, false);
			// Zoom 15 and a camera on the far side of the 8×8 board on each axis push the unit off
			// screen. That side is 7 when the unit's coordinate is below 4, else 0. The check
			// below tests a point half a unit above the unit's graphics position.
			SimpleCameraControls.Instance.SetCameraPosition(new Vector3(unit.GraphicsPos.x < 4f ? 7f : 0f, 0f, unit.GraphicsPos.z < 4f ? 7f : 0f), false);
			Engine.Step();
			Vector3 unitOnScreen = Camera.main.WorldToScreenPoint(unit.GraphicsPos + new Vector3(0f, 0.5f, 0f));
			Assert.False(new Rect(0f, 0f, Screen.width, Screen.height).Contains(unitOnScreen));
			Assert.True(tracker.activeSelf);
			Assert.Same(unit.UnitPortrait, Child(tracker, "Portrait").GetComponent<Image>().sprite);
			Vector3 shown = tracker.transform.position;
			Assert.InRange(shown.x, 0f, Screen.width);
			Assert.InRange(shown.y, 0f, Screen.height);
			// The arrow's local up must point from the tracker's screen position toward the unit's
			// projected point, to within a dot product of 0.999.
			Vector3 toUnit = new Vector3(unitOnScreen.x - shown.x, unitOnScreen.y - shown.y, 0f).normalized;
			Assert.True(Vector3.Dot(toUnit, arrow.rotation * Vector3.up) > 0.999f);

			SimpleCameraControls.Instance.SetCameraPosition(unit.GraphicsPos, false);
			Engine.Step();
			Assert.False(tracker.activeSelf);
		}

		[Fact]
		public void CardDockSlidesAndCardsReportThePointerOverThem()
		{
			Scene.Load();
			UnitCardDock dock = Object.FindObjectOfType<UnitCardDock>();
			RectTransform dockTransform = (RectTransform)dock.transform;

			// A 0.5 s slide out is still above -191 at 0.25 s but already below -1, and it settles
			// at -192 by 0.55 s. Sliding back in returns it to 16.
			dock.AnimateOut(0.5f);
			Assert.False(Scene.RunUntil(() => dockTransform.anchoredPosition.y < -191f, 0.25f));
			Assert.True(dockTransform.anchoredPosition.y < -1f);
			Assert.True(Scene.RunUntil(() => Mathf.Abs(dockTransform.anchoredPosition.y + 192f) < 1e-3f, 0.3f));
			dock.AnimateIn(0.5f);
			Assert.True(Scene.RunUntil(() => Mathf.Abs(dockTransform.anchoredPosition.y - 16f) < 1e-3f, 0.6f));

			Assert.True(Scene.RunUntil(() => dockTransform.childCount > 0));
			GameObject card = dockTransform.GetChild(0).gameObject;
			var raised = new System.Collections.Generic.List<bool>();
			card.GetComponent<MouseOverZone>().OnMouseOver += raised.Add;
			// Pointing at a card makes it the combat object under the pointer and raises true.
			// Pointing at nothing clears it and raises false, in that order.
			Device.PointAt(card);
			Assert.NotNull(UICardController.GetMouseOverCombatObject());
			Device.PointAt(null);
			Assert.Null(UICardController.GetMouseOverCombatObject());
			Assert.Equal(new[] { true, false }, raised);
		}

		[Fact]
		public void VertexPainterCleanerRemovesTheStreamsBelowItAndThenItself()
		{
			// The log is scoped to the first frame, when the scene's own cleaner reports the one
			// stream it finds.
			using (var log = new Log())
			{
				Scene.Load();
				Engine.Step();
				Assert.Equal(1, log.Count("Found 1 VertexInstanceStream to destroy..."));
			}
			GameObject level = new GameObject("Level Art");
			GameObject rock = new GameObject("Rock");
			rock.transform.SetParent(level.transform, false);
			level.AddComponent<VertexInstanceStream>();
			rock.AddComponent<VertexInstanceStream>();
			VertexInstanceStream elsewhere = new GameObject("Elsewhere").AddComponent<VertexInstanceStream>();
			CleanOffVertexPainter cleaner = level.AddComponent<CleanOffVertexPainter>();
			Engine.Step();

			// After one frame the cleaner has removed the streams on Level Art and its child Rock,
			// but not the one on Elsewhere. The GameObjects remain, while the cleaner component is
			// destroyed, which Unity's == reports as null.
			Assert.Empty(level.GetComponentsInChildren<VertexInstanceStream>());
			Assert.True(rock != null && elsewhere != null);
			Assert.True(cleaner == null);
		}

		[Fact]
		public void ObjectPoolBuffersItsMinimumAndGrowsOnlyUpToItsMaximum()
		{
			Engine.Reset();
			Transform inUse = new GameObject("In Use").transform;
			TestPool pool = TestPool.Create(2, 3, true, inUse);
			Assert.Equal(2, pool.GetAllInactivePooledObjects().Length);
			Assert.Empty(pool.GetAllActivePooledObjects());

			// The pooled object moves under ActiveParent but stays inactive, so the same one keeps
			// being handed out until the caller activates it.
			GameObject first = pool.GetPooledObject();
			Assert.Same(inUse, first.transform.parent);
			Assert.Same(first, pool.GetPooledObject());
			first.SetActive(true);
			pool.GetPooledObject().SetActive(true);
			// With two objects active and growth on, the pool makes a third; at the maximum of 3
			// it returns null.
			GameObject grown = pool.GetPooledObject();
			Assert.NotNull(grown);
			grown.SetActive(true);
			Assert.Null(pool.GetPooledObject());
			Assert.Equal(3, pool.GetAllActivePooledObjects().Length);

			// Without growth the pool hands out only its minimum, 2 of the 3 asked for.
			TestPool fixedPool = TestPool.Create(2, 0, false, inUse);
			GameObject[] all = fixedPool.GetPooledObject(3);
			Assert.Equal(2, all.Length);
			Array.ForEach(all, o => o.SetActive(true));
			Assert.Null(fixedPool.GetPooledObject());

			// With growth on and a maximum of 0, the test expects no cap: four distinct objects
			// from a pool built with one.
			GameObject[] many = TestPool.Create(1, 0, true, inUse).GetPooledObject(4);
			Assert.Equal(4, many.Distinct().Count());
			Assert.All(many, o => Assert.Same(inUse, o.transform.parent));
		}

		[Fact]
		public void DeactivatedPooledObjectGoesBackToThePool()
		{
			Engine.Reset();
			TestPool pool = TestPool.Create(2, 0, true, new GameObject("In Use").transform);
			GameObject taken = pool.GetPooledObject();
			taken.SetActive(true);

			// PreDeactivation still sees the In Use parent. PostDeactivation sees the pool's
			// transform with the object inactive. The object then counts as inactive again and is
			// the next one handed out.
			taken.GetComponent<TestPooled>().Release();
			Assert.Equal("pre In Use; post Pool False; ", taken.GetComponent<TestPooled>().Deactivation);
			Assert.Same(pool.transform, taken.transform.parent);
			Assert.Equal(2, pool.GetAllInactivePooledObjects().Length);
			Assert.Same(taken, pool.GetPooledObject());
		}

		private static Gui.Label FPSLabel()
		{
			return Gui.Labels.Single(label => label.Text.StartsWith("FPS"));
		}

		private static bool FPS(string shown)
		{
			return Gui.Labels.Exists(label => label.Text == "FPS: " + shown);
		}

		private static Transform Child(GameObject parent, string name)
		{
			// Includes inactive descendants and the parent itself, and throws unless exactly one
			// matches.
			return parent.GetComponentsInChildren<Transform>(true).Single(t => t.name == name);
		}

		private static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
		{
			Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
		}

		/// <summary>A scene object with the component, its serialized fields set before it wakes, as the editor does.</summary>
		private static T Add<T>(Vector3 position, params (string field, object value)[] fields) where T : MonoBehaviour
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			go.transform.position = position;
			T component = go.AddComponent<T>();
			foreach (var (field, value) in fields)
				GameScene.Set(component, field, value);
			go.SetActive(true);
			return component;
		}

		/// <summary>A pool of small pooled objects, since nothing in the game pools yet.</summary>
		public class TestPool : ObjectPool<TestPool>
		{
			private bool _growSetting;
			private int _maxSetting;
			private int _minSetting;

			public override Transform ActiveParent { get; set; }
			protected override bool _grow { get { return _growSetting; } }
			protected override int _max { get { return _maxSetting; } }
			protected override int _min { get { return _minSetting; } }

			/// <summary>
			/// Settings are written straight after AddComponent. The prefab passes through
			/// Engine.MakePrefab and gets TestPooled before the pool receives it.
			/// </summary>
			public static TestPool Create(int min, int max, bool grow, Transform activeParent)
			{
				TestPool pool = new GameObject("Pool").AddComponent<TestPool>();
				pool._minSetting = min;
				pool._maxSetting = max;
				pool._growSetting = grow;
				pool.ActiveParent = activeParent;
				GameObject prefab = new GameObject("Pooled");
				Engine.MakePrefab(prefab);
				prefab.AddComponent<TestPooled>();
				pool._PooledObjectPrefab = prefab;
				return pool;
			}
		}

		public class TestPooled : PooledObject<TestPool>
		{
			/// <summary>
			/// Each hook appends the parent's name and ends with "; ", so the test can check the
			/// order of the hooks and the parent at each one.
			/// </summary>
			public string Deactivation = "";

			public void Release()
			{
				DeactivateObject();
			}

			protected override void PreDeactivation()
			{
				Deactivation += "pre " + transform.parent.name + "; ";
			}

			protected override void PostDeactivation()
			{
				Deactivation += "post " + transform.parent.name + " " + gameObject.activeSelf + "; ";
			}
		}
	}
}
