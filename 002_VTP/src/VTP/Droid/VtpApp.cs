using syberia.ViewModel;
using VTP.Droid.Helpers;
using VTP.Droid.ViewModels;

namespace VTP.Droid
{
    /// <summary>
    /// Sets the app up on the first call (every screen calls Initialize): the service locator and
    /// view models, navigation and dialogs, and the current customer.
    /// </summary>
    public static class VtpApp
    {
        private static readonly object Sync = new object();
        private static bool _initialized;

        public static ViewModelLocator Locator { get; } = new ViewModelLocator();

        public static void Initialize()
        {
            lock (Sync)
            {
                if (_initialized)
                {
                    return;
                }

                VtpViewModelLocator.Initialize();
                IocSetup.Initialize();
                ViewModelLocator.InitializeNewCustomer();
                _initialized = true;
            }
        }
    }
}
