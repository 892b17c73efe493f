using UnityEngine;

// A constant that differs by device: the first value for desktops and tablets, the second for phones
// (the phone's safe-area margin and side UI columns in Constants). Read it as the value itself.
public class DeviceVariable<T>
{
	private T[] values;

	public DeviceVariable(params T[] values)
	{
		this.values = values;
	}

	public T Value
	{
		get { return values[IsPhone && values.Length > 1 ? 1 : 0]; }
	}

	// The same test Main makes for DeviceTraits.Phone on an iPhone (Main isn't needed to read a constant).
	private static bool IsPhone
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer && !SystemInfo.deviceModel.StartsWith("iPad"); }
	}

	public static implicit operator T(DeviceVariable<T> variable)
	{
		return variable.Value;
	}
}
