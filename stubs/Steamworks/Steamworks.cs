// Stand-in for Steamworks.NET (namespace Steamworks): the desktop platform client is not running
// here, so this is a plain client on this machine. It keeps achievements and leaderboard scores in
// memory for the session (a new session, EngineHost.Reset, starts empty), keeps the remote-storage
// files in the save folder (EngineHost.PrefsFolder, as PlayerPrefs), so a later session finds them,
// and answers calls and stat requests on a later frame of the player loop. It has no ownership or
// licence API at all: nothing is checked or passed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
    public struct AppId_t
    {
        public static readonly AppId_t Invalid = new AppId_t(0x0);
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    public struct SteamAPICall_t
    {
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0x0);
        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong value)
        {
            m_SteamAPICall = value;
        }
    }

    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;

        public SteamLeaderboard_t(ulong value)
        {
            m_SteamLeaderboard = value;
        }
    }

    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8
    }

    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodKeepBest = 1
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoreUploaded_t
    {
        public byte m_bSuccess;
    }

    // Steam callbacks: every live Callback<T> gets each T the client posts.
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        static readonly List<Callback<T>> registered = new List<Callback<T>>();
        DispatchDelegate func;

        public static Callback<T> Create(DispatchDelegate func)
        {
            var c = new Callback<T> { func = func };
            registered.Add(c);
            return c;
        }

        internal static void Dispatch(T param)
        {
            foreach (Callback<T> c in registered.ToArray())
            {
                if (c.func != null) c.func(param);
            }
        }
    }

    // The answer of one API call, given to the CallResult set on that call.
    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        static readonly Dictionary<ulong, CallResult<T>> pending = new Dictionary<ulong, CallResult<T>>();
        APIDispatchDelegate func;
        SteamAPICall_t call = SteamAPICall_t.Invalid;

        public static CallResult<T> Create(APIDispatchDelegate func = null)
        {
            return new CallResult<T> { func = func };
        }

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null) this.func = func;
            call = hAPICall;
            pending[hAPICall.m_SteamAPICall] = this;
        }

        internal static void Deliver(SteamAPICall_t hAPICall, T result)
        {
            CallResult<T> c;
            if (!pending.TryGetValue(hAPICall.m_SteamAPICall, out c)) return;
            pending.Remove(hAPICall.m_SteamAPICall);
            // A CallResult set on a newer call since then no longer waits for this one.
            if (c.call.m_SteamAPICall != hAPICall.m_SteamAPICall) return;
            c.call = SteamAPICall_t.Invalid;
            // The I/O-failure flag is always false in this stub; the real client can pass true
            // when a call fails.
            if (c.func != null) c.func(result, false);
        }
    }

    // The in-memory client: answers are posted and handed out on a later player-loop frame.
    internal static class SteamClient
    {
        // The Steamworks SDK's sample app id.
        internal const uint AppId = 480;

        sealed class Posted
        {
            public int frames;
            public Action deliver;
        }

        static readonly List<Posted> posted = new List<Posted>();
        static ulong lastCall;

        internal static SteamAPICall_t NewCall()
        {
            return new SteamAPICall_t(++lastCall);
        }

        internal static void Post(Action deliver)
        {
            posted.Add(new Posted { frames = 1, deliver = deliver });
            EngineHost.TweenTick -= Tick;
            EngineHost.TweenTick += Tick;
            EngineHost.Resetting -= posted.Clear;
            EngineHost.Resetting += posted.Clear;
        }

        static void Tick(float deltaTime)
        {
            foreach (Posted p in posted.ToArray())
            {
                if (p.frames-- > 0) continue;
                posted.Remove(p);
                p.deliver();
            }
        }
    }

    public static class SteamApps
    {
        public static string GetCurrentGameLanguage()
        {
            // Always "english" in this stub; the real client gives the language the user picked.
            return "english";
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID()
        {
            // Always 480 in this stub, whatever game runs; the real client gives the running app's
            // id.
            return new AppId_t(SteamClient.AppId);
        }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();
        static readonly List<string> leaderboardNames = new List<string>();
        static readonly Dictionary<ulong, int> bestScores = new Dictionary<ulong, int>();

        static SteamUserStats()
        {
            EngineHost.Resetting += () => { achieved.Clear(); leaderboardNames.Clear(); bestScores.Clear(); };
        }

        public static bool RequestCurrentStats()
        {
            SteamClient.Post(() => Callback<UserStatsReceived_t>.Dispatch(new UserStatsReceived_t
            {
                m_nGameID = SteamClient.AppId,
                m_eResult = EResult.k_EResultOK
            }));
            return true;
        }

        /// <summary>
        /// Any name counts as a defined achievement in this stub, so this and SetAchievement return
        /// true; the real client returns false for a name the app does not define.
        /// </summary>
        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (achieved.Add(pchName)) EngineHost.Output("[steam] achievement " + pchName);
            return true;
        }

        public static bool StoreStats()
        {
            SteamClient.Post(() => Callback<UserStatsStored_t>.Dispatch(new UserStatsStored_t
            {
                m_nGameID = SteamClient.AppId,
                m_eResult = EResult.k_EResultOK
            }));
            return true;
        }

        // The client has no display texts; the name is the achievement's id.
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            return pchKey == "name" ? pchName : "";
        }

        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            // Any name makes a new board in this stub, and it is always reported found (handles 1,
            // 2, … in order of first asking); the real client only finds boards the app has.
            if (!leaderboardNames.Contains(pchLeaderboardName)) leaderboardNames.Add(pchLeaderboardName);
            var board = new SteamLeaderboard_t((ulong)(leaderboardNames.IndexOf(pchLeaderboardName) + 1));
            SteamAPICall_t call = SteamClient.NewCall();
            SteamClient.Post(() => CallResult<LeaderboardFindResult_t>.Deliver(call, new LeaderboardFindResult_t
            {
                m_hSteamLeaderboard = board,
                m_bLeaderboardFound = 1
            }));
            return call;
        }

        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod,
            int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            // The upload method and score details are ignored; the best score is kept, and a
            // handle not made by FindLeaderboard fails.
            ulong board = hSteamLeaderboard.m_SteamLeaderboard;
            bool known = board >= 1 && board <= (ulong)leaderboardNames.Count;
            if (known)
            {
                int best;
                if (!bestScores.TryGetValue(board, out best) || nScore > best) bestScores[board] = nScore;
                EngineHost.Output(string.Format("[steam] leaderboard {0}: score {1}, best {2}", leaderboardNames[(int)board - 1], nScore,
                    bestScores[board]));
            }
            SteamAPICall_t call = SteamClient.NewCall();
            SteamClient.Post(() => CallResult<LeaderboardScoreUploaded_t>.Deliver(call, new LeaderboardScoreUploaded_t
            {
                m_bSuccess = (byte)(known ? 1 : 0)
            }));
            return call;
        }
    }

    // The cloud files, kept in the save folder's SteamRemoteStorage folder.
    public static class SteamRemoteStorage
    {
        static string FilePath(string pchFile)
        {
            return Path.Combine(EngineHost.PrefsFolder, "SteamRemoteStorage", pchFile);
        }

        /// <summary>
        /// Written to a local file and always true in this stub; the real client stores to the
        /// cloud and can return false, as when over quota.
        /// </summary>
        public static bool FileWrite(string pchFile, byte[] pvData, int cubData)
        {
            var copy = new byte[cubData];
            Array.Copy(pvData, copy, cubData);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath(pchFile)));
            File.WriteAllBytes(FilePath(pchFile), copy);
            EngineHost.Output(string.Format("[steam] cloud file {0} written ({1} bytes)", pchFile, cubData));
            return true;
        }

        public static bool FileExists(string pchFile)
        {
            return File.Exists(FilePath(pchFile));
        }

        public static int GetFileSize(string pchFile)
        {
            return FileExists(pchFile) ? (int)new FileInfo(FilePath(pchFile)).Length : 0;
        }

        public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
        {
            if (!FileExists(pchFile)) return 0;
            byte[] data = File.ReadAllBytes(FilePath(pchFile));
            int n = Math.Min(cubDataToRead, data.Length);
            Array.Copy(data, pvData, n);
            return n;
        }
    }
}
