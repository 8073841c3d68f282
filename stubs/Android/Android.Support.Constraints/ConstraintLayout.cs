// Stands in for Android.Support.Constraints (ConstraintLayout, ConstraintSet): the constraints are kept;
// nothing is laid out.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.Constraints
{
    public enum ConstraintSetConstants { Parent = 0, Left = 1, Right = 2, Top = 3, Bottom = 4, Baseline = 5, Start = 6, End = 7 }

    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal readonly List<(int startId, int startSide, int endId, int endSide, int margin)> Connections = new List<(int, int, int, int, int)>();

        /// <summary>
        /// Children are never positioned here; the real layout places them by their constraints.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom) { }
    }

    public class ConstraintSet : Java.Lang.Object
    {
        readonly List<(int, int, int, int, int)> connections = new List<(int, int, int, int, int)>();

        /// <summary>
        /// Only the connections list is copied; the real Clone reads every child's constraint
        /// parameters.
        /// </summary>
        public void Clone(ConstraintLayout constraintLayout) { connections.Clear(); connections.AddRange(constraintLayout.Connections); }
        public void Connect(int startId, int startSide, int endId, int endSide, int margin) => connections.Add((startId, startSide, endId, endSide, margin));

        public void ApplyTo(ConstraintLayout constraintLayout)
        {
            constraintLayout.Connections.Clear();
            constraintLayout.Connections.AddRange(connections);
        }
    }
}
