/*
 * Wraps backend endpoints in one method each: the method serializes a request model to JSON, posts
 * it with AndroidHttpsClientHandler.SendApiAsync to a URL from Constants, and deserializes the
 * reply into a response model. Every method except GetRentalAgencyAsync then passes IsSuccessful
 * and Message to CheckForLoginException, which turns a failed reply containing M004 into a
 * LoginException. Any other failed reply goes to Helpers.TrackEvent with AnalyticType.Error and
 * the UserDeviceInfo string. Caught exceptions fall into three groups: MaintenanceException
 * (logged, rethrown), LoginException (rethrown) and everything else, which is logged and then
 * rethrown or, in three methods, replaced by a fallback result. AppSession.SessionGuid is shared
 * state: GetStateNamesAsync stores it, and the reservation, customer and trip status requests read
 * it back.
 */
using Acr.UserDialogs;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Widget;
using syberia.Droid.ApiAccessor;
using syberia.Droid.ApiAccessor.Exceptions;
using syberia.Helpers;
using syberia.Model;
using GalaSoft.MvvmLight.Messaging;
using IdentityModel.OidcClient;
using Java.Net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using TRIP.Model;
using VTP.Model;
using MaintenanceException = VTP.Droid.ApiAccessor.Exceptions.MaintenanceException;

namespace VTP.Droid
{
    /// <summary>
    /// Holds no state besides the shared handler, so an instance can be created wherever a call is
    /// needed; the methods do not depend on each other except through AppSession.SessionGuid.
    /// </summary>
    public class DroidDataAccess
    {
        /// <summary>
        /// Used only by the three lookup calls (state names, countries, rental agencies); every
        /// other method creates its own AndroidHttpsClientHandler for each call.
        /// </summary>
        AndroidHttpsClientHandler _api = new AndroidHttpsClientHandler();
        /// <summary>
        /// Recomputed on every read, so it always reflects the current AppSession.CurrentUser; the
        /// six values are joined by pipes, e.g. "user1|Maker|Phone Name|Model X|Phone|13", and
        /// appended after a pipe to every tracked message.
        /// </summary>
        private string UserDeviceInfo => $"{AppSession.CurrentUser}|{Xamarin.Essentials.DeviceInfo.Manufacturer}|{Xamarin.Essentials.DeviceInfo.Name}|{Xamarin.Essentials.DeviceInfo.Model}|{Xamarin.Essentials.DeviceInfo.Idiom}|{Xamarin.Essentials.DeviceInfo.VersionString}";

        /// <summary>
        /// Sends an empty JSON object "{}" as the body. Unlike the country and agency lookups, a
        /// general failure is rethrown here rather than turned into an empty list, so callers must
        /// handle the exception.
        /// </summary>
        public async Task<List<StateNames>> GetStateNamesAsync()
        {
            List<StateNames> items = null;
            try
            {

                // Deserialization runs inside the try, so a malformed reply or a null result
                // (which makes the next line throw NullReferenceException) ends up in the general
                // catch, is tracked and rethrown.
                var response = JsonConvert.DeserializeObject<GetStateCodeResponse>(await _api.SendApiAsync(Constants.GETSTATECODESURL, "{}"));

                items = response.StateCodes;

                // The only place in this class that writes AppSession.SessionGuid. It happens
                // before the success and login checks, so even a failed reply overwrites the
                // stored guid. Later calls that read the guid depend on this method having run
                // first.
                AppSession.SessionGuid = response.Guid;

                // Items and the guid are already assigned when this throws, but the exception
                // leaves the method, so the caller never receives the list.
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetStateNamesAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetStateNamesAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                // Rethrown so the caller can react to maintenance; the tracking call above passes
                // no AnalyticType, unlike the failed-reply branch.
                throw Me;
            }
            catch (LoginException l)
            {
                // Rethrown without tracking; this catch must stay ahead of the general Exception
                // catch, or the LoginException would be logged and treated as an ordinary failure.
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetStateNamesAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                // Clearing items has no effect on the caller because the next line throws; the
                // method never returns null through this path.
                items = null;
                throw ex;
            }
            // Reached only when no exception occurred; on a failed reply that did not trigger a
            // LoginException, this still returns whatever StateCodes the reply carried, possibly
            // null.
            return items;
        }

