// Stands in for Android.Views.GravityFlags and MeasureSpecMode.
namespace Android.Views
{
    [System.Flags]
    public enum ScrollAxis { None = 0, Horizontal = 1, Vertical = 2 }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

    [System.Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, FillHorizontal = 7, CenterVertical = 16, Top = 48,
        Bottom = 80, FillVertical = 112, Center = 17, Fill = 119, Start = 8388611, End = 8388613,
    }
}
