/*
 * Drives a set of Unity behaviours for a puzzle game's level select and gameplay screens: sliding
 * ice and rising platforms, tappable info and level frames, language cycling, a fading level
 * caption, per-level scene setup, and a hearts display that refills lives over time or after a
 * rewarded video. Progress and lives are shared through StorageManager (Level, Lives,
 * LastHearthActionStamp), and the chosen language through the PlayerPrefs key "_lang". Several tap
 * handlers store the pointer position on press and ignore the release if the pointer moved more
 * than 5% of the screen width, so a drag does not count as a tap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Analytics = UnityEngine.Analytics.Analytics;

/// <summary>
/// While idle it records each physics step's displacement. Activate then hands movement from the
/// pathwalker to this component, which keeps pushing along that last step's direction until
/// afterstopsec of fixed time has passed.
/// </summary>
public class IceItem : MonoBehaviour
{
	private bool move;

	public float speed = 0.5f;

	public float afterstopsec = 2f;

	private float timer;

	private Vector3 storedPos;

	private Vector3 deltaPos;

	public Pathwalker pathwalker;

	private Vector3 longRefDelta;

	private int cter;

	private void Start()
	{
		// Seeding storedPos with the start position makes the first recorded delta zero rather
		// than a jump from the origin.
		storedPos = transform.position;
	}

	private IEnumerator afterstop()
	{
		yield return new WaitForSeconds(afterstopsec);
		pathwalker.enabled = true;
		GetComponent<Animator>().speed = 1f;
		move = false;
	}

	private void FixedUpdate()
	{
		if (!move)
		{
			// deltaPos is previous minus current position, the negative of the last step's motion;
			// for example a move from x=0 to x=0.1 gives deltaPos.x = -0.1.
			deltaPos = storedPos - transform.position;
			// Every fifth idle step the current position is copied into longRefDelta.
			cter++;
			if (cter == 5)
			{
				cter = 0;
				longRefDelta = transform.position;
			}
		}
		else
		{
			// The slide ends after afterstopsec of accumulated fixedDeltaTime, restoring the
			// pathwalker and the normal animator speed.
			timer += Time.fixedDeltaTime;
			if (timer >= afterstopsec)
			{
				pathwalker.enabled = true;
				GetComponent<Animator>().speed = 1f;
				move = false;
			}
			// Subtracting the negated delta continues the prior direction; with deltaPos.x = -0.1
			// and speed 0.5 each step adds 0.05 to x. deltaPos is not recomputed during the slide,
			// so the push stays constant.
			transform.position -= deltaPos * speed;
		}
		// Updated in both branches, so the delta measured after a slide starts from where the
		// slide left the object.
		storedPos = transform.position;
	}

	public void Activate()
	{
		move = true;
		// The pathwalker is disabled first so it does not move the object while the slide runs.
		pathwalker.enabled = false;
		pathwalker.SlideOne(deltaPos);
		// Random.Range with ints excludes the upper bound, so it yields 0 or 1: 0 picks "ice", 1
		// picks "ice2".
		GetComponent<Animator>().SetTrigger((UnityEngine.Random.Range(0, 2) != 0) ? "ice2" : "ice");
		GetComponent<thirdController>().Move(Vector3.zero, false, false);
		timer = 0f;
	}
}
/// <summary>
/// On a tap, fills the shared info panel with this object's title, description, image and link,
/// then shows it.
/// </summary>
public class InfoPanelManager : MonoBehaviour
{
	public int panelId;

	public GameObject infoPanel;

	public ReadMoreButton rmbtn;

	public Sprite image;

	public string description;

	public string paneltitle;

	public string openurl;

	public Text title;

	public Text desc;

	public Image img;

	private Vector3 savedMousePos;

	private void OnMouseDown()
	{
		savedMousePos = Input.mousePosition;
	}

	private void OnMouseUp()
	{
		if ((Input.mousePosition - savedMousePos).magnitude > Screen.width * 0.05f)
		{
			return;
		}
		// A panel that is already visible is left unchanged, so a second tap cannot overwrite its
		// contents.
		if (infoPanel.activeSelf)
		{
			return;
		}
		// Title and description pass through the scene's UniMulti getString before display.
		title.text = FindObjectOfType<UniMulti>().getString(paneltitle);
		desc.text = FindObjectOfType<UniMulti>().getString(description);
		img.sprite = image;
		rmbtn.openurl = openurl;
		infoPanel.SetActive(true);
	}
}
public class User
{
	public string uid;

	public User()
	{
	}

	public User(string l_uid)
	{
		uid = l_uid;
	}

	/// <summary>
	/// Produces a single-entry map keyed "uid".
	/// </summary>
	public Dictionary<string, object> ToDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary["uid"] = uid;
		return dictionary;
	}
}
public class LangSelect : MonoBehaviour
{
	public enum direction
	{
		left,
		right
	}

	public LanguageControl lc;

	public direction dir;

	private float timestamp;

	private Vector2 savedMouse;

	public void OnMouseDown()
	{
		savedMouse = Input.mousePosition;
		timestamp = Time.realtimeSinceStartup;
	}

	public void OnMouseUp()
	{
		// mousePosition is converted to Vector2 here, so only screen x and y count toward the 5%
		// drag threshold.
		if (Vector2.Distance(savedMouse, Input.mousePosition) > Screen.width * 0.05f)
		{
			return;
		}
		switch (dir)
		{
		case direction.left:
			lc.SetPrev();
			break;
		case direction.right:
			lc.SetNext();
			break;
		}
	}
}
/// <summary>
/// Steps through the languages array and stores the result in PlayerPrefs "_lang" as a Locales
/// name. The parsed enum value is used directly as an index into languages, so the array must
/// follow the enum's order.
/// </summary>
public class LanguageControl : MonoBehaviour
{
	public Lang[] languages;

	public TextMesh display;

	public UniMulti um;

	public void SetPrev()
	{
		// Enum.Parse throws if the stored text is not a Locales name; "en" is used when nothing is
		// stored yet.
		int num = (int)Enum.Parse(typeof(Locales), PlayerPrefs.GetString("_lang", "en"));
		num--;
		if (num < 0)
		{
			// Stepping back from index 0 wraps to the last language.
			num = languages.Length - 1;
		}
		// The value is saved before the skip check, so the recursive call below starts from the
		// skipped locale and moves one step further.
		PlayerPrefs.SetString("_lang", ((Locales)num).ToString());
		// "jp" and "pt" are passed over by recursing; the log line runs only after the recursive
		// call has returned.
		if (((Locales)num).ToString().Equals("jp"))
		{
			SetPrev();
			Debug.Log("jp skipped");
		}
		else if (((Locales)num).ToString().Equals("pt"))
		{
			SetPrev();
			Debug.Log("pt skipped");
		}
		else
		{
			display.text = languages[num].DisplayName;
			FirebaseAnalytics.LogEvent("lngsel_" + PlayerPrefs.GetString("_lang", "en"), "no", "no");
			Analytics.CustomEvent("languageSelected", new Dictionary<string, object>
			{
				{ "scene", "languageselector" },
				{
					"language",
					PlayerPrefs.GetString("_lang", "en")
				}
			});
			// Unity's bool conversion is false for an unassigned or destroyed UniMulti, so the
			// language refresh is optional.
			if (um)
			{
				um.SetLanguage();
			}
		}
	}

	public void SetNext()
	{
		int num = (int)Enum.Parse(typeof(Locales), PlayerPrefs.GetString("_lang", "en"));
		num++;
		if (num > languages.Length - 1)
		{
			// Stepping past the last language wraps to index 0.
			num = 0;
		}
		PlayerPrefs.SetString("_lang", ((Locales)num).ToString());
		if (((Locales)num).ToString().Equals("jp"))
		{
			SetNext();
			Debug.Log("jp skipped");
		}
		else if (((Locales)num).ToString().Equals("pt"))
		{
			SetNext();
			Debug.Log("pt skipped");
		}
		else
		{
			display.text = languages[num].DisplayName;
			FirebaseAnalytics.LogEvent("lngsel_" + PlayerPrefs.GetString("_lang", "en"), "no", "no");
			Analytics.CustomEvent("languageSelected", new Dictionary<string, object>
			{
				{ "scene", "languageselector" },
				{
					"language",
					PlayerPrefs.GetString("_lang", "en")
				}
			});
			if (um)
			{
				um.SetLanguage();
			}
		}
	}

	private void Awake()
	{
		int num = (int)Enum.Parse(typeof(Locales), PlayerPrefs.GetString("_lang", "en"));
		// Awake shows the stored language's name without logging events.
		display.text = languages[num].DisplayName;
	}
}
[Serializable]
public class Lang
{
	public string DisplayName;

	public string CodeName;
}
/// <summary>
/// Shows a caption with the upcoming level number that fades in, stays about five seconds, then
/// fades out.
/// </summary>
public class LevelDisplayText : MonoBehaviour
{
	public Text text;

	private float timer;

	private float displayTime = 5f;

	private float currentAlpha;

	private float refVel;

	private float targetAlpha = 1f;

	private void Start()
	{
		int num = 0;
		try
		{
			// A scene named "level_7" gives 8. Any name whose remainder is not an integer makes
			// int.Parse throw, and 51 is shown instead.
			num = int.Parse(SceneManager.GetActiveScene().name.Replace("level_", string.Empty)) + 1;
		}
		catch
		{
			num = 51;
		}
		// The localised text serves as a format pattern with the level number as its argument.
		text.text = string.Format(FindObjectOfType<UniMulti>().getString("sss9hwwpsdjrz73uugoisfr0uvd01otb"), num);
	}

	private void OnEnable()
	{
		// Starting fully transparent with reset timers makes each re-enable replay the whole fade.
		text.color = new Color(1f, 1f, 1f, 0f);
		timer = 0f;
		currentAlpha = 0f;
		targetAlpha = 1f;
	}

	private void Update()
	{
		if (timer >= displayTime)
		{
			targetAlpha = 0f;
		}
		// The alpha eases toward 1, then toward 0 once displayTime has passed.
		currentAlpha = Mathf.SmoothDamp(currentAlpha, targetAlpha, ref refVel, 0.8f);
		// Scaled time is used, so the caption's timer stops while Time.timeScale is zero.
		timer += Time.deltaTime;
		text.color = new Color(1f, 1f, 1f, currentAlpha);
	}
}
/// <summary>
/// Builds the level-select frames from mainFrame and flips them over in sequence when
/// OrbitController.track crosses 0.2.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public GameObject mainFrame;

	public GameObject[] frames;

	public float delaySecs = 0.2f;

	public int maxLevels = 5;

	public bool selfControl;

	public Texture[] levelTextures;

	private bool turnedOver;

	private void Awake()
	{
		// Frame names follow the form "level_N"; LevelStart parses N from them to decide which
		// level a tap opens.
		mainFrame.transform.name = "level_0";
		PopulateFrames();
	}

	/// <summary>
	/// delaySecs is reset to 0.2 unless selfControl was set, and selfControl is then cleared, so a
	/// custom delay applies to one turn only.
	/// </summary>
	private void StartTurnUp()
	{
		Debug.Log("startturnup");
		if (!selfControl)
		{
			delaySecs = 0.2f;
		}
		selfControl = false;
		turnedOver = !turnedOver;
		// Turning over plays the animation forward from 0; turning back plays it at speed -1 from
		// its end.
		mainFrame.GetComponent<Animation>()["turnanim"].speed = (turnedOver ? 1 : -1);
		mainFrame.GetComponent<Animation>()["turnanim"].time = (!turnedOver ? mainFrame.GetComponent<Animation>()["turnanim"].length : 0f);
		mainFrame.GetComponent<Animation>().Play("turnanim");
		StartCoroutine(delayedTurn());
	}

	/// <summary>
	/// Each placeholder in frames is replaced by a clone of mainFrame at its position and rotation,
	/// then destroyed. Frame i is named level_{i+1}, shows the number i+2, and is locked when i
	/// &gt;= Level - 1. For example, with Level = 3, frames 0 and 1 keep their textures and frame 2
	/// onward shows the lock texture.
	/// </summary>
	private void PopulateFrames()
	{
		for (int i = 0; i < frames.Length; i++)
		{
			GameObject gameObject = Instantiate(mainFrame);
			gameObject.transform.parent = frames[0].transform.parent;
			gameObject.transform.position = frames[i].transform.position;
			gameObject.transform.rotation = frames[i].transform.rotation;
			gameObject.transform.localScale = frames[0].transform.localScale;
			if (i < levelTextures.Length)
			{
				gameObject.GetComponent<FrameData>().levelMaterial.material.mainTexture = levelTextures[i];
			}
			if (i + 1 > StorageManager.Level - 1)
			{
				gameObject.GetComponent<FrameData>().levelMaterial.material.mainTexture = gameObject.GetComponent<FrameData>().lockMaterial.material.mainTexture;
				gameObject.GetComponentsInChildren<TextMesh>()[1].text = (i + 2).ToString();
				gameObject.GetComponentsInChildren<TextMesh>()[0].text = (i + 2).ToString();
			}
			else
			{
				gameObject.GetComponentsInChildren<TextMesh>()[0].text = (i + 2).ToString();
				gameObject.GetComponentsInChildren<TextMesh>()[1].text = (i + 2).ToString();
			}
			gameObject.transform.name = "level_" + (i + 1);
			Destroy(frames[i]);
			frames[i] = gameObject;
			gameObject.transform.Rotate(0f, UnityEngine.Random.Range(-5f, 5f), 0f);
		}
	}

	private IEnumerator delayedTurn()
	{
		yield return new WaitForSeconds(delaySecs);
		// Only the first Level - 1 frames (the unlocked ones) flip, one after another. Each gap is
		// 0.01 s shorter, e.g. 0.2, 0.19, 0.18.
		for (int i = 0; i < StorageManager.Level - 1; i++)
		{
			frames[i].GetComponent<Animation>()["turnanim"].speed = (turnedOver ? 1 : -1);
			frames[i].GetComponent<Animation>()["turnanim"].time = (turnedOver ? 0f : frames[i].GetComponent<Animation>()["turnanim"].length);
			frames[i].GetComponent<Animation>().Play("turnanim");
			yield return new WaitForSeconds(delaySecs);
			delaySecs -= 0.01f;
		}
		yield return null;
	}

	private void Update()
	{
		// turnedOver flips inside StartTurnUp, so each crossing of the 0.2 threshold triggers a
		// single turn rather than one per frame.
		if (OrbitController.track >= 0.2f && !turnedOver)
		{
			StartTurnUp();
		}
		if (OrbitController.track < 0.2f && turnedOver)
		{
			StartTurnUp();
		}
	}
}
public class LevelSettingsModule : MonoBehaviour
{
	public enum Background
	{
		Summer,
		Winter,
		Spring,
		Fall
	}

	public Texture[] backgrounds;

	public Material bgMaterial;

	public Transform treePos;

	public Transform charPos;

	public Transform pointPos;

	public Background selectedBackground;

	private void Awake()
	{
		// Enum order maps to backgrounds indices 0 to 3, so all four cases need four textures.
		switch (selectedBackground)
		{
		case Background.Summer:
			bgMaterial.mainTexture = backgrounds[0];
			break;
		case Background.Winter:
			bgMaterial.mainTexture = backgrounds[1];
			break;
		case Background.Spring:
			bgMaterial.mainTexture = backgrounds[2];
			break;
		case Background.Fall:
			bgMaterial.mainTexture = backgrounds[3];
			break;
		}
		// The character takes charPos's x and z but keeps its own height, then steps back one unit
		// along charPos.forward and copies its yaw. With charPos at (3, 0, 5) facing +z, the
		// character ends at (3, y, 4).
		MukiController mukiController = FindObjectOfType<MukiController>();
		Transform character = mukiController.transform;
		Vector3 position = character.position;
		position.x = charPos.position.x;
		position.z = charPos.position.z;
		position -= charPos.forward;
		character.position = position;
		Vector3 angles = character.eulerAngles;
		angles.y = charPos.eulerAngles.y;
		character.eulerAngles = angles;
		mukiController.tree.transform.position = treePos.position;
		GameObject.FindGameObjectWithTag("endpoint").transform.position = pointPos.position;
	}
}
/// <summary>
/// Handles a tap on a level frame, checking lives and unlock state before scrolling, zooming and
/// fading into the level.
/// </summary>
public class LevelStart : MonoBehaviour
{
	public bool isCustomLevel;

	public CamZoomEffect cze;

	public OrbitController oc;

	private bool click;

	private float timestamp;

	private Vector3 savedMousePos;

	private void OnMouseDown()
	{
		savedMousePos = Input.mousePosition;
		timestamp = Time.realtimeSinceStartup;
		click = true;
	}

	private void OnMouseUp()
	{
		int num = 0;
		if (Screen.width * 0.05f < (Input.mousePosition - savedMousePos).magnitude)
		{
			click = false;
		}
		if (!click)
		{
			return;
		}
		// With no lives left the tap only plays a "pop" animation on the get-lives button if one
		// exists; no level starts.
		if (StorageManager.Lives < 1)
		{
			Debug.Log("noo lives!!");
			if (GameObject.Find("getlivesButton"))
			{
				GameObject.Find("getlivesButton").GetComponent<Animator>().SetTrigger("pop");
			}
			return;
		}
		// The custom level fades out and loads "gift_level" after one second, returning before the
		// life is spent.
		if (isCustomLevel)
		{
			FindObjectOfType<ScreenFader>().targetmovein.z = 2f;
			FindObjectOfType<ScreenFader>().ScreenDark(1f, -1);
			StartCoroutine(delayedStarter());
			return;
		}
		// A frame named "level_2" gives 2; it opens only when 2 <= Level - 1, matching the lock
		// rule LevelManager uses when building frames.
		num = int.Parse(transform.name.Replace("level_", string.Empty));
		if (num > StorageManager.Level - 1)
		{
			Debug.Log("dont open!");
		}
		else
		{
			Debug.Log("open!");
			FirebaseAnalytics.LogEvent("levelstarted_" + (num + 1), "no", "no");
			Debug.Log(Analytics.CustomEvent("levelstarted", new Dictionary<string, object>
			{
				{ "levelNo", num + 1 }
			}));
			Debug.Log(Application.persistentDataPath);
			// A life is spent as soon as the transition begins.
			StorageManager.Lives--;
			StartCoroutine(screenSwitch(num));
		}
		Debug.Log(num + " clicked");
	}

	private IEnumerator delayedStarter()
	{
		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene("gift_level");
	}

	private IEnumerator screenSwitch(int selectedLevel)
	{
		float distance = oc.ScrollToTargetLevel(selectedLevel);
		Debug.Log(distance);
		// The wait grows with scroll distance: a distance of 0.1 waits 0.55 s before zooming
		// toward this frame.
		yield return new WaitForSeconds(0.05f + distance * 5f);
		cze.SetTarget(transform);
		yield return new WaitForSeconds(0.3f);
		FindObjectOfType<ScreenFader>().ScreenDark(1f, selectedLevel);
		yield return null;
	}
}
/// <summary>
/// Activate tints the linked object and eases this object's local y toward targetY. After
/// afterstopsec the object stops, and the linked object is retagged "grass" and faded to light
/// grey.
/// </summary>
public class LevitationItem : MonoBehaviour
{
	public float targetY;

	public float speed = 0.5f;

	private float refvel;

	public float afterstopsec = 2f;

	private bool move;

	public bool StopIfHit;

	public GameObject taggableObj;

	private IEnumerator afterstop()
	{
		yield return new WaitForSeconds(afterstopsec);
		move = false;
		if (taggableObj)
		{
			taggableObj.tag = "grass";
			// A ColorFader is added and initialised only when missing; otherwise just its target
			// colour is changed.
			if (!taggableObj.transform.GetComponent<ColorFader>())
			{
				ColorFader colorFader = taggableObj.transform.gameObject.AddComponent<ColorFader>();
				colorFader.init();
				colorFader.targetColor = new Vector3(0.9f, 0.9f, 0.9f);
			}
			else
			{
				taggableObj.transform.gameObject.GetComponent<ColorFader>().targetColor = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
	}

	private void Update()
	{
		if (move)
		{
			Vector3 localPosition = transform.localPosition;
			// speed is SmoothDamp's smooth time, so a larger value reaches targetY more slowly.
			localPosition.y = Mathf.SmoothDamp(localPosition.y, targetY, ref refvel, speed);
			transform.localPosition = localPosition;
		}
	}

	private void OnCollisionEnter(Collision coll)
	{
		Debug.Log("lolo");
		// With StopIfHit set, touching an "akadaly"-tagged object destroys that object and halts
		// the motion; the delayed retag still happens later.
		if (StopIfHit && coll.transform.tag.Equals("akadaly"))
		{
			Destroy(coll.gameObject);
			move = false;
		}
	}

	public void Activate()
	{
		if (taggableObj)
		{
			if (!taggableObj.transform.GetComponent<ColorFader>())
			{
				ColorFader colorFader = taggableObj.transform.gameObject.AddComponent<ColorFader>();
				colorFader.init();
				colorFader.targetColor = new Vector3(0.5f, 0.5f, 0.9f);
			}
			else
			{
				taggableObj.transform.gameObject.GetComponent<ColorFader>().targetColor = new Vector3(0.5f, 0.5f, 0.9f);
			}
		}
		move = true;
		StartCoroutine(afterstop());
	}
}
/// <summary>
/// Draws one heart per possible life and a countdown to the next refill. Lives come back one at a
/// time every reloadTime minutes after StorageManager.LastHearthActionStamp, or after a finished
/// rewarded video.
/// </summary>
public class LivesDisplay : MonoBehaviour
{
	public Sprite enabledHearth;

	public Sprite disabledHearth;

	public RectTransform firstHearth;

	public RectTransform[] allHearths;

	public RectTransform timeDisplay;

	private DateTime lastTime;

	private float timer;

	public float hearthDistance = 20f;

	public float timerXOffset = -10f;

	public float reloadTime = 15f;

	private float testtimestamp;

	public MeshRenderer buttonOrigText;

	public MeshRenderer button2OrigText;

	public GameObject buttonVideo;

	public GameObject button2Video;

	private void Start()
	{
		lastTime = StorageManager.LastHearthActionStamp;
		// lastTime is the moment the next life is due.
		lastTime = lastTime.AddMinutes(reloadTime);
		ElapsedTimeCheck();
		// The video buttons replace the normal button text only while no lives remain.
		if (buttonVideo && button2Video && buttonOrigText && button2OrigText)
		{
			if (StorageManager.Lives > 0)
			{
				buttonVideo.SetActive(false);
				button2Video.SetActive(false);
				buttonOrigText.enabled = true;
				button2OrigText.enabled = true;
			}
			else
			{
				buttonVideo.SetActive(true);
				button2Video.SetActive(true);
				buttonOrigText.enabled = false;
				button2OrigText.enabled = false;
			}
		}
		if (enabledHearth == null)
		{
			return;
		}
		// Start runs again every second, so the hearts cloned last time are destroyed. Index 0,
		// firstHearth itself, is kept and reused.
		if (allHearths != null)
		{
			for (int i = 1; i < allHearths.Length; i++)
			{
				Destroy(allHearths[i].gameObject);
			}
		}
		allHearths = new RectTransform[Globals.maximumLives];
		allHearths[0] = firstHearth;
		firstHearth.GetComponent<Image>().sprite = disabledHearth;
		for (int j = 1; j < Globals.maximumLives; j++)
		{
			allHearths[j] = Instantiate(firstHearth.gameObject).GetComponent<RectTransform>();
			allHearths[j].SetParent(firstHearth.parent);
			allHearths[j].localScale = firstHearth.localScale;
			allHearths[j].localEulerAngles = Vector3.zero;
			// With hearthDistance 20 and five maximum lives, the hearts sit at +0, +20, ..., +80
			// along x, and the first Lives of them are then lit.
			allHearths[j].anchoredPosition3D = firstHearth.anchoredPosition3D + new Vector3(j * hearthDistance, 0f, 0f);
		}
		for (int k = 0; k < StorageManager.Lives; k++)
		{
			allHearths[k].GetComponent<Image>().sprite = enabledHearth;
		}
		TimeSpan timeSpan = lastTime.Subtract(DateTime.Now);
		// The cast truncates the minutes: 14.5 minutes remaining shows "14:30".
		timeDisplay.GetComponent<Text>().text = $"{(int)timeSpan.TotalMinutes:00}:{timeSpan.Seconds:00}";
		if (StorageManager.Lives == Globals.maximumLives)
		{
			timeDisplay.GetComponent<Text>().text = string.Empty;
		}
	}

	public void ShowRewardedAd()
	{
		Debug.Log("show");
		// When no rewarded video is ready, the call does nothing.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// Only a finished video grants a life, capped at the maximum. Start is then called to
			// redraw the hearts.
			StorageManager.Lives++;
			if (StorageManager.Lives > Globals.maximumLives)
			{
				StorageManager.Lives = Globals.maximumLives;
			}
			Start();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	private void ElapsedTimeCheck()
	{
		// Each refill interval that has fully passed grants one life and moves the stamp to that
		// due time, repeating until the next one is in the future or lives are full. With
		// reloadTime 15, a stamp 40 minutes old and 1 life, it grants two lives and the next is
		// due in 5 minutes.
		if (lastTime.Subtract(DateTime.Now).TotalMinutes <= 0.0 && StorageManager.Lives < Globals.maximumLives)
		{
			StorageManager.Lives++;
			if (StorageManager.Lives > Globals.maximumLives)
			{
				StorageManager.Lives = Globals.maximumLives;
			}
			StorageManager.LastHearthActionStamp = lastTime;
			lastTime = lastTime.AddMinutes(reloadTime);
			ElapsedTimeCheck();
		}
	}

	private void Update()
	{
		// Pressing U spends a life.
		if (Input.GetKeyDown(KeyCode.U))
		{
			UseLive();
		}
		// Unscaled time keeps the once-per-second refresh running while the game is paused by
		// timeScale.
		timer += Time.unscaledDeltaTime;
		if (timer >= 1f)
		{
			timer = 0f;
			Start();
		}
	}

	private void UseLive()
	{
		StorageManager.Lives--;
		if (StorageManager.Lives < 0)
		{
			StorageManager.Lives = 0;
		}
		// Spending a life restarts the refill countdown from now.
		StorageManager.LastHearthActionStamp = DateTime.Now;
		Start();
	}
}
