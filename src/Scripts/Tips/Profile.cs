using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's profile. The roaming part (ProfileData: settings, records, tips, achievements, daily challenge
/// results) is kept in Application.persistentDataPath as the JSON text ProfileData reads and writes, and sent
/// to the platform's cloud when SyncToCloud. The local part (screen settings, effects support, anti-addiction
/// profiles) and the game saved on this device stay on this device. Listeners are told when the mode changes.
/// </summary>
public class Profile
{
	const string RoamingFilename = "profile.json";
	const string LocalFilename = "local.json";
	const string SavedGameFilename = "game.archive";

	// local serialisation dictionary keys
	const string ScreenWidthKey = "screenWidth";
	const string ScreenHeightKey = "screenHeight";
	const string ScreenWindowedKey = "screenWindowed";
	const string DisplayIndexKey = "displayIndex";
	const string FxSupportKey = "fxSupport";
	const string SyncToCloudKey = "syncToCloud";
	const string AaProfilesKey = "aaProfiles";
	const string ActiveAaProfileKey = "activeAaProfile";

	static Profile instance;

	ProfileData data = new ProfileData();
	List<IGameModeListener> gameModeListeners = new List<IGameModeListener>();

	// local data
	List<AaProfileData> aaProfiles = new List<AaProfileData>();
	AaProfileData activeAaProfile;
	GameArchive localSavedGame;
	List<GameArchive> foreignSavedGames = new List<GameArchive>();

	public Profile()
	{
		instance = this;

		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		IsScreenWindowed = !Screen.fullScreen;
		SyncToCloud = true;
	}

	public static Profile Instance
	{
		get
		{
			if (instance == null)
			{
				new Profile();
			}
			return instance;
		}
	}

	#region Roaming settings

	public GameMode GameMode
	{
		get { return data.GameMode; }
		set
		{
			if (data.GameMode == value)
			{
				return;
			}
			data.GameMode = value;
			NotifyGameModeListeners();
		}
	}

	public bool IsNightModeOn
	{
		get { return data.IsNightModeOn; }
		set
		{
			if (data.IsNightModeOn == value)
			{
				return;
			}
			data.IsNightModeOn = value;
			if (Main.Instance != null)
			{
				Main.Instance.HandleThemeChanged();
			}
		}
	}

	public bool IsColorblindModeOn
	{
		get { return data.IsColorblindModeOn; }
		set
		{
			if (data.IsColorblindModeOn == value)
			{
				return;
			}
			data.IsColorblindModeOn = value;
			if (Main.Instance != null)
			{
				Main.Instance.HandleThemeChanged();
			}
		}
	}

	public bool IsSkippingTransitions
	{
		get { return data.IsSkippingTransitions; }
		set { data.IsSkippingTransitions = value; }
	}

	public bool IsAudioOn
	{
		get { return data.IsAudioOn; }
		set { data.IsAudioOn = value; }
	}

	public bool IsAudioMinimal
	{
		get { return data.IsAudioMinimal; }
		set { data.IsAudioMinimal = value; }
	}

	public int Volume
	{
		get { return data.Volume; }
		set { data.Volume = value; }
	}

	public bool UseHaptic
	{
		get { return data.AreHapticsEnabled; }
		set { data.AreHapticsEnabled = value; }
	}

	public bool IsAssetPanelLocked
	{
		get { return data.IsAssetPanelLocked; }
		set { data.IsAssetPanelLocked = value; }
	}

	public bool HasPlayedTutorial
	{
		get { return data.HasPlayedTutorial; }
		set { data.HasPlayedTutorial = value; }
	}

	public string LocaleId
	{
		get { return data.LocaleId; }
		set { data.LocaleId = value; }
	}

	public string PlayerId
	{
		get { return data.PlayerId; }
	}

	public ulong LastVersionRated
	{
		get { return data.LastVersionRated; }
		set { data.LastVersionRated = value; }
	}

	public int NumGamesSinceRatingRequest
	{
		get { return data.NumGamesSinceRatingRequest; }
		set { data.NumGamesSinceRatingRequest = value; }
	}

