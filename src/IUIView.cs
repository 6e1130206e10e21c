using UnityEngine;

/// <summary>
/// A view UIStateManager can show and hide. An abstract MonoBehaviour, not an interface, so that
/// a view whose Hide destroyed it compares equal to null and is loaded afresh.
/// </summary>
public abstract class IUIView : MonoBehaviour
{
	public abstract void Show();

	public abstract void Hide();
}
