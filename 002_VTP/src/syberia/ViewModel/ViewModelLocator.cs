using GalaSoft.MvvmLight.Ioc;
using VTP.Model;

namespace syberia.ViewModel
{
    /// <summary>
    /// Holds the one CurrentCustomer of the app in SimpleIoc, so what earlier sign-up steps entered
    /// is still there when a screen is shown again.
    /// </summary>
    public class ViewModelLocator
    {
        private static readonly object Sync = new object();

        public CurrentCustomer GetCurrentCustomer
        {
            get
            {
                InitializeNewCustomer();
                return SimpleIoc.Default.GetInstance<CurrentCustomer>();
            }
        }

        /// <summary>
        /// Registers a new customer only when none is registered yet.
        /// </summary>
        public static void InitializeNewCustomer()
        {
            lock (Sync)
            {
                if (!SimpleIoc.Default.IsRegistered<CurrentCustomer>())
                {
                    SimpleIoc.Default.Register(() => new CurrentCustomer());
                }
            }
        }
    }
}
