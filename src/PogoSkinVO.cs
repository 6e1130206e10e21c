/*
 * Describes one pogo skin and is serializable by Unity: id, name, order and flags for new,
 * unlocked and not-gacha, plus asset names for its prefab, thumbnail, terrain, mountains,
 * background and sound.
 */
using UnityEngine;

[System.Serializable]
public class PogoSkinVO
{
	public int Id;
	public bool IsNew;
	public string Name;
	public string PrefabName;
	public string ThumbnailName;
	public bool IsUnlocked;
	public bool IsNotGacha;

	public PogoUtils.PogoSkinType type;
	public int Order;

	public string TerrainMat;
	public string MountainsMaterial;
	public string BackgroundMaterial;

	public string PogoSFX;

	public PogoSkinVO()
	{
		Id = 0;
		Name = "Skin";
		PrefabName = "ProgoSkinPrefab";
		type = PogoUtils.PogoSkinType.Common;
	}

	public string LocalizedName()
	{
		// Passes Name to Language.Get; the constructor's default Name is "Skin".
		return Language.Get(Name);
	}
}
