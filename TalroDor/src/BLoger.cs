/*
 * Queues log strings and shows them oldest first, one per MiniDur seconds: Add appends,
 * FixedUpdate dequeues, and OneLog clones Mod_Item under ROOT, or under this object when ROOT is
 * unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class BLoger : MonoBehaviour
{
    /// <summary>
    /// 两次间隔 秒
    /// </summary>
    public float MiniDur = 0.5f ;
    
    public BLogItem Mod_Item;
    public Transform ROOT;
    

    List<string  > _LogList = new List<string>();
    
    private void Start()
    {
        Add(Application.productName + Application.version);
    }
    
    //push a log
    public void Add(string _log)
    {
        _LogList.Add(_log);
    }

    private float __last;
    
    void OneLog(string _log)
    {
        // Without a template, the entry already removed from the queue is dropped.
        if (Mod_Item == null) return;
        
        var _new = Instantiate(Mod_Item);
        _new.transform.parent = ROOT == null ? transform : ROOT;
        _new.transform.localPosition = Vector3.zero;
        _new.transform.localScale = Vector3.one;
        _new.Log = _log;
        

    }

    private void FixedUpdate()
    {
        
        // The timer resets even when the queue is empty; since __last starts at zero, nothing
        // shows before MiniDur seconds pass.
        if (Time.time - __last < MiniDur) return;
        __last = Time.time;
        //从队列取一个显示
        if (_LogList.Count > 0)
        {
            var one = _LogList[0];
            _LogList.RemoveAt(0);
            OneLog(one);
        }
    }
}
