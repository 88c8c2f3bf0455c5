/*
 * Drives the example game's scenes through Host, which loads a scene by name, presses on objects
 * with a drag amount, sends keys and collisions and advances time, then checks component state.
 * Each test starts from the constructor's reset, loads one or more scenes, acts, and asserts on
 * objects looked up by name. Static state such as StorageManager lives or the stored level is set
 * before Host.Load so the loaded scene sees it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One at a time: the stand-in's engine state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes as a player would, with new PlayerPrefs.
public class GameTests
{
	/// <summary>
	/// Clears saved preferences and the static scroll track so no test sees another's lives, level,
	/// language or scroll position.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		OrbitController.track = 0f;
		Scenes.Register();
	}

	/// <summary>
	/// GameObject.Find returns only active objects and null when none matches, which the info test
	/// relies on.
	/// </summary>
	private static GameObject Find(string name) => GameObject.Find(name);

	private static T Get<T>(string name) => Find(name).GetComponent<T>();

	private static string Texture(string name) => Get<MeshRenderer>(name).sharedMaterial.mainTexture.name;

	private static AnimationState Turn(string name) => Get<Animation>(name)["turnanim"];

	/// <summary>
	/// Positions count as equal within 0.25 units; the failure message shows the actual vector.
	/// </summary>
	private static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.25f, actual.ToString());

	[Fact]
	public void FramesShowTheirLevelOrTheLockAndADragTurnsTheOpenOnesOverAndBack()
	{
		// With level 2 stored, frames 0 and 1 show their pictures and frame 2 the lock; its second
		// TextMesh shows the one-based number 3.
		PlayerPrefs.SetInt("level", 2);
		Host.Load("menu");
		Assert.Equal(new[] { "picture_0", "picture_1", "lock" }, new[] { "level_0", "level_1", "level_2" }.Select(Texture));
		Assert.Equal("3", Find("level_2").GetComponentsInChildren<TextMesh>()[1].text);
		// A drag on empty space starts frame 0 turning at once and frame 1 only after a short
		// delay, so the turns are staggered.
		Host.Press(null, 200f);
		Assert.True(Turn("level_0").enabled);
		Assert.False(Turn("level_1").enabled);
		Host.Wait(0.2f);
		Assert.True(Turn("level_1").enabled);
		Host.Press(null, -200f);
		Host.Wait(0.2f);
		// Dragging back reverses the open frames to speed -1 while the locked frame keeps speed 1.
		Assert.Equal(new[] { -1f, -1f, 1f }, new[] { "level_0", "level_1", "level_2" }.Select(n => Turn(n).speed));
	}

	[Fact]
	public void TapOnAnOpenFrameSpendsALifeScrollsZoomsAndLoadsItsLevel()
	{
		PlayerPrefs.SetInt("level", 2);
		Host.Load("menu");
		Transform frame = Find("level_1").transform;
		// A tap with no drag spends a life, leaving 4.
		Host.Press(frame.gameObject, 0f);
		Assert.Equal(4, StorageManager.Lives);
		Host.Wait(2f);
		// After two seconds the scroll has set track to 0.2, the camera sits one unit back along
		// the frame's forward axis and the fader has begun to show; the level loads one second
		// later.
		Assert.Equal(0.2f, OrbitController.track, 3);
		Near(frame.position - frame.forward, Find("camera").transform.position);
		Assert.True(Get<MeshRenderer>("fader").material.color.a > 0f);
		Host.Wait(1f);
		Assert.Equal("level_1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NoLivesLockedFramesAndDragsOpenNothingAndTheGiftFrameSpendsNoLife()
	{
		// With no lives, tapping an open frame sets the getlivesButton animator's pop flag.
		StorageManager.Lives = 0;
		Host.Load("menu");
		Host.Press(Find("level_0"), 0f);
		Assert.True(Get<Animator>("getlivesButton").GetBool("pop"));
		StorageManager.Lives = Globals.maximumLives;
		// These presses, on level_1 and a dragged one on level_0, and the gift press spend no
		// life, so lives stay at the maximum.
		Host.Press(Find("level_1"), 0f);
		Host.Press(Find("level_0"), 100f);
		Host.Press(Find("gift"), 0f);
		Host.Wait(1f);
		Assert.Equal("gift_level", SceneManager.GetActiveScene().name);
		Assert.Equal(Globals.maximumLives, StorageManager.Lives);
	}

	[Fact]
	public void HeartsShowTheLivesUSpendsOneAndTheVideoGivesOneBack()
	{
		StorageManager.Lives = 1;
		Host.Load("menu");
		GameObject video = Find("buttonVideo");
		// Pressing U spends the only life: no full hearts remain, a countdown starting "14:"
		// appears, the video button shows and the mesh named button is hidden.
		Host.Key(KeyCode.U);
		Assert.Equal(0, Find("lives").GetComponentsInChildren<Image>().Count(i => i.sprite.name == "heart_full"));
		Assert.StartsWith("14:", Get<Text>("time").text);
		Assert.True(video.activeSelf);
		Assert.False(Get<MeshRenderer>("button").enabled);
		// The rewarded-ad message restores one life and hides the video button again.
		Find("lives").SendMessage("ShowRewardedAd");
		Assert.Equal(1, StorageManager.Lives);
		Assert.False(video.activeSelf);
	}

	[Fact]
	public void EveryReloadTimeSinceTheStampGivesALifeUpToTheMaximum()
	{
		StorageManager.Lives = 1;
		// A stamp 50 minutes back refills three lives on the first Step, from 1 to 4, with the
		// countdown to the next reading "09:".
		StorageManager.LastHearthActionStamp = DateTime.Now.AddMinutes(-50.0);
		Host.Load("menu");
		Host.Step();
		Assert.Equal(4, StorageManager.Lives);
		Assert.StartsWith("09:", Get<Text>("time").text);
		// A stamp five hours back refills more than the maximum allows, so lives stop at the
		// maximum and the countdown text is emptied.
		StorageManager.LastHearthActionStamp = DateTime.Now.AddHours(-5.0);
		Host.Wait(1f);
		Assert.Equal(Globals.maximumLives, StorageManager.Lives);
		Assert.Equal("", Get<Text>("time").text);
	}

	[Fact]
	public void ArrowsStepOverTheSkippedLanguagesAndSaveTheChoice()
	{
		Host.Load("languageselector");
		TextMesh display = Get<TextMesh>("language");
		// Each tuple is an arrow, a drag amount and the expected name; from English one right step
		// lands on Magyar and the next returns to English, and the dragged left press changes
		// nothing.
		foreach ((string arrow, float dx, string shown) in new[] { ("right", 0f, "Magyar"), ("right", 0f, "English"), ("left", 0f, "Magyar"), ("left", 100f, "Magyar") })
		{
			Host.Press(Find(arrow), dx);
			Assert.Equal(shown, display.text);
		}
		// The choice is saved as "hu" under _lang and read back when the scene loads again.
		Assert.Equal("hu", PlayerPrefs.GetString("_lang", "en"));
		Host.Load("languageselector");
		Assert.Equal("Magyar", Get<TextMesh>("language").text);
	}

	[Fact]
	public void UniMultiGivesTheSavedLanguagesColumnOrTheKeyItself()
	{
		// The table is tab-separated with a header row naming the language columns and CRLF line
		// ends.
		Host.scenes["table"] = () => new GameObject("strings").AddComponent<UniMulti>().table = new TextAsset("key\ten\thu\r\nhello\tHello\tSzia\r\n");
		PlayerPrefs.SetString("_lang", "hu");
		Host.Load("table");
		UniMulti uniMulti = Get<UniMulti>("strings");
		Assert.Equal("Szia", uniMulti.getString("hello"));
		// A key missing from the table comes back unchanged.
		Assert.Equal("bye", uniMulti.getString("bye"));
		PlayerPrefs.SetString("_lang", "en");
		// SetLanguage re-reads _lang, so a changed preference applies without reloading.
		uniMulti.SetLanguage();
		Assert.Equal("Hello", uniMulti.getString("hello"));
	}

	[Fact]
	public void LevelTextShowsTheNextNumberFadesOutAndInAgain()
	{
		// level_4 shows 5, one more than its scene number; the text is opaque by 3 s and faded out
		// by 7 s.
		Host.Load("level_4");
		Text text = Get<Text>("leveltext");
		Host.Wait(3f);
		Assert.Equal("5", text.text);
		Assert.True(text.color.a > 0.9f);
		Host.Wait(4f);
		Assert.True(text.color.a < 0.1f);
		// Toggling the object off and on restarts the fade-in.
		text.gameObject.SetActive(false);
		text.gameObject.SetActive(true);
		Host.Wait(3f);
		Assert.True(text.color.a > 0.9f);
		Host.Load("gift_level");
		Host.Step();
		Assert.Equal("51", Get<Text>("leveltext").text);
	}

	[Fact]
	public void InfoOpensItsPanelOnceAndReadMoreOpensTheAddress()
	{
		Host.Load("menu");
		// A press with a drag of 100 does not open the panel; a tap does.
		Host.Press(Find("info"), 100f);
		Assert.Null(Find("panel"));
		Host.Press(Find("info"), 0f);
		Assert.Equal("info_picture", Get<Image>("image").sprite.name);
		Assert.Equal("info_title", Get<Text>("title").text);
		Get<Text>("title").text = "read";
		// A second tap leaves the edited title alone, so the panel is filled only on its first
		// opening.
		Host.Press(Find("info"), 0f);
		Assert.Equal("read", Get<Text>("title").text);
		StringWriter output = new StringWriter();
		// Console output is redirected so the OpenURL line written there can be checked.
		Console.SetOut(output);
		Host.Press(Find("readmore"), 0f);
		Assert.Contains("OpenURL https://example.org/readmore", output.ToString());
	}

	[Fact]
	public void WalkerWalksRoundAndSlidesOnIcePastItsPoint()
	{
		Host.Load("level_1");
		IceItem ice = Get<IceItem>("walker");
		// After 7.33 s of path walking the walker stands near (0.5, 0, 0).
		Host.Wait(7.33f);
		Vector3 position = ice.transform.position;
		Near(new Vector3(0.5f, 0f, 0f), position);
		// Activate pauses the path walker while the ice slide runs; about 2 s later it resumes one
		// unit further along x with an ice animation flag set.
		ice.gameObject.SendMessage("Activate");
		Assert.False(ice.pathwalker.enabled);
		Host.Wait(2.02f);
		Assert.True(ice.pathwalker.enabled);
		Near(position + new Vector3(1f, 0f, 0f), ice.transform.position);
		Assert.True(ice.GetComponent<Animator>().GetBool("ice") || ice.GetComponent<Animator>().GetBool("ice2"));
		Host.Wait(0.5f);
		// Half a second more of walking carries it past z 0.3.
		Assert.True(ice.transform.position.z > 0.3f);
	}

	[Fact]
	public void PlatformRisesBlueThenTurnsToGreyGrass()
	{
		Host.Load("level_1");
		MeshRenderer top = Get<MeshRenderer>("platformtop");
		// Activate lifts the top above y 2 within a second while it is tinted blue, red below 0.6;
		// by 3 s it is tagged grass and its red channel is above 0.8.
		Find("platform").SendMessage("Activate");
		Host.Wait(1f);
		Assert.True(top.transform.position.y > 2f);
		Assert.True(top.material.color.r < 0.6f);
		Host.Wait(2f);
		Assert.Equal("grass", top.gameObject.tag);
		Assert.True(top.material.color.r > 0.8f);
	}

	[Fact]
	public void OnlyAnAkadalyHitWithStopIfHitStopsTheRise()
	{
		Host.Load("level_1");
		GameObject platform = Find("platform");
		GameObject akadaly = Find("akadaly");
		platform.SendMessage("Activate");
		// With StopIfHit off, hitting the akadaly does nothing; with it on, hitting the endpoint
		// does nothing either.
		platform.GetComponent<LevitationItem>().StopIfHit = false;
		Host.Hit(platform, akadaly);
		platform.GetComponent<LevitationItem>().StopIfHit = true;
		Host.Hit(platform, Find("endpoint"));
		Host.Wait(0.2f);
		// A UnityEngine.Object converts to false once destroyed, so this shows the akadaly
		// survived both hits.
		Assert.True((bool)akadaly);
		Host.Hit(platform, akadaly);
		float y = platform.transform.position.y;
		Host.Wait(0.5f);
		// Only the hit with StopIfHit on destroys it, and the platform's height then stays fixed.
		Assert.False((bool)akadaly);
		Assert.Equal(y, platform.transform.position.y);
	}

	[Fact]
	public void LevelSettingsPlaceTheSeasonCharacterTreeAndEndpoint()
	{
		Host.Load("level_1");
		Assert.Equal("winter", Texture("background"));
		// The level's settings give the winter background, muki at (-1, 0.5, 2) facing 90 degrees,
		// and the tree and endpoint at their positions.
		Near(new Vector3(-1f, 0.5f, 2f), Find("muki").transform.position);
		Assert.Equal(90f, Find("muki").transform.eulerAngles.y);
		Near(new Vector3(3f, 0f, 4f), Find("tree").transform.position);
		Near(new Vector3(5f, 0f, 5f), Find("endpoint").transform.position);
	}

	[Fact]
	public void ElectricityScrollsHalfATileASecond()
	{
		Host.Load("level_1");
		Host.Wait(2f);
		// Two seconds at half a tile per second gives a _DecalTex y offset of 1, checked to two
		// decimals.
		Assert.Equal(1f, Get<MeshRenderer>("electricity").sharedMaterial.GetTextureOffset("_DecalTex").y, 2);
	}

	[Fact]
	public void UserDictionaryHoldsTheUid()
	{
		// ToDictionary stores the constructor's uid under the key uid.
		Assert.Equal("u1", new User("u1").ToDictionary()["uid"]);
	}
}
