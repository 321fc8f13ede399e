// Stand-in for the PlayFab sign-in and game server: accounts, user data and title data, kept in
// memory for as long as the process runs. Title data starts from TitleData.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;

        public string GenerateErrorReport()
        {
            return ErrorMessage;
        }
    }

    public static class PlayFabClientAPI
    {
        // The title's settings, as the title's owner has set them on the server.
        public static Dictionary<string, string> TitleData = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayFab", "TitleData.json")));

        static Dictionary<string, string> accounts = new Dictionary<string, string>();
        static Dictionary<string, Dictionary<string, string>> userData = new Dictionary<string, Dictionary<string, string>>();
        static string loggedInId;

        public static bool IsClientLoggedIn()
        {
            return loggedInId != null;
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            loggedInId = null;
            string id;
            if (string.IsNullOrEmpty(request.AndroidDeviceId))
            {
                errorCallback(new PlayFabError { ErrorMessage = "InvalidParams: AndroidDeviceId is required" });
                return;
            }
            if (!accounts.TryGetValue(request.AndroidDeviceId, out id))
            {
                if (!request.CreateAccount)
                {
                    errorCallback(new PlayFabError { ErrorMessage = "AccountNotFound: no account for this device" });
                    return;
                }
                id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
                accounts[request.AndroidDeviceId] = id;
                userData[id] = new Dictionary<string, string>();
            }
            loggedInId = id;
            resultCallback(new LoginResult { PlayFabId = id });
        }

        static bool notLoggedIn(Action<PlayFabError> errorCallback)
        {
            if (loggedInId == null)
                errorCallback(new PlayFabError { ErrorMessage = "NotAuthenticated: this call needs a login first" });
            return loggedInId == null;
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (notLoggedIn(errorCallback))
                return;
            foreach (KeyValuePair<string, string> pair in request.Data)
                userData[loggedInId][pair.Key] = pair.Value;
            resultCallback(new UpdateUserDataResult());
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (notLoggedIn(errorCallback))
                return;
            Dictionary<string, string> data;
            if (!userData.TryGetValue(request.PlayFabId ?? loggedInId, out data))
            {
                errorCallback(new PlayFabError { ErrorMessage = "AccountNotFound: " + request.PlayFabId });
                return;
            }
            GetUserDataResult result = new GetUserDataResult { Data = new Dictionary<string, UserDataRecord>() };
            foreach (KeyValuePair<string, string> pair in data)
                if (request.Keys == null || request.Keys.Contains(pair.Key))
                    result.Data[pair.Key] = new UserDataRecord { Value = pair.Value };
            resultCallback(result);
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (notLoggedIn(errorCallback))
                return;
            Console.WriteLine("PlayFab title data: " + JsonConvert.SerializeObject(TitleData));
            resultCallback(new GetTitleDataResult { Data = new Dictionary<string, string>(TitleData) });
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithAndroidDeviceIDRequest
    {
        public bool CreateAccount;
        public string AndroidDeviceId;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class GetUserDataRequest
    {
        public string PlayFabId;
        public List<string> Keys;
    }

    public class UserDataRecord
    {
        public string Value;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class GetTitleDataRequest
    {
    }

    public class GetTitleDataResult
    {
        public Dictionary<string, string> Data;
    }
}
