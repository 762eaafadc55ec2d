/*
 * Swaps a SpriteRenderer's sprite to one of three avatar skins.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class AvatarSkinBase : MonoBehaviour {
	public SpriteRenderer spriteRenderer;

	public Sprite skin_1p;
	public Sprite skin_2p;
	public Sprite skin_3p;


	/// <summary>
	/// Unlisted values fall to skin_1p. A null sprite or an unassigned renderer only logs and
	/// leaves the current sprite in place.
	/// </summary>
	public void ChangeSkin(EnumAvatarSkin skin) {
		Sprite sprite = null;
		switch(skin) {
			case EnumAvatarSkin.SKIN_1P:
			default:
				sprite = skin_1p;
				break;
			case EnumAvatarSkin.SKIN_2P:
				sprite = skin_2p;
				break;
			case EnumAvatarSkin.SKIN_3P:
				sprite = skin_3p;
				break;
		}

		if (null == sprite || null == spriteRenderer) {
			Debug.LogError("AvatarSkinBase Sprite null: " + gameObject.name);
		} else {
			spriteRenderer.sprite = sprite;
		}
	}
}
