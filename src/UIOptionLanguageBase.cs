/*
 * Holds one language button's language and the four graphics recolored to mark selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionLanguageBase : MonoBehaviour
{
    public EnumLanguage language;
    //所有block顏色一起控制換
    public Image frame;
    public Image bg;
    public Image tab;
    public Text title;
}
