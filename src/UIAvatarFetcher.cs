/*
 * On Start, sets this object's UI Image to the system avatar sprite from ResourceManager.
 */
using UnityEngine;

/// <summary>
/// 頭像 利用UIAltasSpriteFetcher管理
/// </summary>
public class UIAvatarFetcher : MonoBehaviour
{
	void Start()
	{
		GetComponent<UnityEngine.UI.Image> ().sprite = Singleton<ResourceManager>.Instance.GetAvatarImg (ConstValue.SYSTEM_AVATAR_IMG);
	}
}
