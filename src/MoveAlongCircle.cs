/*
 * Orbits the target around Center at radius R: each frame it turns about its forward axis by Speed
 * * 360 * delta degrees, then sits R along its up direction.
 */
using UnityEngine;

public class MoveAlongCircle : MoveAlongBase
{
    //圆的半径
    public float R = 0f;
    //圆心
    public Vector3 Center = new Vector3();

    public override void Reset()
    {
        base.Reset();
    }

    protected override void ApplyDelta(float delta)
    {
        delta *= 360;
        Quaternion deltaRot = Quaternion.Euler(-mTarget.forward * GetSpeed() * delta);
        SetRotation(GetRotation() * deltaRot);
        SetPosition(Center + mTarget.up * R);
    }
}
