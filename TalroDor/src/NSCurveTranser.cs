/*
 * Moves the object at Speed units per second toward Destney, or along its forward axis while
 * Destney is exactly the zero vector.
 */
using UnityEngine;

public class NSCurveTranser : NSprite
{
    public AnimationCurve Curve;
    public Vector3 Destney = Vector3.zero;
    public float Speed = 10;
    protected virtual void Update()
    {
        Vector3 _dir = transform.forward;
        if (Destney.magnitude > 0)
        {
            _dir = (Destney - transform.position).normalized;
        }
        transform.position += _dir * Time.deltaTime * Speed;
    }
}
