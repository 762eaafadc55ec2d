/*
 * Plays a cutscene movie from streaming assets on this object's RawImage and AudioSource, wrapped
 * in screen fades. PlayMovie stores the finish callback, starts the incoming fade and runs a
 * coroutine that loads the .ogv file, waits until it is ready, then plays video and audio
 * together. Once playback time reaches transOutPoint, the outgoing fade starts. End restores the
 * frame rate, calls the callback and destroys this object, so each instance plays one movie.
 */
#define DEF_DISABLE_DEBUGLOG
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 再生の方法が対応機種によって異なるのでスクリプトを分けた
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.RawImage))]
[RequireComponent(typeof(UnityEngine.AudioSource))]
public class UICutscenePlayerController : MonoBehaviour {

	AudioSource audioSource;
	public MediaPlayerCtrl mediaPlayerCtrl;  //2021/11/09 移植作業減らすためにアレンジ

	private Action onCtrlEnd;

	void Awake() {
		audioSource = this.GetComponent<AudioSource>();
	}

	public void PlayMovie(GameObject movieObj, Color transInColor, float transInTime, Color transOutColor, float transOutTime, float transOutPoint, Action callback)
	{
		onCtrlEnd = callback;

		// Uses isFadeTo false here, while TransitionOutStart uses true for the closing fade.
		TSRootBehaviour<UIRootController>.Instance.FadeToColor(transInColor, isFadeTo: false, transInTime, null, true);

		StartCoroutine(PlayMovieCoroutine(movieObj, transOutColor, transOutTime, transOutPoint));
    }

    private IEnumerator PlayMovieCoroutine(GameObject movieObj, Color transOutColor, float transOutTime, float transOutPoint)
    {
        // The raised frame rate lasts only for playback; End sets it back to 30.
        Application.targetFrameRate = 300;

        // The movie file is named after the GameObject, e.g. "Intro" gives
        // streamingAssets/Intro.ogv.
        string path = Application.streamingAssetsPath + "/" + movieObj.name + ".ogv";
        string moviePath = "file://" + path;

        Debug.Log("moviePath:" + moviePath);
        MovieTexture movie = null;

        WWW www = new WWW(moviePath);
        yield return www;  //この中で再生準備している
        movie = www.movie;
        float maxPlayTime = 0.0f;

        // A missing file still goes through End, so the callback runs and the object is destroyed.
        if (System.IO.File.Exists(path) == false)          
        {
            Debug.LogError("PlayMovieCoroutine www file null");
            End();
            yield break;
        }
        // Waits at most about 10 seconds for the movie to become ready.
        maxPlayTime = 10.0f;
        while (maxPlayTime > 0.0f && null != movie && !movie.isReadyToPlay)
        {
            maxPlayTime -= Time.deltaTime;
            yield return null;
        }

        GetComponent<UnityEngine.UI.RawImage>().texture = movie;
        audioSource.clip = movie.audioClip;

        movie.Stop();
        movie.Play();

        float playingTime = 0.0f;
        audioSource.Play();
        // Playback stops after about 30 seconds even if the movie is longer.
        maxPlayTime = 30.0f;

        bool isFadeOut = false;
        while (maxPlayTime > 0.0f && movie.isPlaying)
        {
            maxPlayTime -= Time.deltaTime;
            playingTime += Time.deltaTime;

            //--- フェードアウト開始
            if (!isFadeOut && (transOutPoint != 0) && playingTime >= transOutPoint)
            {
                isFadeOut = true;
                TransitionOutStart(transOutColor, transOutTime);
            }

            yield return new WaitForEndOfFrame();
        }
        End();
    }

    private void TransitionOutStart(Color transOutColor, float transOutTime)
    {
        TSRootBehaviour<UIRootController>.Instance.FadeToColor(transOutColor, isFadeTo: true, transOutTime, null, true);
    }

    void End()
	{
        Application.targetFrameRate = 30;

        if (onCtrlEnd != null)
		{
			onCtrlEnd();
		}
		GameObject.Destroy(gameObject);
	}
}
