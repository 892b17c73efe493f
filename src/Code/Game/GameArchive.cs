using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A saved game (Game.CreateArchive, resumed by new Game(archive)): why and when it was saved and on which
/// device, the mode and daily challenge, the city, the time-lapse, the score, the zoom, the assets,
/// the statistics, the restrictions of an achievement challenge and the music's place.
/// </summary>
public class GameArchive
{
	// bumped whenever the binary layout changes; older archives are refused
	private const int StreamVersion = 1;

	public GameArchiveMotive Motive { get; set; }
	public GameMode Mode { get; set; }
	public int DailyChallengeExpiry { get; set; } = -1;
	public bool IsFirstDailyChallengeAttempt { get; set; }
	public CityArchive City { get; set; }
	public MovieArchive Movie { get; set; } = new MovieArchive();

	public int Score { get; set; }
	public int PeakRollingScore { get; set; }
	public List<float> TimedScores { get; set; } = new List<float>();
	public int NextMilestone { get; set; }
	public int PendingAssetCount { get; set; }
	public int LastWeekAwardsProcessed { get; set; } = -1;
	public string NextMapId { get; set; } = "";

	public bool ReachedEndZoom { get; set; }
	public float ZoomStart { get; set; } = -1.0f;
	public float ZoomEnd { get; set; } = -1.0f;
	public float ZoomStartTime { get; set; } = -1.0f;
	public float ZoomEndTime { get; set; } = -1.0f;
	public float ZoomEarlyCoefficient { get; set; }
	public float ZoomLateCoefficient { get; set; }

	public List<int> TotalAssets { get; set; } = new List<int>();
	public StatisticsArchive StatisticsArchive { get; set; } = new StatisticsArchive();
	public int[][] RestrictedAssetMinimum { get; set; }
	public int[][] RestrictedAssetMaximum { get; set; }
	public int HarmonyIndex { get; set; }
	public int BassIndex { get; set; }
	public string ActiveChallengeAchievementId { get; set; } = "";

	public DateTime UtcTimestamp { get; set; }
	public string DeviceModel { get; set; }
	public string DeviceId { get; set; }

	public GameArchive()
	{
		UtcTimestamp = DateTime.UtcNow;
		DeviceModel = SystemInfo.deviceModel;
		DeviceId = Device.Id;
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(StreamVersion);

		writer.Write(UtcTimestamp.ToBinary());
		writer.Write(DeviceModel ?? "");
		writer.Write(DeviceId ?? "");

		writer.Write((int)Motive);
		writer.Write((int)Mode);
		writer.Write(DailyChallengeExpiry);
		writer.Write(IsFirstDailyChallengeAttempt);
		City.ToStream(writer);
		Movie.ToStream(writer);

		writer.Write(Score);
		writer.Write(PeakRollingScore);
		writer.Write(TimedScores.Count);
		for (int i = 0; i < TimedScores.Count; i++)
		{
			writer.Write(TimedScores[i]);
		}
		writer.Write(NextMilestone);
		writer.Write(PendingAssetCount);
		writer.Write(LastWeekAwardsProcessed);
		writer.Write(NextMapId ?? "");

		writer.Write(ReachedEndZoom);
		writer.Write(ZoomStart);
		writer.Write(ZoomEnd);
		writer.Write(ZoomStartTime);
		writer.Write(ZoomEndTime);
		writer.Write(ZoomEarlyCoefficient);
		writer.Write(ZoomLateCoefficient);

		writer.Write(TotalAssets.Count);
		for (int i = 0; i < TotalAssets.Count; i++)
		{
			writer.Write(TotalAssets[i]);
		}

		StatisticsArchive.ToStream(writer);
		WriteArrays(writer, RestrictedAssetMinimum);
		WriteArrays(writer, RestrictedAssetMaximum);
		writer.Write(HarmonyIndex);
		writer.Write(BassIndex);
		writer.Write(ActiveChallengeAchievementId ?? "");
		return true;
	}

	public static GameArchive FromStream(BinaryReader reader)
	{
		int version = reader.ReadInt32();
		if (version != StreamVersion)
		{
			throw new InvalidDataException(string.Format("Game archive version {0} is not {1}.", version, StreamVersion));
		}

		GameArchive archive = new GameArchive();
		archive.UtcTimestamp = DateTime.FromBinary(reader.ReadInt64());
		archive.DeviceModel = reader.ReadString();
		archive.DeviceId = reader.ReadString();

		archive.Motive = (GameArchiveMotive)reader.ReadInt32();
		archive.Mode = (GameMode)reader.ReadInt32();
		archive.DailyChallengeExpiry = reader.ReadInt32();
		archive.IsFirstDailyChallengeAttempt = reader.ReadBoolean();
		archive.City = CityArchive.FromStream(reader);
		archive.Movie = MovieArchive.FromStream(reader);

		archive.Score = reader.ReadInt32();
		archive.PeakRollingScore = reader.ReadInt32();
		int timedScoreCount = reader.ReadInt32();
		for (int i = 0; i < timedScoreCount; i++)
		{
			archive.TimedScores.Add(reader.ReadSingle());
		}
		archive.NextMilestone = reader.ReadInt32();
		archive.PendingAssetCount = reader.ReadInt32();
		archive.LastWeekAwardsProcessed = reader.ReadInt32();
		archive.NextMapId = reader.ReadString();

		archive.ReachedEndZoom = reader.ReadBoolean();
		archive.ZoomStart = reader.ReadSingle();
		archive.ZoomEnd = reader.ReadSingle();
		archive.ZoomStartTime = reader.ReadSingle();
		archive.ZoomEndTime = reader.ReadSingle();
		archive.ZoomEarlyCoefficient = reader.ReadSingle();
		archive.ZoomLateCoefficient = reader.ReadSingle();

		int totalAssetCount = reader.ReadInt32();
		for (int i = 0; i < totalAssetCount; i++)
		{
			archive.TotalAssets.Add(reader.ReadInt32());
		}

		archive.StatisticsArchive = StatisticsArchive.FromStream(reader);
		archive.RestrictedAssetMinimum = ReadArrays(reader);
		archive.RestrictedAssetMaximum = ReadArrays(reader);
		archive.HarmonyIndex = reader.ReadInt32();
		archive.BassIndex = reader.ReadInt32();
		archive.ActiveChallengeAchievementId = reader.ReadString();
		return archive;
	}

	// -1 marks a missing array
	private static void WriteArrays(BinaryWriter writer, int[][] arrays)
	{
		writer.Write(arrays == null ? -1 : arrays.Length);
		if (arrays == null)
		{
			return;
		}
		for (int i = 0; i < arrays.Length; i++)
		{
			writer.Write(arrays[i] == null ? -1 : arrays[i].Length);
			if (arrays[i] == null)
			{
				continue;
			}
			for (int j = 0; j < arrays[i].Length; j++)
			{
				writer.Write(arrays[i][j]);
			}
		}
	}

	private static int[][] ReadArrays(BinaryReader reader)
	{
		int count = reader.ReadInt32();
		if (count < 0)
		{
			return null;
		}
		int[][] arrays = new int[count][];
		for (int i = 0; i < count; i++)
		{
			int length = reader.ReadInt32();
			if (length < 0)
			{
				continue;
			}
			arrays[i] = new int[length];
			for (int j = 0; j < length; j++)
			{
				arrays[i][j] = reader.ReadInt32();
			}
		}
		return arrays;
	}
}
