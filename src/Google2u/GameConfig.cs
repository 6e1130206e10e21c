/*
 * Holds the game's tuning values as one typed config row, built from sheet-style strings and
 * reached through a lazily created singleton. GameConfigRow's constructor parses each string
 * argument into a typed field. When a value fails to parse, it logs a Unity error and leaves that
 * field at its default. GameConfig's private constructor supplies the single CONFIG row from
 * literal strings, so the values live in code rather than being read at runtime. Callers reach the
 * row through GameConfig.Instance and GetRow or GetGenRow, by enum value or by name. Any field can
 * then be read back as a string by column index or column name.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using Google2u;
namespace Google2u {
	[System.Serializable]
	public class GameConfigRow : IGoogle2uRow {
		/// <summary>
		/// The fields are public and the class is marked Serializable, so Unity serializes them;
		/// list fields start empty and the constructor appends to them, and any scalar left
		/// unparsed stays 0.
		/// </summary>
		public List<Color32> _SkinColors = new List<Color32>();  public float _TimeStep; public List<int> _RetentionTimers = new List<int>();  public int _RetentionReward; public int _AdsReward; public int _RateReward; public int _NotificationReward; public int _ShareReward; public int _SilverTokenCost; public int _MinCoinToSpawn; public int _MaxCoinToSpawn;  public float _FirstCoinSpawnDistance; public float _CoinSpacing; 		private static Dictionary <string, int> _MemberNamesToIndex;
		/// <summary>
		/// Arguments arrive in column order and are parsed in that same order; for the scalar
		/// fields a parse failure only logs an error and never throws.
		/// </summary>
		public GameConfigRow (string __GOOGLEFU_ID, string __SkinColors, string __TimeStep, string __RetentionTimers, string __RetentionReward, string __AdsReward, string __RateReward, string __NotificationReward, string __ShareReward, string __SilverTokenCost, string __MinCoinToSpawn, string __MaxCoinToSpawn, string __FirstCoinSpawnDistance, string __CoinSpacing){ 
			// Skin colours come as '|'-separated entries, each a comma list of byte components;
			// empty entries from doubled or trailing separators are dropped, so "1,2,3||" yields
			// one colour.
			string[] _types = __SkinColors.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < _types.Length; i++){
				string[] _parameters = _types[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				// A wrong component count is only logged, and the entry is still processed below.
				if (_parameters.Length != 3 && _parameters.Length != 4) 
					Debug.LogError("Incorrect number of parameters for Color32 in " + __SkinColors);
				// _color is sized to the component count, and a component that fails to parse
				// stays 0.
				byte[] _color = new byte[_parameters.Length];
				for (int j = 0; j < _parameters.Length; j++){
					byte[] _parameter = new byte[_parameters.Length];
					// byte.TryParse rejects anything outside 0–255, so "256" logs an error and
					// leaves that component 0.
					if (byte.TryParse(_parameters[j], out _parameter[j])) _color[j] = _parameter[j];
					else {
					Debug.LogError("Error parsing " + __SkinColors + " Component: " + _parameters[j] + " parameter " + j + " of variable _SkinColors");
					continue;
					}
				}
				// Three components get alpha 0, while four use the given alpha; for example,
				// "229,125,52,255" becomes Color32(229,125,52,255).
				if (_parameters.Length == 3)
					_SkinColors.Add(new Color32(_color[0], _color[1], _color[2], Convert.ToByte(0)));
				else
					_SkinColors.Add(new Color32(_color[0], _color[1], _color[2], _color[3]));
			} 
			// On failure _TimeStep keeps its default of 0.
			float floatValue;
			// Floats are read with the invariant culture's '.' decimal separator, whatever the device's culture.
			if (float.TryParse(__TimeStep, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out floatValue)) _TimeStep = floatValue;
			else Debug.LogError("Failed To Convert _TimeStep string: " + __TimeStep + " to float");
			int intValue;
			// Retention timers are a comma list of ints, so "300,1200,3600,14400" yields four
			// entries in that order, and empty entries are dropped.
			string[] _elements = __RetentionTimers.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < _elements.Length; i++){
				if (int.TryParse(_elements[i], out intValue)) _RetentionTimers.Add(intValue);
				else {
						Debug.LogError("Failed To Convert _RetentionTimers string: " + _elements[i] + " to int");
						// A bad element adds 0 rather than being skipped, so list positions still
						// line up with the source elements.
						_RetentionTimers.Add(0);
				}
			}
			// Each int field from here to _MaxCoinToSpawn is parsed by int.TryParse without a
			// format provider and keeps 0 on failure.
			int intValue1;
			if (int.TryParse(__RetentionReward, out intValue1)) _RetentionReward = intValue1;
			else Debug.LogError("Failed To Convert _RetentionReward string: " + __RetentionReward + " to int");
			int intValue2;
			if (int.TryParse(__AdsReward, out intValue2)) _AdsReward = intValue2;
			else Debug.LogError("Failed To Convert _AdsReward string: " + __AdsReward + " to int");
			int intValue3;
			if (int.TryParse(__RateReward, out intValue3)) _RateReward = intValue3;
			else Debug.LogError("Failed To Convert _RateReward string: " + __RateReward + " to int");
			int intValue4;
			if (int.TryParse(__NotificationReward, out intValue4)) _NotificationReward = intValue4;
			else Debug.LogError("Failed To Convert _NotificationReward string: " + __NotificationReward + " to int");
			int intValue5;
			if (int.TryParse(__ShareReward, out intValue5)) _ShareReward = intValue5;
			else Debug.LogError("Failed To Convert _ShareReward string: " + __ShareReward + " to int");
			int intValue6;
			if (int.TryParse(__SilverTokenCost, out intValue6)) _SilverTokenCost = intValue6;
			else Debug.LogError("Failed To Convert _SilverTokenCost string: " + __SilverTokenCost + " to int");
			int intValue7;
			if (int.TryParse(__MinCoinToSpawn, out intValue7)) _MinCoinToSpawn = intValue7;
			else Debug.LogError("Failed To Convert _MinCoinToSpawn string: " + __MinCoinToSpawn + " to int");
			int intValue8;
			if (int.TryParse(__MaxCoinToSpawn, out intValue8)) _MaxCoinToSpawn = intValue8;
			else Debug.LogError("Failed To Convert _MaxCoinToSpawn string: " + __MaxCoinToSpawn + " to int");
			// The remaining floats use the same invariant-culture parsing as _TimeStep, so "4.5"
			// reads as 4.5 on every device.
			float floatValue1;
			if (float.TryParse(__FirstCoinSpawnDistance, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out floatValue1)) _FirstCoinSpawnDistance = floatValue1;
			else Debug.LogError("Failed To Convert _FirstCoinSpawnDistance string: " + __FirstCoinSpawnDistance + " to float");
			float floatValue2;
			if (float.TryParse(__CoinSpacing, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out floatValue2)) _CoinSpacing = floatValue2;
			else Debug.LogError("Failed To Convert _CoinSpacing string: " + __CoinSpacing + " to float");
		}
		/// <summary>
		/// Thirteen matches the columns served by the two getters below, indices 0 through 12.
		/// </summary>
		public int Length{ get { return 13; } }
		public string this[int i]{ get { return GetStringDataByIndex(i); } }
		
		/// <summary>
		/// Index order follows the constructor's argument order after the first argument; an index
		/// outside 0–12 matches no case and returns an empty string.
		/// </summary>
		public string GetStringDataByIndex (int index){
			string _tempStr = string.Empty;
			switch (index) {
			case 0 : _tempStr = _SkinColors.ToString();
				break;
			case 1 : _tempStr = _TimeStep.ToString();
				break;
			case 2 : _tempStr = _RetentionTimers.ToString();
				break;
			case 3 : _tempStr = _RetentionReward.ToString();
				break;
			case 4 : _tempStr = _AdsReward.ToString();
				break;
			case 5 : _tempStr = _RateReward.ToString();
				break;
			case 6 : _tempStr = _NotificationReward.ToString();
				break;
			case 7 : _tempStr = _ShareReward.ToString();
				break;
			case 8 : _tempStr = _SilverTokenCost.ToString();
				break;
			case 9 : _tempStr = _MinCoinToSpawn.ToString();
				break;
			case 10 : _tempStr = _MaxCoinToSpawn.ToString();
				break;
			case 11 : _tempStr = _FirstCoinSpawnDistance.ToString();
				break;
			case 12 : _tempStr = _CoinSpacing.ToString();
				break;
			}
			return _tempStr;
		}
		/// <summary>
		/// Column names must match exactly, case included; an unknown name returns an empty string.
		/// </summary>
		public string GetStringData(string colID){
			string _tempStr = string.Empty;
			switch (colID) {
			case "SkinColors" : _tempStr = _SkinColors.ToString();
				break;
			case "TimeStep" : _tempStr = _TimeStep.ToString();
				break;
			case "RetentionTimers" : _tempStr = _RetentionTimers.ToString();
				break;
			case "RetentionReward" : _tempStr = _RetentionReward.ToString();
				break;
			case "AdsReward" : _tempStr = _AdsReward.ToString();
				break;
			case "RateReward" : _tempStr = _RateReward.ToString();
				break;
			case "NotificationReward" : _tempStr = _NotificationReward.ToString();
				break;
			case "ShareReward" : _tempStr = _ShareReward.ToString();
				break;
			case "SilverTokenCost" : _tempStr = _SilverTokenCost.ToString();
				break;
			case "MinCoinToSpawn" : _tempStr = _MinCoinToSpawn.ToString();
				break;
			case "MaxCoinToSpawn" : _tempStr = _MaxCoinToSpawn.ToString();
				break;
			case "FirstCoinSpawnDistance" : _tempStr = _FirstCoinSpawnDistance.ToString();
				break;
			case "CoinSpacing" : _tempStr = _CoinSpacing.ToString();
				break;
			}
			return _tempStr;
		}
		/// <summary>
		/// Appends "{Name : value} " for each column in column order, leaving a trailing space, for
		/// example "{RetentionReward : 400} {AdsReward : 300} ".
		/// </summary>
		public override string ToString () {
			string _tempStr = string.Empty;
			_tempStr += "{SkinColors : " + _SkinColors.ToString() + "} ";
			_tempStr += "{TimeStep : " + _TimeStep.ToString() + "} ";
			_tempStr += "{RetentionTimers : " + _RetentionTimers.ToString() + "} ";
			_tempStr += "{RetentionReward : " + _RetentionReward.ToString() + "} ";
			_tempStr += "{AdsReward : " + _AdsReward.ToString() + "} ";
			_tempStr += "{RateReward : " + _RateReward.ToString() + "} ";
			_tempStr += "{NotificationReward : " + _NotificationReward.ToString() + "} ";
			_tempStr += "{ShareReward : " + _ShareReward.ToString() + "} ";
			_tempStr += "{SilverTokenCost : " + _SilverTokenCost.ToString() + "} ";
			_tempStr += "{MinCoinToSpawn : " + _MinCoinToSpawn.ToString() + "} ";
			_tempStr += "{MaxCoinToSpawn : " + _MaxCoinToSpawn.ToString() + "} ";
			_tempStr += "{FirstCoinSpawnDistance : " + _FirstCoinSpawnDistance.ToString() + "} ";
			_tempStr += "{CoinSpacing : " + _CoinSpacing.ToString() + "} ";
			return _tempStr;
		}
	}
	public sealed class GameConfig : IGoogle2uDB {
		/// <summary>
		/// rowIds values double as indexes into Rows, so their order must match the order in which
		/// the constructor adds rows; CONFIG is 0 and maps to Rows[0].
		/// </summary>
		public enum rowIds {
			CONFIG,
		}
		/// <summary>
		/// Parallel to rowIds, with the same names in the same order.
		/// </summary>
		public string[] rowNames = new string[]{"CONFIG"};
		public List<GameConfigRow> Rows = new List<GameConfigRow>();
		/// <summary>
		/// With no access modifier this constructor is private, so the only instance is the one
		/// NestedGameConfig creates.
		/// </summary>
		GameConfig(){
			// Arguments are in column order: id, skin colours, time step and retention timers,
			// then the eight int values and the two floats.
			Rows.Add( new GameConfigRow("CONFIG", "238,236,202,255|229,125,52,255|109,128,133,255|255,213,43,255|0,86,255,255", "0.6", "300,1200,3600,14400", "400", "300", "200", "100", "50", "1000", "5", "15", "4.5", "0.2") );
		}
		private class NestedGameConfig
		{
			/// <summary>
			/// The explicit static constructor makes the runtime initialize instance on first use
			/// of NestedGameConfig, that is, on the first read of Instance, with type
			/// initialization preventing a second instance from being built.
			/// </summary>
			static NestedGameConfig() { }
			internal static readonly GameConfig instance = new GameConfig();
		}
		public static GameConfig Instance { get { return NestedGameConfig.instance; } }
		/// <summary>
		/// Enum.Parse matches names case-sensitively. An unknown name, a null string, or a numeric
		/// string with no matching row all raise ArgumentException or a subclass of it, which is
		/// logged, and null is returned.
		/// </summary>
		public IGoogle2uRow GetGenRow(string in_RowString) {
			IGoogle2uRow output = null;
			try { output = (Rows[(int) Enum.Parse(typeof(rowIds), in_RowString)]);} 
			catch (ArgumentException){ Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); }
			return output;
		}

		/// <summary>
		/// Casts the enum to its integer value and indexes Rows directly, returning the row through
		/// the interface type.
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID){
			IGoogle2uRow output = null;
			try { output = (Rows[(int)in_RowID]); } 
			catch (KeyNotFoundException e) { Debug.LogError(in_RowID + " not found: " + e.Message);}
			return output;
		}
		/// <summary>
		/// Same lookup as GetGenRow(rowIds), but returns the concrete GameConfigRow so callers can
		/// read fields without casting.
		/// </summary>
		public GameConfigRow GetRow(rowIds in_RowID){
			GameConfigRow output = null;
			try { output = (Rows[(int)in_RowID]); } 
			catch (KeyNotFoundException e) { Debug.LogError(in_RowID + " not found: " + e.Message);}
			return output;
		}
		/// <summary>
		/// String counterpart of GetRow, with the same parsing and the same null result on
		/// ArgumentException as GetGenRow(string).
		/// </summary>
		public GameConfigRow GetRow(string in_RowString) {
			GameConfigRow output = null;
			try { output = (Rows[(int) Enum.Parse(typeof(rowIds), in_RowString)]);} 
			catch (ArgumentException){ Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); }
			return output;
		}
	}
}
