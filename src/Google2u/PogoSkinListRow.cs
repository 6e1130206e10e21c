/*
 * Parses one skin's sheet row, given as strings, into typed fields: ids, display and asset names,
 * flags, and an order value. String columns are trimmed, while numeric and boolean columns are
 * parsed. A failed parse logs a Unity error and leaves that field at its default. The fields can
 * then be read back as strings by column index, by column name, or all together through ToString.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Google2u;
namespace Google2u {
	[System.Serializable]
	public class PogoSkinListRow : IGoogle2uRow {
		/// <summary>
		/// Unparsed ints stay 0 and unparsed bools stay false; string fields always hold a trimmed
		/// copy of their argument.
		/// </summary>
		public int _Id; public string _Name; public string _PrefabName; public string _ThumbnailName; public int _Type; public bool _IsNew; public bool _IsUnlocked; public bool _IsNotGacha; public int _Order; public string _TerrainMaterial; public string _BackgroundMaterial; public string _MountainsMaterial; public string _PogoSFX; 		private static Dictionary <string, int> _MemberNamesToIndex;
		/// <summary>
		/// Each text argument must be non-null, since Trim is called on it.
		/// </summary>
		public PogoSkinListRow (string __GOOGLEFU_ID, string __Id, string __Name, string __PrefabName, string __ThumbnailName, string __Type, string __IsNew, string __IsUnlocked, string __IsNotGacha, string __Order, string __TerrainMaterial, string __BackgroundMaterial, string __MountainsMaterial, string __PogoSFX){
			int intValue;
			if (int.TryParse(__Id, out intValue)) _Id = intValue;
			else Debug.LogError("Failed To Convert _Id string: " + __Id + " to int");
			// Trimming drops leading and trailing whitespace, so " abc " is stored as "abc".
			_Name = __Name.Trim();
			_PrefabName = __PrefabName.Trim();
			_ThumbnailName = __ThumbnailName.Trim();
			int intValue1;
			if (int.TryParse(__Type, out intValue1)) _Type = intValue1;
			else Debug.LogError("Failed To Convert _Type string: " + __Type + " to int");
			bool boolValue;
			// bool.TryParse accepts "true" or "false" in any letter case, with surrounding
			// whitespace allowed; "1", "yes" or an empty cell fail and leave the flag false.
			if (bool.TryParse(__IsNew, out boolValue)) _IsNew = boolValue;
			else Debug.LogError("Failed To Convert _IsNew string: " + __IsNew + " to bool");
			bool boolValue1;
			if (bool.TryParse(__IsUnlocked, out boolValue1)) _IsUnlocked = boolValue1;
			else Debug.LogError("Failed To Convert _IsUnlocked string: " + __IsUnlocked + " to bool");
			bool boolValue2;
			if (bool.TryParse(__IsNotGacha, out boolValue2)) _IsNotGacha = boolValue2;
			else Debug.LogError("Failed To Convert _IsNotGacha string: " + __IsNotGacha + " to bool");
			int intValue2;
			// _Order keeps 0 when the cell is not an integer, so such a row sorts the same as a
			// row whose order really is 0.
			if (int.TryParse(__Order, out intValue2)) _Order = intValue2;
			else Debug.LogError("Failed To Convert _Order string: " + __Order + " to int");
			_TerrainMaterial = __TerrainMaterial.Trim();
			_BackgroundMaterial = __BackgroundMaterial.Trim();
			_MountainsMaterial = __MountainsMaterial.Trim();
			_PogoSFX = __PogoSFX.Trim();
		}
		/// <summary>
		/// Thirteen columns, one for every constructor argument after the first, served as indices
		/// 0 to 12 below.
		/// </summary>
		public int Length{ get { return 13; } }
		public string this[int i]{ get { return GetStringDataByIndex(i); } }
		
		/// <summary>
		/// Index order matches the constructor's argument order after the first argument; any other
		/// index returns an empty string.
		/// </summary>
		public string GetStringDataByIndex (int index){
			string _tempStr = string.Empty;
			switch (index) {
			case 0 : _tempStr = _Id.ToString();
				break;
			case 1 : _tempStr = _Name.ToString();
				break;
			case 2 : _tempStr = _PrefabName.ToString();
				break;
			case 3 : _tempStr = _ThumbnailName.ToString();
				break;
			case 4 : _tempStr = _Type.ToString();
				break;
			case 5 : _tempStr = _IsNew.ToString();
				break;
			case 6 : _tempStr = _IsUnlocked.ToString();
				break;
			case 7 : _tempStr = _IsNotGacha.ToString();
				break;
			case 8 : _tempStr = _Order.ToString();
				break;
			case 9 : _tempStr = _TerrainMaterial.ToString();
				break;
			case 10 : _tempStr = _BackgroundMaterial.ToString();
				break;
			case 11 : _tempStr = _MountainsMaterial.ToString();
				break;
			case 12 : _tempStr = _PogoSFX.ToString();
				break;
			}
			return _tempStr;
		}
		/// <summary>
		/// Names must match exactly, case included; an unknown name returns an empty string.
		/// </summary>
		public string GetStringData(string colID){
			string _tempStr = string.Empty;
			switch (colID) {
			case "Id" : _tempStr = _Id.ToString();
				break;
			case "Name" : _tempStr = _Name.ToString();
				break;
			case "PrefabName" : _tempStr = _PrefabName.ToString();
				break;
			case "ThumbnailName" : _tempStr = _ThumbnailName.ToString();
				break;
			case "Type" : _tempStr = _Type.ToString();
				break;
			case "IsNew" : _tempStr = _IsNew.ToString();
				break;
			case "IsUnlocked" : _tempStr = _IsUnlocked.ToString();
				break;
			case "IsNotGacha" : _tempStr = _IsNotGacha.ToString();
				break;
			case "Order" : _tempStr = _Order.ToString();
				break;
			case "TerrainMaterial" : _tempStr = _TerrainMaterial.ToString();
				break;
			case "BackgroundMaterial" : _tempStr = _BackgroundMaterial.ToString();
				break;
			case "MountainsMaterial" : _tempStr = _MountainsMaterial.ToString();
				break;
			case "PogoSFX" : _tempStr = _PogoSFX.ToString();
				break;
			}
			return _tempStr;
		}
		/// <summary>
		/// Joins each column as "{Name : value} " in column order, leaving a trailing space, for
		/// example "{Id : 3} {Name : abc} ".
		/// </summary>
		public override string ToString () {
			string _tempStr = string.Empty;
			_tempStr += "{Id : " + _Id.ToString() + "} ";
			_tempStr += "{Name : " + _Name.ToString() + "} ";
			_tempStr += "{PrefabName : " + _PrefabName.ToString() + "} ";
			_tempStr += "{ThumbnailName : " + _ThumbnailName.ToString() + "} ";
			_tempStr += "{Type : " + _Type.ToString() + "} ";
			_tempStr += "{IsNew : " + _IsNew.ToString() + "} ";
			_tempStr += "{IsUnlocked : " + _IsUnlocked.ToString() + "} ";
			_tempStr += "{IsNotGacha : " + _IsNotGacha.ToString() + "} ";
			_tempStr += "{Order : " + _Order.ToString() + "} ";
			_tempStr += "{TerrainMaterial : " + _TerrainMaterial.ToString() + "} ";
			_tempStr += "{BackgroundMaterial : " + _BackgroundMaterial.ToString() + "} ";
			_tempStr += "{MountainsMaterial : " + _MountainsMaterial.ToString() + "} ";
			_tempStr += "{PogoSFX : " + _PogoSFX.ToString() + "} ";
			return _tempStr;
		}
	}
}
