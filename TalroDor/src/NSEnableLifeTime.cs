/*
 * Each time this object is enabled, restarts the sibling NSLifeTime from the TimeLife that Awake
 * cached before any restart.
 */
using DG.Tweening;
using UnityEngine;

public class NSEnableLifeTime : MonoBehaviour {
    public NSLifeTime liftTime;
    public float initLiftTime;
    private void Awake() {
        liftTime = GetComponent<NSLifeTime>();
        initLiftTime = liftTime.TimeLife;
    }
    void OnEnable()
    {
        if (liftTime) {
            liftTime.TimeLife = initLiftTime;
            liftTime.Start();
        }
    }
}
