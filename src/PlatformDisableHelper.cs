/*
 * Deactivates its GameObject on Start when running inside the Unity editor.
 */
using UnityEngine;

//! 限定平台上要關閉物件
public class PlatformDisableHelper : MonoBehaviour {
	void Start () {
        if (Application.isEditor)
            gameObject.SetActive(false);
	}
}
