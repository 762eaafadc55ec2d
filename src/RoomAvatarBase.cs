/*
 * Holds one marker transform per EnumRoomAvatar value and reports their local positions; an editor
 * menu command rebuilds and places the markers.
 */
using UnityEngine;

public class RoomAvatarBase : MonoBehaviour {

    public Transform[] avatarTrans;

    [ContextMenu("ResetPos")]
    public void ResetPos() {
        for (int i = 0; i < avatarTrans.Length; i++) {
            if(null == avatarTrans[i]) {
                avatarTrans[i] = new GameObject().transform;
                avatarTrans[i].SetParent(transform);
            }

            // Only the HERO index gets the hero marker; every other index is named and placed as
            // HeroinePos.
            if (i == (int)EnumRoomAvatar.HERO) {
                avatarTrans[i].name = "HeroPos";
                avatarTrans[i].localPosition = new Vector3(2f, -8.64f, 0);
            } else {
                avatarTrans[i].name = "HeroinePos";
                avatarTrans[i].localPosition = new Vector3(-2.07f, -7.46f, 0);
            }
        }
    }

    public Vector3 GetAvatarLocalPos(EnumRoomAvatar avatar)
    {
        // An enum value beyond the end of the array logs an error and returns the origin instead
        // of throwing.
        if ((int)avatar >= avatarTrans.Length)
        {
            Debug.LogError("GetAvatarLocalPos ERROR: " + avatar.ToString());
            return Vector3.zero;
        }

        return avatarTrans[(int)avatar].localPosition;
    }
}
