/*
 * Holds the text and bullet dot of one shop description row.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopItemTextBase : MonoBehaviour
{
    public Text showText;
    public GameObject dotObj;
}
