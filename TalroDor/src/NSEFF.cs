/*
 * Base effect sprite with empty Run and Over hooks for subclasses to fill.
 */
using UnityEngine;

public class NSEFF : NSprite
{
    public virtual void Run()
    { }
    public virtual void Over()
    { }
}
