/*
 * Pairs a view's prefab path with its view, which stays null until loaded.
 */
using UnityEngine;

public class UIStateVO 
{
	public string prefabPath;
	public IUIView view;

	public UIStateVO(string prefab)
	{
		this.prefabPath = prefab;
	}
}
