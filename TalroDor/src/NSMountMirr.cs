/*
 * Creates free-standing follower objects under the sprite root. Each frame they copy position,
 * rotation or scale from a tracked transform, as chosen by the NSMirrType flags given to SetMirr.
 */
using UnityEngine;

/// <summary>
/// Mirr 镜面，可以用来指定跟踪对象的和插入对象的关系
/// </summary>
public class NSMountMirr : MonoBehaviour
{
    private Transform Who;
    private NSMirrType MT;

    public void SetMirr(Transform _who, NSMirrType _mt)
    {
        Who = _who;
        MT = _mt;
    }

    void Update()
    {
        if (MT == 0)
        { return; }
        // Flags combine bitwise, so position plus rotation syncs both, and zero syncs nothing.
        if ((MT & NSMirrType.mtPositionSync) == NSMirrType.mtPositionSync)
        { transform.position = Who.position; }
        if ((MT & NSMirrType.mtRotaSync) == NSMirrType.mtRotaSync)
        { transform.rotation = Who.rotation; }
        if ((MT & NSMirrType.mtScaleSync) == NSMirrType.mtScaleSync)
        { transform.localScale = Who.localScale; }
    }

    public static Transform CreateMirr(Transform _who, NSMirrType _mt)
    {
        if (_who == null)
        { return null; }
        GameObject _go = new GameObject("Mirr_" + _who.name);
        _go.transform.position = _who.transform.position;
        _go.transform.rotation = _who.transform.rotation;
        _go.transform.localScale = _who.transform.localScale;
        NSMountMirr _sm = _go.AddComponent<NSMountMirr>();
        _sm.SetMirr(_who, _mt);
        // Parenting comes after the copies; assigning transform.parent keeps the world position
        // and rotation just set.
        _go.transform.parent = NSpriteRoot.ROOT.transform;
        return _go.transform;
    }
}
