/*
 * MonoBehaviour with two empty handlers that each take one string.
 */
using UnityEngine;

using CalvoZo;

public class CalvoZoListener : MonoBehaviour {
	
	void MyBillingCallBack(string resultJson)
	{
	}

	void MyExitCallBack(string result)
	{
	}
}
