/*
 * Builds the four skin rows once, on first use of Instance, from the spreadsheet cells, and every
 * later call returns the same object and list.
 */
using System.Collections.Generic;
namespace Google2u {
	/// <summary>
	/// Singleton that holds the generated skin rows. The strings in the constructor are the
	/// spreadsheet cells.
	/// </summary>
	public sealed class PogoSkinList : IGoogle2uDB {
		public enum rowIds {
			SKIN_NORMAL, SKIN_BOOM, SKIN_SPRING, SKIN_KNIGHT,
		}
		public string[] rowNames = new string[]{"SKIN_NORMAL", "SKIN_BOOM", "SKIN_SPRING", "SKIN_KNIGHT"};
		public List<PogoSkinListRow> Rows = new List<PogoSkinListRow>();
		PogoSkinList(){
			// The second cell of each row is the skin id, 0 to 3, in the same order as rowIds.
			// GameModel keys its skin table by that id.
			Rows.Add( new PogoSkinListRow("SKIN_NORMAL", "0", "PC_SKIN_1", "SkinNormal", "chick_normal", "0", "false", "true", "true", "0", "", "", "", "") );
			Rows.Add( new PogoSkinListRow("SKIN_BOOM", "1", "PC_SKIN_2", "SkinBoom", "chick_boom", "2", "false", "false", "false", "1", "", "", "", "") );
			Rows.Add( new PogoSkinListRow("SKIN_SPRING", "2", "PC_SKIN_3", "SkinSpring", "chick_spring", "1", "false", "false", "false", "2", "", "", "", "pc_sfx_spring") );
			Rows.Add( new PogoSkinListRow("SKIN_KNIGHT", "3", "PC_SKIN_4", "SkinKnight", "chick_knight", "4", "false", "false", "false", "3", "", "", "", "") );
		}
		private class NestedPogoSkinList
		{
			/// <summary>
			/// The explicit static constructor makes the nested field initialize only when Instance
			/// is first read, not earlier.
			/// </summary>
			static NestedPogoSkinList() { }
			internal static readonly PogoSkinList instance = new PogoSkinList();
		}
		public static PogoSkinList Instance { get { return NestedPogoSkinList.instance; } }
	}
}
