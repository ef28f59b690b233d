/*
 * Carries a message name, its sender and optional named parameters to the handlers NNerve
 * dispatches to.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 消息，具体信息的传递载体
/// </summary>
public class NNInfo
{
    public NNInfo(string _info, INerve _sender)
    {
        Info = _info;
        Sender = _sender;
        mParams = new Dictionary<string, object>();
    }

    public NNInfo(string _info, INerve _sender, params object[] _params)
    {
        Info = _info;
        Sender = _sender;
        mParams = new Dictionary<string, object>();
        if (_params == null)
        { return; }
        // Arguments are read as name, value pairs: ("hp", 5, "who", go) gives two entries. An odd
        // last argument is dropped, and empty or repeated names are skipped, so the first value
        // wins.
        for (int i = 0; i < _params.Length / 2; i++)
        {
            string _name = _params[i * 2].ToString();
            if (!string.IsNullOrEmpty(_name) && !mParams.ContainsKey(_name))
            {
                mParams.Add(_name, _params[i * 2 + 1]);
            }
        }
    }
    public string Info;
    public INerve Sender;
    public Dictionary<string, object> mParams;
}
