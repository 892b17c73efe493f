/// <summary>
/// The part of the profile that belongs to one device (ProfileData keeps one per device id).
/// </summary>
public class DeviceProfileData
{
	public bool areHapticsEnabled = true;
}
