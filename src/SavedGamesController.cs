using System;
using System.Text;
using Newtonsoft.Json;
using Steamworks;

/// <summary>
/// A cloud copy of the player's save in the platform client's remote storage, under
/// ConstValue.CLOUDSAVE_FILENAME. Each call answers through its callback: false when the client is
/// not running or the copy can't be written or read.
/// </summary>
public class SavedGamesController : Singleton<SavedGamesController>
{
    /// <summary>
    /// The remote storage needs no sign-in, so there is nothing to set up; the client is checked on
    /// every save and load instead, as it may start after this is called.
    /// </summary>
    public void Initialize()
    {
    }

    /// <summary>
    /// Writes the save as it is in memory, after writing it locally.
    /// </summary>
    public void SaveToCloud(Action<bool> callback)
    {
        bool isSuccess = false;
        if (SteamManager.Initialized)
        {
            Singleton<SaveInfoManager>.Instance.SaveGame();
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Singleton<SaveInfoManager>.Instance.playerInfo));
            isSuccess = SteamRemoteStorage.FileWrite(ConstValue.CLOUDSAVE_FILENAME, data, data.Length);
        }
        if (null != callback)
        {
            callback(isSuccess);
        }
    }

    /// <summary>
    /// Replaces the save with the cloud copy and writes it locally; a missing or unreadable copy
    /// leaves the save as it was.
    /// </summary>
    public void LoadFromCloud(Action<bool> callback)
    {
        bool isSuccess = false;
        if (SteamManager.Initialized && SteamRemoteStorage.FileExists(ConstValue.CLOUDSAVE_FILENAME))
        {
            int size = SteamRemoteStorage.GetFileSize(ConstValue.CLOUDSAVE_FILENAME);
            byte[] data = new byte[size];
            if (SteamRemoteStorage.FileRead(ConstValue.CLOUDSAVE_FILENAME, data, size) == size)
            {
                PlayerInfo playerInfo = null;
                try
                {
                    playerInfo = JsonConvert.DeserializeObject<PlayerInfo>(Encoding.UTF8.GetString(data));
                }
                catch
                {
                    Debug.LogWarning("SavedGames LoadFromCloud Fail");
                }
                if (null != playerInfo)
                {
                    Singleton<SaveInfoManager>.Instance.playerInfo = playerInfo;
                    Singleton<SaveInfoManager>.Instance.SaveGame();
                    isSuccess = true;
                }
            }
        }
        if (null != callback)
        {
            callback(isSuccess);
        }
    }
}
