using System;
using System.Collections.Generic;
using UnityEngine;

namespace DAP
{
    public class AdHandler : MonoBehaviour
    {

        /// <summary>
        /// Static, so shared by all AdHandler instances. Queued actions run later inside Update on
        /// Unity's main thread, and whichever handler updates first runs them all. Native callbacks
        /// enqueue from their own threads, so the queue is only touched under its lock.
        /// </summary>
        private static readonly Queue<Action> executeOnMainThreadQueue = new Queue<Action>();
        public NativeAdHandlerValidationCallback validationCallback;

        private bool shouldImpression = false;
        private bool impressed = false;

        public void executeOnMainThread(Action action)
        { 
            lock (executeOnMainThreadQueue)
                executeOnMainThreadQueue.Enqueue(action);	
        }

        void Update()
        {
            // Actions enqueued while draining also run in this same pass.
            lock (executeOnMainThreadQueue)
            {
                while (executeOnMainThreadQueue.Count > 0)
                {
                    executeOnMainThreadQueue.Dequeue().Invoke();
                }
            }
        }
	
        void OnGUI()
        {
            adImpress();
        }

        private void adImpress() 
        {
            // Fires once per setShouldImpression. If no callback is assigned yet, it is checked
            // again on every GUI pass.
            if (shouldImpression && !impressed) 
            {
                if (validationCallback != null)
                {
                    validationCallback(true);
                    impressed = true;
                }
            }
        }
	
        public void setShouldImpression() 
        {
            impressed = false;
            shouldImpression = true;
        }
    }
}
