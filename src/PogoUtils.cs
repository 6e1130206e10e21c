using OnlineServices;

public class PogoUtils
{
	/// <summary>
	/// Rarity of a skin, one per config skin colour.
	/// </summary>
	public enum PogoSkinType { Common, Uncommon, Rare, Epic, Legendary }

	public static void ShowPopup(string title, string content)
	{
		NativeDialog.Show(title, content);
	}
}
