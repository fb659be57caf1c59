/*
 * Issues client calls to server endpoints as Unity-style coroutines, one pair of methods per
 * endpoint, with each long overload following the same pipeline. It first builds a JsonData body
 * from the arguments, then forwards every step of PostTextFromWww so the caller's coroutine waits
 * on the request. Callbacks from that request fill two locals, one for the response body and one
 * for the error text. After the request finishes, the method either reports a TIMEOUT through the
 * error handler or passes the body to ParseResponse, which hands a typed response to the success
 * callback. The short overloads pass null for the error handler, the cancel check and the progress
 * reporter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson.Solleren;
using UnityEngine;

namespace FennoRo.RPC
{
	public partial class API
	{
		/// <summary>
		/// Sends both indices as required integer fields to the charge endpoint. The caller must
		/// drive the returned enumerator to the end, because the success or error callback runs
		/// only after the last forwarded step.
		/// </summary>
		public IEnumerator PurchaseUpDeckCost(int upDeckCostIndex, int chargeItemId, Action<PurchaseUpDeckCostResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			// PATH is used twice, once to build the request URL and again in the debug error text,
			// so a change here affects both.
			const string PATH = "/charge/up_deck_cost.php";

			// Both fields are always written, so a zero index or id is sent as 0 rather than being
			// left out.
			var args = new JsonData();
			args["up_deck_cost_index"] = upDeckCostIndex;
			args["charge_item_id"] = chargeItemId;
			
			string response = null;
			string errorText = null;

			// The lambdas only store what they receive. The outcome is decided after the loop
			// below, once these locals can no longer change.
			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			// Re-yielding each inner step hands the request's waits to whatever is running this
			// coroutine. Without this loop the request would never advance and neither callback
			// would fire.
			foreach (var step in request)
			{
				yield return step;
			}

			// The fallback is resolved only after the request has finished. The ErrorHandler value
			// at completion time is the one used, not its value when the call began.
			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				// The code is always TIMEOUT, whatever error text arrived. In a release build the
				// message is just DefaultErrorMessage. When Debug.isDebugBuild is true, the URL,
				// the JSON body and the raw error are appended. For example, index 2 and item 7
				// add "\n" + BaseUrl + "/charge/up_deck_cost.php
				// {\"up_deck_cost_index\":2,\"charge_item_id\":7}\n" + the error text.
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				// The name string and the Parse lambda are the only parts that differ from call to
				// call. ParseResponse receives the same error handler, so any failure found while
				// parsing goes to that same handler.
				this.ParseResponse("PurchaseUpDeckCost", response, jsonData => PurchaseUpDeckCostResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with no error handler, cancel check or progress reporter. Errors therefore go
		/// to ErrorHandler once the request ends.
		/// </summary>
		public IEnumerator PurchaseChargeItem(int chargeItemId, Action<PurchaseChargeItemResponse> success)
		{
			return this.PurchaseChargeItem(chargeItemId, success, null, null, null);
		}

		/// <summary>
		/// Buys a charge item by id, with charge_item_id as the only field in the body. Everything
		/// after the request works as in PurchaseUpDeckCost.
		/// </summary>
		public IEnumerator PurchaseChargeItem(int chargeItemId, Action<PurchaseChargeItemResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/charge/buy_item.php";

			var args = new JsonData();
			args["charge_item_id"] = chargeItemId;
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("PurchaseChargeItem", response, jsonData => PurchaseChargeItemResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Passes nulls so that errors fall back to ErrorHandler and no cancel check or progress
		/// reporting takes place.
		/// </summary>
		public IEnumerator ChargeCpForGooglePlay(IEnumerable<string> signedData, IEnumerable<string> signature, Action<ChargeCpForGooglePlayResponse> success)
		{
			return this.ChargeCpForGooglePlay(signedData, signature, success, null, null, null);
		}

		/// <summary>
		/// Sends the signed purchase data and the signatures as two separate fields to the Google
		/// Play charge endpoint.
		/// </summary>
		public IEnumerator ChargeCpForGooglePlay(IEnumerable<string> signedData, IEnumerable<string> signature, Action<ChargeCpForGooglePlayResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/charge/charge_cp_for_googleplay.php";

			var args = new JsonData();
			// Each sequence is converted on its own, so the body holds two independent values
			// rather than paired entries.
			args["signed_data"] = signedData.ToJsonData(null);
			args["signature"] = signature.ToJsonData(null);
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("ChargeCpForGooglePlay", response, jsonData => ChargeCpForGooglePlayResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls. A null sellCardId still means the sell_card_id field is left out.
		/// </summary>
		public IEnumerator DrawLot(int lotType, int? sellCardId, Action<DrawLotResponse> success)
		{
			return this.DrawLot(lotType, sellCardId, success, null, null, null);
		}

		/// <summary>
		/// Draws from the lot named by lotType. The sell card id is optional.
		/// </summary>
		public IEnumerator DrawLot(int lotType, int? sellCardId, Action<DrawLotResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/lot/draw.php";

			var args = new JsonData();
			args["lot_type"] = lotType;
			// The key is added only when a value is present, so null and 0 differ: 0 sends
			// "sell_card_id":0, while null leaves the key out.
			if (sellCardId != null)
			{
				args["sell_card_id"] = sellCardId.Value;
			}
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("DrawLot", response, jsonData => DrawLotResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls for the error handler, cancel check and progress reporter.
		/// </summary>
		public IEnumerator GetPushNotificationSetting(Action<GetPushNotificationSettingResponse> success)
		{
			return this.GetPushNotificationSetting(success, null, null, null);
		}

		/// <summary>
		/// Reads the push notification settings with an empty body.
		/// </summary>
		public IEnumerator GetPushNotificationSetting(Action<GetPushNotificationSettingResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			// This is the same path SetPushNotificationSetting uses. The only difference between
			// the two requests is whether the body has a push_notification key.
			const string PATH = "/notification/notification.php";

			// The JsonData object stays empty, so the debug text shows whatever ToJson gives for a
			// JsonData with no entries.
			var args = new JsonData();
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetPushNotificationSetting", response, jsonData => GetPushNotificationSettingResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards the settings sequence with no error handler, cancel check or progress reporter.
		/// </summary>
		public IEnumerator SetPushNotificationSetting(IEnumerable<PushNotification> pushNotification, Action<SetPushNotificationSettingResponse> success)
		{
			return this.SetPushNotificationSetting(pushNotification, success, null, null, null);
		}

		/// <summary>
		/// Posts the given settings to the notification endpoint.
		/// </summary>
		public IEnumerator SetPushNotificationSetting(IEnumerable<PushNotification> pushNotification, Action<SetPushNotificationSettingResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/notification/notification.php";

			var args = new JsonData();
			// The whole sequence goes under a single key. The matching Get call sends no such key
			// to the same path.
			args["push_notification"] = pushNotification.ToJsonData();
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("SetPushNotificationSetting", response, jsonData => SetPushNotificationSettingResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls, leaving error reporting to ErrorHandler.
		/// </summary>
		public IEnumerator Synchronize(Action<SynchronizeResponse> success)
		{
			return this.Synchronize(success, null, null, null);
		}

		/// <summary>
		/// Posts an empty body to the startup synchronize endpoint and parses the reply into
		/// SynchronizeResponse.
		/// </summary>
		public IEnumerator Synchronize(Action<SynchronizeResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/startup/synchronize.php";

			var args = new JsonData();
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("Synchronize", response, jsonData => SynchronizeResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards all three strings unchanged, so a null string leaves its field out of the body.
		/// </summary>
		public IEnumerator GetResourceInfo(string version, string target, string language, Action<GetResourceInfoResponse> success)
		{
			return this.GetResourceInfo(version, target, language, success, null, null, null);
		}

		/// <summary>
		/// Requests resource information. Each string argument is optional on its own.
		/// </summary>
		public IEnumerator GetResourceInfo(string version, string target, string language, Action<GetResourceInfoResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/resource_info.php";

			var args = new JsonData();
			// Each of the three fields is added only when its string is not null. For example,
			// version "1.0" with null target and language sends only {"version":"1.0"}. An empty
			// string is not null, so it is still sent.
			if (version != null)
			{
				args["version"] = version;
			}
			if (target != null)
			{
				args["target"] = target;
			}
			if (language != null)
			{
				args["language"] = language;
			}
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetResourceInfo", response, jsonData => GetResourceInfoResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls. A null cardNumber means no card_number field is sent.
		/// </summary>
		public IEnumerator GetCardCharacterMaster(int? cardNumber, Action<GetCardCharacterMasterResponse> success)
		{
			return this.GetCardCharacterMaster(cardNumber, success, null, null, null);
		}

		/// <summary>
		/// Fetches card character master data, optionally narrowed by card number.
		/// </summary>
		public IEnumerator GetCardCharacterMaster(int? cardNumber, Action<GetCardCharacterMasterResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/card_master.php";

			var args = new JsonData();
			// Only a value that is present adds card_number. Null leaves the body empty, while 0
			// is sent as 0.
			if (cardNumber != null)
			{
				args["card_number"] = cardNumber.Value;
			}
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetCardCharacterMaster", response, jsonData => GetCardCharacterMasterResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls for the three optional arguments.
		/// </summary>
		public IEnumerator GetCardAbilityMaster(Action<GetCardAbilityMasterResponse> success)
		{
			return this.GetCardAbilityMaster(success, null, null, null);
		}

		/// <summary>
		/// Fetches the card ability master data. The request takes no arguments, so the body is
		/// always empty.
		/// </summary>
		public IEnumerator GetCardAbilityMaster(Action<GetCardAbilityMasterResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/card_ability_master.php";

			var args = new JsonData();
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetCardAbilityMaster", response, jsonData => GetCardAbilityMasterResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls. A null facilityId leaves facility_id out of the body.
		/// </summary>
		public IEnumerator GetFacilityMaster(int? facilityId, Action<GetFacilityMasterResponse> success)
		{
			return this.GetFacilityMaster(facilityId, success, null, null, null);
		}

		/// <summary>
		/// Fetches facility master data, optionally for a single facility id.
		/// </summary>
		public IEnumerator GetFacilityMaster(int? facilityId, Action<GetFacilityMasterResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/facility_master.php";

			var args = new JsonData();
			// The key is written only when facilityId has a value, following the same
			// null-versus-zero rule as card_number.
			if (facilityId != null)
			{
				args["facility_id"] = facilityId.Value;
			}
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetFacilityMaster", response, jsonData => GetFacilityMasterResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls. A null skillId leaves skill_id out of the body.
		/// </summary>
		public IEnumerator GetSkillMaster(int? skillId, Action<GetSkillMasterResponse> success)
		{
			return this.GetSkillMaster(skillId, success, null, null, null);
		}

		/// <summary>
		/// Fetches skill master data, optionally filtered by skillId.
		/// </summary>
		public IEnumerator GetSkillMaster(int? skillId, Action<GetSkillMasterResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/skill_master.php";

			var args = new JsonData();
			// skill_id is added only when skillId has a value, so a null request and a request for
			// id 0 produce different bodies.
			if (skillId != null)
			{
				args["skill_id"] = skillId.Value;
			}
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetSkillMaster", response, jsonData => GetSkillMasterResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls for the error handler, cancel check and progress reporter.
		/// </summary>
		public IEnumerator GetMapTileMaster(Action<GetMapTileMasterResponse> success)
		{
			return this.GetMapTileMaster(success, null, null, null);
		}

		/// <summary>
		/// Fetches the map tile master data with an empty body.
		/// </summary>
		public IEnumerator GetMapTileMaster(Action<GetMapTileMasterResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/map_tile_master.php";

			var args = new JsonData();
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetMapTileMaster", response, jsonData => GetMapTileMasterResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls, leaving error reporting to ErrorHandler.
		/// </summary>
		public IEnumerator GetChargeItemMaster(Action<GetChargeItemMasterResponse> success)
		{
			return this.GetChargeItemMaster(success, null, null, null);
		}

		/// <summary>
		/// Posts an empty body to the item master path and parses the reply as
		/// GetChargeItemMasterResponse.
		/// </summary>
		public IEnumerator GetChargeItemMaster(Action<GetChargeItemMasterResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/item_master.php";

			var args = new JsonData();
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetChargeItemMaster", response, jsonData => GetChargeItemMasterResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards with nulls for the three optional arguments.
		/// </summary>
		public IEnumerator GetSmallMasters(Action<GetSmallMastersResponse> success)
		{
			return this.GetSmallMasters(success, null, null, null);
		}

		/// <summary>
		/// Fetches the combined small masters data with an empty body.
		/// </summary>
		public IEnumerator GetSmallMasters(Action<GetSmallMastersResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/small_masters.php";

			var args = new JsonData();
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetSmallMasters", response, jsonData => GetSmallMastersResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards both arguments unchanged along with nulls for the optional callbacks.
		/// </summary>
		public IEnumerator GetCpProductMaster(string deviceName, bool? androldBillingApiV3, Action<GetCpProductMasterResponse> success)
		{
			return this.GetCpProductMaster(deviceName, androldBillingApiV3, success, null, null, null);
		}

		/// <summary>
		/// Fetches product master data for a device. androldBillingApiV3 is an optional flag.
		/// </summary>
		public IEnumerator GetCpProductMaster(string deviceName, bool? androldBillingApiV3, Action<GetCpProductMasterResponse> success
			, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			const string PATH = "/master/product_master.php";

			var args = new JsonData();
			// device_name is written without a null check, so the key is present even when
			// deviceName is null. This differs from the string fields in GetResourceInfo.
			args["device_name"] = deviceName;
			// The flag is sent only when it has a value. Null leaves the key out, while false
			// sends an explicit false.
			if (androldBillingApiV3 != null)
			{
				args["androld_billing_api_v3"] = androldBillingApiV3.Value;
			}
			
			string response = null;
			string errorText = null;

			var request = this.PostTextFromWww(this.BaseUrl + PATH, args, throwIfCancelRequested, reportProgress, responseBody =>
			{
				response = responseBody;
			}, errorMessage =>
			{
				errorText = errorMessage;
			});
			foreach (var step in request)
			{
				yield return step;
			}

			if (error == null)
			{
				error = this.ErrorHandler;
			}

			if (errorText != null)
			{
				error(TIMEOUT, this.DefaultErrorMessage + (Debug.isDebugBuild ? ("\n" + this.BaseUrl + PATH + " " + args.ToJson() + "\n" + errorText) : string.Empty), null);
			}
			else
			{
				this.ParseResponse("GetCpProductMaster", response, jsonData => GetCpProductMasterResponse.Parse(jsonData), x =>
				{
					success(x);
				}, error);
			}
		}

		/// <summary>
		/// Forwards lotType with nulls for the error handler, cancel check and progress reporter.
		/// lotType is a plain int, so a value is always passed on.
		/// </summary>
		public IEnumerator GetLotCardMaster(int lotType, Action<GetLotCardMasterResponse> success)
		{
			return this.GetLotCardMaster(lotType, success, null, null, null);
		}
	}
}
