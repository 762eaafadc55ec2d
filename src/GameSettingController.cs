/*
 * Downloads remote game settings once Initialize is called and copies this game's survey
 * percentage out of them. The response is a JSON object keyed by game group, and only the entry
 * whose key is ConstValue.GAME_GROUP is used. Any failed request, missing key or parse error
 * leaves surveyShowPercent at its previous value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;

public class GameSettingController : Singleton<GameSettingController>
{
    [Range(0, 100)]
    public float surveyShowPercent;

    public void Initialize( )
    {
        // OnSettingLoaded receives the status code and body when the request completes.
        Singleton<HttpManager>.Instance.SendRequest(new WWW(ConstValue.SETTING_LINK), OnSettingLoaded);
    }

    void OnSettingLoaded(int statusCode, string json)
    {
        // Any status other than 200 returns early and changes nothing.
        if (statusCode != 200)
        {
            return;
        }

        try
        {
            Dictionary<string, GameSetting> settingsByGroup = JsonConvert.DeserializeObject<Dictionary<string, GameSetting>>(json);

            if (settingsByGroup != null)
            {
                string key = ConstValue.GAME_GROUP.ToString();
                // When the group is absent the percentage keeps its previous value.
                if (settingsByGroup.ContainsKey(key))
                {
                    GameSetting setting = settingsByGroup[key];
                    this.surveyShowPercent = setting.surveyShowPercent;
                }
            }
        }
        catch (Exception ex)
        {
            // Malformed JSON is only logged, and no field is changed.
            Debug.Log(ex.Message);
        }
    }
}

[Serializable]
public class GameSetting
{
    public float surveyShowPercent;
}
