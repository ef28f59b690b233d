/*
 * Queues posted messages and delivers each one to the receivers registered for its ID, handling a
 * bounded number per Update call. Register and Unregister keep an ID-to-receiver dictionary built
 * from each receiver's GetInterestMSGsID. PostMSG takes a MSG from the pool, or creates one, and
 * enqueues it. InitCenter must run first: it creates the iterator that each Update steps once.
 * That iterator drains the queue, calls OnHandleMSG on a copy of each matching list, then clears
 * the MSG and returns it to the pool; messages posted by receivers during delivery join the same
 * queue.
 */
using System.Collections.Generic;
namespace SELSATIX.Message
{
    /// <summary>
    /// Holds one message's fields; instances are reused through the pool, so receivers are given
    /// the field values, never the MSG object itself.
    /// </summary>
    internal class MSG
    {
        public int m_ID;

        public string mSender;
        // 寄送端
        public string mReciver;
        // 接收端
        public int m_LParam;
        // 低位参数
        public int m_HParam;
        // 高位参数
        public object m_Data;

        public MSG(int _ID, string _sender, string _reciver, int _LParam, int _HParam, object _Data)
        {
            m_ID = _ID;
            this.mSender = _sender;
            this.mReciver = _reciver;
            this.m_LParam = _LParam;
            this.m_HParam = _HParam;
            this.m_Data = _Data;
        }

        /// <summary>
        /// Same assignments as the constructor, used when MakeNewMSG hands out a pooled instance
        /// again.
        /// </summary>
        public void ReSetValue(int _ID, string _sender, string _reciver, int _LParam, int _HParam, object _Data)
        {
            m_ID = _ID;
            this.mSender = _sender;
            this.mReciver = _reciver;
            this.m_LParam = _LParam;
            this.m_HParam = _HParam;
            this.m_Data = _Data;
        }

        /// <summary>
        /// Runs before pooling; m_Data is set to null so the pool holds no reference to the
        /// payload, and m_ID 0 would be skipped by the processing loop, which only delivers IDs
        /// above zero.
        /// </summary>
        public void ClearValue()
        {
            m_ID = 0;
            this.mSender = "";
            this.mReciver = "";
            this.m_LParam = 0;
            this.m_HParam = 0;
            this.m_Data = null;
        }

        /// <summary>
        /// Each read builds a new instance; its int.MinValue ID means the processing loop would
        /// discard it rather than deliver it.
        /// </summary>
        public static MSG EmptyMSG
        {
            get
            {
                return new MSG(int.MinValue, string.Empty, string.Empty, 0, 0, null);
            }
        }
    }

    public class MessageCenterCore
    {
        // 接收信息队列
        private Queue<MSG> m_MSGQueue;
        // 消息池
        private Queue<MSG> m_MSGPool;
        // 接收端字典 按消息ID记录接收端列表
        private Dictionary<int, List<IMessageReceiver>> m_ReceiverDict;
        // 处理迭代器
        private IEnumerator<int> m_ProcessRunner;

        // 最大单轮同步消息数量
        private readonly int m_MaxSyncMSG = 10;
        // 最大消息池储存数量
        private readonly int m_MaxPoolCount = 100;

        // 构造函数
        public MessageCenterCore()
        {
            // These capacities of 20 only presize the collections; they grow as needed.
            m_MSGQueue = new Queue<MSG>(20);
            m_MSGPool = new Queue<MSG>(20);
            m_ReceiverDict = new Dictionary<int, List<IMessageReceiver>>(20);
        }

        // 初始化中心
        public void InitCenter()
        {
            // Update does nothing until this runs; calling it again replaces the iterator, and
            // handledCount restarts at zero while the queue and pool keep their contents.
            m_ProcessRunner = __PorcessRecvQueue();
        }

        #region 接收端注册
        // 外部接口 注册接收端
        // 且是纯C#代码 并没有Unity引擎的内容
        // 因此这部分代码是可以放在服务器上进行运行的
        public void Register(IMessageReceiver _Recvr)
        {
            if (_Recvr == null)
            {
                return;
            }
            // Unregister looks up whatever IDs the receiver returns at that later call, so a
            // receiver must return the same IDs both times to be removed from every list it
            // joined.
            int[] msgIDs = _Recvr.GetInterestMSGsID();
            List<IMessageReceiver> list;
            // 单个接收端可以接收多个消息，并将它们进行记录
            foreach (int msgid in msgIDs)
            {
                list = null;
                if (m_ReceiverDict.TryGetValue(msgid, out list))
                {
                    if (list == null)
                    {
                        list = new List<IMessageReceiver>();
                    }
                }
                else
                {
                    list = new List<IMessageReceiver>();
                    m_ReceiverDict.Add(msgid, list);
                }
                // Registering the same receiver twice, or listing an ID twice in its array, still
                // delivers each message to it once.
                if (list.Contains(_Recvr) == false)
                {
                    list.Add(_Recvr);
                }
            }
        }

