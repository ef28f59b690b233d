// Stand-in for android.content.Context, android.app.Activity, android.content.res.Resources and
// android.util.DisplayMetrics: the app, its one activity with a content view, and the display's density. No drawing;
// there is one thread, so the UI thread is the caller's.
using System.Collections.Generic;
using UnityEngine;

namespace android.content
{
    public class Context
    {
        readonly res.Resources resources = new res.Resources();

        // The ads shown full screen over the app (interstitials and videos), the top one last.
        internal readonly List<object> fullScreenAds = new List<object>();

        public res.Resources getResources() { return resources; }
    }
}

namespace android.content.res
{
    public class Resources
    {
        readonly util.DisplayMetrics displayMetrics = new util.DisplayMetrics();

        public util.DisplayMetrics getDisplayMetrics() { return displayMetrics; }
    }
}

namespace android.util
{
    public class DisplayMetrics
    {
        // Pixels per dp: the 1080x1920 phone of Unity's Screen stand-in, at 420 dpi.
        public float density = 2.625f;
    }
}

namespace android.app
{
    public class Activity : content.Context
    {
        readonly content.Context application = new content.Context();
        readonly widget.FrameLayout contentView;
        internal readonly string filesDir;

        public Activity(string filesDir)
        {
            this.filesDir = filesDir;
            contentView = new widget.FrameLayout(this);
        }

        public content.Context getApplicationContext() { return application; }

        // Posted to the UI thread on a device; here the caller's thread is the UI thread, so it runs at once.
        public void runOnUiThread(AndroidJavaRunnable action) { action(); }

        public view.View findViewById(int id) { return id == R.id.content ? contentView : null; }
    }
}
