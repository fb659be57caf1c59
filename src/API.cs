/*
 * Runs master-data RPC calls as Unity coroutines. Each public call builds a JSON body and merges
 * the shared commonParameterList into it. It then posts the body with WWW, polling for
 * cancellation and progress each frame. A transport failure goes to the error handler as TIMEOUT;
 * otherwise ParseResponse parses the text, logs any debugMessage and checks for an rpcoderError
 * object, and only when there is none does it call the typed success callback and raise the
 * responded event. Callbacks fire only after the last yield, so the caller must run the returned
 * IEnumerator to completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson.Solleren;
using FennoRo.RPC;

namespace FennoRo.RPC
{
    public partial class API : APIInterface, IResponseRaiser
    {
        public IEnumerator GetLotCardMaster(int lotType, System.Action<GetLotCardMasterResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var method = "/master/lot_card_master.php";

            var args = new JsonData();
            // The argument goes to the server as the JSON field "lot_type", next to the common
            // parameters added later.
            args["lot_type"] = lotType;

            string result = null;
            string errorText = null;

            // PostTextFromWww is lazy, so forwarding each of its yields is what keeps the request
            // running frame by frame; the two lambdas capture its outcome in result or errorText
            // for the checks below.
            foreach (var x in PostTextFromWww(BaseUrl + method, args, throwIfCancelRequested, reportProgress, 
                (text) => { result = text; }, 
                (text) => { errorText = text; }))
            {
                yield return x;
            }

            // The fallback to ErrorHandler is resolved only here, after the request has finished,
            // so both failure branches below use the same handler.
            if (error == null) error = ErrorHandler;

            // A non-null errorText means the WWW request itself failed; errors reported by the
            // server arrive as ordinary text and are detected inside ParseResponse.
            if (errorText != null)
            {
                error(TIMEOUT, DefaultErrorMessage + 
                    (Debug.isDebugBuild ? "\n" + BaseUrl + method + " " + args.ToJson() + "\n" + errorText : string.Empty)
                    , null);
            }
            else
            {
                ParseResponse(
                    "GetLotCardMaster",
                    result,
                    (jsonData) => { return GetLotCardMasterResponse.Parse(jsonData); },
                    (x) => { success(x); }, error);
            }
        }

        /// <summary>
        /// Passes null for error, cancellation and progress: the null error becomes ErrorHandler,
        /// and the null callbacks are skipped inside the polling loop.
        /// </summary>
        public IEnumerator GetUnitUnlockMaster(System.Action<GetUnitUnlockMasterResponse> success)
        {
            return GetUnitUnlockMaster(success, null, null, null);
        }

        public IEnumerator GetUnitUnlockMaster(System.Action<GetUnitUnlockMasterResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var method = "/master/unit_unlock_master.php";

            // The body starts empty, and the common parameters are its only fields.
            var args = new JsonData();

            string result = null;
            string errorText = null;

            foreach (var x in PostTextFromWww(BaseUrl + method, args, throwIfCancelRequested, reportProgress,
                (text) => { result = text; },
                (text) => { errorText = text; }))
            {
                yield return x;
            }

            if (error == null) error = ErrorHandler;

            if (errorText != null)
            {
                error(TIMEOUT, DefaultErrorMessage +
                    (Debug.isDebugBuild ? "\n" + BaseUrl + method + " " + args.ToJson() + "\n" + errorText : string.Empty)
                    , null);
            }
            else
            {
                ParseResponse("GetUnitUnlockMaster", result, (jsonData) => { return GetUnitUnlockMasterResponse.Parse(jsonData); },
                    (x) => { success(x); }, error);
            }
        }

        private void ParseResponse<T>(string methodName, string jsonText, Func<JsonData, T> parser, System.Action<T> success, RpcoderErrorHandler error)
        {
            // The raw text is logged before validation, so it appears in the log even when parsing
            // fails.
            Log(methodName + " responded " + jsonText);

            try
            {
                var validText = Validate(jsonText);
                var jsonData = JsonMapper.ToObject(validText);
                HandleDebugMessage(jsonData, Log);
                // HandleError returns true after it has already reported a server error; in that
                // case neither success nor RaiseResponded runs.
                var errorResponded = HandleError(jsonData, error);
                if (!errorResponded)
                {
                    success(parser(jsonData));
                    ((IResponseRaiser)this).RaiseResponded(jsonData);
                }
            }
            catch (JsonException)
            {
                // Only JsonException is mapped to RESTART with the raw text. Other exceptions,
                // including any thrown by parser or success, propagate out of this method.
                error(RESTART, "Json parse Error" + "\n" + jsonText, null);
                return;
            }
        }
        /// <summary>
        /// Builds a GET query from data, adding the common parameters first. This mutates the
        /// caller's dictionary and overwrites any of its keys that share a name. Keys and values
        /// are URL-escaped, and values are converted with ToString, so a null value would throw.
        /// </summary>
        private IEnumerable GetTextFromWww(string url, IDictionary<string, object> data, System.Action throwIfCancelRequested, System.Action<float> reportProgress, System.Action<string> success, System.Action<string> error)
        {
            foreach (var key in commonParameterList.Keys)
            {
                data[key] = commonParameterList[key];
            }

            var argsPath = string.Empty;
            foreach (var data1 in data)
            {
                argsPath = AddQueryDelimiter(argsPath) + WWW.EscapeURL(data1.Key) + "=" + WWW.EscapeURL(data1.Value.ToString());
            }
            var fullPath = url + argsPath;
            Log("request " + fullPath);
            using (var www = new WWW(fullPath))
            {
                var canceled = false;
                while (!www.isDone && !canceled)
                {
                    if (throwIfCancelRequested != null) throwIfCancelRequested();
                    if (reportProgress != null) reportProgress(www.progress);
                    yield return null;
                }
                if (www.error != null)
                {
                    error(www.error);
                }
                else
                {
                    success(www.text);
                }
            }
        }

        /// <summary>
        /// Adds the common parameters directly into the caller's JsonData, so the args object that
        /// callers print in debug error messages also contains them.
        /// </summary>
        private IEnumerable PostTextFromWww(string url, JsonData data, System.Action throwIfCancelRequested, System.Action<float> reportProgress, System.Action<string> success, System.Action<string> error)
        {
            foreach (var key in commonParameterList.Keys)
            {
                data[key] = commonParameterList[key];
            }

            var jsonData = data.ToJson();
            // An empty JSON string is replaced with a single space, so the posted byte array is
            // never empty.
            var byteArray = Encoding.UTF8.GetBytes(jsonData == string.Empty ? " " : jsonData);
            Log("request " + url + " " + jsonData);
            using (var www = new WWW(url, byteArray))
            {
                var canceled = false;
                while (!www.isDone && !canceled)
                {
                    if (throwIfCancelRequested != null) throwIfCancelRequested();
                    if (reportProgress != null) reportProgress(www.progress);
                    yield return null;
                }
                if (www.error != null)
                {
                    error(www.error);
                }
                else
                {
                    success(www.text);
                }
            }
        }

        /// <summary>
        /// Returns false when rpcoderError or its errorType is absent, so a response without
        /// errorType is treated as a success. A missing message defaults to an empty string, and a
        /// missing targetScene to null.
        /// </summary>
        public static bool HandleError(JsonData jsonData, RpcoderErrorHandler error)
        {
            JsonData rpcoderError;
            if (!jsonData.TryGetValue("rpcoderError", out rpcoderError))
            {
                return false;
            }
            JsonData errorType;
            if (!rpcoderError.TryGetValue("errorType", out errorType))
            {
                return false;
            }
            string type = (string)errorType;
            var message = string.Empty;
            JsonData messageValue;
            if (rpcoderError.TryGetValue("message", out messageValue))
            {
                message = (string)messageValue;
            }
            JsonData sceneValue;
            string targetScene = null;
            if (rpcoderError.TryGetValue("targetScene", out sceneValue))
            {
                targetScene = (string)sceneValue;
            }
            error(type, message, targetScene);
            return true;
        }

        public static void HandleDebugMessage(JsonData jsonData, System.Action<string> logger)
        {
            JsonData debugMessage;
            // The debug message is logged only when the key is present; otherwise nothing is
            // logged.
            if (jsonData.TryGetValue("debugMessage", out debugMessage))
            {
                logger((string)debugMessage);
            }
        }
    }
}
