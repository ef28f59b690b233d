/*
 * Loads delimited text from an inline string, a TextAsset, a Resources path, a web URL or a web
 * cache entry. It parses the text into an NLTable, splitting by newline and by tab or comma, and
 * hands each row with its key value to the overridable OnReadRow. Every route (the Load overloads,
 * Init from Awake, and the web callback OnWebResult) puts the text into Text and calls Read, which
 * runs BeforeRead, then the rows, then AfterRead. Read then clears Text and schedules EndCheck,
 * which sets loaded and the elapsed time in Reading. Subclasses hook in through SerialWebResult,
 * BeforeRead, AfterRead and OnReadRow.
 */
using UnityEngine;
using System.Text;
using NL;

/// <summary>
/// Info 文本加载类型
/// </summary>
public enum BCCharSplite
{
    csTab,
    csComma,
}

/// <summary>
/// 信息文本读取器基础类
/// .1 从Info 资源文件读取Info
/// .2 从文件路径加载
/// .3 从网页加载
/// .4 从文本加载
/// </summary>
public class BCInfoReader : MonoBehaviour
{


    /// <summary>
    /// 信息文本根资源路径
    /// </summary>
    public string URL;



    /// <summary>
    /// 如果这里有内容，就会加载这里的内容而不是info
    /// </summary>
    public string Text;

    /// <summary>
    /// 标准的资源
    /// </summary>
    public TextAsset Info = null;

    
    /// <summary>
    /// 文本分隔符
    /// </summary>
    public BCCharSplite CharSplite;


    /// <summary>
    /// 是否自动加载Info.text
    /// </summary>
    public bool AutoRead = true;


    /// <summary>
    /// 问题是否加载完成
    /// </summary>
    [TooltipAttribute("问题是否加载完成")]
    public bool loaded = false;

    /// <summary>
    /// 读取文本时使用的编码
    /// </summary>
    public Encoding Encoding = Encoding.UTF8;

    /// <summary>
    /// 如果是表格，可以由该KEY值指定读取块。
    /// 空值时，由第一列做为KEY值
    /// </summary>
    public string Key = string.Empty;

    /// <summary>
    /// 运行时：信息读取处理事件，毫秒
    /// </summary>
    [HeaderAttribute(".运行时：信息读取处理事件，毫秒.")]
    public float Reading = 0f;
    /// <summary>
    /// Time.time when the current load began; EndCheck subtracts it to get Reading.
    /// </summary>
    private float _last = 0f;
    /// <summary>
    /// 成功加载 的InFo数目
    /// </summary>
    public int CountLoaded = 0;

    /// <summary>
    /// 动态加载信息
    /// (文本已读取)
    /// </summary>

    public void Load(string text)
    {
        this.Load(text, true);
    }

    /// <summary>
    /// 动态加载信息
    /// </summary>
    public void Load(string text, bool _clean)
    {
        _last = Time.time;
        Text = text;
        Read(_clean);
    }

    /// <summary>
    /// 动态加载信息
    /// </summary>
    public void Load(string path, string filename)
    {
        // Resource paths take forward slashes only.
        string _path = string.Format("{0}/{1}", path, filename);
        _last = Time.time;
        Text = LoadInfoText(_path);
        Read(true);
    }

    /// <summary>
    /// 动态加载信息
    /// </summary>
    public void Load(string url, float wait)
    {
        // An empty URL skips the web request and goes straight to the failure path of OnWebResult,
        // which falls back to Text and then to Info.
        URL = url;
        _last = Time.time;
        if (string.IsNullOrEmpty(URL))
        {
            OnWebResult(false, string.Empty);
            return;
        }

        ICWebText _webload = this.GetComponent<ICWebText>();
        if (_webload == null)
        {
            _webload = this.gameObject.AddComponent<ICWebText>();
            // MaxWait is applied only to a newly added ICWebText; an existing one keeps its own
            // wait.
            _webload.MaxWait = wait;
        }

        if (_webload != null)
        {
            _webload.Load(URL, new CALLBACKWebLoad(OnWebResult));
        }
    }

    protected virtual void Awake()
    {
        // Start of the timer that EndCheck turns into Reading; each dynamic Load starts it again.
        _last = Time.time;
        if (AutoRead)
        {
            Init();
        }
    }

    protected virtual void Start()
    {
    }

