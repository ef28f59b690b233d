/*
 * Performs one configured action: destroying itself, or destroying, showing, hiding, cloning or
 * messaging a target. It runs when the base sprite lifecycle calls OnRun or when another component
 * calls Action directly.
 */
using UnityEngine;

public class NSAction : NSprite
{
    public NSActionType ActionType;
    public GameObject Target;
    public string Message;
    protected override void OnLive()
    {
        base.OnLive();
    }
    protected override void OnRun()
    {
        base.OnRun();
        Action();
    }
    public void Action()
    {
        // Each target-based case does nothing when Target is unassigned.
        switch (ActionType)
        {
            case NSActionType.atNone:
                { break; }
            case NSActionType.atSelfDestroy:
                { Destroy(gameObject); break; }
            case NSActionType.atDestroyTarget:
                {
                    if (Target != null) { Destroy(Target); }
                    break;
                }
            case NSActionType.atActiveTarget:
                {
                    if (Target != null) { Target.SetActive(true); }
                    break;
                }
            case NSActionType.atDisactiveTarget:
                {
                    if (Target != null) { Target.SetActive(false); }
                    break;
                }
            case NSActionType.atObjectCreate:
                {
                    if (Target != null)
                    {
                        // The clone becomes a sibling of this object; position is set after
                        // parenting and in world space, so the new parent doesn't offset it.
                        GameObject _go = Instantiate(Target);
                        _go.transform.parent = transform.parent;
                        _go.transform.position = transform.position;
                    }
                    break;
                }
            case NSActionType.atMessageSend:
                {
                    if (Target != null)
                    {
                        // DontRequireReceiver means a target with no method of that name is not an
                        // error.
                        Target.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                }
        }
    }
}
