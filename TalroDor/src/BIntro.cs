/*
 * Prepares the attached video player, starts playback once preparation completes, and loads the
 * scene named by sceneName when playback reaches its end.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class BIntro : MonoBehaviour 
{
	public	string	sceneName; 

	VideoPlayer	VP;

	bool	hasPlayed;

	void	Awake()
	{
		VP=	GetComponent<VideoPlayer>();
		hasPlayed	=	false; 
	}

	// Use this for initialization
	void Start()
	{
		VP.loopPointReached += OnVideoEnd; 		// 播放结束时的操作
		VP.prepareCompleted	+= OnVideoPrepare; 	// 视频文件预读取完成后的操作
		VP.Prepare();
	}
	
	void OnVideoEnd(VideoPlayer _vp)
	{
			SceneManager.LoadScene(sceneName); 
	}

	void	OnVideoPrepare(VideoPlayer _vp)
	{
		_vp.Play();
	}
}