	public int NumGamesThatPassRatingCheck
	{
		get { return data.NumGamesThatPassRatingCheck; }
		set { data.NumGamesThatPassRatingCheck = value; }
	}

	public void AddGameModeListener(IGameModeListener listener)
	{
		if (!gameModeListeners.Contains(listener))
		{
			gameModeListeners.Add(listener);
		}
	}

	public bool IsTipRequired(Type tipType)
	{
		return data.IsTipRequired(tipType);
	}

	public bool SetTipRequired(Type tipType, bool isRequired)
	{
		return data.SetTipRequired(tipType, isRequired);
	}

	public void ResetTips()
	{
		data.ResetTips();
	}

	public bool HasAssetBeenChosen(AssetType asset)
	{
		return data.HasAssetBeenChosen(asset);
	}

	public void SetAssetChosen(AssetType asset)
	{
		data.SetAssetChosen(asset);
	}

	public void ResetChosenAssets()
	{
		data.ResetChosenAssets();
	}

	#endregion

	#region Records

	public CityProfile GetCityProfile(string cityId)
	{
		return data.GetCityProfile(cityId);
	}

	/// <summary>
	/// Records a finished game in its city's statistics and saves the profile.
	/// </summary>
	public void RecordGame(string cityId, GameMode mode, int numTrips, int peakAverageTrips, int duration, int playTime)
	{
		data.RecordGame(cityId, mode, numTrips, peakAverageTrips, duration, playTime);
		Save();
	}

	public DailyChallengeResult GetDailyChallengeResult(string leaderboardId)
	{
		return data.GetDailyChallengeResult(leaderboardId);
	}

	public void AddDailyChallengeResult(string leaderboardId, int score, int dayCount)
	{
		data.AddDailyChallengeResult(leaderboardId, score, dayCount);
		Save();
	}

	public bool IsAchievementCompleted(string achievementId, bool ignoreHidden = false)
	{
		return data.IsAchievementCompleted(achievementId, ignoreHidden);
	}

	public void CompleteAchievement(string achievementId, bool markAsNewlyUnlocked = true, bool ignoreHidden = false)
	{
		data.CompleteAchievement(achievementId, markAsNewlyUnlocked, ignoreHidden);
		Save();
	}

	public Achievement GetOrCreateAchievement(string achievementId)
	{
		return data.GetOrCreateAchievement(achievementId);
	}

	#endregion

	#region Local settings

	public int ScreenWidth { get; set; }

	public int ScreenHeight { get; set; }

	public bool IsScreenWindowed { get; set; }

	public int DisplayIndex { get; set; }

	public FxSupport FxSupport { get; set; }

	/// <summary>
	/// Whether the roaming profile is sent to the platform's cloud when saved.
	/// </summary>
	public bool SyncToCloud { get; set; }

	#endregion

	#region Saved games

	/// <summary>
	/// The game saved on this device, written to (or removed from) the data folder as soon as it is set.
	/// </summary>
	public GameArchive LocalSavedGame
	{
		get { return localSavedGame; }
		set
		{
			localSavedGame = value;

			string path = GetDataPath(SavedGameFilename);
			bool canStoreInCloud = Platform.Instance != null && Platform.Instance.CanStoreArchivesInCloud;
			if (value == null)
			{
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				if (canStoreInCloud)
				{
					Platform.Instance.DeleteGameArchiveFromCloud(Device.Id);
				}
			}
			else
			{
				byte[] bytes = ArchiveToBytes(value);
				WriteFile(path, bytes);
				if (canStoreInCloud)
				{
					Platform.Instance.WriteGameArchiveToCloud(bytes);
				}
			}

			HandleSavedGamesChanged();
		}
	}

	/// <summary>
	/// Games saved on the player's other devices.
	/// </summary>
	public List<GameArchive> ForeignSavedGames
	{
		get { return foreignSavedGames; }
	}

	public bool HasAnySavedGames
	{
		get { return localSavedGame != null || foreignSavedGames.Count > 0; }
	}

