/*
 * In-game debug console. Log filters messages by level and by switches, keeps a short on-screen
 * queue, and also appends every accepted node to LogCash. A coroutine started in Awake creates the
 * log file, then wakes every DeletingDuration seconds. On each wake it drops one on-screen entry
 * and moves LogCash into a batch. It builds that batch into text over several frames and appends
 * it to the file. OnGUI draws a toggle button and, when debugging is on, the controls, the system
 * info and the queued entries.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BDebug : MonoBehaviour
{
	public enum DebugType
	{
		dtLog		=	1, 
		dtWarning	=	2, 
		dtError		=	3, 
		dtSuccess	=	4, 
	}

	/// <summary>
	/// Verbosity threshold: a message passes only when its level is at or below this value.
	/// </summary>
	public static	int	m_CurrentLevel	=	5; 
	private static	int iCOUNT		=	0;

	
	public class EGDebugNode
	{
		public DebugType	Type;
		public int			Index;
		public string		LogString; 
		public string		ObjName;
		public GameObject	From; 
		
		public Vector3		ObjPos;
		public int			Lines;
		public int			Level;

		public float		LogTime;
		public string		Param;

		public EGDebugNode(int _index, DebugType _type, string _log, GameObject _from)
		{
			Index 		=	_index; 
			Type		=	_type; 
			LogString	=	_log; 
			From		=	_from; 

			// From must be non-null, since its name and position are read here.
			ObjName	=	From.name; 
			ObjPos	=	From.transform.position; 
			LogTime	=	Time.time; 
		}
		
		public override string ToString ()
		{
			return	string.Format ("{0:D4} [{1:N3}]:\t[{2}]_{3}:{4}<<{5}", Index, LogTime, Type.ToString(), LogString, Param, ObjName);
		}

	}
	
	
	/// <summary>
	/// Logs holds what is drawn on screen. LogCash collects every accepted node until it is written
	/// to the file.
	/// </summary>
	private static	Queue<EGDebugNode>	Logs	=	new Queue<EGDebugNode> (); 
	private static	List<EGDebugNode>	LogCash	=	new List<EGDebugNode> ();
	public	static	bool	LogTrancing = true; 
	public	float	DeletingDuration	=	15f; 
	public	float	AutoSaveDuration	=	10f; 

	public	class EGDictionaryDebuger
	{
		public	object[]	Values; 
		public	byte[]		Keys; 
		
		public	EGDictionaryDebuger(Dictionary<byte, object>	Params)
		{
			
			// Keys and Values are filled from the same dictionary, so index i in Keys pairs with
			// index i in Values.
			byte[]		rKeys	=	new byte[Params.Keys.Count]; 
			Params.Keys.CopyTo(rKeys, 0); 
			Keys	=	rKeys; 
			
			object[]	rValues	=	new object[Params.Values.Count]; 
			Params.Values.CopyTo(rValues, 0); 
			Values	=	rValues; 
		}
	}
	
	
	public	class EGHashDebuger
	{
		public	object[]	Values; 
		public	object[]	Keys; 
		
		public	EGHashDebuger(Hashtable Params)
		{
			
			object[]		rKeys	=	new object[Params.Keys.Count]; 
			Params.Keys.CopyTo(rKeys, 0); 
			Keys	=	rKeys; 
			
			object[]	rValues	=	new object[Params.Values.Count]; 
			Params.Values.CopyTo(rValues, 0); 
			Values	=	rValues; 
		}
	}
	
	
	public	class EGSystemInfo
	{
		public	static	string	m_DeviceInfo	=	string.Empty; 
		public	static	string	m_CPUInfo	=	string.Empty; 
		public	static	string	m_GraphicsInfo	=	string.Empty; 
		public	static	string	m_MemorySize	=	string.Empty;
		private static	string	m_SystemInfo	=	string.Empty; 
		
		public	EGSystemInfo()
		{
		}
		
		public	static	string	GetSystemInfo()
		{
			
			// Built once on the first call and cached for the rest of the run.
			if (string.IsNullOrEmpty(m_SystemInfo))
			{

				m_DeviceInfo	=	SystemInfo.operatingSystem; 
				m_GraphicsInfo	=	SystemInfo.graphicsDeviceVendor + "_" + SystemInfo.graphicsDeviceName; 
				m_CPUInfo		=	SystemInfo.processorType	+ "_CoreX" + SystemInfo.processorCount; 
				m_MemorySize	=	 "RAM:" + SystemInfo.systemMemorySize.ToString() + "M GRAM:" + SystemInfo.graphicsMemorySize.ToString() + "M TextureSize:" + SystemInfo.maxTextureSize.ToString();
				
				m_SystemInfo	=	string.Format("{0}\n{1}\n{2}\n{3}", m_DeviceInfo, m_CPUInfo, m_GraphicsInfo, m_MemorySize); 
				
			}
			
			return	m_SystemInfo; 
		}
	}
	
	
	IEnumerator SyncDeleting()
	{
		
		List<EGDebugNode>	tempCash	=	new List<EGDebugNode>(); 

		//	Save Log File
		if (SaveToFile) {
			// The log path is a file path held in a DirectoryInfo, so Parent is the folder that
			// must exist before the file is created.
			if (!m_LogFileDirtInfo.Parent.Exists) {
				m_LogFileDirtInfo.Parent.Create(); 
			}
			File.Create(m_LogFileDirtInfo.FullName).Close();
			yield	return	0;
		}

		float	LastSaveTime	=	Time.time; 

		while (true) {

			yield	return new WaitForSeconds(DeletingDuration); 

            if (LogTrancing) {

                if (Logs.Count >= 1) {
                    Logs.Dequeue();
                }

				//	异步擦除机制，防止异常卡顿
				if ((Time.time - LastSaveTime) > AutoSaveDuration) {
					// Once AutoSaveDuration has passed since the coroutine started, LogCash is
					// moved into the batch whenever the previous batch has been written.
					if (tempCash.Count < 1) {
						tempCash.AddRange(LogCash); 
						LogCash.Clear(); 
					}
				}


				if (tempCash.Count > 0) {
					int	Count	=	0; 
					string	SaveString	=	string.Empty;
					foreach(var token in tempCash)
					{
						if (token==null)	continue; 
						SaveString	=	SaveString + token.ToString() + "\n"; 
						Count++; 
						
						// Yields after every 5 nodes so that building a large batch is spread
						// across frames.
						if (Count % 5==0)
						{
							yield	return	0; 
						}
					}

					//	Save Log File
					if (SaveToFile) {
						try{
						
							using (FileStream	fs	=	File.Open(m_LogFileDirtInfo.FullName, FileMode.Append))
							using (StreamWriter	sw	=	new StreamWriter(fs))
							{
								sw.WriteLine(SaveString); 
							}

						} catch(Exception) {
							// On a write failure, continue skips the Clear, so the same batch is
							// rebuilt and retried on the next wake.
							continue;
						}

					}
					tempCash.Clear(); 
				}

			}

		}
	}
	
	public	static	void	Log(string log, GameObject o)
	{
		BDebug.Log(BDebug.DebugType.dtLog, 5, log, o);
	}
	
	/// <summary>
	/// Every check must pass before a node is made. For example, a level 5 message passes at the
	/// default threshold of 5 but is dropped after one LessDetails.
	/// </summary>
	public	static	EGDebugNode	Log(BDebug.DebugType type, int level, string log, GameObject obj)
	{
		if (mInstance == null)	return	null; 
		if (!mInstance.Debuging)	return 	null; 
		if (!LogTrancing)	return	null; 
		if (level > m_CurrentLevel)	return	null; 


        // Trimming happens before the enqueue, so the on-screen queue holds at most 16 nodes.
        if (Logs.Count > 15) {
		    Logs.Dequeue ();
        }
		

		EGDebugNode node	= new EGDebugNode(iCOUNT++, type, log, obj); 
		Logs.Enqueue(node);
		LogCash.Add(node); 

		return	node; 
	}

	public static void	MoreDetails()
	{
		m_CurrentLevel++; 
	}

	public static void	LessDetails()
	{
		// The threshold is clamped at 0, while MoreDetails has no upper bound.
		m_CurrentLevel--; 
		if (m_CurrentLevel < 0) {
			m_CurrentLevel = 0; 
		}
	}

	public static BDebug	mInstance;
	void	Awake()
	{
		mInstance	=	this; 

		if (SaveToFile) {
			// The path is persistentDataPath, then LogFilePath, then "/Log", the current file time
			// and ".log". It is set before the coroutine starts, which reads it.
			m_LogFileDirtInfo	=	new DirectoryInfo (Application.persistentDataPath + LogFilePath + "/Log" + DateTime.Now.ToFileTime().ToString() + ".log"); 
		}
		
		StartCoroutine(SyncDeleting());
	}
	
	private Rect DebugButtonRect;

    /// <summary>
    /// 是否渲染Debug界面
    /// </summary>
    public bool Debuging;
	public	string	LogFilePath;
	public	string	LogFileUploadURL;
	public	bool	SaveToFile;
	DirectoryInfo	m_LogFileDirtInfo;
	void Start() {

		// A 160 by 60 button centered at the top edge of the screen.
		DebugButtonRect = new Rect( Screen.width / 2f - 80, 0, 160, 60);
	}
	
	void OnGUI() {
		if (!Debuging) {
			if (GUI.Button(DebugButtonRect, "V")) {
				Debuging = true; 
			}
		} else {
			if (GUI.Button(DebugButtonRect, "A")) {
				Debuging = false; 
			}
		}

		if (!Debuging)	return; 

		GUILayout.BeginHorizontal(); 
		if (GUILayout.Button("Clear Logs")) {
			Logs.Clear();
		}

		if (LogTrancing) {
			if (GUILayout.Button("LogTrancing")) {
				LogTrancing	=	false; 
			}
		} else {
			if (GUILayout.Button("LogStoping")) {
				LogTrancing	=	true;  
			}
		}

		if (GUILayout.Button(" << ")) {
			LessDetails(); 
		}
		
		GUILayout.Label("DBLvl:" + m_CurrentLevel.ToString());

		if (GUILayout.Button(" >> ")) {
			MoreDetails(); 
		}
		GUILayout.EndHorizontal(); 

		GUILayout.Label (EGSystemInfo.GetSystemInfo()); 
		foreach (var node in Logs)
		{
			string ret = string.Empty; 
			Color	cc	=	Color.white; 
			// The color follows the node type, and unknown types stay white.
			switch (node.Type)
			{
			case BDebug.DebugType.dtLog:
				cc	=	Color.cyan;
				ret	=	"Log "; 
				break; 
				
			case BDebug.DebugType.dtWarning:
				cc	=	Color.yellow; 
				ret	=	"warn"; 
				break;

			case BDebug.DebugType.dtError:
				cc	=	Color.red; 
				ret	=	"ERR"; 
				break; 

			case BDebug.DebugType.dtSuccess:
				cc	=	Color.green; 
				ret	=	"O  K"; 
				break; 
			}

			GUI.color	=	cc;

			string lines = "[" + ret + "]:"; 
			if (node.From!=null && node.From.activeSelf) {
				lines	=	lines	+ node.ObjName + "<<<" + node.LogString; 
			} else {
				lines	=	lines	+ node.ObjName + "<<<" + node.LogString; 
			}
			
			GUILayout.Label (node.ToString()); 
		}

		// Restores the color so later GUI drawing is not tinted by the last entry.
		GUI.color	=	Color.white; 
		
	}
	
	
	
}
