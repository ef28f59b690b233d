/*
 * Snaps local rotation to the From Euler angles, then tweens it to the To angles through
 * quaternions over Duration.
 */
using UnityEngine;
using DG.Tweening;

public class NSTranser_Rota : NSDoTweenTranser
{

    protected override void OnLive()
    {
        base.OnLive();
        Quaternion _q= Quaternion.Euler(this.From);
        transform.localRotation = _q; 

        Quaternion _qy = Quaternion.Euler(To);
        Twer = transform.DOLocalRotateQuaternion(_qy, Duration);
        SetTweenOption();        
    }
}
