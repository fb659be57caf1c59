/*
 * Wraps a set of HTTP endpoints under one base URL. Each request method is an iterator that builds
 * a JSON argument object, drives a transport enumerable to completion and forwards its yielded
 * items, then passes the reply to either an error handler or a parser followed by the caller's
 * success callback. Every endpoint has a short overload that forwards nulls for the per-call error
 * handler, cancel hook and progress callback. A null error handler falls back to the instance's
 * ErrorHandler; the other two are handed to the transport as null. Calling a method sends nothing:
 * the returned enumerator must be driven, for example by a Unity coroutine, and the callbacks run
 * only after its final yielded item.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson.Solleren;
using UnityEngine;

namespace FennoRo.RPC
{
    public partial class API : APIInterface, IResponseRaiser
    {
        /// <summary>
        /// String codes passed as the first argument to an RpcoderErrorHandler. The request methods
        /// below only ever pass TIMEOUT, and they use it for any text the transport reports as an
        /// error, whatever its cause.
        /// </summary>
        public const string RESTART = "RESTART";
        public const string RETENTION = "RETENTION";
        public const string TRANSITION = "TRANSITION";
        public const string RELOAD = "RELOAD";
        public const string UPDATE = "UPDATE";
        public const string TIMEOUT = "TIMEOUT";
        public const string SESSION_TIMEOUT = "SESSION_TIMEOUT";

        /// <summary>
        /// DefaultErrorMessage starts empty, so in a release build a transport failure reaches the
        /// handler with an empty message unless a caller sets it first.
        /// </summary>
        public API(string baseUrl)
        {
            BaseUrl = baseUrl;
            DefaultErrorMessage = string.Empty;
            
            // These importers let a JSON integer be read into double?, double and int? targets.
            // They are registered on the static JsonMapper, so they affect all mapping in the
            // process, and constructing a second API registers them again.
            JsonMapper.RegisterImporter<int, double?>(input => input);
            JsonMapper.RegisterImporter<int, double>(input => input);
            JsonMapper.RegisterImporter<int, int?>(input => input);
        }

        /// <summary>
        /// Subscribers receive the JSON passed to RaiseResponded. Nothing in this file raises it
        /// directly.
        /// </summary>
        public event System.Action<JsonData> Responded;

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IResponseRaiser reference. With no subscribers the call does nothing.
        /// </summary>
        void IResponseRaiser.RaiseResponded(JsonData jsonData)
        {
            if (Responded != null)
            {
                Responded(jsonData);
            }
        }

        /// <summary>
        /// The start of every request URL: each method appends its own path, such as
        /// "/startup/dena_login.php", by plain concatenation. BaseUrl should therefore carry no
        /// trailing slash, or the URL gets a double slash. It is read when the enumerator is
        /// driven, not when the method is called.
        /// </summary>
        public string BaseUrl { get; set; }

        public System.Action<string> Logger { get; set; }

        /// <summary>
        /// Messages are dropped silently when Logger is null.
        /// </summary>
        void Log(string log)
        {
            if (Logger != null)
            {
                Logger(log);
            }
        }

        public System.Func<string, string> CustomValidator { get; set; }

        /// <summary>
        /// Returns the input unchanged when no CustomValidator is set; otherwise whatever the
        /// validator returns, which may differ from the input.
        /// </summary>
        string Validate(string source)
        {
            return CustomValidator != null ? CustomValidator(source) : source;
        }

        /// <summary>
        /// A static field, so one value is shared by every API instance.
        /// </summary>
        public static string test;

        /// <summary>
        /// A key-value map owned by this instance. It is changed only through AddCommonParameter
        /// and RemoveCommonParameter.
        /// </summary>
        Dictionary<string, string> commonParameterList = new Dictionary<string, string>();

        /// <summary>
        /// Adding an existing key overwrites its value instead of throwing.
        /// </summary>
        public void AddCommonParameter(string key, string value)
        {
            commonParameterList[key] = value;
        }

        /// <summary>
        /// Returns the removed value, or string.Empty when the key is absent. A missing key and a
        /// stored empty value therefore look the same to the caller.
        /// </summary>
        public string RemoveCommonParameter(string key)
        {
            var value = string.Empty;
            if (commonParameterList.ContainsKey(key))
            {
                value = commonParameterList[key];
                commonParameterList.Remove(key);
            }
            return value;
        }

        /// <summary>
        /// Prefix of the message passed to the error handler when the transport fails. In debug
        /// builds the request details follow it.
        /// </summary>
        public string DefaultErrorMessage { get; set; }

        /// <summary>
        /// Used whenever a request is driven without a per-call handler, which includes every short
        /// overload. One of the two must be non-null when a transport error occurs, because the
        /// handler is invoked without a check.
        /// </summary>
        public RpcoderErrorHandler ErrorHandler { get; set; }

        /// <summary>
        /// Appends "?" to an empty string and "&amp;" to anything else, so "" becomes "?" and "a=1"
        /// becomes "a=1&amp;". The test is by value against string.Empty, so a null input takes the
        /// else branch and yields "&amp;".
        /// </summary>
        string AddQueryDelimiter(string source)
        {
            if (source == string.Empty)
            {
                source += "?";
            }
            else
            {
                source += "&";
            }
            return source;
        }

        /// <summary>
        /// Short form: no per-call error handler, cancel hook or progress callback.
        /// </summary>
        public IEnumerator GetForceLoginWorld(System.Action<GetForceLoginWorldResponse> success)
        {
            return GetForceLoginWorld(success, null, null, null);
        }

        /// <summary>
        /// Serves as the model for all the long forms. Argument building, sending, error fallback
        /// and parsing all run lazily, on the first MoveNext of the returned enumerator.
        /// </summary>
        public IEnumerator GetForceLoginWorld(System.Action<GetForceLoginWorldResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/admin_tools/force_login_world.php";
            // This endpoint takes no arguments, but an empty JsonData is still posted.
            var args = new JsonData();

            string text = null;
            string errorText = null;
            // The two delegates capture text and errorText, so the results are known only after
            // the loop below has finished iterating w.
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            // Each item the transport yields is passed straight up. A coroutine runner therefore
            // waits on whatever the transport waits on, and this method resumes past the loop only
            // when the request is done.
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            // A non-null errorText takes precedence: text is then ignored, even if it was also
            // filled.
            if (errorText != null)
            {
                // Debug.isDebugBuild is true in the editor and in development builds. There the
                // message becomes DefaultErrorMessage, a newline, the full URL, a space, the
                // posted JSON, a newline and the transport's text. In release builds only
                // DefaultErrorMessage is sent. The third argument is always null.
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                // ParseResponse gets a label matching the method name, the raw reply, a delegate
                // that builds the typed response from JSON, and the error handler. It decides
                // whether success or error is called; success is reached only through it.
                this.ParseResponse("GetForceLoginWorld", text, jsonData => GetForceLoginWorldResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; either argument may be null, and null leaves that field out of the request.
        /// </summary>
        public IEnumerator GetForceLoginUser(int? userId, string userName, System.Action<GetForceLoginUserResponse> success)
        {
            return GetForceLoginUser(userId, userName, success, null, null, null);
        }

        public IEnumerator GetForceLoginUser(int? userId, string userName, System.Action<GetForceLoginUserResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/admin_tools/force_login_user.php";
            var args = new JsonData();
            
            // user_id is added only when userId has a value. Null means no key at all, while 0 is
            // sent as the number 0.
            if (userId != null)
            {
                args["user_id"] = userId != null ? (JsonData)userId.Value : null;
            }
            // An empty userName is still sent; only null leaves user_name out.
            if (userName != null)
            {
                args["user_name"] = (JsonData)userName;
            }

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("GetForceLoginUser", text, jsonData => GetForceLoginUserResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form of the admin login. All nine request values are passed through unchanged.
        /// </summary>
        public IEnumerator ForceLogin(string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash, System.Action<ForceLoginResponse> success)
        {
            return ForceLogin(contractVersion, userId, deviceName, deviceToken, isNotStealth, adminName, adminPasswd, adminUnixtimestamp, adminHash, success, null, null, null);
        }

        public IEnumerator ForceLogin(string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash, System.Action<ForceLoginResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/admin_tools/force_login.php";
            var args = new JsonData();
            
            // contract_version, user_id, device_name and is_not_stealth are written on every call.
            // The bool goes out as a JSON boolean and userId as a JSON number.
            args["contract_version"] = (JsonData)contractVersion;
            args["user_id"] = (JsonData)userId;
            args["device_name"] = (JsonData)deviceName;
            // device_token and the four admin_* fields are optional: each is written only when its
            // string is non-null, so the server sees the key as absent, not as null.
            if (deviceToken != null)
            {
                args["device_token"] = (JsonData)deviceToken;
            }
            args["is_not_stealth"] = (JsonData)isNotStealth;
            if (adminName != null)
            {
                args["admin_name"] = (JsonData)adminName;
            }
            if (adminPasswd != null)
            {
                args["admin_passwd"] = (JsonData)adminPasswd;
            }
            if (adminUnixtimestamp != null)
            {
                args["admin_unixtimestamp"] = (JsonData)adminUnixtimestamp;
            }
            if (adminHash != null)
            {
                args["admin_hash"] = (JsonData)adminHash;
            }

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                // Same error path as the other methods. Note that in debug builds the posted JSON,
                // including any admin fields set above, is copied into the error message.
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("ForceLogin", text, jsonData => ForceLoginResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; the login token, the nullable flag and the client version may each be null.
        /// </summary>
        public IEnumerator UserLoginGameOAuth(string contractVersion, string loginToken, bool? isMobageSession, string clientVersion, System.Action<UserLoginGameOAuthResponse> success)
        {
            return UserLoginGameOAuth(contractVersion, loginToken, isMobageSession, clientVersion, success, null, null, null);
        }

        public IEnumerator UserLoginGameOAuth(string contractVersion, string loginToken, bool? isMobageSession, string clientVersion, System.Action<UserLoginGameOAuthResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/startup/game_login.php";
            var args = new JsonData();
            
            // contract_version is always written; the remaining three keys are written only when
            // their values are non-null.
            args["contract_version"] = (JsonData)contractVersion;
            if (loginToken != null)
            {
                args["login_token"] = (JsonData)loginToken;
            }
            // For the nullable flag, false is sent as a JSON false and null leaves the key out, so
            // the server can tell unset from false.
            if (isMobageSession != null)
            {
                args["is_mobage_session"] = isMobageSession != null ? (JsonData)isMobageSession.Value : null;
            }
            if (clientVersion != null)
            {
                args["client_version"] = (JsonData)clientVersion;
            }

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("UserLoginGameOAuth", text, jsonData => UserLoginGameOAuthResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; this endpoint takes only the contract version.
        /// </summary>
        public IEnumerator UserLoginGameOAuthDena(string contractVersion, System.Action<UserLoginGameOAuthDenaResponse> success)
        {
            return UserLoginGameOAuthDena(contractVersion, success, null, null, null);
        }

        public IEnumerator UserLoginGameOAuthDena(string contractVersion, System.Action<UserLoginGameOAuthDenaResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/startup/dena_login.php";
            var args = new JsonData();
            
            // The only argument, written unconditionally.
            args["contract_version"] = (JsonData)contractVersion;

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("UserLoginGameOAuthDena", text, jsonData => UserLoginGameOAuthDenaResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form of the one GET request in this file.
        /// </summary>
        public IEnumerator GetOAuthTokenMobageNative(System.Action<GetOAuthTokenMobageNativeResponse> success)
        {
            return GetOAuthTokenMobageNative(success, null, null, null);
        }

        public IEnumerator GetOAuthTokenMobageNative(System.Action<GetOAuthTokenMobageNativeResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mobage_native/get_oauth_token.php";
            // A GET with an empty parameter dictionary instead of a JsonData body. No arguments
            // are sent, which is why BaseUrl plus the path is the whole request target here.
            var args = new Dictionary<string, object>();

            string text = null;
            string errorText = null;
            // Uses GetTextFromWww rather than PostTextFromWww. The callback protocol is the same:
            // one delegate for the reply text and one for the error text.
            IEnumerable w = GetTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                // Unlike the POST methods, the debug message here leaves out the argument JSON,
                // because there is no JsonData to serialize.
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("GetOAuthTokenMobageNative", text, jsonData => GetOAuthTokenMobageNativeResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; only loginToken is optional.
        /// </summary>
        public IEnumerator AuthorizeMobageNative(int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken, System.Action<AuthorizeMobageNativeResponse> success)
        {
            return AuthorizeMobageNative(mobageUserId, userIdHash, verifier, oauthToken, loginToken, success, null, null, null);
        }

        public IEnumerator AuthorizeMobageNative(int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken, System.Action<AuthorizeMobageNativeResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mobage_native/authorize.php";
            var args = new JsonData();
            
            // The user id goes as a JSON number. The hash, verifier and OAuth token are written on
            // every call, with login_token added only when non-null.
            args["mobage_user_id"] = (JsonData)mobageUserId;
            args["user_id_hash"] = (JsonData)userIdHash;
            args["verifier"] = (JsonData)verifier;
            args["oauth_token"] = (JsonData)oauthToken;
            if (loginToken != null)
            {
                args["login_token"] = (JsonData)loginToken;
            }

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("AuthorizeMobageNative", text, jsonData => AuthorizeMobageNativeResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; all four request values are sent on every call.
        /// </summary>
        public IEnumerator CreateTransactionMobageNative(int mobageUserId, string userIdHash, int worldId, string itemId, System.Action<CreateTransactionMobageNativeResponse> success)
        {
            return CreateTransactionMobageNative(mobageUserId, userIdHash, worldId, itemId, success, null, null, null);
        }

        public IEnumerator CreateTransactionMobageNative(int mobageUserId, string userIdHash, int worldId, string itemId, System.Action<CreateTransactionMobageNativeResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mobage_native/create_transaction.php";
            var args = new JsonData();
            
            // world_id is written from an int here, so it goes out as a JSON number.
            // ChargeCpMyCard sends the same key as a string.
            args["mobage_user_id"] = (JsonData)mobageUserId;
            args["user_id_hash"] = (JsonData)userIdHash;
            args["world_id"] = (JsonData)worldId;
            args["item_id"] = (JsonData)itemId;

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("CreateTransactionMobageNative", text, jsonData => CreateTransactionMobageNativeResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; all three request values are sent on every call.
        /// </summary>
        public IEnumerator ChargeCpMobageNative(int mobageUserId, int worldId, string transactionId, System.Action<ChargeCpMobageNativeResponse> success)
        {
            return ChargeCpMobageNative(mobageUserId, worldId, transactionId, success, null, null, null);
        }

        public IEnumerator ChargeCpMobageNative(int mobageUserId, int worldId, string transactionId, System.Action<ChargeCpMobageNativeResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mobage_native/charge_cp_mobage.php";
            var args = new JsonData();
            
            // The transaction id is passed through as given; nothing here checks its format or
            // that it came from a transaction created earlier.
            args["mobage_user_id"] = (JsonData)mobageUserId;
            args["world_id"] = (JsonData)worldId;
            args["transaction_id"] = (JsonData)transactionId;

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("ChargeCpMobageNative", text, jsonData => ChargeCpMobageNativeResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; inviteUserIds is one string, not a collection.
        /// </summary>
        public IEnumerator SendInviteMobageNative(int mobageUserId, string userIdHash, string inviteUserIds, System.Action<SendInviteMobageNativeResponse> success)
        {
            return SendInviteMobageNative(mobageUserId, userIdHash, inviteUserIds, success, null, null, null);
        }

        public IEnumerator SendInviteMobageNative(int mobageUserId, string userIdHash, string inviteUserIds, System.Action<SendInviteMobageNativeResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mobage_native/send_invite_jp.php";
            var args = new JsonData();
            
            args["mobage_user_id"] = (JsonData)mobageUserId;
            args["user_id_hash"] = (JsonData)userIdHash;
            // The invite list is sent exactly as passed. Any splitting or joining of several ids
            // must happen before this call.
            args["invite_user_ids"] = (JsonData)inviteUserIds;

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("SendInviteMobageNative", text, jsonData => SendInviteMobageNativeResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; the endpoint takes no arguments.
        /// </summary>
        public IEnumerator GetBeforeExaminationMobageNative(System.Action<GetBeforeExaminationMobageNativeResponse> success)
        {
            return GetBeforeExaminationMobageNative(success, null, null, null);
        }

        public IEnumerator GetBeforeExaminationMobageNative(System.Action<GetBeforeExaminationMobageNativeResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mobage_native/before_examination.php";
            // Posts an empty JsonData body, unlike the GET request above, which sends no body at
            // all.
            var args = new JsonData();

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("GetBeforeExaminationMobageNative", text, jsonData => GetBeforeExaminationMobageNativeResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; unlike in the authorize request, the login token here is required.
        /// </summary>
        public IEnumerator UpdateLoginInfoMobageNative(int mobageUserId, string userIdHash, string loginToken, int worldId, System.Action<UpdateLoginInfoMobageNativeResponse> success)
        {
            return UpdateLoginInfoMobageNative(mobageUserId, userIdHash, loginToken, worldId, success, null, null, null);
        }

        public IEnumerator UpdateLoginInfoMobageNative(int mobageUserId, string userIdHash, string loginToken, int worldId, System.Action<UpdateLoginInfoMobageNativeResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mobage_native/update_login_info.php";
            var args = new JsonData();
            
            // All four keys are written on every call, login_token included, so a null token is
            // not left out the way the authorize request leaves it out.
            args["mobage_user_id"] = (JsonData)mobageUserId;
            args["user_id_hash"] = (JsonData)userIdHash;
            args["login_token"] = (JsonData)loginToken;
            args["world_id"] = (JsonData)worldId;

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                this.ParseResponse("UpdateLoginInfoMobageNative", text, jsonData => UpdateLoginInfoMobageNativeResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

        /// <summary>
        /// Short form; all four request values, the world id included, are strings.
        /// </summary>
        public IEnumerator ChargeCpMyCard(string ownerId, string worldId, string mycardId, string mycardPwd, System.Action<ChargeCpMyCardResponse> success)
        {
            return ChargeCpMyCard(ownerId, worldId, mycardId, mycardPwd, success, null, null, null);
        }

        public IEnumerator ChargeCpMyCard(string ownerId, string worldId, string mycardId, string mycardPwd, System.Action<ChargeCpMyCardResponse> success, RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
        {
            var path = "/mycard/mycard_cpcharge_ingame.php";
            var args = new JsonData();
            
            // Every field is written unconditionally from a string, so world_id goes out as a JSON
            // string, such as "3" instead of 3.
            args["owner_id"] = (JsonData)ownerId;
            args["world_id"] = (JsonData)worldId;
            args["mycard_id"] = (JsonData)mycardId;
            args["mycard_pwd"] = (JsonData)mycardPwd;

            string text = null;
            string errorText = null;
            IEnumerable w = PostTextFromWww(
                BaseUrl + path,
                args,
                throwIfCancelRequested,
                reportProgress,
                delegate(string x)
                {
                    text = x;
                },
                delegate(string x)
                {
                    errorText = x;
                });
            foreach (object item in w)
            {
                yield return item;
            }

            if (error == null)
            {
                error = ErrorHandler;
            }
            if (errorText != null)
            {
                // In debug builds the posted JSON, which holds the card id and password fields, is
                // copied into the error message along with the URL.
                error.Invoke(TIMEOUT,  DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else
            {
                // The typed ChargeCpMyCardResponse is built inside ParseResponse. success receives
                // it only when ParseResponse routes the reply there, not to error.
                this.ParseResponse("ChargeCpMyCard", text, jsonData => ChargeCpMyCardResponse.Parse(jsonData), x =>
                {
                    success(x);
                }, error);
            }
        }

    }

}
