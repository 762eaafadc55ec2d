/*
 * Makes a room item clickable and passes each click, with itself as the argument, to the callback
 * set by Init; clicks before Init do nothing. The product, storyId and equipAnchor fields are not
 * read here.
 */
using System;
using UnityEngine;

public class RoomAvatarIAPBase : MonoBehaviour {

    public EnumProduct product;
    public string storyId;
    public EnumAvatarAnchor equipAnchor;

    private Action<RoomAvatarIAPBase> onClick;

    void Awake() {
        EventTriggerListener.Get(gameObject).onClick = OnObjClick;
        var sortingGroups = GetComponentsInChildren<SortingGroup>();
        for (int i = 0; i < sortingGroups.Length; i++) {
            sortingGroups[i].enabled = false;
        }

    }

    public void Init(Action<RoomAvatarIAPBase> clickCallback) {
        onClick = clickCallback;
    }

    void OnObjClick(GameObject obj) {
        if (onClick != null)
            onClick(this);
    }
}
