// Stand-in for android.view.View, android.view.ViewGroup, android.widget.FrameLayout, android.widget.RelativeLayout
// with its LayoutParams, and android.R.id: a plain view tree that keeps Android's rule of one parent per view.
// No measuring or drawing.
using System;
using System.Collections.Generic;

namespace android.view
{
    public class View
    {
        internal ViewGroup parent;
        internal widget.RelativeLayout.LayoutParams layoutParams;

        public View(content.Context context) { }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> children = new List<View>();

        public ViewGroup(content.Context context) : base(context) { }

        public void addView(View child) { addView(child, null); }

        public void addView(View child, widget.RelativeLayout.LayoutParams layoutParams)
        {
            if (child.parent != null)
                throw new InvalidOperationException("java.lang.IllegalStateException: addView: this view is inside another group already; take it out of that one first");
            child.parent = this;
            child.layoutParams = layoutParams;
            children.Add(child);
        }

        // A view that is not a child is left alone.
        public void removeView(View child)
        {
            if (children.Remove(child))
                child.parent = null;
        }
    }
}

namespace android.widget
{
    public class FrameLayout : view.ViewGroup
    {
        public FrameLayout(content.Context context) : base(context) { }
    }

    public class RelativeLayout : view.ViewGroup
    {
        public const int ALIGN_PARENT_TOP = 10;

        public RelativeLayout(content.Context context) : base(context) { }

        public class LayoutParams
        {
            public int topMargin, bottomMargin;
            internal readonly List<int> rules = new List<int>();

            // The size in pixels; nothing is measured here.
            public LayoutParams(int width, int height) { }

            public void addRule(int verb) { rules.Add(verb); }
        }
    }
}

namespace android
{
    public class R
    {
        public class @id
        {
            // The activity's root content view.
            public static readonly int content = 0x01020002;
        }
    }
}
