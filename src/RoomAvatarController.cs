/*
 * A clickable character in the room. It sets its position at a fixed depth, fires animator
 * triggers, finds anchor objects by type and passes skin changes to every AvatarSkinBase below it.
 * A click marks the room tutorial step done, locks camera movement and starts the character's
 * talk; the callback unlocks the camera.
 */
using UnityEngine;
using System;
using SolvoVik.Utilities.Template;
using System.Collections.Generic;

/// <summary>
/// 房間角色
/// </summary>
public class RoomAvatarController : MonoBehaviour
{
    public List<AvatarAnchor> avatarAnchors = new List<AvatarAnchor>();

    public EnumRoomAvatar avatarType;
    public Animator animator;

    public EnumAvatarSkin nowSkin;

    void Awake()
    {
        EventTriggerListener.Get(gameObject).onClick = OnAvatarClick;
    }

    public void SetPos(Vector3 pos) {
        // z is always replaced by ConstValue.HERO_Z, whatever the caller passes.
        pos.z = ConstValue.HERO_Z;
        transform.localPosition = pos;
    }

    /// <summary>
    /// 播放動作，若有指定名稱的先播指定的，否則則播放第0個。
    /// </summary>
    /// <param name="triggerName"></param>
    public void PlayAni(string triggerName) {
        if (triggerName == null || triggerName.Equals(string.Empty)) {
            return;
        }

        // Example: PlayAni("Wave") with no Wave parameter fires parameters[0] instead, whatever
        // that parameter's type.
        for (int i = 0; i < animator.parameters.Length; i++) {
            if (triggerName.Equals(animator.parameters[i].name)) {
                animator.SetTrigger(triggerName);
                return;
            }
        }

        if (animator.parameters.Length > 0)
            animator.SetTrigger(animator.parameters[0].nameHash);
    }

    #region Anchor
    public Transform GetAnchor(EnumAvatarAnchor anchor)
    {
        for (int i = 0; i < avatarAnchors.Count; i++)
        {
            if (avatarAnchors[i].type == anchor)
            {
                // Returns the first entry with a matching type, or null when none matches.
                return avatarAnchors[i].item.transform;
            }
        }

        return null;
    }
    #endregion

    #region 角色外觀
    public EnumAvatarSkin GetNowSkin() {
        return nowSkin;
    }

    public void ChangeSkin(EnumAvatarSkin skin) {
        nowSkin = skin;
        // Passing true includes inactive children, so hidden skin parts are switched too.
        var childSkins = GetComponentsInChildren<AvatarSkinBase>(true);
        if(childSkins != null) {
            for (int i = 0; i < childSkins.Length; i++) {
                childSkins[i].ChangeSkin(skin);
            }
        }
    }
    #endregion
    
    #region TOUCH_EVENT
    void OnAvatarClick(GameObject obj)
    {
        TSRootBehaviour<GameController>.Instance.roomCtrl.DoneTutorialRoomProp();

        TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
        TSRootBehaviour<GameController>.Instance.CheckAvatarTalkProgress(avatarType, () =>
        {
            TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
        });
    }
    #endregion
}

/// <summary>
/// Inspector entry pairing an anchor type with its GameObject, which GetAnchor reads through type
/// and item.
/// </summary>
[Serializable]
public class AvatarAnchor : EnumObjectTemplate<EnumAvatarAnchor, GameObject>
{

}
