using System.Collections.Generic;

namespace Metro
{
	/// <summary>
	/// The player's inventory: for each counted asset type (AssetType.None to AssetType.Ferry) how many the player
	/// holds in total, how many of those are still available to place, and how many were chosen or unlocked during the
	/// game rather than given at the start. Every change is shown on the HUD's asset panel.
	/// </summary>
	public class AssetDatabase
	{
		private Game game;

		private int[] totalAssets = new int[(int)AssetType.Count];
		private int[] availableAssets = new int[(int)AssetType.Count];
		private int[] chosenAssets = new int[(int)AssetType.Count];

		public AssetDatabase(Game game)
		{
			this.game = game;
		}

		public void Reset()
		{
			for (int i = 0; i < totalAssets.Length; i++)
			{
				totalAssets[i] = 0;
				availableAssets[i] = 0;
				chosenAssets[i] = 0;
			}
		}

		/// <summary>
		/// Gives the player one more asset of a type. A snapped addition is one the game starts with (the city's
		/// initial upgrades) and is shown at once; any other addition counts as chosen.
		/// </summary>
		public void AddAsset(AssetType type, bool snap = false)
		{
			if (!IsCounted(type))
			{
				return;
			}

			totalAssets[(int)type]++;
			availableAssets[(int)type]++;
			if (!snap)
			{
				chosenAssets[(int)type]++;
			}

			AssetPanel assetPanel = AssetPanel;
			if (assetPanel != null)
			{
				assetPanel.AddAsset(type, snap);
			}
		}

		/// <summary>
		/// Takes one available asset of a type for use on the map. Returns false if none is available.
		/// </summary>
		public bool ConsumeAsset(AssetType type, bool snap = false)
		{
			if (!IsCounted(type) || availableAssets[(int)type] <= 0)
			{
				return false;
			}

			availableAssets[(int)type]--;
			UpdatePanel(type, snap);
			return true;
		}

		/// <summary>
		/// Gives back an asset taken from the map.
		/// </summary>
		public void ReleaseAsset(AssetType type)
		{
			if (!IsCounted(type) || availableAssets[(int)type] >= totalAssets[(int)type])
			{
				return;
			}

			availableAssets[(int)type]++;
			UpdatePanel(type, false);
		}

		/// <summary>
		/// An asset of a type for the asset builder to drag onto the map, or null when none is available. It is
		/// consumed when it is applied.
		/// </summary>
		public Asset GetAsset(AssetType type)
		{
			if (GetAvailableAssets(type) <= 0)
			{
				return null;
			}
			return new Asset(type);
		}

		public int GetAvailableAssets(AssetType type)
		{
			return IsCounted(type) ? availableAssets[(int)type] : 0;
		}

		public int GetTotalAssets(AssetType type)
		{
			return IsCounted(type) ? totalAssets[(int)type] : 0;
		}

		public int GetChosenAssets(AssetType type)
		{
			return IsCounted(type) ? chosenAssets[(int)type] : 0;
		}

		/// <summary>
		/// The first locomotive type of a line's allowed assets that the player has available, or AssetType.None.
		/// </summary>
		public AssetType SpecificAvailableLocomotiveAsset(List<AssetType> allowedAssets)
		{
			for (int i = 0; i < allowedAssets.Count; i++)
			{
				AssetType type = allowedAssets[i];
				if (Asset.IsLocomotive(type) && GetAvailableAssets(type) > 0)
				{
					return type;
				}
			}
			return AssetType.None;
		}

		/// <summary>
		/// Whether the player holds an available upgrade that is placed by dragging it onto the map (a locomotive,
		/// carriage or interchange, not a line or crossing).
		/// </summary>
		public bool AreAnyUpgradesAvailable
		{
			get
			{
				for (int i = 0; i < availableAssets.Length; i++)
				{
					AssetType type = (AssetType)i;
					if (type != AssetType.None && !Asset.IsPassive(type) && availableAssets[i] > 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		private static bool IsCounted(AssetType type)
		{
			return type > AssetType.None && type < AssetType.Count;
		}

		private AssetPanel AssetPanel
		{
			get
			{
				return game == null || game.HudScreen == null ? null : game.HudScreen.AssetPanel;
			}
		}

		private void UpdatePanel(AssetType type, bool snap)
		{
			AssetPanel assetPanel = AssetPanel;
			if (assetPanel != null)
			{
				assetPanel.UpdateAsset(type, snap);
			}
		}
	}
}
