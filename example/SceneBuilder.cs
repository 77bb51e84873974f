// The host's scene builder: places the game's components and prefabs as the editor's scene and
// prefab files would. Art is blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	/// <summary>
	/// The popup prefabs by name; they stand under an inactive root, out of the scene's reach.
	/// </summary>
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// Builds the game scene; Application.LoadLevel comes back here for any level.
	/// </summary>
	public static void Build(string level)
	{
		// Registering Build makes every later level load rebuild this same scene; the level name
		// is only logged.
		Engine.sceneBuilder = Build;
		Engine.Load(buildGameScene);
		Debug.Log("Scene " + level + " built");
	}

	private static void buildGameScene()
	{
		// HudCam is orthographic and is what buttons and popups are placed and hit-tested against;
		// Main Camera is perspective and two units higher.
		Camera hudCam = camera("HudCam", new Vector3(0, 0, -10), true);
		camera("Main Camera", new Vector3(0, 2, -10), false);

		FontLocalizer fonts = add<FontLocalizer>("FontLocalizer");
		fonts.DIMBO = new CCFont("DIMBO");
		fonts.MING_LIU = new CCFont("MING_LIU");
		// Each Material field of FontLocalizer gets a material named after the field.
		foreach (FieldInfo f in typeof(FontLocalizer).GetFields().Where(f => f.FieldType == typeof(Material)))
			f.SetValue(fonts, new Material(f.Name));

		SoundManager sounds = add<SoundManager>("SoundManager");
		sounds.gameObject.AddComponent<AudioSource>();
		// Only public instance fields declared on SoundManager itself: an AudioClip field gets one
		// clip named after it, any other gets an array of two clips suffixed "_0" and "_1".
		foreach (FieldInfo f in typeof(SoundManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			f.SetValue(sounds, f.FieldType == typeof(AudioClip) ? (object)new AudioClip(f.Name) : new[] { new AudioClip(f.Name + "_0"), new AudioClip(f.Name + "_1") });

		BackgroundMusic music = add<BackgroundMusic>("BackgroundMusic");
		music.gameObject.AddComponent<AudioSource>().clip = new AudioClip("music");

		add<CursorUtils>("CursorUtils");
		add<InteractionUtils>("InteractionUtils");
		add<SwipeDetect>("SwipeDetect");
		add<KeyboardControl>("KeyboardControl");
		add<TiltUtils>("TiltUtils");
		add<ServerTime>("ServerTime");
		add<DailyChallengeSystem>("DailyChallengeSystem");
		add<ZoneController>("ZoneController");
		add<AchievementsAndScoresOperations>("AchievementsAndScoresOperations");
		add<MagnetContoller>("MagnetContoller");
		add<LightningController>("LightningController");

		LevelController level = add<LevelController>("LevelController");
		level.loadingScreen = new GameObject("LoadingScreen");
		level.loadingScreen.SetActive(false);

		GameHud hud = add<GameHud>("GameHud");
		// Linking HUD and level before fill leaves these fields non-null, so fill skips them
		// instead of replacing them with placeholder slots.
		hud.levelController = level;
		level.gameHud = hud;
		fill(hud);
		hud.boldEffect.AddComponent<ParticleEmitter>();
		// These start hidden and are shown by their own animations.
		hud.newHighscoreScript.gameObject.SetActive(false);
		hud.dailyChallengeCompletedBonus.gameObject.SetActive(false);

		VerticalScroller scroller = add<VerticalScroller>("ScrollList");
		scroller.minBound = 0;
		scroller.maxBound = 0;
		// Twelve items 1.5 apart, from y 4 down to y -12.5 for Item11.
		for (int i = 0; i < 12; i++)
			child(scroller.transform, "Item" + i, new Vector3(0, 4 - 1.5f * i, 0), new Vector3(5, 1, 1));

		SpinningObjects ring = add<SpinningObjects>("SpinningRing");
		ring.transform.position = new Vector3(0, 0, 5);
		ring.radius = 2;
		ring.numberOfObjects = 7;
		ring.objectPrefab = child(ring.transform, "SpinItem", Vector3.zero, Vector3.one);

		GPULoader loader = add<GPULoader>("GPULoader");
		loader.gpuCam = camera("GpuCam", Vector3.zero, false);
		loader.preloadArray = new GameObject[3];
		// Three preload objects, the middle one inactive, each with a Mesh child carrying a 64 by
		// 64 texture.
		for (int i = 0; i < 3; i++)
		{
			GameObject preload = new GameObject("Preload" + i);
			preload.SetActive(i != 1);
			child(preload.transform, "Mesh", Vector3.zero, Vector3.one).renderer.material.mainTexture = new Texture2D(64, 64);
			loader.preloadArray[i] = preload;
		}

		add<DrawSampleVecs>("DrawSampleVecs").transform.rotation = Quaternion.Euler(0, 90, 0);
		add<Cshp_Demo_OpenUDID>("OpenUDIDDemo");

		// Goal ids and texts are set before setupCurrentGoals; LevelUtils counts passed goals over
		// these six ids.
		GoalsData.GOALS_IDS = new string[] { "goal1", "goal2", "goal3", "goal4", "goal5", "goal6" };
		GoalsData.GOALS_DATA = new Hashtable() {
			{"goal1", "Run 500 m"}, {"goal2", "Collect 100 cherries"}, {"goal3", "Use a turbo"},
			{"goal4", "Run 1000 m"}, {"goal5", "Collect 3 melons"}, {"goal6", "Pick up 2 magnets"}
		};
		GoalsData.setupCurrentGoals();

		buildPrefabs(add<PopupManager>("PopupManager"), hudCam);
	}

	private static void buildPrefabs(PopupManager popups, Camera hudCam)
	{
		// Clearing lets a rebuild replace the entries. The root is inactive, so no prefab is
		// active in the hierarchy and Find cannot reach it.
		prefabs.Clear();
		GameObject root = new GameObject("Prefabs");
		root.SetActive(false);
		popups.hudCam = hudCam;
		popups.endGameLoginPopupPrefab = prefab<EndGameLoginPopup>(root);
		popups.upgradesPopupPrefab = prefab<UpgradesPopup>(root);
		popups.chooseBugPopupPrefab = prefab<ChooseBugPopup>(root);
		popups.pausePopupPrefab = prefab<PausePopup>(root);
		popups.statisticsPopupPrefab = prefab<StatisticsPopup>(root);
		GameObject store = prefab<StorePopup>(root);
		popups.storePopupPrefab = store;
		string[] items = { "cherries1", "cherries2", "melons2", "pack1" };
		for (int i = 0; i < items.Length; i++)
		{
			// Four store items 1.5 apart, from y 1 down to y -3.5, each given its id before fill.
			FruitsBuyQuantity item = child(store.transform, items[i], new Vector3(0, 1 - 1.5f * i, 0), new Vector3(4, 1, 1)).AddComponent<FruitsBuyQuantity>();
			item.id = items[i];
			fill(item);
		}
		EndGamePopup summary = prefab<EndGamePopup>(root).GetComponent<EndGamePopup>();
		summary.lvlUpAnimation.gameObject.SetActive(false);
		summary.shareButton.AddComponent<EndGameShareButton>();
		fill(summary.shareButton.GetComponent<EndGameShareButton>());
		// These two get no PopupManager field and are reachable only through the prefabs
		// dictionary, for example by spawn.
		prefab<YesNoPopup>(root);
		prefab<FreePopup>(root);
	}

	private static GameObject prefab<T>(GameObject root) where T : Component
	{
		// The object is named after the component type, and that name is the dictionary key used
		// by spawn.
		GameObject go = child(root.transform, typeof(T).Name, new Vector3(0, 0, -4), Vector3.one);
		fill(go.AddComponent<T>());
		prefabs[go.name] = go;
		return go;
	}

	private static Camera camera(string name, Vector3 position, bool orthographic)
	{
		Camera cam = add<Camera>(name);
		cam.transform.position = position;
		cam.orthographic = orthographic;
		return cam;
	}

	private static T add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	private static GameObject child(Transform parent, string name, Vector3 localPosition, Vector3 localScale)
	{
		GameObject go = new GameObject(name);
		// Every child gets a renderer, which the button ray test and the material listing need.
		go.AddComponent<Renderer>();
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		go.transform.localScale = localScale;
		return go;
	}

	/// <summary>
	/// Gives each unset object field of c a child named after it, laid out three a row so that no
	/// two overlap; callback targets and fields hidden in the inspector stay unset.
	/// </summary>
	private static void fill(Component c)
	{
		// Field order fixes slot positions. A CCText[] gets three text slots named field0 to
		// field2; any other Component field gets a slot with that component, filled in turn, so
		// nested parts are built as well.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType;
			if (f.GetValue(c) != null || f.Name.EndsWith("Target") || f.IsDefined(typeof(HideInInspector), false))
				continue;
			if (type == typeof(Texture2D))
				f.SetValue(c, new Texture2D(4, 4));
			else if (type == typeof(CCText[]))
				f.SetValue(c, Enumerable.Range(0, 3).Select(i => text(slot(c, f.Name + i))).ToArray());
			else if (type == typeof(GameObject))
				f.SetValue(c, slot(c, f.Name));
			else if (type == typeof(Renderer))
				f.SetValue(c, slot(c, f.Name).renderer);
			else if (type == typeof(CCText))
				f.SetValue(c, text(slot(c, f.Name)));
			else if (typeof(Component).IsAssignableFrom(type))
			{
				Component part = slot(c, f.Name).AddComponent(type);
				f.SetValue(c, part);
				fill(part);
			}
		}
	}

	private static GameObject slot(Component c, string name)
	{
		// Slot index is the current child count: x is -2, 0 or 2 by index mod 3, and each row is
		// 1.1 lower from y 3.5, so the fifth slot (index 4) lands at (0, 2.4); a 1.6 by 0.8 slot
		// fits inside its 2 by 1.1 cell.
		int i = c.transform.Cast<Transform>().Count();
		return child(c.transform, name, new Vector3(-2 + 2 * (i % 3), 3.5f - 1.1f * (i / 3), 0), new Vector3(1.6f, 0.8f, 1));
	}

	private static CCText text(GameObject go)
	{
		return go.AddComponent<CCText>();
	}
}
