/*
 * Runs a dialog for choosing a mode. Show fills the title and note, creates one button per
 * setting, and preselects the default mode. It then saves the controller's current selection and
 * focuses the first button. Choosing a mode recolours every button and shows that mode's
 * description. Clicking the mode that is already chosen confirms it: this restores the saved
 * selection, passes the mode to the callback and destroys the dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIModeController : MonoBehaviour {
    
    public GameObject btnPrefab;
    public Transform btnGroup;
    public Text title, description, note;
    /// <summary>
    /// Receives the confirmed mode exactly once, just before the dialog destroys itself.
    /// </summary>
    System.Action<int> onEnd;

    public Color defColor, defColorImg, selectColor, selectColorImg;

    IList<UIModeBtnBase> btns = new List<UIModeBtnBase>();

    /// <summary>
    /// -1 means no mode is chosen yet.
    /// </summary>
    int nowSelectMode = -1;

    #region Class
    public class Setting {
        public string TitleLocalKey = string.Empty;
        public string NoteLocalKey = string.Empty;
        public IList<UIModeBtnBase.Setting> ButtonSettings = new List<UIModeBtnBase.Setting>();
    }
    #endregion

    public void Show( UIModeController.Setting setting, System.Action<int> callback ) {
        FixUnityAnimatorBug.SkipAnimatorFirstFrame( GetComponent<Animator>() );
        nowSelectMode = -1;
        description.text = string.Empty;

        title.SetLocalText(setting.TitleLocalKey);
        note.SetLocalText(setting.NoteLocalKey);

        btns.Clear();

        for ( int i = 0; i < setting.ButtonSettings.Count; i ++ ) {
            var buttonSetting = setting.ButtonSettings[i];
            btns.Add( CreateBtn( buttonSetting ) );
            // If several settings are marked default, the last one wins. Modes 0 (default), 1 and
            // 2 (default) start on 2.
            if ( buttonSetting.IsDefaultMode ) {
                nowSelectMode = buttonSetting.Mode;
            }
        }
        // Selected once every button is made, so each one gets its colours.
        if ( nowSelectMode != -1 ) {
            SelectMode( nowSelectMode );
        }

        // Saves the current controller selection. ConfirmMode's PopSelectObject restores it.
        Singleton<PlatformControllerManager>.Instance.PushSelectObject();
        if ( btns.Count > 0 ) {
            Singleton<PlatformControllerManager>.Instance.SetSelectObject( btns[0].gameObject );
        }

        onEnd = callback;
    }

    /// <summary>
    /// Each button is created under btnGroup and shares the dialog's description Text.
    /// </summary>
    UIModeBtnBase CreateBtn( UIModeBtnBase.Setting buttonSetting ) {
        var btnObj = TSUtil.InstantiateForUGUI( btnPrefab, btnGroup );
        var btn = btnObj.GetComponent<UIModeBtnBase>();
        btn.Init( buttonSetting, description, OnBtnClick, OnBtnEnter );
        return btn;
    }

    /// <summary>
    /// Selects the matching button and unselects all the others. If no button has this mode, every
    /// button ends up unselected.
    /// </summary>
    void SelectMode( int mode ) {
        nowSelectMode = mode;

        for ( int i = 0; i < btns.Count; i ++ ) {
            if ( mode == btns[i].mode ) {
                btns[i].Select( selectColor, selectColorImg );
            }
            else {
                btns[i].Unselect( defColor, defColorImg );
            }
        }
    }

    void ConfirmMode() {
		TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);
        // The selection is restored before the callback runs, and the object is destroyed last.
        Singleton<PlatformControllerManager>.Instance.PopSelectObject();
        if ( onEnd != null ) {
            onEnd( nowSelectMode );
        }
        Destroy( gameObject );
    }

    void OnBtnClick( int mode ) {
		TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);
        // Choosing takes two steps. With 0 chosen, a click on 1 only selects 1, and a second click
        // on 1 confirms it.
        if ( nowSelectMode == mode ) {
            ConfirmMode();
            return;
        }
        SelectMode( mode );
    }

    void OnBtnEnter( int mode ) {
        // Hovering or navigating onto a button changes the mode only on PC or under joystick
        // control. Elsewhere a click is needed.
        if ( PlatformManager.nowPlatform == EnumPlatform.PC || Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.JOYSTICK) {
            TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);
            SelectMode( mode );
        }
    }
}
