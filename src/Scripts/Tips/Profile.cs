/// <summary>
/// The player's profile. For now it holds only the display settings that colours and themes read
/// (night mode, colorblind mode); the rest of the profile (ProfileData, records, saving) is still to come.
/// </summary>
public class Profile
{
	static Profile instance;

	public static Profile Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Profile();
			}
			return instance;
		}
	}

	public bool IsNightModeOn { get; set; }

	public bool IsColorblindModeOn { get; set; }
}
