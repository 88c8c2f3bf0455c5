// The scenes that Unity would load, built in code with the values a scene would hold. The art is
// blank placeholders: textures and sprites are empty objects with a name.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Host.scenes["languageselector"] = LanguageSelector;
		Host.scenes["menu"] = Menu;
		// Host.Load trims trailing digits from a name it does not know, so this one builder serves
		// level_1, level_2 and so on.
		Host.scenes["level_"] = Level;
		Host.scenes["gift_level"] = Level;
	}

	/// <summary>
	/// Makes a new object holding one T, parents it (null keeps it at the root) and sets its local
	/// position.
	/// </summary>
	private static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component, new()
	{
		T component = new GameObject(name).AddComponent<T>();
		component.transform.SetParent(parent);
		component.transform.localPosition = new Vector3(x, y, z);
		return component;
	}

	private static MeshRenderer Picture(Component component, string texture)
	{
		MeshRenderer renderer = component.gameObject.AddComponent<MeshRenderer>();
		// Each call makes its own material and a texture object that carries only the name.
		renderer.sharedMaterial = new Material { mainTexture = new Texture { name = texture } };
		return renderer;
	}

	// A frame place on the circle around the camera, facing away from it.
	private static T Place<T>(string name, Transform parent, float angle) where T : Component, new()
	{
		// Worked example: angle 20 gives x = 5·sin20° ≈ 1.71 and z = 5·cos20° ≈ 4.70, a point on
		// the radius-5 circle. The y turn of 20 makes its forward (sin20°, 0, cos20°) point
		// outward.
		float radians = angle * MathF.PI / 180f;
		T place = Add<T>(name, parent, 5f * MathF.Sin(radians), 0f, 5f * MathF.Cos(radians));
		place.transform.eulerAngles = new Vector3(0f, angle, 0f);
		return place;
	}

	private static UniMulti Strings()
	{
		UniMulti uniMulti = Add<UniMulti>("strings");
		// Read from strings.txt beside the program; the read throws if the file is missing.
		uniMulti.table = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "strings.txt")));
		return uniMulti;
	}

	private static void LanguageSelector()
	{
		LanguageControl control = Add<LanguageControl>("language");
		control.display = control.gameObject.AddComponent<TextMesh>();
		// Setting the table after AddComponent is in time. During a build nothing is woken, so
		// UniMulti's Awake reads the table only when Load wakes the scene.
		control.um = Strings();
		// The four display names, in the same order as the Locales values.
		control.languages = Array.ConvertAll(new[] { "English", "Magyar", "日本語", "Português" }, name => new Lang { DisplayName = name });
		// One selector per direction value, each named after it.
		foreach (LangSelect.direction dir in Enum.GetValues<LangSelect.direction>())
		{
			LangSelect select = Add<LangSelect>(dir.ToString());
			select.lc = control;
			select.dir = dir;
		}
	}

	private static void Menu()
	{
		Strings();
		OrbitController camera = Add<OrbitController>("camera");
		// The fader sits 0.5 in front of the camera as its child and slides to 0.3 when ScreenDark
		// runs.
		ScreenFader fader = Add<ScreenFader>("fader", camera.transform, 0f, 0f, 0.5f);
		fader.targetmovein = new Vector3(0f, 0f, 0.3f);
		// Starts as transparent black, the alpha that ScreenDark lerps from.
		Picture(fader, "blank").sharedMaterial.color = new Color(0f, 0f, 0f, 0f);
		LevelManager levelManager = Add<LevelManager>("levels");
		FrameData frame = Place<FrameData>("level_0", levelManager.transform, 0f);
		frame.levelMaterial = Picture(frame, "picture_0");
		frame.lockMaterial = Picture(Add<Transform>("lock", frame.transform), "lock");
		Add<TextMesh>("number", frame.transform).text = "1";
		Add<TextMesh>("backnumber", frame.transform).text = "1";
		frame.gameObject.AddComponent<Animation>().AddClip("turnanim", 1f);
		LevelStart gift = Place<LevelStart>("gift", levelManager.transform, -20f);
		gift.isCustomLevel = true;
		CamZoomEffect zoom = camera.gameObject.AddComponent<CamZoomEffect>();
		// Both starts share the camera's zoom and orbit scripts.
		foreach (LevelStart start in new[] { frame.gameObject.AddComponent<LevelStart>(), gift })
		{
			start.cze = zoom;
			start.oc = camera;
		}
		levelManager.mainFrame = frame.gameObject;
		levelManager.frames = new GameObject[4];
		levelManager.levelTextures = new Texture[4];
		for (int i = 0; i < 4; i++)
		{
			// i = 0 to 3 gives places at 20, 40, 60 and 80 degrees, each with the next picture
			// texture.
			levelManager.frames[i] = Place<Transform>("place", levelManager.transform, 20f * (i + 1)).gameObject;
			levelManager.levelTextures[i] = new Texture { name = "picture_" + (i + 1) };
		}
		LivesDisplay lives = Add<LivesDisplay>("lives");
		lives.enabledHearth = new Sprite { name = "heart_full" };
		lives.disabledHearth = new Sprite { name = "heart_empty" };
		lives.firstHearth = Add<RectTransform>("heart", lives.transform);
		lives.firstHearth.gameObject.AddComponent<Image>();
		lives.timeDisplay = Add<RectTransform>("time", lives.transform, -10f);
		lives.timeDisplay.gameObject.AddComponent<Text>();
		lives.buttonOrigText = Picture(Add<Transform>("button"), "button_text");
		lives.button2OrigText = Picture(Add<Transform>("button2"), "button_text");
		lives.buttonVideo = new GameObject("buttonVideo");
		lives.button2Video = new GameObject("button2Video");
		Add<Animator>("getlivesButton");
		InfoPanelManager info = Add<InfoPanelManager>("info");
		Transform panel = Add<Transform>("panel", info.transform);
		info.infoPanel = panel.gameObject;
		info.title = Add<Text>("title", panel);
		info.desc = Add<Text>("description", panel);
		info.img = Add<Image>("image", panel);
		info.rmbtn = Add<ReadMoreButton>("readmore", panel);
		info.image = new Sprite { name = "info_picture" };
		info.paneltitle = "info_title";
		info.description = "info_description";
		info.openurl = "https://example.org/readmore";
		// Deactivated while building, so Load's wake skips the panel. Its ReadMoreButton gets no
		// Awake, and GameObject.Find misses it until it is activated.
		info.infoPanel.SetActive(false);
	}

	private static void Level()
	{
		Strings();
		LevelSettingsModule settings = Add<LevelSettingsModule>("settings");
		settings.backgrounds = Array.ConvertAll(new[] { "summer", "winter", "spring", "fall" }, season => new Texture { name = season });
		settings.bgMaterial = Picture(Add<Transform>("background"), "summer").sharedMaterial;
		// The background material starts on the summer texture even though Winter is selected.
		settings.selectedBackground = LevelSettingsModule.Background.Winter;
		settings.charPos = Add<Transform>("charPos", settings.transform, 0f, 0f, 2f);
		settings.charPos.eulerAngles = new Vector3(0f, 90f, 0f);
		settings.treePos = Add<Transform>("treePos", settings.transform, 3f, 0f, 4f);
		settings.pointPos = Add<Transform>("pointPos", settings.transform, 5f, 0f, 5f);
		Add<MukiController>("muki", null, 0f, 0.5f).tree = new GameObject("tree");
		// Bare objects identified only by their tag, for tag lookups.
		new GameObject("endpoint").tag = "endpoint";
		LevelDisplayText levelText = Add<LevelDisplayText>("leveltext");
		levelText.text = levelText.gameObject.AddComponent<Text>();
		IceItem walker = Add<IceItem>("walker");
		walker.pathwalker = walker.gameObject.AddComponent<Pathwalker>();
		// The walker starts at the origin on waypoint1, within reach. Its first Update therefore
		// already aims at waypoint2, at (2, 0, 0).
		walker.pathwalker.waypoints = new Transform[] { Add<Transform>("waypoint1"), Add<Transform>("waypoint2", null, 2f), Add<Transform>("waypoint3", null, 2f, 0f, 2f) };
		// Pathwalker moves the object through this controller's Move each frame.
		walker.gameObject.AddComponent<thirdController>();
		walker.gameObject.AddComponent<Animator>();
		LevitationItem platform = Add<LevitationItem>("platform");
		platform.targetY = 3f;
		platform.StopIfHit = true;
		// A child half a unit above the platform, with a stone texture.
		platform.taggableObj = Picture(Add<Transform>("platformtop", platform.transform, 0f, 0.5f), "stone").gameObject;
		new GameObject("akadaly").tag = "akadaly";
		Picture(Add<ElectricityMaterial>("electricity"), "electricity");
	}
}
