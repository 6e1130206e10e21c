/*
 * Loads the player's profile from PlayerPrefs, or starts a new one, and builds the skin table from
 * the generated rows. Every change is saved at once, and listeners are told when coins change and
 * when a game starts, pauses or ends. Gacha draws check and take coins, pick a random skin from a
 * filtered pool and record it in the profile as unlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Google2u;

namespace Zenrorel.Model
{
	/// <summary>
	/// The saved profile (as JSON in PlayerPrefs, written on each change), the skins and the game
	/// events.
	/// </summary>
	public class GameModel
	{
		const string PROFILE_KEY = "profile";

		public UserProfileVO profile;
		public Dictionary<int, PogoSkinVO> skins;

		public event Action CoinsChanged;
		public event Action GameStart;
		public event Action GamePaused;
		public event Action GameOver;

		GameConfigVO config;
		bool randomSkins;

		public GameModel(GameConfigVO config)
		{
			this.config = config;

			if (PlayerPrefs.HasKey(PROFILE_KEY))
			{
				profile = JsonMapper.ToObject<UserProfileVO>(PlayerPrefs.GetString(PROFILE_KEY));
			}
			else
			{
				profile = new UserProfileVO();
			}

			skins = new Dictionary<int, PogoSkinVO>();
			foreach (PogoSkinListRow row in PogoSkinList.Instance.Rows)
			{
				PogoSkinVO vo = new PogoSkinVO();
				vo.Id = row._Id;
				vo.Name = row._Name;
				vo.PrefabName = row._PrefabName;
				vo.ThumbnailName = row._ThumbnailName;
				vo.type = (PogoUtils.PogoSkinType)row._Type;
				vo.IsNew = row._IsNew;
				// A skin is unlocked if its row says so or if its id was saved in the profile.
				vo.IsUnlocked = row._IsUnlocked || profile.UnlockedSkins.Contains(row._Id);
				vo.IsNotGacha = row._IsNotGacha;
				vo.Order = row._Order;
				vo.TerrainMat = row._TerrainMaterial;
				vo.BackgroundMaterial = row._BackgroundMaterial;
				vo.MountainsMaterial = row._MountainsMaterial;
				vo.PogoSFX = row._PogoSFX;
				// Dictionary.Add throws if two rows share an id.
				skins.Add(vo.Id, vo);
			}
		}

		void Save()
		{
			// The constructor reads this string back with JsonMapper, so profile.ToString has to
			// produce JSON that JsonMapper can map.
			PlayerPrefs.SetString(PROFILE_KEY, profile.ToString());
		}

		public void OnGameStart()
		{
			if (randomSkins)
			{
				List<PogoSkinVO> unlocked = skins.Values.Where(s => s.IsUnlocked).ToList();
				// Random.Range with ints excludes the upper bound, so the index runs from 0 to
				// Count-1. The SKIN_NORMAL row is unlocked, so with these rows the list is never
				// empty.
				SetSkin(unlocked[UnityEngine.Random.Range(0, unlocked.Count)].Id);
			}
			if (GameStart != null)
			{
				GameStart();
			}
		}

		public void OnGamePaused()
		{
			if (GamePaused != null)
			{
				GamePaused();
			}
		}

		public void OnGameOver()
		{
			if (GameOver != null)
			{
				GameOver();
			}
		}

		public void SetTutorialCompleted()
		{
			profile.IsTutorialCompleted = true;
			Save();
		}

		/// <summary>
		/// Counts a try.
		/// </summary>
		public void SubmitScore()
		{
			profile.TotalTries++;
			Save();
		}

		public void SetNewBestScore(float score)
		{
			profile.BestScore = score;
			Save();
		}

		public void CurrencyCollected()
		{
			AddHardcurrency(1);
		}

		public void AddHardcurrency(int amount)
		{
			profile.Hardcurrency += amount;
			Save();
			if (CoinsChanged != null)
			{
				CoinsChanged();
			}
		}

		public PogoSkinVO GetSkin(int id)
		{
			return skins[id];
		}

		public void SetSkin(int id)
		{
			profile.CurrentSkinId = id;
			Save();
		}

		public void RandomSkins(bool random)
		{
			randomSkins = random;
		}

		/// <summary>
		/// Null when the coins don't cover the token; else pays and draws among all gacha skins.
		/// </summary>
		public PogoSkinVO PlayRegularGacha()
		{
			// With a token cost of 100, a player with 99 coins gets null, and nothing is spent or
			// saved.
			if (profile.Hardcurrency < config.silverTokenCost)
			{
				return null;
			}
			// Paying goes through AddHardcurrency with a negative amount, so it is saved and
			// CoinsChanged is raised.
			AddHardcurrency(-config.silverTokenCost);
			// This pool still holds skins already unlocked, so a draw can repeat one, and that
			// skin then has IsNew false.
			return Unlock(skins.Values.Where(s => !s.IsNotGacha).ToList());
		}

		/// <summary>
		/// Draws among the gacha skins still locked.
		/// </summary>
		public PogoSkinVO PlayPremiumGacha()
		{
			// No coins are taken here. Once every gacha skin is unlocked the pool is empty and the
			// result is null.
			return Unlock(skins.Values.Where(s => !s.IsNotGacha && !s.IsUnlocked).ToList());
		}

		PogoSkinVO Unlock(List<PogoSkinVO> pool)
		{
			if (pool.Count == 0)
			{
				return null;
			}
			PogoSkinVO skin = pool[UnityEngine.Random.Range(0, pool.Count)];
			// IsNew is read before IsUnlocked is set, so it is true only on a first unlock.
			skin.IsNew = !skin.IsUnlocked;
			skin.IsUnlocked = true;
			// The check keeps a repeated skin's id from being added twice.
			if (!profile.UnlockedSkins.Contains(skin.Id))
			{
				profile.UnlockedSkins.Add(skin.Id);
			}
			Save();
			return skin;
		}

		public bool IsAllGachaSkinsUnlocked()
		{
			return skins.Values.All(s => s.IsNotGacha || s.IsUnlocked);
		}

		public void SetConnectedToGameService(bool connected)
		{
			profile.IsConnectedToGameService = connected;
			Save();
		}
	}
}
