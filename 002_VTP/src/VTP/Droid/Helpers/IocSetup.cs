/*
 * Registers app-wide services in the SimpleIoc container: a navigation service that maps page keys
 * to activities, and the shared user-dialog instance.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using GalaSoft.MvvmLight.Views;
using JimBobBennett.MvvmLight.AppCompat;
using VTP.Droid.Activities;

namespace VTP.Droid.Helpers
{
	public class IocSetup
	{
		public static void Initialize()
		{
			DispatcherHelper.Initialize();

			var nav = CreateNavigationService();

			// The factory returns the one instance built above, so every resolve gets the same
			// navigation service.
			SimpleIoc.Default.Register(() => { return nav; });

			SimpleIoc.Default.Register<IUserDialogs>(() => { return UserDialogs.Instance; });
		}

		static INavigationService CreateNavigationService()
		{
			var rv = new AppCompatNavigationService();

			// These keys must match the strings view models pass to NavigateTo, which are the
			// page-key constants in VtpViewModelLocator.
			rv.Configure("VerifyTransponder", typeof(VerifyTransponderActivity));
			rv.Configure("ContactInformation", typeof(ContactInfoScreenActivity));
			rv.Configure("TripInformation", typeof(TripInfoScreenActivity));
			rv.Configure("PaymentInformation", typeof(AddPaymentInfoActivity));
			rv.Configure("RegistrationComplete", typeof(RegistrationCompleteActivity));
			rv.Configure("CredentialDetails", typeof(PasswordDetailsActivity));

			return rv;
		}
	}
}
