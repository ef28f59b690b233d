/*
 * Keeps one scene loader alive across scene loads and loads scenes asynchronously, with optional
 * start, progress and completion callbacks. Awake destroys any later copy, so instance stays the
 * first one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class BScene : MonoBehaviour {
    public static BScene instance;

    private AsyncOperation async = null;
    [Tooltip("当前场景名字")]
    public string currentScene;

    void Awake() {
        if (instance != this && instance != null){
            GameObject.Destroy(gameObject);
            }
        else {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    public void LoadScene(string _sceneName, UnityAction _loadStart = null, UnityAction _loading = null, UnityAction _loadComplete = null) {
        StartCoroutine(SyncLoadScene(_sceneName, _loadStart, _loading, _loadComplete));
    }
    IEnumerator SyncLoadScene(string _sceneName, UnityAction _loadStart = null, UnityAction _loading = null, UnityAction _loadComplete = null) {
        if (_loadStart != null) _loadStart();
        async = SceneManager.LoadSceneAsync(_sceneName);
        if (async != null) {
            while (!async.isDone) {
                if (_loading != null) _loading();
                // _loading runs about every 0.1 seconds until the load completes, not every frame.
                yield return new WaitForSeconds(0.1f);
            }
        }
        if (_loadComplete != null) _loadComplete();
        async = null;
        // Updated only after the load completes. This object survives the load because of
        // DontDestroyOnLoad.
        currentScene = _sceneName;
    }
}
