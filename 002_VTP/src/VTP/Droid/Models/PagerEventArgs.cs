using System;

namespace VTP.Droid.Models;


/// <summary>
/// Arguments of the page and tab events whose handlers PageChangeEventArgs.cs declares.
/// </summary>
public class PageSelectedEventArgs : EventArgs
{
}

public class PageScrolledEventArgs : EventArgs
{
}

public class PageScrollStateChangedEventArgs : EventArgs
{
}

public class TabReselectedEventArgs : EventArgs
{
}
