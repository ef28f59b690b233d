// Stand-in for Unity's Java player class com.unity3d.player.UnityPlayer: it holds the activity the game runs in.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        static android.app.Activity activity;

        // The game's one activity. Each app run has its own files folder (Application.persistentDataPath), so an
        // engine reset onto another folder is a new run, with a new activity and nothing initialised yet.
        public static android.app.Activity currentActivity
        {
            get
            {
                if (activity == null || activity.filesDir != Engine.PersistentDataPath)
                    activity = new android.app.Activity(Engine.PersistentDataPath);
                return activity;
            }
        }
    }
}
