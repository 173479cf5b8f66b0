/*
 * Gives bindings the app's view models by resolving them from SimpleIoc through the common service
 * locator. The static constructor calls Initialize before any member is used, and the _initialized
 * flag turns later calls into no-ops, so the six registrations happen once. The page-key constants
 * name the screens that IocSetup maps to activities.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

namespace VTP.Droid.ViewModels
{
	public class VtpViewModelLocator
	{
		#region Constants

		public const string VerifyTransponderPageKey = "VerifyTransponder";

		public const string ContactInformationPageKey = "ContactInformation";

		public const string TripInformationPageKey = "TripInformation";

		public const string PaymentInformationPageKey = "PaymentInformation";

		public const string RegistrationCompletePageKey = "RegistrationComplete";

		public const string CredentialDetailsPageKey = "CredentialDetails";

		#endregion

        #region fields

		/// <summary>
		/// Set before registering, so a second Initialize call, from outside or from the static
		/// constructor, returns at once.
		/// </summary>
		static bool _initialized;

		#endregion

        #region Properties

		public PaymentViewModel PaymentViewModel
		{
			get
			{
				// SimpleIoc returns the same default instance on each resolve, so every screen
				// that binds here shares one view model and its field values.
				return ServiceLocator.Current.GetInstance<PaymentViewModel>();
			}
		}

		public SignUpViewModel SignUpViewModel
		{
			get
			{
				return ServiceLocator.Current.GetInstance<SignUpViewModel>();
			}
		}
		public ContactInfoViewModel ContactInfoViewModel
		{
			get
			{
				return ServiceLocator.Current.GetInstance<ContactInfoViewModel>();
			}
		}
		public TripInfoViewModel TripInfoViewModel
		{
			get
			{
				return ServiceLocator.Current.GetInstance<TripInfoViewModel>();
			}
		}
		public VerifyTransponderViewModel VerifyTransponderViewModel
		{
			get
			{
				return ServiceLocator.Current.GetInstance<VerifyTransponderViewModel>();
			}
		}
		public PwdDetailsViewModel PwdDetailsViewModel
		{
			get
			{
				return ServiceLocator.Current.GetInstance<PwdDetailsViewModel>();
			}
		}
        #endregion

        #region Clean Up

		public static void Cleanup()
		{
		}

        #endregion

        static VtpViewModelLocator()
        {
	        Initialize();
        }

        public static void Initialize()
        {
	        if (_initialized)
	        {
		        return;
	        }

	        _initialized = true;

	        // Points ServiceLocator.Current at SimpleIoc.Default, which every property above needs
	        // in order to resolve.
	        ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

	        SimpleIoc.Default.Register<PaymentViewModel>();
	        SimpleIoc.Default.Register<SignUpViewModel>();
	        SimpleIoc.Default.Register<ContactInfoViewModel>();
	        SimpleIoc.Default.Register<TripInfoViewModel>();
	        SimpleIoc.Default.Register<VerifyTransponderViewModel>();
	        SimpleIoc.Default.Register<PwdDetailsViewModel>();
        }
	}
}