		/// <summary>
		/// Same flow as GetStateNamesAsync, but it does not touch the session guid, and a general
		/// exception yields an empty list instead of a rethrow, so the UI can keep running without
		/// countries.
		/// </summary>
		public async Task<List<Country>> GetCountriesAsync()
        {
            List<Country> items = null;
            try
            {

                var response = JsonConvert.DeserializeObject<GetCountryCodeResponse>(await _api.SendApiAsync(Constants.GETCOUNTRYCODESURL, "{}"));

                items = response.CountryCodes;
                // A failed reply containing M004 throws here and passes through the LoginException
                // catch to the caller; it is not converted to an empty list.
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetCountriesAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetCountriesAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetCountriesAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                // Example: a network error inside SendApiAsync is tracked with its stack trace and
                // the caller receives a list with zero items rather than an exception.
                items = new List<Country>();
            }
            return items;
        }
        /// <summary>
        /// Differs from the other methods in one way: it never calls CheckForLoginException, so a
        /// failed reply containing M004 is only tracked as an error and its RentalAgencies value is
        /// returned. The LoginException catch therefore sees only a LoginException raised from
        /// inside SendApiAsync.
        /// </summary>
        public async Task<List<GetCarRentalAgency>> GetRentalAgencyAsync()
        {
            List<GetCarRentalAgency> items = null;
            try
            {

                var response = JsonConvert.DeserializeObject<GetRentalAgencyResponse>(await _api.SendApiAsync(Constants.GETRENTALAGENCIESURL, "{}"));

                items = response.RentalAgencies;

                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetRentalAgencyAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetRentalAgencyAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetRentalAgencyAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                // General failures return an empty list, matching GetCountriesAsync.
                items = new List<GetCarRentalAgency>();
            }
            return items;
        }

