/*
 * A static facade over RealmDataAccess's key/value store, holding the keys and typed accessors for
 * session, login, device and cached reference data. Each value is stored as a string, either raw,
 * as date text, as "1"/"0" flags or as JSON, and each getter turns it back into a typed value.
 * Most getters absorb failures and return null, empty or false, and several report the exception
 * with device details through Helpers.TrackEvent. VtpSignIn writes most of these entries during
 * sign-in, and the NotificationToken setter ties the token and ENROLLEDDEVICE entries together.
 */
using System;
using System.Collections.Generic;
using VTP.Model;
using VTP.ViewModels;
using syberia.Helpers;
using syberia.Model;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace VTP.Droid.Models
{
	public static class RealmWrapper
	{
		public static DateTime? AppDataDate
		{
			get
			{
				try
				{
					// The entry holds a JSON-encoded DateTime?; a missing entry or unreadable JSON
					// yields null instead of an exception.
					return JsonConvert.DeserializeObject<DateTime?>(RealmDataAccess.GetData("CurrentAppDataDate").DataValue);
				}
				catch
				{
					return null;
				}
			}
			// Stored with duration 1, where the other entries here use DURATION2000DAYS.
			set => RealmDataAccess.SaveData("CurrentAppDataDate", JsonConvert.SerializeObject(value), 1);
		}
		public const string CURRENTCUSTOMER = "CurrentCustomer";
		
		/// <summary>
		/// Default duration passed to RealmDataAccess.SaveData for the entries written through this
		/// class.
		/// </summary>
		public const int DURATION2000DAYS = 2000;
		public const string SESSIONGUID = "Guid";
		public const string CURRENTCUSTOMERSUMMARY = "CurrentCustomerSummary";
		public const string CURRENTCUSTOMERUSERNAME = "CurrentCustomerUsername";
		public const string ENROLLEDDEVICE = "DeviceEnrolled";
		public const string CFXNOTIFICATIONTOKEN = "BRATETONotificationToken";
		public const string ALLOWFINGERPRINTAUTHENTICATION = "AllowFingerPrintAuthentication";
		public const string ALLOWPUSHNOTIFICATION = "AllowPushNotification";
		public const string REMEMBERUSERCREDENTIALS = "RememberUserCredentials";
		public const string USERPASSWORD = "UserPassword";
		public const string USERNAME = "UserName";

		public const string DATAREQUERYDATE = "DataRequeryDate";
		public const string LOGOUTDATE = "LogOutDate";

		public static string DeviceId
		{
			get
			{
				try
				{
					// A missing entry makes .DataValue throw, which sends control to the catch
					// below.
					return RealmDataAccess.GetData("BRATETODeviceId").DataValue;
				}
				catch (Exception)
				{
					// A new id is 32 hex digits without hyphens ("N" format); it is saved through
					// the setter, so later reads return the same value.
					var deviceId = Guid.NewGuid().ToString("N");
					DeviceId = deviceId;
					return deviceId;
				}
			}
			set => RealmDataAccess.SaveData("BRATETODeviceId", value, DURATION2000DAYS);
		}

		public static string NotificationToken
		{
			get
			{
				try
				{
					return RealmDataAccess.GetData(CFXNOTIFICATIONTOKEN).DataValue;
				}
				catch (Exception)
				{
					// Empty rather than null, so the setter's Equals call works when no token is
					// stored.
					return string.Empty;
				}
			}
			set
			{
				// An unchanged token is not written again, and the enrollment stamp is kept.
				if (NotificationToken.Equals(value))
				{
					return;
				}

				RealmDataAccess.SaveData(CFXNOTIFICATIONTOKEN, value, DURATION2000DAYS);
				// A new token removes the ENROLLEDDEVICE stamp, so IsDeviceEnrolled reports false
				// and CheckDeviceEnrollment can enroll again.
				RealmDataAccess.DeleteData(ENROLLEDDEVICE);
			}
		}

		public static DateTime? GetLastRequeryDate()
		{
			try
			{
				// Parses the text that GetCustomerInfoAsync writes with DateTime.Now.ToString(); a
				// missing or unparseable entry yields null.
				return Convert.ToDateTime(RealmDataAccess.GetData(DATAREQUERYDATE).DataValue);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static bool IsDeviceEnrolled()
		{
			try
			{
				// Enrollment counts only when the stored text parses as a date, which is what
				// CheckDeviceEnrollment writes after a successful enrollment.
				return DateTime.TryParse(RealmDataAccess.GetData(ENROLLEDDEVICE).DataValue, out _);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool? AllowFingerPrintAuthentication()
		{
			var data = RealmDataAccess.GetData(ALLOWFINGERPRINTAUTHENTICATION);
			// Tri-state: null when the setting was never stored, true only for "1", false for any
			// other value.
			return data == null ? (bool?)null : data.DataValue == "1";
		}

		public static bool? AllowPushNotification()
		{
			var data = RealmDataAccess.GetData(ALLOWPUSHNOTIFICATION);
			return data == null ? (bool?)null : data.DataValue == "1";
		}

		public static bool RememberUserCredentials()
		{
			var data = RealmDataAccess.GetData(REMEMBERUSERCREDENTIALS)?.DataValue;
			// The value goes through Int16 first, so "0" gives false and any other integer gives
			// true, e.g. "1" → 1 → true; a non-numeric value makes Convert.ToInt16 throw.
			return data != null && Convert.ToBoolean(Convert.ToInt16(data));
		}

		public static string GetUserPassword()
		{
			return RealmDataAccess.GetData(USERPASSWORD)?.DataValue;
		}

		public static string GetUserName()
		{
			return RealmDataAccess.GetData(USERNAME)?.DataValue;
		}

		public static string GetGuid()
		{
			try
			{
				var persistedData = RealmDataAccess.GetData(SESSIONGUID);

				if (persistedData != null)
				{
					return persistedData.DataValue;
				}
			}
			catch (Exception ex)
			{
				// Failures are logged as the message, current user and device details joined by
				// '|', and the method then returns null.
				Helpers.Helpers.TrackEvent("RealmWrapper.GetGuid", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}
			return null;
		}

		public static string GetCurrentCustomerUsername()
		{
			try
			{
				var persistedData = RealmDataAccess.GetData(CURRENTCUSTOMERUSERNAME);

				if (persistedData != null)
				{
					return persistedData.DataValue;
				}
			}
			catch (Exception ex)
			{
				Helpers.Helpers.TrackEvent("RealmWrapper.username", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}
			return null;
		}

		public static CurrentCustomer GetCurrentCustomer()
		{
			try
			{
				// Uses the typed GetData overload rather than reading DataValue.
				return RealmDataAccess.GetData<CurrentCustomer>(CURRENTCUSTOMER);
			}
			catch (Exception ex)
			{
				Helpers.Helpers.TrackEvent("RealmWrapper.GetCurrentCustomer", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}

			return null;
		}

		public static CustomerSummary GetCurrentCustomerSummary()
		{
			try
			{
				return RealmDataAccess.GetData<CustomerSummary>(CURRENTCUSTOMERSUMMARY);
			}
			catch (Exception ex)
			{
				Helpers.Helpers.TrackEvent("RealmWrapper.GetCurrentCustomerSummary", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}

			return null;
		}

		public static DateTime? GetApplicationDataDates()
		{
			try
			{
				// Reads the "AppDataDate" entry as plain date text, not the JSON-encoded
				// "CurrentAppDataDate" entry behind AppDataDate.
				return DateTime.TryParse(RealmDataAccess.GetData("AppDataDate").DataValue, out var applicationDataDates) ? applicationDataDates : (DateTime?)null;
			}
			catch (Exception ex)
			{
				Helpers.Helpers.TrackEvent("RealmWrapper.GetApplicationDataDates", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}
			return null;
		}

		public static List<StateNames> GetStateCodes()
		{
			try
			{
				// The entry holds a serialized GetStateCodeResponse and only its list is returned;
				// a missing entry or bad JSON is logged and gives null.
				return JsonConvert.DeserializeObject<GetStateCodeResponse>(RealmDataAccess.GetData("StateCodeList").DataValue).StateCodes;
			}
			catch (Exception ex)
			{
				Helpers.Helpers.TrackEvent("RealmWrapper.GetStateCodes", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}
			return null;
		}

		public static List<GetCarRentalAgency> GetCarRentalAgencies()
		{
			try
			{
				return JsonConvert.DeserializeObject<GetRentalAgencyResponse>(RealmDataAccess.GetData("CarRentalList").DataValue).RentalAgencies;
			}
			catch (Exception ex)
			{
				Helpers.Helpers.TrackEvent("RealmWrapper.GetCarRentalAgencies", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}
			return null;
		}

		public static List<Country> GetCountryList()
		{
			try
			{
				return JsonConvert.DeserializeObject<GetCountryCodeResponse>(RealmDataAccess.GetData("CountryCodeList").DataValue).CountryCodes;
			}
			catch (Exception ex)
			{
				Helpers.Helpers.TrackEvent("RealmWrapper.GetCountryList", $"{ex.Message}|{AppSession.CurrentUser}|{DeviceInfo.Manufacturer}|{DeviceInfo.Name}|{DeviceInfo.Model}|{DeviceInfo.Idiom}|{DeviceInfo.VersionString}");
			}
			
			return null;
		}

		public static void SaveData(string key, string value, int duration = DURATION2000DAYS)
		{
			// Pass-through that defaults the duration to DURATION2000DAYS.
			RealmDataAccess.SaveData(key, value, duration);
		}

	}
}
