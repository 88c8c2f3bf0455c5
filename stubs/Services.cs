// Plain stand-ins, not the real thing: Unity's UI and scene modules, and the analytics and ad
// services, which print what they were asked. The rewarded video is always watched to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine("Analytics " + customEventName + ": " + string.Join(", ", eventData));
			return AnalyticsResult.Ok;
		}
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, string parameterValue) => Console.WriteLine("Firebase " + name + ": " + parameterName + "=" + parameterValue);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Advertisement " + placementId + " watched to the end");
			options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;

		public Color color = new Color(1f, 1f, 1f);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Host.scene };

		// Done at the end of the frame.
		public static void LoadScene(string sceneName) => Host.next = sceneName;
	}
}
