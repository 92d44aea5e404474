// Stand-in for the Facebook SDK for Unity, a sign-in service. Profile (field to value) is the person who signs in;
// while it is null, every dialog is cancelled. API results leave out a field it lacks.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult {}

	public interface IShareResult : IResult
	{
		bool Cancelled { get; }
		string PostId { get; }
	}

	public interface IAppInviteResult : IResult
	{
		bool Cancelled { get; }
	}

	class Result : ILoginResult, IShareResult, IAppInviteResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public bool Cancelled { get; set; }
		public string PostId { get; set; }
	}

	public static class FB
	{
		public static Dictionary<string, string> Profile;
		public static bool IsInitialized, IsLoggedIn;
		static int posts;

		public static void Init (Action onInitComplete, Action<bool> onHideUnity)
		{
			IsInitialized = true;
			// The stub calls onInitComplete at once and ignores onHideUnity, whereas the real SDK
			// calls back only once initialisation finishes.
			onInitComplete ();
		}

		public static void ActivateApp ()
		{
		}

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			IsLoggedIn = Profile != null;
			// No dialog appears and the permissions are ignored here, whereas the real SDK prompts
			// the user to grant them.
			callback (new Result { Cancelled = !IsLoggedIn });
		}

		public static void API (string query, HttpMethod method, FacebookDelegate<IResult> callback)
		{
			string field = query.Substring (query.IndexOf ("fields=") + 7);
			Result result = new Result ();
			if (IsLoggedIn) {
				result.ResultDictionary = new Dictionary<string, object> ();
				if (Profile.ContainsKey (field)) {
					result.ResultDictionary [field] = Profile [field];
				}
			} else {
				result.Error = "Not logged in";
			}
			callback (result);
		}

		public static void ShareLink (Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			callback (Profile == null ? new Result { Cancelled = true } : new Result { PostId = "post" + ++posts });
		}

		public static class Mobile
		{
			public static void AppInvite (Uri appLinkUri, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				callback (new Result { Cancelled = Profile == null });
			}
		}
	}
}
