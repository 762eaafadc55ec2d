/*
 * Handles one selectable mode button. Init loads the button's texture into a sprite and localizes
 * its title. It also keeps the shared description Text and this button's description key, and
 * stores the click and enter callbacks. Click and submit send the mode to the click callback,
 * while pointer enter and selection send it to the enter callback. Select writes this button's
 * description into the shared Text and recolours the button, while Unselect only recolours it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIModeBtnBase : MonoBehaviour {
    
    [HideInInspector] public int mode;
    public Image icon, img;
    public Text title;
    /// <summary>
    /// This Text is shared with the other buttons and comes from Init, so Select must not run
    /// before Init.
    /// </summary>
    Text description;

    System.Action<int> onBtnClick;
    System.Action<int> onBtnEnter;

    string descriptionLocalKey = string.Empty;

    void Awake() {
        EventTriggerListener.Get( gameObject ).onClick = OnBtnClick;
        EventTriggerListener.Get( gameObject ).onEnter = OnEnter;
        EventTriggerListener.Get( gameObject ).onSubmit = OnBtnClick;
        EventTriggerListener.Get( gameObject ).onSelect = OnEnter;
    }
    
#region Class
    /// <summary>
    /// Holds the data for one button. UIModeController reads IsDefaultMode to pick the starting
    /// selection.
    /// </summary>
    public class Setting {
        public int Mode;
        public TypeSafe.Resource<Texture2D> UiTexture;
        public bool IsDefaultMode;

        public string TitleLocalKey = string.Empty;
        public string DescriptionLocalKey = string.Empty;
    }
    #endregion

    public void Init( UIModeBtnBase.Setting buttonSetting, Text setDescription, System.Action<int> onClickCallback, System.Action<int> onEnterCallback ) {
        mode = buttonSetting.Mode;
        description = setDescription;

        descriptionLocalKey = buttonSetting.DescriptionLocalKey;

		Texture2D _texture = buttonSetting.UiTexture.Load();
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        img.sprite = Sprite.Create( _texture, new Rect( 0, 0, _texture.width, _texture.height ), Vector2.zero );
        
        // Only the title is localized here. The description is written later, by Select.
        title.SetLocalText(buttonSetting.TitleLocalKey);
        
        onBtnClick = onClickCallback;
        onBtnEnter = onEnterCallback;
    }

    void OnBtnClick( GameObject obj ) {
        if ( onBtnClick != null ) {
            onBtnClick( mode );
        }
    }

    void OnEnter( GameObject obj ) {
        if ( onBtnEnter != null ) {
            onBtnEnter( mode );
        }
    }

    public void Select( Color iconColor, Color imgColor ) {
        description.SetLocalText(descriptionLocalKey);
        SetColor( iconColor, imgColor );
    }

    public void Unselect( Color iconColor, Color imgColor ) {
        SetColor( iconColor, imgColor );
    }

    void SetColor( Color iconColor, Color imgColor ) {
        icon.color = iconColor;
        img.color = imgColor;
    }
}
