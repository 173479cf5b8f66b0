using System;

#nullable enable
namespace VTP.Droid.Models;


/// <summary>
/// Arguments of the page and tab events whose handlers PageChangeEventArgs.cs declares.
/// </summary>
public class PageSelectedEventArgs : EventArgs
{
    public PageSelectedEventArgs (int position) => Position = position;
    public int Position { get; }
}

public class PageScrolledEventArgs : EventArgs
{
    public PageScrolledEventArgs (int position, float positionOffset, int positionOffsetPixels)
    {
        Position = position;
        PositionOffset = positionOffset;
        PositionOffsetPixels = positionOffsetPixels;
    }
    public int Position { get; }
    public float PositionOffset { get; }
    public int PositionOffsetPixels { get; }
}

public class PageScrollStateChangedEventArgs : EventArgs
{
    public PageScrollStateChangedEventArgs (int state) => State = state;
    public int State { get; }
}

public class TabReselectedEventArgs : EventArgs
{
    public TabReselectedEventArgs (int position) => Position = position;
    public int Position { get; }
}
