/*
 * Shows the session's toll transactions in a swipe-to-refresh list, or an empty-state image when
 * there are none. OnCreateView inflates the layout, clears the cached widget lookups, starts a
 * first load and ties the swipe gesture to the same refresh method. Each refresh checks
 * connectivity, fetches through GetTransactionList, stores the result in AppData.TransactionList
 * and rebuilds the adapter from it. GetTransactionList runs the request off the UI thread behind a
 * loading overlay and turns maintenance, login and other failures into an empty list plus the
 * matching screen, dialog or toast.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using VTP.Droid.ApiAccessor.Exceptions;
using VTP.Droid.Models;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using SwipeRefreshLayout = AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout;
using Android.Views.Animations;
using Android.Widget;
using VTP.Droid.Activities;
using VTP.Droid.Adapter;
using syberia.Helpers;
using syberia.Model;
using AndHUD = AndroidHUD.AndHUD;
using MaskType = AndroidHUD.MaskType;
using VTP.Model;

namespace VTP.Droid.Fragments
{
    public class ActivityFragment : Fragment
    {
        private const string TAG = "TransactionFilterDialog";
        private ImageView _filterActivityImage;
        private ImageView _noActivityAvailable;
        private SwipeRefreshLayout _swipeRefresher;
        private RecyclerView _transactionRecyclerView;
        private RecyclerView.LayoutManager _transactionLayoutManager;
        private RecyclerView.ItemDecoration _dividerItemDecoration;

        /// <summary>
        /// Set by OnCreateView; the lazy getters below look their widgets up in it, so they must
        /// not be read before the view exists.
        /// </summary>
        public View ActivityFragmentView { get; set; }

        public SwipeRefreshLayout SwipeRefresher
        {
            get
            {
                return _swipeRefresher ?? (_swipeRefresher = ActivityFragmentView.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefresher));
            }
        }
        public ImageView NoActivityAvailable
        {
            get
            {
                return _noActivityAvailable ?? (_noActivityAvailable = ActivityFragmentView.FindViewById<ImageView>(Resource.Id.textNoActivityAvailable));
            }
        }

        public RecyclerView TransactionRecyclerView
        {
            get
            {
                return _transactionRecyclerView ?? (_transactionRecyclerView = ActivityFragmentView.FindViewById<RecyclerView>(Resource.Id.transactionList));
            }
        }

        #region ctors

        /// <summary>
        /// Creates the fragment with an empty Bundle as its arguments.
        /// </summary>
        public static ActivityFragment NewInstance()
        {
            return new ActivityFragment { Arguments = new Bundle() };
        }

        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ActivityFragment, container, false);
            ActivityFragmentView = view;
            // A view made again for this fragment drops the widgets and divider of the last one.
            _swipeRefresher = null;
            _noActivityAvailable = null;
            _transactionRecyclerView = null;
            _dividerItemDecoration = null;
            // The first load starts here without being awaited; because the method is async void,
            // OnCreateView returns the view while the fetch is still running.
            RefreshActivityListAsync(this, null);
            // Subscribed on the swipe layout of this view, which was just looked up fresh, so a
            // rebuilt view gets its own handler.
            SwipeRefresher.Refresh += RefreshActivityListAsync;
            return view;
        }

        private async void RefreshActivityListAsync(object sender, EventArgs eventArgs)
        {
            // When offline this returns early, clearing Refreshing so the swipe spinner stops.
            if (!NetworkConnectivity.IsOnline(Activity))
            {
                SwipeRefresher.Refreshing = false;
                return;
            }

            try
            {
                // The result is kept in shared app data and read back below rather than held in a
                // local.
                AppData.TransactionList = await GetTransactionList();
            }
            catch (MaintenanceException)
            {
                //Maintenance
                ((BottomNavActivity)Activity).ShowMaintenanceActivity(true);
                return;
            }
            // The divider decoration is added to the list once, not again on each refresh.
            if(AppData.TransactionList.Count > 0)
            {
                // Each refresh installs a new layout manager and a new adapter over the list,
                // replacing the previous ones instead of updating them.
                _transactionLayoutManager = new LinearLayoutManager(Activity);
                TransactionRecyclerView.SetLayoutManager(_transactionLayoutManager);
                if (_dividerItemDecoration == null)
                {
                    _dividerItemDecoration = new DividerItemDecoration(TransactionRecyclerView.Context, (int)Orientation.Vertical);
                    TransactionRecyclerView.AddItemDecoration(_dividerItemDecoration);
                }
                var transactionsAdapter = new TransactionsAdapter(AppData.TransactionList);
                TransactionRecyclerView.SetAdapter(transactionsAdapter);
                SwipeRefresher.Visibility = ViewStates.Visible;
                NoActivityAvailable.Visibility = ViewStates.Gone;
            }
            else
            {
                SwipeRefresher.Visibility = ViewStates.Gone;
                NoActivityAvailable.Visibility = ViewStates.Visible;
            }
            // Reached after both the list and the empty branches, ending the swipe spinner.
            SwipeRefresher.Refreshing = false;
        }


        /// <summary>
        /// Fetches transactions for AppSession.SessionGuid and never returns null: a missing
        /// response or a null TollTransDetails becomes an empty list.
        /// </summary>
        private async Task<List<TransactionDetails>> GetTransactionList(int daysBack = 90)
        {
            var transactionsRequest = new GetTransactionsRequest
            {
                Guid = AppSession.SessionGuid
            };

            var dataAccess = new DroidDataAccess();

            GetTransactionListResponse transactionListResponse = null;
            // The overlay masks the screen while the request runs; Dismiss is called on every path
            // before returning.
            AndHUD.Shared.Show(Activity, StringConstants.GenericMessageForLoading, -1, MaskType.Black);
            var isLoginException = false;
            try
            {
                // Task.Run moves the network call off the UI thread; exceptions rethrown inside
                // surface at this await and reach the catches below.
                await Task.Run(async () =>
                {
                    try
                    {
                        transactionListResponse = await dataAccess.TransactionListAsync(transactionsRequest);
                    }
                    catch (MaintenanceException me)
                    {
                        throw me;
                    }
                    catch (syberia.Droid.ApiAccessor.Exceptions.LoginException)
                    {
                        // A login failure is recorded rather than thrown, leaving the response
                        // null; the login dialog is shown only after the overlay is dismissed.
                        isLoginException = true;
                        
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                });
            }
            catch (MaintenanceException)
            {
                AndHUD.Shared.Dismiss(Activity);
                // Opens the maintenance screen without keeping it in history and closes the host
                // activity; the response stays null, so an empty list is returned.
                var intent = new Intent(Activity, typeof(MaintenanceModeActivity));
                intent.SetFlags(ActivityFlags.NoHistory);
                StartActivity(intent);
                Activity.Finish();
            }
            catch (Exception)
            {
                AndHUD.Shared.Dismiss(Activity);
                // Any other failure shows a short retry message and yields an empty response.
                Toast.MakeText(Activity, StringConstants.TryAgainLaterMessage, ToastLength.Short).Show();
                transactionListResponse = new GetTransactionListResponse();
            }
            AndHUD.Shared.Dismiss(Activity);

            if (isLoginException)
            {
                (Activity as BaseActivity).ShowLoginDialog();
            }
            if(transactionListResponse == null)
            {
                transactionListResponse = new GetTransactionListResponse();
            }
            return (transactionListResponse.TollTransDetails ?? new List<TransactionDetails>());
        }
    }
}
