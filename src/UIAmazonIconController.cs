/*
 * Only holds a sprite assigned in the Inspector and has no behaviour.
 */
using UnityEngine;
using System.Security.Cryptography;
using DG.Tweening;
using UnityEngine.UI;

public class UIAmazonIconController : MonoBehaviour
{
	public Sprite amazonIcon;
}
