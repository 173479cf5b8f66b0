using Android.OS;
using Android.Views;
using Android.Widget;
using syberia.Helpers;

namespace VTP.Droid.Models
{
    /// <summary>
    /// A settings screen of the Account tab: one switch kept on the device under a RealmWrapper
    /// key ("1" on, "0" off). Up goes back to the Account tab, saying so when the setting changed.
    /// </summary>
    public abstract class SettingActivity : BaseActivity
    {
        private bool _changed;

        protected abstract string Key { get; }

        /// <summary>
        /// Runs when the person turns the switch on; false turns it back off.
        /// </summary>
        protected abstract bool OnTurningOn();

        protected void Show(int layoutId, bool? setting)
        {
            this.ShowWithUp(layoutId);
            var toggle = FindViewById<Switch>(Resource.Id.settingSwitch);
            toggle.Checked = setting == true;
            toggle.CheckedChange += (sender, e) =>
            {
                if (e.IsChecked && !OnTurningOn())
                {
                    toggle.Checked = false;
                    return;
                }
                RealmWrapper.SaveData(Key, e.IsChecked ? "1" : "0");
                _changed = true;
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.ReturnToTab(Resource.Id.account_page, _changed ? StringConstants.UpdatedSuccessfullyText : null);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
