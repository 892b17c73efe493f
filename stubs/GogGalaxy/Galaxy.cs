// Stand-in for GOG Galaxy (outside code: GOG's sign-in service and the game's server for achievements
// and leaderboards). It is not rebuilt: it keeps one signed-in local player, the achievements it is told
// of and the scores uploaded to each leaderboard, in files under Application.persistentDataPath/galaxy,
// and answers downloads from them. It talks to no one and knows no other players.
using System;
using System.Collections.Generic;
using System.IO;

namespace GogGalaxy
{
	/// One player's score on a leaderboard, with its rank (1 for the best).
	public class GalaxyScore
	{
		public string PlayerId;
		public string PlayerName;
		public int Score;
		public int DayCount;
		public int Rank;
	}

	public static class Galaxy
	{
		private const string LocalPlayerName = "Player";

		public static bool IsSignedIn { get; private set; }

		public static string PlayerId { get; private set; }

		public static string PlayerName { get; private set; }

		/// Signs the local player in; the player is made once and kept.
		public static bool Init()
		{
			Directory.CreateDirectory(LeaderboardsPath);

			string userPath = Path.Combine(DataPath, "user.txt");
			if (!File.Exists(userPath))
			{
				File.WriteAllText(userPath, Guid.NewGuid().ToString("N") + "\t" + LocalPlayerName + "\n");
			}

			string[] user = File.ReadAllText(userPath).TrimEnd('\n').Split('\t');
			PlayerId = user[0];
			PlayerName = user.Length > 1 ? user[1] : LocalPlayerName;
			IsSignedIn = true;
			return true;
		}

		public static void SetAchievement(string achievementId)
		{
			if (!IsAchievementUnlocked(achievementId))
			{
				File.AppendAllText(AchievementsPath, achievementId + "\n");
			}
		}

		public static bool IsAchievementUnlocked(string achievementId)
		{
			return File.Exists(AchievementsPath) &&
				Array.IndexOf(File.ReadAllLines(AchievementsPath), achievementId) >= 0;
		}

		/// Keeps the player's best score on the leaderboard, or this one when forced.
		public static void UploadScore(string leaderboardId, int score, int dayCount, bool force)
		{
			List<GalaxyScore> scores = Read(leaderboardId);
			GalaxyScore own = scores.Find(s => s.PlayerId == PlayerId);
			if (own == null)
			{
				own = new GalaxyScore { PlayerId = PlayerId, PlayerName = PlayerName, Score = int.MinValue };
				scores.Add(own);
			}
			if (force || score > own.Score)
			{
				own.Score = score;
				own.DayCount = dayCount;
			}

			using (StreamWriter writer = new StreamWriter(LeaderboardPath(leaderboardId)))
			{
				foreach (GalaxyScore s in scores)
				{
					writer.WriteLine(string.Join("\t", s.PlayerId, s.PlayerName, s.Score, s.DayCount));
				}
			}
		}

		/// The leaderboard's scores, best first, ranked.
		public static List<GalaxyScore> DownloadScores(string leaderboardId)
		{
			List<GalaxyScore> scores = Read(leaderboardId);
			scores.Sort((a, b) => b.Score.CompareTo(a.Score));
			for (int i = 0; i < scores.Count; i++)
			{
				scores[i].Rank = i + 1;
			}
			return scores;
		}

		private static List<GalaxyScore> Read(string leaderboardId)
		{
			List<GalaxyScore> scores = new List<GalaxyScore>();
			string path = LeaderboardPath(leaderboardId);
			if (!File.Exists(path))
			{
				return scores;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] fields = line.Split('\t');
				if (fields.Length == 4)
				{
					scores.Add(new GalaxyScore
					{
						PlayerId = fields[0],
						PlayerName = fields[1],
						Score = int.Parse(fields[2]),
						DayCount = int.Parse(fields[3])
					});
				}
			}
			return scores;
		}

		private static string DataPath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "galaxy"); }
		}

		private static string AchievementsPath
		{
			get { return Path.Combine(DataPath, "achievements.txt"); }
		}

		private static string LeaderboardsPath
		{
			get { return Path.Combine(DataPath, "leaderboards"); }
		}

		private static string LeaderboardPath(string leaderboardId)
		{
			return Path.Combine(LeaderboardsPath, leaderboardId + ".txt");
		}
	}
}
