using System;
using UnityEngine;

/// <summary>
/// An anti-addiction player profile (platforms where SupportsAntiAddictionProfiles): its id, the real-name id
/// the platform verified, its icon and colour, and when it last played. IsSaved once Profile keeps it.
/// </summary>
public class AaProfileData
{
	const string IdKey = "id";
	const string RealNameIdKey = "realNameId";
	const string IconKey = "icon";
	const string ColorKey = "color";
	const string LastPlayedKey = "lastPlayed";

	public string Id { get; private set; }
	public string RealNameId { get; set; }
	public AssetType ProfileIcon { get; set; }
	public int ProfileColorIndex { get; set; }
	public DateTime LastPlayedUtcTimestamp { get; private set; } = DateTime.MinValue;
	public bool IsSaved { get; set; }
	public bool IsEditing { get; set; }

	public AaProfileData(string id)
	{
		Id = id;
	}

	public Color ProfileColor
	{
		get { return UI.Constants.PROFILE_COLORS[ProfileColorIndex]; }
	}

	public void UpdateLastPlayedTimestamp()
	{
		LastPlayedUtcTimestamp = DateTime.UtcNow;
	}

	public object ToJSON()
	{
		var jsonDictionary = new System.Collections.Generic.Dictionary<string, object>();
		jsonDictionary[IdKey] = Id;
		if (RealNameId != null)
		{
			jsonDictionary[RealNameIdKey] = RealNameId;
		}
		jsonDictionary[IconKey] = (int)ProfileIcon;
		jsonDictionary[ColorKey] = ProfileColorIndex;
		jsonDictionary[LastPlayedKey] = LastPlayedUtcTimestamp.ToBinary().ToString();
		return jsonDictionary;
	}

	public static AaProfileData FromJSON(JSON.Dictionary jsonData)
	{
		if (jsonData == null || jsonData.GetString(IdKey) == null)
		{
			return null;
		}

		AaProfileData profile = new AaProfileData(jsonData.GetString(IdKey));
		profile.RealNameId = jsonData.GetString(RealNameIdKey);
		profile.ProfileIcon = (AssetType)jsonData.GetInt(IconKey);
		profile.ProfileColorIndex = jsonData.GetInt(ColorKey);
		long lastPlayed;
		if (long.TryParse(jsonData.GetString(LastPlayedKey), out lastPlayed))
		{
			profile.LastPlayedUtcTimestamp = DateTime.FromBinary(lastPlayed);
		}
		profile.IsSaved = true;
		return profile;
	}
}
