using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
/// <summary>
/// 输入等待，可以等待键入，可以等待鼠标入，也可以等待屏幕触碰
/// 运行时对象，随时销毁
/// </summary>
public class BInputWait : MonoBehaviour,IPointerDownHandler
{
    /// <summary>
    /// 等待回调处理
    /// </summary>
    public delegate void BICallBack();

    UnityAction mOnInput;
    private KeyCode mKey;
    private int mTouchCount = 0;
    private bool mNeedPointEvent = false;

    void Update()
    {
        //键盘等待事件
        if (mKey != KeyCode.None)
        {
            // Key waits fire on the key-down frame only.
            if (Input.GetKeyDown(mKey))
            {
                CallBack();
            }
        }

        //屏幕等待事件
        if (mTouchCount > 0)
        {
             // Fires on any frame with at least that many touches; the component is destroyed
             // after the first callback.
             if (Input.touchCount >= mTouchCount)
             {
                CallBack();
             }
        }
        //鼠标等待事件
        if (mTouchCount == 1)
        {
            if (Input.GetMouseButtonDown(0)|| Input.GetMouseButtonDown(1)|| Input.GetMouseButtonDown(2))
            {
                CallBack();
            }
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        // Only SetPress turns this on. It needs an EventSystem and a raycast target on this
        // object.
        if (!mNeedPointEvent)
        {
            return;
        }
        CallBack();
    }

    /// <summary>
    /// 待入事件完成
    /// </summary>
    void CallBack()
    {
        if (mOnInput != null)
        {
            mOnInput();
        }
        // Every wait here is one-shot; the component removes itself after firing, and a touch
        // that also counts as a mouse press in the same frame finds nothing left to call.
        mOnInput = null;
        GameObject.Destroy(this);
    }

    /// <summary>
    /// 等待一个按键输入
    /// </summary>
    public BInputWait SetKey(KeyCode _Key, UnityAction _oninput)
    {
        mOnInput = _oninput;
        mKey = _Key;
        return this;
    }

    /// <summary>
    /// 等待多个触摸点
    /// </summary>
    public BInputWait SetTouch(int _touchCount, UnityAction _oninput)
    {
        mOnInput = _oninput;
        mTouchCount = _touchCount;
        return this;
    }

    /// <summary>
    /// 原生的Press事件,使用此设置，类用必须在此结点的下一个结点位置
    /// </summary>
    public BInputWait SetPress(UnityAction _oninput)
    {
        mOnInput = _oninput;
        mNeedPointEvent = true;
        return this;
    }

    /// <summary>
    /// 等待键入事件
    /// </summary>
    public static BInputWait WaitKey(GameObject _who, KeyCode _Key, UnityAction _oninput)
    {
        BInputWait _waiting = _who.AddComponent<BInputWait>();
        return _waiting.SetKey(_Key, _oninput);
    }

    /// <summary>
    ///  等待触屏事件
    /// </summary>
    public static BInputWait WaitTouch(GameObject _who, int _touchCount, UnityAction _oninput)
    {
        BInputWait _waiting = _who.AddComponent<BInputWait>();
        return _waiting.SetTouch(_touchCount, _oninput);
    }

    /// <summary>
    /// 等待鼠标点击事件('left','right','center'),使用此方法请使用<see cref="BInputWait.SetPress"/>
    /// </summary>
    public static BInputWait WaitPress(GameObject _who, UnityAction _oninput)
    {
        BInputWait _waiting = _who.AddComponent<BInputWait>();
        return _waiting.SetPress(_oninput);
    }
}
