using Android.Views;

namespace VTP.Droid.Models
{
    /// <summary>
    /// A screen whose toolbar Up simply closes it.
    /// </summary>
    public abstract class UpFinishesActivity : BaseActivity
    {
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