	public void DeleteArchivedGame(GameArchive archive)
	{
		if (archive == localSavedGame)
		{
			LocalSavedGame = null;
			return;
		}

		if (foreignSavedGames.Remove(archive))
		{
			if (Platform.Instance != null && Platform.Instance.CanStoreArchivesInCloud)
			{
				Platform.Instance.DeleteGameArchiveFromCloud(archive.DeviceId);
			}
			HandleSavedGamesChanged();
		}
	}

	#endregion

	#region Anti-addiction profiles

	/// <summary>
	/// The anti-addiction profile playing now, null when none is logged in.
	/// </summary>
	public AaProfileData ActiveAaProfile
	{
		get { return activeAaProfile; }
	}

	public List<AaProfileData> AllAaProfiles()
	{
		return aaProfiles;
	}

	public void SelectAaProfile(AaProfileData aaProfile)
	{
		activeAaProfile = aaProfile;
	}

	public void LogoutAaProfile()
	{
		if (activeAaProfile != null)
		{
			activeAaProfile.IsEditing = false;
		}
		activeAaProfile = null;
	}

	public void CreateNewAaProfile(AaProfileData aaProfile)
	{
		if (!aaProfiles.Contains(aaProfile))
		{
			aaProfiles.Add(aaProfile);
		}
		aaProfile.IsSaved = true;
	}

	public void DeleteAaProfile(AaProfileData aaProfile)
	{
		aaProfiles.Remove(aaProfile);
		aaProfile.IsSaved = false;
		if (activeAaProfile == aaProfile)
		{
			activeAaProfile = null;
		}
		SaveLocal();
	}

	#endregion

	#region Loading and saving

	/// <summary>
	/// Reads the roaming profile from the data folder; a missing or unreadable file leaves the defaults.
	/// </summary>
	public void LoadRoaming()
	{
		byte[] bytes = ReadFile(GetDataPath(RoamingFilename));
		if (bytes == null)
		{
			return;
		}

		ProfileData loaded = ProfileData.FromJSON(bytes);
		if (loaded == null)
		{
			return;
		}

		GameMode previousMode = data.GameMode;
		data = loaded;
		if (data.GameMode != previousMode)
		{
			NotifyGameModeListeners();
		}
	}

	/// <summary>
	/// Writes the roaming profile to the data folder, and to the cloud when SyncToCloud.
	/// </summary>
	public void Save()
	{
		string json = System.Text.Json.JsonSerializer.Serialize(data.ToDictionary());
		byte[] bytes = Encoding.Unicode.GetBytes(json);
		WriteFile(GetDataPath(RoamingFilename), bytes);

		if (SyncToCloud && Platform.Instance != null)
		{
			Platform.Instance.WriteProfileToCloud(bytes);
		}
	}

	/// <summary>
	/// Merges a profile downloaded from the platform's cloud into ours (the caller saves the result).
	/// </summary>
	public void MergeCloudProfile(ProfileData cloudData)
	{
		GameMode previousMode = data.GameMode;
		if (data.Merge(cloudData) == MergeResult.Changes && Main.Instance != null)
		{
			Main.Instance.HandleProfileChanged();
		}
		if (data.GameMode != previousMode)
		{
			NotifyGameModeListeners();
		}
	}

