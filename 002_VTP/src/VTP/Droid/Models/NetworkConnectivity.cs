/*
 * Reports whether the device has a connected active network, and shows a short centred toast
 * asking the user to check the connection when it has none.
 */
using Android.Content;
using Android.Net;
using Android.Widget;

namespace VTP.Droid.Models
{
	public static class NetworkConnectivity
	{
		public static bool IsOnline(Context context)
		{
			var networkInfo = ((ConnectivityManager)context.GetSystemService(Context.ConnectivityService)).ActiveNetworkInfo;
			var result = true;
			
			// No active network (null info) and an active but unconnected one both count as
			// offline.
			if (networkInfo == null || !networkInfo.IsConnected)
			{
				result = false;
				var toast = Toast.MakeText(context.ApplicationContext, "Check your Internet Connection", ToastLength.Short);
				toast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
				toast.Show();
			}
			return result;
		}
	}
}
