// Stand-in for the Google Play Games plugin: a sign-in service, not rebuilt. A silent sign-in answers false
// (no account chosen yet); one the player asks for signs a local player in. Signed in, achievements' progress
// and each board's best score are recorded; there is no UI here, so showing them prints them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance;

		bool signedIn;
		readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return this; }
		}

		public bool authenticated
		{
			get { return signedIn; }
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			signedIn = signedIn || !silent;
			callback(signedIn);
		}

		public void Authenticate(Action<bool> callback)
		{
			Authenticate(callback, false);
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (signedIn)
				progress[achievementID] = Math.Max(value, progress.GetValueOrDefault(achievementID));
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
				scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			callback(signedIn);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements:" + string.Concat(progress.Select(p => " " + p.Key + " " + p.Value + "%")));
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboards:" + string.Concat(scores.Select(s => " " + s.Key + " " + s.Value)));
		}
	}
}
