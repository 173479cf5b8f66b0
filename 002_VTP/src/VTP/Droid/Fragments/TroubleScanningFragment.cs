/*
 * Bottom sheet that shows a scanned code for manual entry and lets the user close it or confirm
 * pairing. OnCreateView inflates the layout and stores it in TroubleScanningFragmentView before it
 * touches the button and text properties, because those look up their controls in that stored
 * view. ScanCode must be set before the sheet is shown, since its characters are spread into the
 * text field. Done shows a modal message whose button opens the notification activity, while Close
 * just dismisses the sheet.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using Android.Content.Res;
using System.Linq;
using System.Diagnostics;
using VTP.Droid.Utilities;
using VTP.Droid.Activities;

namespace VTP.Droid.Fragments
{
	public class TroubleScanningFragment : BottomSheetDialogFragment
	{
		View view;

		public string ScanCode { get; set; }

		public View TroubleScanningFragmentView { get; set; }

		Button _closeButton;
		Button _doneButton;
		TextView _manualEntryCode;

		public TextView ManualEntryCode
		{
			get
			{
				// The control is cached after the first lookup, and reading it before OnCreateView
				// assigns TroubleScanningFragmentView throws because that view is still null.
				return _manualEntryCode ?? (_manualEntryCode = TroubleScanningFragmentView.FindViewById<TextView>(Resource.Id.manualEntryCode));
			}
		}

		public Button CloseButton
		{
			get
			{
				return _closeButton ?? (_closeButton = TroubleScanningFragmentView.FindViewById<Button>(Resource.Id.closeButton));
			}
		}

		public Button DoneButton
		{
			get
			{
				return _doneButton ?? (_doneButton = TroubleScanningFragmentView.FindViewById<Button>(Resource.Id.doneButton));
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			view = inflater.Inflate(Resource.Layout.trouble_scanning, container, false);

			TroubleScanningFragmentView = view;

			CloseButton.Click += OnCloseButtonClick;
			DoneButton.Click += OnDoneButtonClick;

			// Each character becomes its own element, joined by three spaces: "AB12" displays as
			// "A   B   1   2". A null ScanCode throws here.
			ManualEntryCode.Text = string.Join("   ", ScanCode.ToArray());

			return view;
		}

		private void OnDoneButtonClick(object sender, System.EventArgs e)
		{
			// The next activity starts only from the dialog's button callback, so nothing happens
			// until the user acknowledges the message.
			VtpAlertDialog.ShowModalMessage(Activity, "Paired Successfully", "Your hangtag has been paired successfully",
					"Okay", (obj, args) =>
					{
						StartActivity(new Intent(Activity, typeof(EnableNotificationActivity)));
					});
		}

		private void OnCloseButtonClick(object sender, System.EventArgs e)
		{
			Dismiss();
		}
	}
}
