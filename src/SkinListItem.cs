using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skin in the chick selection list.
/// </summary>
public class SkinListItem : MonoBehaviour
{
	public Image thumbnail;
	public PogoSkinVO vo;

	public void Init(PogoSkinVO vo)
	{
		this.vo = vo;
		thumbnail.sprite = Resources.Load<Sprite>("Thumbnails/" + vo.ThumbnailName);
	}
}
