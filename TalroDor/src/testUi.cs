/*
 * Registers Click with BInput.WaitPress for this object; Click tweens the scale linearly to 1.3
 * over 0.3 seconds, then back to 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class testUi : MonoBehaviour
{
    private void Start()
    {
        BInput.WaitPress(gameObject, Click, BD_InputWaitingTimes.iwtWaitForever);
    }
    
    void Click()
    {
        transform .DOScale(1.3f, 0.3f).SetEase(Ease .Linear).OnComplete(() =>
        {
            transform .DOScale(1f, 0.3f).SetEase(Ease .Linear);
        });

    }
    
    private void Update()
    {
        
    }
}
