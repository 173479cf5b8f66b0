/*
 * Signs a customer in through DroidDataAccess and then brings the stored and in-memory customer
 * state into line with the signed-in user. AuthenticateAsync sets AppSession.SessionGuid, and for
 * non-enrollment logins it calls GetCustomerInfoAsync before persisting the username and session
 * guid. GetCustomerInfoAsync wipes another user's data, takes the account summary from the cache
 * or the API, saves it, and then runs CheckDeviceEnrollment. Enrollment registers the Firebase
 * notification token with the backend, keyed by RealmWrapper.DeviceId, when the device is not yet
 * enrolled or the token has changed.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Model;
using VTP.Droid.Models;
using VTP.ViewModels;
using syberia.Helpers;
using syberia.Droid.ApiAccessor.Exceptions;
using syberia.Model;
using Firebase.Iid;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace VTP.Droid.Models
{
	public class VtpSignIn
	{
		private CurrentCustomer _vm;

		/// <summary>
		/// Fetched once from VtpApp.Locator and cached, so every Clear/Set call below works on the
		/// same object.
		/// </summary>
		public CurrentCustomer CurrentCustomerInfo => _vm ?? (_vm = VtpApp.Locator.GetCurrentCustomer);

		 private readonly DroidDataAccess _dataAccess = new DroidDataAccess();
		 public async Task<LoginResponse> AuthenticateAsync(string username, string password, string browserType, string clientIp, string email, string socialId, string machineName, string operatingSystem)
		 {
			 var loginRequest = new LoginRequest
			 {
				 Username = username,
				 Password = password,
				 BrowserType = "Android",
				 ClientIP = BaseActivity.GetIPAddress(),
				 Email = email,
				 SocialID = socialId,
				 MachineName = "Google",
				 OperatingSystem = "Android"
			 };
			 LoginResponse response = null;

			 try
			 {
				 try
				 {
					 response = await _dataAccess.LoginAuthAsync(loginRequest);
				 }
				 catch (Exception e) when (!(e is MaintenanceException) && !(e is LoginException))
				 {
					 return response;
				 }

				 if (response == null || response != null && !response.IsSuccessful)
				 {
					 return response;
				 }

				 // Set before GetCustomerInfoAsync because CheckDeviceEnrollment returns early
				 // while the session guid is null.
				 AppSession.SessionGuid = response.Guid;

				 // Falls back to the email for social logins that send no username.
				 var loginUsername = loginRequest.Username ?? email;

				 // IsEnrollment must carry a value here, because .Value on an empty nullable
				 // throws InvalidOperationException.
				 if (!response.IsEnrollment.Value)
				 {
					 // Runs before the username is saved because ValidateLoginCustomer compares
					 // against the previously stored username; saving first would make every login
					 // look like the same user.
					 await GetCustomerInfoAsync(loginUsername);

					 RealmWrapper.SaveData(RealmWrapper.CURRENTCUSTOMERUSERNAME, loginUsername, RealmWrapper.DURATION2000DAYS);
				 }

				 // Saved last because a user switch in ValidateLoginCustomer deletes SESSIONGUID.
				 RealmWrapper.SaveData(RealmWrapper.SESSIONGUID, response.Guid, RealmWrapper.DURATION2000DAYS);
			 }
			 catch (MaintenanceException ms)
			 {
				 throw ms;
			 }
			 catch (LoginException ex)
			 {
				 throw ex;
			 }
			 
			 return response;
		 }

		public async Task<GetCustomerAccountSummary> GetCustomerInfoAsync(string email = null)
		{
			GetCustomerAccountSummary response;

			try
			{
				// A null email skips the user-switch check, e.g. for a plain refresh of the
				// current user.
				if (email != null && !ValidateLoginCustomer(email))
				{
					ClearLoginDetails();
				}

				var logoutDateTime = RealmDataAccess.GetData(RealmWrapper.LOGOUTDATE);

				if (logoutDateTime != null)
				{
					// The logout time is stored as ticks.
					var logoutDate = new DateTime(long.Parse(logoutDateTime.DataValue));
					// Within 50 seconds of logout the cached summary is reused without a network
					// call, e.g. 30 s uses the cache and 60 s calls the API.
					if (DateTime.Now.Subtract(logoutDate).TotalSeconds < 50)
					{
						var accountSummary = RealmWrapper.GetCurrentCustomerSummary();

						response = new GetCustomerAccountSummary { IsSuccessful = true, VTPCustomer = accountSummary };
					}
					else
					{
						response = await _dataAccess.GetCustomerAsync();
					}
				}
				else
				{
					response = await _dataAccess.GetCustomerAsync();
				}

				if (response == null || response != null && !response.IsSuccessful)
				{
					return response;
				}

				// Persists the summary and the requery time that GetLastRequeryDate reads back,
				// then updates the in-memory customer and checks enrollment.
				RealmWrapper.SaveData(RealmWrapper.CURRENTCUSTOMERSUMMARY, JsonConvert.SerializeObject(response.VTPCustomer), RealmWrapper.DURATION2000DAYS);
				RealmDataAccess.SaveData(RealmWrapper.DATAREQUERYDATE, DateTime.Now.ToString(), RealmWrapper.DURATION2000DAYS);

				CurrentCustomerInfo.SetAccountSummary(response.VTPCustomer);
				await CheckDeviceEnrollment();

			}
			catch (Exception ex)
			{
				throw ex;
			}
			return response;
		}

		public bool ValidateLoginCustomer(string username)
		{
			var result = true;


			// A first login has no stored username, so null differs from any non-null username and
			// the per-user wipe runs.
			var oldUsername = RealmDataAccess.GetData(RealmWrapper.CURRENTCUSTOMERUSERNAME)?.DataValue;

			if (username != oldUsername)
			{
				result = false;
				RealmDataAccess.DeleteData(RealmWrapper.USERPASSWORD);
				RealmDataAccess.DeleteData(RealmWrapper.USERNAME);
				RealmDataAccess.DeleteData(RealmWrapper.REMEMBERUSERCREDENTIALS);
				RealmDataAccess.DeleteData(RealmWrapper.CURRENTCUSTOMERUSERNAME);
				RealmDataAccess.DeleteData(RealmWrapper.CURRENTCUSTOMERSUMMARY);
				RealmDataAccess.DeleteData(RealmWrapper.ALLOWPUSHNOTIFICATION);
				RealmDataAccess.DeleteData(RealmWrapper.ALLOWFINGERPRINTAUTHENTICATION);
				RealmDataAccess.DeleteData(RealmWrapper.LOGOUTDATE);
				RealmDataAccess.DeleteData(RealmWrapper.CURRENTCUSTOMER);
				RealmDataAccess.DeleteData(RealmWrapper.ENROLLEDDEVICE);
				RealmDataAccess.DeleteData(RealmWrapper.CFXNOTIFICATIONTOKEN);
				RealmDataAccess.DeleteData(RealmWrapper.DATAREQUERYDATE);
				RealmDataAccess.DeleteData(RealmWrapper.SESSIONGUID);
				ClearLoginDetails();
			}
			return result;
		}

		public void ClearLoginDetails()
		{
			// Resets only in-memory customer state; stored entries are left alone.
			CurrentCustomerInfo.SetAccountSummary(null);
			CurrentCustomerInfo.SetAccountAlerts(null);
			CurrentCustomerInfo.SetCreditCardDetails(null);
			CurrentCustomerInfo.SetTripInfoForCustomer(null);
			CurrentCustomerInfo.SetContactForCustomer(null);
			CurrentCustomerInfo.SetUsernameAndPasswordForAccount(null);
			CurrentCustomerInfo.SetLoginAccountInfo(null);
			CurrentCustomerInfo.SetCreateAccountDetails(null);
			CurrentCustomerInfo.CurrentUserType = CurrentUserType.Default;
		}

		public void ClearSessionGuid()
		{
			// Clears the in-memory session and state codes only; the persisted SESSIONGUID entry
			// stays.
			AppSession.SessionGuid = null;
			AppData.StateCodes = null;
		}

		public async Task CheckDeviceEnrollment()
		{
			var deviceEnrolled = RealmWrapper.IsDeviceEnrolled();
			var bratetoNotificationToken = FirebaseInstanceId.Instance.Token;
			var notificationToken = RealmWrapper.NotificationToken;

			// Skips enrollment when there is no session, the device is already stamped as
			// enrolled, or the Firebase token matches the stored one.
			if (AppSession.SessionGuid == null || deviceEnrolled || (bratetoNotificationToken == notificationToken))
			{
				return;
			}

			// Model, brand, Android release and device name, separated by spaces.
			var deviceDescription = $"{Build.Model} {Build.Brand} {Build.VERSION.Release} {Build.Device}";

			var enrollDeviceRequest = new EnrollDeviceRequest
			{
				Guid = AppSession.SessionGuid,
				DeviceId = RealmWrapper.DeviceId,
				DeviceDesc = deviceDescription,
				NotificationToken = bratetoNotificationToken,
			};

			try
			{
				// A null response is replaced by a fresh BaseApiResponse, so IsSuccessful is read
				// without a null check.
				var enrollDeviceResponse = await _dataAccess.EnrollDeviceAsync(enrollDeviceRequest) ?? new BaseApiResponse();

				if (enrollDeviceResponse.IsSuccessful)
				{
					RealmWrapper.SaveData(RealmWrapper.ENROLLEDDEVICE, DateTime.Now.ToString(), RealmWrapper.DURATION2000DAYS);
					RealmWrapper.NotificationToken = bratetoNotificationToken;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public async Task<IsSocialAccountAvailableResponse> IsSocialAccountAvailableAsync(string email, string socialID)
		{
			IsSocialAccountAvailableResponse isSocialResponse = null;

			try
			{
				// State codes are loaded before the session check, and an API null becomes an
				// empty list.
				AppData.StateCodes = await _dataAccess.GetStateNamesAsync() ?? new System.Collections.Generic.List<StateNames>();

				if (AppSession.SessionGuid == null)
				{
					// Without a session guid the availability check is not sent, and the method
					// returns null.
					return null;
				}

				isSocialResponse = await _dataAccess.SocialIdAvailableCheckAsync(new IsSocialAccountAvailableRequest { Guid = AppSession.SessionGuid, Email = email, SocialId = socialID });
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return isSocialResponse;
		}
	}
}
