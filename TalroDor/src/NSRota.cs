/*
 * Spins the object about its local Axis at Speed degrees per second while running; Speed 10 with a
 * 0.02 fixed step turns 0.2 degrees per step.
 */
using UnityEngine;

public class NSRota : NSprite
{
    public Vector3 Axis = Vector3.up;
    public float Speed = 10;
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (!__Runing)
        { return; }
        Quaternion _rota = Quaternion.AngleAxis(Speed * Time.fixedDeltaTime, Axis);
        transform.rotation *= _rota;
    }
}
