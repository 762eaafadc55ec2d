using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inspector table of sound entries, one per call type.
/// </summary>
public abstract class AudioDataBase<T> : MonoBehaviour
{
    public List<T> audioDatas = new List<T>();

    /// <summary>
    /// Rebuilds the table with one empty entry per call type.
    /// </summary>
    public abstract void ResetAudioDatas();
}
