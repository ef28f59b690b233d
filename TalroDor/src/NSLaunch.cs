/*
 * Spawns pooled copies of the ModBB sprite at a mount point. Launch starts a coroutine that picks
 * the owner's own or target mount and wraps it in a following mirror object. It then waits Delay
 * and creates Count sprites under the mirror, Duration seconds apart. Each spawn also adds a timed
 * NSprite to the mirror, which destroys the mirror after the sprite's life.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 这个是发射剂，可以发射某个特效对象
/// </summary>
public class NSLaunch : MonoBehaviour
{
    private IOwner mOwer;
    public NSprite ModBB;
    public bool AutoStart;
    public NMountType Mount;
    public bool MountTarget;
    public NSMirrType MirrSync;
    public float Delay;
    public float Duration;
    public float Count = 1;

    void Awake()
    {
        // GetComponentInParent also checks this object; with no owner, sprites launch from this
        // transform.
        mOwer = GetComponentInParent<IOwner>();
    }
    public void Launch()
    {
        if (ModBB != null)
        {
            StartCoroutine(Launcher());
        }
    }

    IEnumerator Launcher()
    {
        Transform _mountroot = transform;
        if (mOwer != null)
        {
            if (MountTarget)
            {
                _mountroot = mOwer.GetTargetMount(Mount);
            }
            else
            {
                _mountroot = mOwer.GetMount(Mount);
            }
        }
        if (_mountroot == null)
        {
            _mountroot = transform;
        }

        Transform _root = NSMountMirr.CreateMirr(_mountroot, MirrSync);
        yield return new WaitForSeconds(Delay);
        bool _new = false;
        // Count is a float, so 2.5 spawns three sprites (i = 0, 1, 2); the Duration wait also
        // follows the last spawn.
        for (int i = 0; i < Count; i++)
        {
            NSprite _bb = BPoolMan.POOL["SPRITE"].Create<NSprite>(ModBB, ref _new);
            _bb.transform.parent = _root;
            _bb.transform.localPosition = Vector3.zero;
            _bb.InitOwner(mOwer);
            NSprite _Sprite = _root.gameObject.AddComponent<NSprite>();
            // The extra 0.1 seconds keeps the mirror alive past the sprite it carries.
            _Sprite.Life = _bb.Life + 0.1f;
            _Sprite.StartMode = NSpriteStartMode.smOnEachLive;
            _Sprite.LiveMode = NSpriteLiveMode.lmByTime;
            _Sprite.DeadMode = NSpriteDeadMode.dmDestroyGameobject;
            yield return new WaitForSeconds(Duration);
        }
    }

    void OnEnable()
    {
        if (AutoStart)
        {
            Launch();
        }
    }
}