	/// <summary>
	/// Reads this device's settings, anti-addiction profiles and saved game from the data folder.
	/// </summary>
	public void LoadLocal()
	{
		byte[] bytes = ReadFile(GetDataPath(LocalFilename));
		JSON.Dictionary local = bytes == null ? null : JSON.LoadFromString(Encoding.UTF8.GetString(bytes)) as JSON.Dictionary;
		if (local != null)
		{
			ScreenWidth = local.GetInt(ScreenWidthKey, ScreenWidth);
			ScreenHeight = local.GetInt(ScreenHeightKey, ScreenHeight);
			IsScreenWindowed = local.GetBool(ScreenWindowedKey, IsScreenWindowed);
			DisplayIndex = local.GetInt(DisplayIndexKey, DisplayIndex);
			FxSupport = (FxSupport)local.GetInt(FxSupportKey, (int)FxSupport);
			SyncToCloud = local.GetBool(SyncToCloudKey, SyncToCloud);

			aaProfiles.Clear();
			activeAaProfile = null;
			JSON.Array jsonAaProfiles = local.GetArray(AaProfilesKey);
			if (jsonAaProfiles != null)
			{
				string activeId = local.GetString(ActiveAaProfileKey);
				for (int i = 0; i < jsonAaProfiles.Count; i++)
				{
					AaProfileData aaProfile = AaProfileData.FromJSON(jsonAaProfiles.GetDictionary(i));
					if (aaProfile != null)
					{
						aaProfiles.Add(aaProfile);
						if (aaProfile.Id == activeId)
						{
							activeAaProfile = aaProfile;
						}
					}
				}
			}
		}

		localSavedGame = null;
		byte[] archiveBytes = ReadFile(GetDataPath(SavedGameFilename));
		if (archiveBytes != null)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream(archiveBytes))
				using (BinaryReader reader = new BinaryReader(stream))
				{
					localSavedGame = GameArchive.FromStream(reader);
				}
			}
			catch (Exception ex)
			{
				Metro.Debug.LogWarning("Profile: Could not read the saved game.\n{0}", ex);
				localSavedGame = null;
			}
		}
	}

	/// <summary>
	/// Writes this device's settings and anti-addiction profiles to the data folder.
	/// </summary>
	public void SaveLocal()
	{
		Dictionary<string, object> local = new Dictionary<string, object>();
		local[ScreenWidthKey] = ScreenWidth;
		local[ScreenHeightKey] = ScreenHeight;
		local[ScreenWindowedKey] = IsScreenWindowed;
		local[DisplayIndexKey] = DisplayIndex;
		local[FxSupportKey] = (int)FxSupport;
		local[SyncToCloudKey] = SyncToCloud;

		List<object> jsonAaProfiles = new List<object>();
		for (int i = 0; i < aaProfiles.Count; i++)
		{
			jsonAaProfiles.Add(aaProfiles[i].ToJSON());
		}
		local[AaProfilesKey] = jsonAaProfiles;
		if (activeAaProfile != null && activeAaProfile.IsSaved)
		{
			local[ActiveAaProfileKey] = activeAaProfile.Id;
		}

		string json = System.Text.Json.JsonSerializer.Serialize(local);
		WriteFile(GetDataPath(LocalFilename), Encoding.UTF8.GetBytes(json));
	}

	/// <summary>
	/// A path, not yet taken, where a screenshot or GIF of the given file name can be saved, in the data folder.
	/// </summary>
	public static string GetUniqueImagePath(string filename)
	{
		string folder = Application.persistentDataPath;
		if (string.IsNullOrEmpty(folder))
		{
			return null;
		}

		string name = Path.GetFileNameWithoutExtension(filename);
		string extension = Path.GetExtension(filename);
		string path = Path.Combine(folder, filename);
		for (int i = 2; File.Exists(path); i++)
		{
			path = Path.Combine(folder, string.Format("{0} {1}{2}", name, i, extension));
		}
		return path;
	}

	#endregion

	#region Private methods

	void NotifyGameModeListeners()
	{
		GameMode mode = data.GameMode;
		for (int i = 0; i < gameModeListeners.Count; i++)
		{
			gameModeListeners[i].HandleGameModeChanged(mode);
		}
	}

	void HandleSavedGamesChanged()
	{
		if (Main.Instance != null)
		{
			Main.Instance.HandleSavedGamesChanged();
		}
	}

	static byte[] ArchiveToBytes(GameArchive archive)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				archive.ToStream(writer);
			}
			return stream.ToArray();
		}
	}

	static string GetDataPath(string filename)
	{
		return Path.Combine(Application.persistentDataPath, filename);
	}

	static byte[] ReadFile(string path)
	{
		try
		{
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}
		catch (Exception ex)
		{
			Metro.Debug.LogWarning("Profile: Could not read {0}.\n{1}", path, ex);
			return null;
		}
	}

	static void WriteFile(string path, byte[] bytes)
	{
		try
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes);
		}
		catch (Exception ex)
		{
			Metro.Debug.LogWarning("Profile: Could not write {0}.\n{1}", path, ex);
		}
	}

	#endregion
}