    void Init()
    {
        // Sources are tried in this order: a cache entry when URL starts with '@', then a web
        // request, then Text, then the Info asset.
        string url = URL;
        //是否使用缓存的信息
        if (!string.IsNullOrEmpty(url) && url.Length > 0 && url[0] == '@')
        {
            // Replace strips every '@' in the URL, not just the leading one.
            string _cache = ICWebCache.LoadCache(url.Replace("@", string.Empty));
            Text = string.IsNullOrEmpty(_cache) ? Text : _cache;
            if (!string.IsNullOrEmpty(Text))
            {
                Read(true);
                return;
            }
            // A cache miss with no Text clears url, so no web request is made and only Info is
            // left to try.
            url = string.Empty;
        }

        //如果有URL
        if (!string.IsNullOrEmpty(url))
        {
            ICWebText _webtext = this.GetComponent<ICWebText>();
            if (_webtext == null)
            {
                _webtext = this.gameObject.AddComponent<ICWebText>();
            }
            if (_webtext != null)
            {
                _webtext.Load(url, new CALLBACKWebLoad(OnWebResult));
            }
            return;
        }
        //如果已经传入了有效的text值,就忽略info
        if (!string.IsNullOrEmpty(Text))
        {
            Read(true);
        }
        //如果有info
        else if (Info != null && !string.IsNullOrEmpty(Info.text))
        {
            Text = Info.text;
            Read(true);
        }
    }

    protected virtual string SerialWebResult(string _text)
    {
        return _text;
    }

    void OnWebResult(bool _success, string _text)
    {
        if (_success)
        {
            // A successful download passes through SerialWebResult first, so a subclass can
            // transform it before parsing.
            Text = SerialWebResult(_text);
            Read(true);
        }
        else if (!string.IsNullOrEmpty(Text))
        {
            Read(true);
        }
        else if (Info != null && !string.IsNullOrEmpty(Info.text))
        {
            Text = Info.text;
            Read(true);
        }
    }


    void Read(bool _clean)
    {
        loaded = false;
        BeforeRead(_clean);
        if (string.IsNullOrEmpty(Text))
        {
            return;
        }

        // DefaultEncode is a static member of NLTextFile, so this setting is shared beyond this
        // component.
        NLTextFile.DefaultEncode = Encoding;
        NLTable _table = null;
        switch (CharSplite)
        {
            case BCCharSplite.csTab:
                _table = new NLTable(Text, '\n', '\t');
                break;
            case BCCharSplite.csComma:
                _table = new NLTable(Text, '\n', ',');
                break;
        }

        if (_table == null)
        {
            return;
        }

        CountLoaded = _table.Rows.Count;

        //如果没有指定关键字,就认为是表格,默认使用第一列
        if (string.IsNullOrEmpty(Key))
        {
            // The chosen column name is written back to Key, so later reads by this component keep
            // using it even if another table's first column differs.
            Key = _table.GetColumn(0);
        }

        //读取数据
        string _texkey = string.Empty;
        for (int i = 0; i < _table.Rows.Count; i++)
        {
            _texkey = _table.Rows[i][this.Key].AsString;
            // Each row is turned into an NLIni and handed to OnReadRow; its bool result is not
            // checked here.
            NLIni _rowini = _table.Rows[i].ToIni();
            this.OnReadRow(_texkey, _rowini);
        }

        AfterRead();

        // Text is cleared after parsing, so calling Read again without new text returns right
        // after BeforeRead.
        Text = string.Empty;
        Invoke("EndCheck", 1f);
    }

    void EndCheck()
    {
        this.loaded = true;
        Reading = Time.time - _last;
        // The 1000 subtracted is the one-second Invoke delay: a load started at 2.0 s whose
        // EndCheck runs at 3.5 s gives 1.5 s, so 1500 - 1000 = 500 ms.
        Reading = 1000 * (Reading) - 1000;
    }

    /// <summary>
    /// 加载信息前要处理的问题
    /// </summary>
    protected virtual void BeforeRead(bool _clean)
    {

    }

    /// <summary>
    /// 读取之后要处理的问题
    /// </summary>
    protected virtual void AfterRead()
    {

    }

    /// <summary>
    /// 处理读取到的每一行数据
    /// </summary>
    protected virtual bool OnReadRow(string _key, NLIni _ini)
    {
        Debug.Log(_key);
        return true;
    }

    /// <summary>
    /// 从资源加载文本
    /// </summary>
    public static string LoadInfoText(string _filepath)
    {
        // A missing resource gives an empty string, which makes Read stop before parsing.
        TextAsset _textaset = (TextAsset)Resources.Load(_filepath, typeof(TextAsset));
        if (_textaset != null)
        {
            return _textaset.text;
        }
        else
        {
            return string.Empty;
        }
    }
}
