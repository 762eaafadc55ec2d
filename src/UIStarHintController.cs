/*
 * Toggles the linked particle system: PlayParticle(true) starts it, false stops it.
 */
#define DEF_DISABLE_DEBUGLOG

using UnityEngine;

public class UIStarHintController : MonoBehaviour 
{
	#region private data
	public ParticleSystem particleSys;
	#endregion

	#region public functions

	public void PlayParticle(bool isShow)
	{
		if(isShow)
			particleSys.Play();
		else
			particleSys.Stop();
	}
	#endregion
}
