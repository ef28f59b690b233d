/*
 * Persistent object that sets the target frame rate, samples frames per second, and forwards log
 * text to a child logger if one is found.
 */
using UnityEngine;


public class BBase : MonoBehaviour
{

	public	int	FPS;
	public	int	FPSTarget = 30;
	private	int	_FPSAmount;
	private	float	__Last;

	void Awake()
	{
		Application.targetFrameRate	= FPSTarget; 
		DontDestroyOnLoad(gameObject);	// 全局对象不允许被unload掉
		LOG	= GetComponentInChildren<BLoger>(); 
	}
	
	
	void Update () {
		_FPSAmount++; 

		if (Time.realtimeSinceStartup - __Last > 0.5f) {
			// Frames counted over a window of just over 0.5 s are doubled, so 16 frames gives an
			// FPS of 32.
			FPS	=	(int)(_FPSAmount / 0.5f); 
			__Last	=	Time.realtimeSinceStartup; 
			_FPSAmount	=	0; 
		}
	}


	/// <summary>
	/// 用于输出普通日志的静态实例。
	/// </summary>
    public static BLoger LOG;
	public	static	void	AddLog(string _log)
	{
		if (LOG != null) {
			LOG.Add(_log); 
		}
	} 


}
