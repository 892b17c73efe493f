using System;
using System.Collections.Generic;

using Metro;

/// <summary>
/// How one kind of locomotive (Locomotive, Shinkansen, Tram) runs in a train definition: its top speed, its
/// acceleration and the passengers each of its cars holds (the train's capacity unless it says otherwise).
/// </summary>
public class LocomotiveDefinition
{
  private static readonly AssetType[] ugcTypes = { AssetType.Locomotive, AssetType.Shinkansen, AssetType.Tram };

  public static LocomotiveDefinition FromJSON(
    TrainDefinition trainDefinition,
    JSON.Dictionary dictionary
    )
  {
    if (dictionary == null)
    {
      return null;
    }

    string type = dictionary.GetString("type");
    if (type == null || !Enum.IsDefined(typeof(AssetType), type))
    {
      return null;
    }

    LocomotiveDefinition locomotiveDefinition = new LocomotiveDefinition();
    locomotiveDefinition.Type = (AssetType)Enum.Parse(typeof(AssetType), type);
    locomotiveDefinition.Speed = dictionary.GetFloat("speed", 0.0f);
    locomotiveDefinition.Acceleration = dictionary.GetFloat("acceleration", 0.0f);
    locomotiveDefinition.Capacity = dictionary.GetInt("capacity", trainDefinition.Capacity);

    return locomotiveDefinition;
  }

  public static LocomotiveDefinition FromUGC(
    TrainDefinition trainDefinition,
    JSON.Dictionary dictionary
    )
  {
    LocomotiveDefinition locomotiveDefinition = FromJSON(trainDefinition, dictionary);
    if (locomotiveDefinition == null || Array.IndexOf(ugcTypes, locomotiveDefinition.Type) < 0)
    {
      Debug.Log("LocomotiveDefinition.FromUGC: Each locomotive needs a \"type\": \"Locomotive\", \"Shinkansen\" or \"Tram\".");
      return null;
    }

    if (locomotiveDefinition.Speed <= 0.0f || locomotiveDefinition.Acceleration <= 0.0f)
    {
      Debug.Log("LocomotiveDefinition.FromUGC: The {0} needs a \"speed\" and an \"acceleration\" greater than 0.", locomotiveDefinition.Type);
      return null;
    }

    if (locomotiveDefinition.Capacity < 1)
    {
      locomotiveDefinition.Capacity = 1;
    }

    return locomotiveDefinition;
  }

  // ########################## PUBLIC PROPERTIES ########################## //

  public AssetType Type { get; private set; }

  public float Speed { get; private set; }

  public float Acceleration { get; private set; }

  public int Capacity { get; private set; }
}
