using Android.Views;

namespace VTP.Droid.Models
{
    /// <summary>
    /// A screen of the Account tab that edits something: its toolbar has Up and an Update item,
    /// which calls OnSave.
    /// </summary>
    public abstract class AccountEditActivity : UpFinishesActivity
    {
        protected abstract void OnSave();

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.appbar_save_menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_update)
            {
                OnSave();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
