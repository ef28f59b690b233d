/*
 * Places the effect at _from facing _to and sets LenthObject's Z scale to the square root of the
 * distance: 9 units gives 3.
 */
using UnityEngine;

/// <summary>
/// 这个是在两点之间插入片遍特效，需要依赖一个缩放变形来实现，比如激光就可以使用这个模型
/// </summary>
public class NSpriteFromTo : NSprite
{
    public Transform LenthObject;//这个是长度对象，用于缩放
    public void FromTo(Vector3 _from, Vector3 _to)
    {
        transform.position = _from;
        transform.LookAt(_to);
        float _lenth = Vector3.Distance(_from, _to);
        LenthObject.localScale = new Vector3(1, 1, Mathf.Pow(_lenth, 0.5f));
    }
}
