/*
 * Provides one container object for sprites. ROOT returns the stored instance or creates a new
 * __SPRITEROOT object, and Awake makes any waking NSpriteRoot the stored one.
 */
using UnityEngine;

/// <summary>
/// 这个是Sprite对象的根节点，用于简称渲染面片的容器
/// </summary>
public class NSpriteRoot : MonoBehaviour
{
    private static NSpriteRoot mROOT;
    public static NSpriteRoot ROOT
    {
        get
        {
            if (mROOT == null)
            {
                GameObject _go = new GameObject("__SPRITEROOT");
                mROOT = _go.AddComponent<NSpriteRoot>();
            }
            return mROOT;
        }
    }
    void Awake()
    {
        mROOT = this;
    }
}