        /// <summary>
        /// Builds the whole ReserveTrip request from the four view models on currentCustomer before
        /// the try block, so a null view model or null field here throws straight to the caller
        /// without being tracked.
        /// </summary>
        public async Task<ReserveAndStartTrip> CreateTripReservationAccountAsync(CurrentCustomer currentCustomer)
        {
            var request = new ReserveTrip();

            // Reads the guid stored by GetStateNamesAsync; if that call has not run, whatever
            // AppSession holds is sent.
            request.Guid = AppSession.SessionGuid;

            request.FirstName = currentCustomer.CreateAccountViewModel?.FirstName.Trim().ToUpperInvariant();
            request.LastName = currentCustomer.CreateAccountViewModel?.LastName.Trim().ToUpperInvariant();
            request.Email = currentCustomer.CreateAccountViewModel.Email;
            // Manual sign-up sends username and password and leaves SocialUserID unset; any other
            // SignUpType sends only SocialUserID and leaves the credentials unset.
            if (currentCustomer.CreateAccountViewModel.SignUpType == SignUpType.Manual)
            {
                request.Username = currentCustomer.UsernameAndPasswordViewModel?.Username;
                request.Password = currentCustomer.UsernameAndPasswordViewModel?.Password;
            }
            else
            {
                request.SocialUserID = currentCustomer.CreateAccountViewModel?.SocialUserID;
            }
            // Keeps only digit characters, e.g. "(555) 123-4567" becomes "5551234567".
            request.DayPhone = new string(currentCustomer.ContactInfoViewModel.Phone.Where(char.IsDigit).ToArray());
            request.Address1 = currentCustomer.ContactInfoViewModel.Address;
            request.Address2 = currentCustomer.ContactInfoViewModel.Address2;
            request.City = currentCustomer.ContactInfoViewModel.City;
            request.State = currentCustomer.ContactInfoViewModel.State;
            request.CountryCode = currentCustomer.ContactInfoViewModel.Country;
            // Only spaces are removed, e.g. "+1 " becomes "+1"; other characters in the code are
            // kept.
            request.PhoneCountryCode = currentCustomer.ContactInfoViewModel.PhoneCountryCode.Replace(" ", "");
            // The customer type is fixed for every reservation created by this method.
            request.CustomerType = "P";
            request.PostalCode = currentCustomer.ContactInfoViewModel.ZipCode;
            request.TripInfo = new TripInformation();
            request.TripInfo.RentalAgency = currentCustomer.TripInfoViewModel.RentalCompany;
            request.TripInfo.EstimatedEndDate = currentCustomer.TripInfoViewModel.ReturnDate;
            request.TripInfo.EstimatedPickupDate = currentCustomer.TripInfoViewModel.ArrivalDate;

            // The card details reuse the contact ZipCode as the card ZipCode, so both always carry
            // the same value.
            request.CardDetails = new CCPaymentDetails();
            request.CardDetails.CardNumber = currentCustomer.PaymentDetails.CardNumber;
            request.CardDetails.CardExpirationDate = currentCustomer.PaymentDetails.CardExpirationDate;
            request.CardDetails.CardType = currentCustomer.PaymentDetails.CardType;
            // Built from the already trimmed and upper-cased names, e.g. " ann " and "lee" give
            // "ANN LEE". If both names are null, the result is a single space.
            request.CardDetails.NameOnCard = $"{request.FirstName} {request.LastName}";
            request.CardDetails.ZipCode = currentCustomer.ContactInfoViewModel.ZipCode;
            // Flags CardNumber as a token value; PaymentDetails.CardNumber is passed through
            // unchanged.
            request.CardDetails.IsToken = true;

            try
            {
                var response = new ReserveAndStartTrip();
                // Uses a fresh handler instead of the _api field.
                var api = new AndroidHttpsClientHandler();

                var reservationResponse = await api.SendApiAsync(Constants.RESERVETRIPURL,
						JsonConvert.SerializeObject(request));

				response = JsonConvert.DeserializeObject<ReserveAndStartTrip>(reservationResponse);

                // A LoginException from here skips the tracking below and reaches the caller
                // through the LoginException catch.
                CheckForLoginException(response.IsSuccessful, response.Message);

                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("CreateTripReservationAccountAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }

                // Returned whether or not IsSuccessful is true; callers must check IsSuccessful
                // and Message themselves.
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("CreateTripReservationAccountAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("CreateTripReservationAccountAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                // Unlike most methods, the general catch does not rethrow, so control falls
                // through to the final return null.
                Android.Util.Log.Error("CreateTripReservation", ex.Message);
            }

            // Reached only after a general exception, so callers must treat a null result as
            // "request failed" and a non-null result with IsSuccessful false as "server rejected".
            return null;
        }

        /// <summary>
        /// Takes a request built by the caller and follows the common pattern: serialize, send,
        /// deserialize, login check, track failures. Unlike the lookup methods, a general exception
        /// is rethrown.
        /// </summary>
        public async Task<IsTransponderAssignedResponse> TransponderAssignedAsync(IsTransponderAssignedRequest request)
        {
            IsTransponderAssignedResponse transponderResponse = null;
            try
            {
                // This placeholder is replaced by the deserialized reply two statements later; if
                // an exception occurs first, the method leaves through a throw, so the placeholder
                // is never returned.
                transponderResponse = new IsTransponderAssignedResponse();

                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);

                // translate response body to
                transponderResponse = JsonConvert.DeserializeObject<IsTransponderAssignedResponse>(await api.SendApiAsync(Constants.TRANSPONDERASSIGNED, json));

                // Successful and ordinary failed replies are both returned at the end; only M004
                // failures become exceptions.
                CheckForLoginException(transponderResponse.IsSuccessful, transponderResponse.Message);
                if (!transponderResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("TransponderAssignedAsync", transponderResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("TransponderAssignedAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("TransponderAssignedAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("TransponderAssaigned", ex.Message);
                throw ex;
            }

            // Reached only when no exception was thrown; the value is whatever the server reply
            // deserialized to.
            return transponderResponse;
        }

        /// <summary>
        /// Sends the caller's LoginRequest, including its password, to the VTP login URL and
        /// returns the LoginResponse for the caller to inspect.
        /// </summary>
        public async Task<LoginResponse> LoginAuthAsync(LoginRequest request)
        {
            LoginResponse LoginResponse = null;
            try
            {
                LoginResponse = new LoginResponse();

                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);

                // translate response body to
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(await api.SendApiAsync(Constants.LOGINURLFORVTP, json));

                CheckForLoginException(LoginResponse.IsSuccessful, LoginResponse.Message);
                // Clears the password on the caller's own request object. This runs only when
                // SendApiAsync, deserialization and the login check all complete without throwing;
                // on any exception the password stays set.
                request.Password = null;
                if (!LoginResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("LoginAuthAsync", LoginResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("LoginAuthAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("LoginAuthAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("LoginAuth", ex.Message);
                throw ex;
            }

            return LoginResponse;
        }

        /// <summary>
        /// Returns the deserialized transaction list from inside the try, so every non-exception
        /// path returns it; there is no fallback value.
        /// </summary>
        public async Task<GetTransactionListResponse> TransactionListAsync(GetTransactionsRequest request)
        {
            try
            {
                var transactionResponse = new GetTransactionListResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                transactionResponse = JsonConvert.DeserializeObject<GetTransactionListResponse>(await api.SendApiAsync(Constants.GETACTIVITYFORVTP, json));
                // A null reply makes this line throw NullReferenceException, which is tracked and
                // rethrown by the general catch.
                CheckForLoginException(transactionResponse.IsSuccessful, transactionResponse.Message);
                if (!transactionResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("TransactionListAsync", transactionResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }

                return transactionResponse;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("TransactionListAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("TransactionListAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("TransactionLists", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Synchronous wrapper: GetAwaiter().GetResult() blocks the calling thread until
        /// SendApiAsync finishes and rethrows its original exception instead of an
        /// AggregateException, so the catch blocks below still match MaintenanceException and
        /// LoginException directly.
        /// </summary>
        public BaseApiResponse UpdateVehicle(UpdateVehicleInfo request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(api.SendApiAsync(Constants.UPDATEVEHICLEFORVTP, json).GetAwaiter().GetResult());
                // The tracking name used here and in the catches is "UpdateVehicleAsync" even
                // though the method itself is synchronous, so analytics for this call appear under
                // that name.
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("UpdateVehicleAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("UpdateVehicleAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("UpdateVehicleAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("UpdateVehicle", ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Blocks the calling thread the same way as UpdateVehicle; tracked under the name
        /// "ExtendTripAsync".
        /// </summary>
        public BaseApiResponse ExtendTrip(ExtendTrip request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(api.SendApiAsync(Constants.EXTENDTRIPFORVTP, json).GetAwaiter().GetResult());
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("ExtendTripAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("ExtendTripAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("ExtendTripAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("ExtendTrip", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Creates the handler and serializes the request before the try, so an exception from
        /// JsonConvert.SerializeObject propagates without being tracked; only the send and the
        /// checks are covered by the catches.
        /// </summary>
        public async Task<BaseApiResponse> ExtendEndDateForReservationAsync(ModifyTripInfoForReservedCustomer request)
        {
            BaseApiResponse response = new BaseApiResponse();
            AndroidHttpsClientHandler api = new AndroidHttpsClientHandler();
            var content = JsonConvert.SerializeObject(request);
            try
            {
                // The pre-built BaseApiResponse is replaced here; if deserialization yields null,
                // the next line throws and the general catch tracks and rethrows it.
                response = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.EXTENDTRIPFORRESERVEDCUSTOMERS, content));

                CheckForLoginException(response.IsSuccessful, response.Message);

                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("ExtendEndDateForReservationAsync", response.Message + "|" + UserDeviceInfo,AnalyticType.Error);
                }

                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("ExtendEndDateForReservationAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("ExtendEndDateForReservationAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Extend end date for reservation customers", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Third blocking wrapper, using GetAwaiter().GetResult() like UpdateVehicle and
        /// ExtendTrip; it sends existing-customer card details to the VTP card update URL.
        /// </summary>
        public BaseApiResponse UpdateCardDetails(CCPaymentDetailsForExistingCustomer request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(api.SendApiAsync(Constants.UPDATECREDITCARDFORVTP, json).GetAwaiter().GetResult());
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("UpdateCardDetailsAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("UpdateCardDetailsAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("UpdateCardDetailsAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Update Card", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Takes the same request type as UpdateCardDetails but awaits the call and posts to the
        /// reserved-customer payment URL instead, so the two differ only in endpoint and in
        /// blocking versus awaiting.
        /// </summary>
        public async Task<BaseApiResponse> ModifyReservationPaymentInfoAsync(CCPaymentDetailsForExistingCustomer request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.UPDATEPAYMENTINFOFORRESERVEDCUSTOMERS, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("ModifyReservationPaymentInfoAsync", response.Message + "|" + UserDeviceInfo,AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("ModifyReservationPaymentInfoAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("ModifyReservationPaymentInfoAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Update Card for reservation customers", ex.Message);
                throw ex;
            }

        }

        /// <summary>
        /// Standard awaited pattern; the Log.Error tag below is "Update Card", so Android log
        /// entries from this method share that tag with UpdateCardDetails.
        /// </summary>
        public async Task<BaseApiResponse> UpdateContactInfoAsync(UpdateContactInfo request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.UPDATECONTACTINFOFORVTP, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("UpdateContactInfoAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("UpdateContactInfoAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("UpdateContactInfoAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Update Card", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Reuses IsSocialAccountAvailableResponse as its reply type, the same type returned by
        /// SocialIdAvailableCheckAsync; how availability is represented depends on that model's
        /// fields.
        /// </summary>
        public async Task<IsSocialAccountAvailableResponse> IsUsernameAvailableAsync(UserNameAvailable userNameAvailable)
        {
            try
            {
                // Starts as null and is assigned the deserialized reply; a null reply throws on
                // the IsSuccessful read below and is tracked and rethrown.
                IsSocialAccountAvailableResponse response = null;
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                var json = JsonConvert.SerializeObject(userNameAvailable);

                // translate response body to
                response = JsonConvert.DeserializeObject<IsSocialAccountAvailableResponse>(await api.SendApiAsync(Constants.USERNAMEAVAILABLECHECK, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("IsUsernameAvailableAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("IsUsernameAvailableAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("IsUsernameAvailableAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Username available", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Serializes outside the try like ExtendEndDateForReservationAsync, so serialization
        /// errors propagate untracked; the reply is returned after the try only when nothing was
        /// thrown.
        /// </summary>
        public async Task<BaseApiResponse> EnrollDeviceAsync(EnrollDeviceRequest request)
        {
            BaseApiResponse enrollResponse = null;
            AndroidHttpsClientHandler api = new AndroidHttpsClientHandler();
            var content = JsonConvert.SerializeObject(request);
            try
            {
                enrollResponse = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.ENROLLDEVICEURL, content));
                CheckForLoginException(enrollResponse.IsSuccessful, enrollResponse.Message);
                if (!enrollResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("EnrollDeviceAsync", enrollResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }

            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("EnrollDeviceAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("EnrollDeviceAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Enroll Device", ex.Message);
                throw ex;
            }
            return enrollResponse;

        }

        /// <summary>
        /// Same flow as LoginAuthAsync, but it leaves the request object unchanged after the call.
        /// </summary>
        public async Task<LoginResponse> BiometricLoginAsync(BiometricLoginRequest biometricLoginRequest)
        {
            LoginResponse LoginResponse = null;
            AndroidHttpsClientHandler api = new AndroidHttpsClientHandler();
            var content = JsonConvert.SerializeObject(biometricLoginRequest);
            try
            {
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(await api.SendApiAsync(Constants.BIOMETRICLOGIN, content));
                CheckForLoginException(LoginResponse.IsSuccessful, LoginResponse.Message);
                if (!LoginResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("BiometricLoginAsync", LoginResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }

            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("BiometricLoginAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("BiometricLoginAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Biometric Login", ex.Message);
                throw ex;
            }
            return LoginResponse;

        }

        /// <summary>
        /// Builds its own request from AppSession.SessionGuid rather than taking one from the
        /// caller, so it depends on the guid stored earlier by GetStateNamesAsync.
        /// </summary>
        public async Task<GetCustomerAccountSummary> GetCustomerAsync()
        {
            var request = new GetCustomerDetailsRequest();
            // The guid is the only field set on the request; serialization happens before the try,
            // as in EnrollDeviceAsync.
            request.Guid = AppSession.SessionGuid;

            GetCustomerAccountSummary getCustomerResponse = null;
            AndroidHttpsClientHandler api = new AndroidHttpsClientHandler();
            var content = JsonConvert.SerializeObject(request);
            try
            {
                getCustomerResponse = JsonConvert.DeserializeObject<GetCustomerAccountSummary>(await api.SendApiAsync(Constants.GETCUSTOMERINFOFORVTP, content));
                CheckForLoginException(getCustomerResponse.IsSuccessful, getCustomerResponse.Message);
                if (!getCustomerResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetCustomerAsync", getCustomerResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }

            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetCustomerAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetCustomerAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("Get customer info", ex.Message);
                throw ex;
            }
            return getCustomerResponse;
        }

        /// <summary>
        /// Sends the change request with the caller's password and returns the reply; the password
        /// is cleared only on the non-exception path.
        /// </summary>
        public async Task<BaseApiResponse> ChangeUsernameAsync(ChangeUsernameRequest request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body

                string json = JsonConvert.SerializeObject(request);

                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.USERNAMECHANGEURL, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                // Runs after CheckForLoginException, so an M004 failure, or any exception from the
                // send, skips it and leaves Password set on the caller's object.
                request.Password = null;
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("ChangeUsernameAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("ChangeUsernameAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("ChangeUsernameAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("ChangeUsername", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as ChangeUsernameAsync, but it clears both the old and the new password after
        /// the check.
        /// </summary>
        public async Task<BaseApiResponse> ChangePasswordAsync(ChangePasswordRequest request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);

                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.PASSWORDCHANGEURL, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                // Both fields are cleared on the caller's object only when no exception was thrown
                // above; on an ordinary failed reply they are still cleared before tracking.
                request.NewPassword = null;
                request.OldPassword = null;
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("ChangePasswordAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("ChangePasswordAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("ChangePasswordAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("ChangePassword", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Posts the caller's request to the social ID check URL and returns the reply from inside
        /// the try; no fallback result exists, so every failure path throws.
        /// </summary>
        public async Task<IsSocialAccountAvailableResponse> SocialIdAvailableCheckAsync(IsSocialAccountAvailableRequest request)
        {


            try
            {
                var api = new AndroidHttpsClientHandler();

                string json = JsonConvert.SerializeObject(request);

                IsSocialAccountAvailableResponse response = JsonConvert.DeserializeObject<IsSocialAccountAvailableResponse>(await api.SendApiAsync(Constants.SOCIALIDAVAILABLECHECK, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("SocialIdAvailableCheckAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("SocialIdAvailableCheckAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("SocialIdAvailableCheckAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("SocialIdAvailableCheck", ex.Message);
                throw ex;
            }


        }
        /// <summary>
        /// Standard awaited pattern for the forgot-username endpoint; its request type is
        /// ForgotUsername_PasswordRequest, while ForgotPasswordAsync uses ForgotPasswordRequest.
        /// </summary>
        public async Task<BaseApiResponse> ForgotUsernameAsync(ForgotUsername_PasswordRequest request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.FORGOTUSERNAMECHANGEURL, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("ForgotUsernameAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("ForgotUsernameAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("ForgotUsernameAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("ForgotUsername", ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Mirrors ForgotUsernameAsync against the forgot-password URL; its Log.Error tag is also
        /// "ForgotUsername", so Android log entries from both methods share that tag.
        /// </summary>
        public async Task<BaseApiResponse> ForgotPasswordAsync(ForgotPasswordRequest request)
        {
            try
            {
                var response = new BaseApiResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                response = JsonConvert.DeserializeObject<BaseApiResponse>(await api.SendApiAsync(Constants.FORGOTPASSWORDCHANGEURL, json));
                CheckForLoginException(response.IsSuccessful, response.Message);
                if (!response.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("ForgotPasswordAsync", response.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return response;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("ForgotPasswordAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("ForgotPasswordAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("ForgotUsername", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// The caller supplies the guid-bearing request here, while GetTripStatusAsync builds the
        /// same request type itself from AppSession.SessionGuid.
        /// </summary>
        public async Task<GetAlertsResponse> GetAlertsAsync(EmptyRequestWithGuid request)
        {
            try
            {
                var alertResponse = new GetAlertsResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                alertResponse = JsonConvert.DeserializeObject<GetAlertsResponse>(await api.SendApiAsync(Constants.GETALERTSFORVTP, json));
                CheckForLoginException(alertResponse.IsSuccessful, alertResponse.Message);
                if (!alertResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetAlertsAsync", alertResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return alertResponse;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetAlertsAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetAlertsAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("GetAlerts", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Creating the request inside the try means any failure, including serialization, goes
        /// through the tracking catches.
        /// </summary>
        public async Task<TripStatusResponse> GetTripStatusAsync()
        {
            try
            {
                // Sends only the session guid; if GetStateNamesAsync has not stored one, the
                // stored default is sent.
                EmptyRequestWithGuid request = new EmptyRequestWithGuid() { Guid = AppSession.SessionGuid };

                var tripStatusResponse = new TripStatusResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                tripStatusResponse = JsonConvert.DeserializeObject<TripStatusResponse>(await api.SendApiAsync(Constants.GETTRIPSTATUSFORVTP, json));
                CheckForLoginException(tripStatusResponse.IsSuccessful, tripStatusResponse.Message);
                if (!tripStatusResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetTripStatusAsync", tripStatusResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return tripStatusResponse;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetTripStatusAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetTripStatusAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("GettripStatus", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Posts a SearchCustomerRequest to the closed accounts URL and returns the
        /// SearchCustomerResponse for the caller to check.
        /// </summary>
        public async Task<SearchCustomerResponse> GetClosedAccountsAsync(SearchCustomerRequest request)
        {
            try
            {
                var customerResponse = new SearchCustomerResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                customerResponse = JsonConvert.DeserializeObject<SearchCustomerResponse>(await api.SendApiAsync(Constants.GETCLOSEDACCOUNTSURL, json));
                CheckForLoginException(customerResponse.IsSuccessful, customerResponse.Message);
                if (!customerResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetClosedAccountsAsync", customerResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return customerResponse;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetClosedAccountsAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetClosedAccountsAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                Log.Error("GetClosedAccounts", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Takes the base request type, so any BaseApiRequest subclass can be passed and is
        /// serialized with its runtime fields.
        /// </summary>
        public async Task<GetReservationInfoResponse> GetReservationInfoAsync(BaseApiRequest request)
        {
            try
            {
                var getReservationResponse = new GetReservationInfoResponse();
                var api = new AndroidHttpsClientHandler();

                // Create the JSON body
                string json = JsonConvert.SerializeObject(request);
                // translate response body to
                getReservationResponse = JsonConvert.DeserializeObject<GetReservationInfoResponse>(await api.SendApiAsync(Constants.GETRESERVATIONINFO, json));
                CheckForLoginException(getReservationResponse.IsSuccessful, getReservationResponse.Message);
                if (!getReservationResponse.IsSuccessful)
                {
                    Helpers.Helpers.TrackEvent("GetReservationInfoAsync", getReservationResponse.Message + "|" + UserDeviceInfo, AnalyticType.Error);
                }
                return getReservationResponse;
            }
            catch (MaintenanceException Me)
            {
                Helpers.Helpers.TrackEvent("GetReservationInfoAsync", Me.Message + Me.StackTrace + "|" + UserDeviceInfo);
                throw Me;
            }
            catch (LoginException l)
            {
                // The only method here that tracks a LoginException before rethrowing it; all the
                // others rethrow without logging.
                Helpers.Helpers.TrackEvent("GetReservationInfoAsync", l.Message + l.StackTrace + "|" + UserDeviceInfo);
                throw l;
            }
            catch (Exception ex)
            {
                Helpers.Helpers.TrackEvent("GetReservationInfoAsync", ex.Message + ex.StackTrace + "|" + UserDeviceInfo);
                // Unlike most general catches, this one writes nothing to the Android log; it only
                // tracks the error and rethrows.
                throw ex;
            }
        }

        /// <summary>
        /// Raises LoginException only when all three conditions hold: the reply failed, the message
        /// is not null, and it contains M004. The parameterless constructor means the server's
        /// message is not carried into the exception.
        /// </summary>
        private void CheckForLoginException(bool isSuccessful, string message)
        {
            // The null check keeps Contains from throwing on a failed reply with no message.
            // Example: IsSuccessful true with "M004" in the message does not throw; false with a
            // null message does not throw; false with "Error M004" throws.
            if (!isSuccessful && message != null)
            {
                // A case-sensitive substring match anywhere in the message, so "xM004y" matches
                // but "m004" does not.
                if (message.Contains("M004"))
                {
                    // Thrown from inside each caller's try block, so it is caught by that caller's
                    // LoginException catch and rethrown to the caller's caller; the failed-reply
                    // tracking after the check is skipped.
                    throw new LoginException();
                }

            }
        }
    }
}
