/*
 * Runs a message bus. Static SEND calls queue NNInfo messages, and the NNerve instance stored in
 * Awake hands one message per frame to each registered INerve that still reports itself living.
 * Sending and registering do nothing until an NNerve has woken. Null handlers, and handlers whose
 * NerveLiving has turned false, are dropped at the next dispatch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 这是个神经网络类
/// </summary>
public class NNerve : MonoBehaviour
{
    private static NNerve mBRAIN;
    protected static Queue<NNInfo> mInfos = new Queue<NNInfo>();
    protected List<INerve> mNerves = new List<INerve>();
    void Awake()
    {
        mBRAIN = this;
    }
    void Update()
    {
        // Only one message is handled per frame, so three sends in one frame take three frames to
        // deliver.
        if (mInfos.Count < 1)
        { return; }
        NNInfo _info = mInfos.Dequeue();
        InfoHandle(_info);
    }

    /// <summary>
    /// 处理消息
    /// </summary>
    /// <param name="_info"></param>
    private void InfoHandle(NNInfo _info)
    {
        // Walking backward lets RemoveAt drop an entry without skipping the next one; the most
        // recently registered handler gets each message first.
        for (int i = mNerves.Count - 1; i >= 0; i--)
        {
            if (mNerves[i] == null || !mNerves[i].NerveLiving)
            {
                mNerves.RemoveAt(i);
            }
            else
            {
                mNerves[i].HandleInfo(_info);
            }

        }
    }
    /// <summary>
    /// 注册一个成员
    /// </summary>
    /// <param name="_nerve"></param>
    public void Regist(INerve _nerve)
    {
        // There is no duplicate check, so a nerve registered twice receives every message twice.
        if (_nerve.NerveLiving)
        {
            mNerves.Add(_nerve);
        }
    }

    /// <summary>
    /// 静态接口，发送消息
    /// </summary>
    /// <param name="_info"></param>
    /// <param name="_sender"></param>
    public static void SEND(string _info, INerve _sender)
    {
        if (mBRAIN == null)
        { return; }
        mInfos.Enqueue(new NNInfo(_info, _sender));
    }

    /// <summary>
    /// 静态接口，发送消息
    /// </summary>
    /// <param name="_info"></param>
    /// <param name="_sender"></param>
    public static void SEND(string _info, INerve _sender, params object[] _params)
    {
        if (mBRAIN == null)
        { return; }
        mInfos.Enqueue(new NNInfo(_info, _sender, _params));
    }

    /// <summary>
    /// 静态接口，注册成员
    /// </summary>
    /// <param name="_nerve"></param>
    public static void REGIST(INerve _nerve)
    {
        if (mBRAIN == null)
        { return; }
        mBRAIN.Regist(_nerve);
    }
}
