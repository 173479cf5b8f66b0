/*
 * Delegates for page selected, scrolled, scroll-state-changed and tab-reselected events, each
 * taking a nullable sender and its own args type.
 */
#nullable enable
namespace VTP.Droid.Models;


public delegate void PageSelectedEventHandler    (object? sender, PageSelectedEventArgs    args);
public delegate void PageScrolledEventHandler    (object? sender, PageScrolledEventArgs    args);
public delegate void PageScrollStateChangedEventHandler
                                                 (object? sender, PageScrollStateChangedEventArgs args);
public delegate void TabReselectedEventHandler   (object? sender, TabReselectedEventArgs   args);