        // 外部接口 删除接收端的所有接收
        public void Unregister(IMessageReceiver _Recvr)
        {
            if (_Recvr == null)
            {
                return;
            }
            int[] msgIDs = _Recvr.GetInterestMSGsID();
            List<IMessageReceiver> list;
            foreach (int msgid in msgIDs)
            {
                list = null;
                if (m_ReceiverDict.TryGetValue(msgid, out list))
                {
                    if (list == null)
                    {
                        list = new List<IMessageReceiver>();
                    }
                    // Remove drops the first match, which is the only one because Register never
                    // adds duplicates; emptied lists stay in the dictionary and ProcessMSG skips
                    // them through its Count check.
                    if (list.Contains(_Recvr))
                    {
                        list.Remove(_Recvr);
                    }
                }
            }
        }
        #endregion
        #region 信息发送
        // 发送讯息到消息队列 使用队列缓冲到消息池的方法在发送时不会产生垃圾
        public void PostMSG(int _ID, string _sender, string _reciver, int _LParam, int _HParam, object _Data)
        {
            MSG msg = MakeNewMSG(_ID, _sender, _reciver, _LParam, _HParam, _Data);
            if (msg != null)
            {
                // Nothing is delivered here; the message waits until a later Update steps the
                // processing iterator.
                m_MSGQueue.Enqueue(msg);
            }
        }
        #endregion
        #region 消息处理
        // 从消息池取出消息并赋值 消息池为空时新建消息
        private MSG MakeNewMSG(int _ID, string _sender, string _reciver, int _LParam, int _HParam, object _Data)
        {
            MSG msg = null;
            if (m_MSGPool.Count > 0)
            {
                // Reusing the oldest pooled instance avoids an allocation per post once the pool
                // has entries.
                msg = m_MSGPool.Dequeue();
                msg.ReSetValue(_ID, _sender, _reciver, _LParam, _HParam, _Data);
            }
            else
            {
                msg = new MSG(_ID, _sender, _reciver, _LParam, _HParam, _Data);
            }
            return msg;
        }

        // 发送信息到指定的接收端list的每一个
        private void ProcessMSG(MSG _msg)
        {
            if (_msg == null)
            {
                return;
            }
            List<IMessageReceiver> RecvrList = null;
            // An ID with no registered list gets no calls; the message is still cleared and pooled
            // by the caller.
            if (m_ReceiverDict.TryGetValue(_msg.m_ID, out RecvrList))
            {
                if (RecvrList != null)
                {
                    if (RecvrList.Count > 0)
                    {
                        // A copy is walked, so a receiver may register or unregister for this same
                        // ID from inside OnHandleMSG.
                        foreach (IMessageReceiver item in RecvrList.ToArray())
                        {
                            if (item != null)
                            {
                                // 调用接收端接受接口
                                item.OnHandleMSG(_msg.m_ID, _msg.mSender, _msg.mReciver, _msg.m_LParam, _msg.m_HParam, _msg.m_Data);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        // 主线程 Update会对其中的每一个消息进行遍历，如果为这个消息注册了receiver，就会向receiver发射讯息
        public void Update()
        {
            // Each call resumes the iterator at its last yield and runs it to the next one.
            if (m_ProcessRunner != null)
            {
                // 这里要注意迭代器处理完毕后需要赋值为null不然会一直运行
                if (m_ProcessRunner.MoveNext() == false)
                {
                    m_ProcessRunner = null;
                }
            }
        }

        // 协程 消息队列中每个消息处理并将其收集到消息池中 确保不会因为单帧消息处理过多导致游戏画面卡顿
        private IEnumerator<int> __PorcessRecvQueue()
        {
            // The count spans a whole drain, not one Update: with 25 messages queued, the first
            // Update delivers 1 to 10, the second pools the tenth and delivers 11 to 20, the third
            // delivers 21 to 25 and resets the count.
            int handledCount = 0;
            while (true)
            {
                // Messages posted by receivers while delivering are picked up by this same loop
                // before the pass ends.
                while (m_MSGQueue.Count > 0)
                {
                    // 从消息队列中取出新的消息
                    MSG msg = m_MSGQueue.Dequeue();
                    // 避免未被扔进消息队列的垃圾消息被处理 这类消息直接丢弃
                    if (msg.m_ID > 0)
                    {
                        // 处理该消息
                        ProcessMSG(msg);
                        handledCount++;
                        // 如果单轮同步处理消息超过预设值
                        if (handledCount % m_MaxSyncMSG == 0)
                        {
                            // The yield comes before this message is cleared and pooled; that
                            // happens when the next Update resumes.
                            yield return 1;
                            // 释放迭代器的控制权
                        }

                        // 将处理完毕的消息清除并送入消息池
                        msg.ClearValue();
                        // The pool has no cap while filling; m_MaxPoolCount is only checked after
                        // the queue is empty.
                        m_MSGPool.Enqueue(msg);
                    }
                }
                handledCount = 0;
                // 消息池中的消息如果超过了预设值，就会逐个清理，直到不超过预设值
                if (m_MSGPool.Count > m_MaxPoolCount)
                {
                    // Only one pooled message is dropped per drained pass, and each such pass
                    // takes at least two Update calls, so a pool of 103 needs three passes to
                    // reach 100.
                    m_MSGPool.Dequeue();
                    yield return 2;
                    // 释放迭代器的控制权后 收缩消息池容量
                    m_MSGPool.TrimExcess();
                }
                // 当消息队列无待处理信息，让出迭代器的控制权，下一帧继续循环
                yield return 3;
            }
        }

        // 外部接口 获取消息队列数量
        public int GetMessageQueueNumber()
        {
            // A message being delivered across a yield has already left the queue and is not
            // counted.
            return m_MSGQueue.Count;
        }

        // 外部接口 获取消息池数量
        public int GetMessagePoolNumber()
        {
            return m_MSGPool.Count;
        }
    }
}
