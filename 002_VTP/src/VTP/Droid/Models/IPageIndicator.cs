using System;
using Android.Runtime;
using AndroidX.ViewPager.Widget;



#nullable enable
namespace VTP.Droid.Models;


/// <summary>
/// Page indicator bound to a ViewPager: receives its page-change callbacks, exposes the current
/// item, accepts another listener, and refreshes on data changes.
/// </summary>
public interface IPageIndicator :
    ViewPager.IOnPageChangeListener,
    IDisposable,
    Android.Runtime.IJavaObject,
    Java.Interop.IJavaPeerable
{
    void SetViewPager (ViewPager? view);
    void SetViewPager (ViewPager? view, int initialPosition);
    int CurrentItem { get; set; }
    void SetOnPageChangeListener (ViewPager.IOnPageChangeListener? listener);
    void NotifyDataSetChanged ();
}
