/*
 * When run, starts loading the ScenseName scene asynchronously, which by default replaces the
 * loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NSScenseLoad:NSprite
{
    public string ScenseName;
    private AsyncOperation _loader;
    protected override void OnRun()
    {
        base.OnRun();
        _loader = SceneManager.LoadSceneAsync(ScenseName);
    }
}
