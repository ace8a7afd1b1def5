/*
 * Moves the owner object along a drifting wobble path. Each frame it adds a constant velocity step
 * and a fresh sine/cosine offset. The previous frame's offset is removed first, so the oscillation
 * stays bounded instead of accumulating.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Transform")]
  public class Bubbles_FlyingBubble : FsmStateAction
  {
    public FsmOwnerDefault owner;
    public FsmFloat xspd;
    public FsmFloat yspd;
    public FsmFloat xa;
    public FsmFloat ya;
    public FsmFloat xt;
    public FsmFloat yt;

    private GameObject go;
    private Vector3 pos;
    private Vector3 dPos;
    private float t;
    /// <summary>
    /// Offset applied on the previous frame. Subtracting it before adding the new one keeps the
    /// wobble within xa and ya of the drifting base position.
    /// </summary>
    private Vector3 sinPos = Vector3.zero;

    public override void OnEnter()
    {
      go = Fsm.GetOwnerDefaultTarget(owner);

      pos = go.transform.position;
    }

    public override void OnUpdate()
    {
      pos = go.transform.position;
      float dt = Time.deltaTime;
      t += dt;
      pos -= sinPos;
      dPos = new Vector3(xspd.Value * dt, yspd.Value * dt, 0);

      // With xt = 1 and xa = 0.5, the x offset swings between -0.5 and 0.5 once every 2π seconds.
      sinPos = new Vector3(Mathf.Sin(t / xt.Value) * xa.Value, Mathf.Cos(t / yt.Value) * ya.Value, 0);
      pos += dPos + sinPos;

      go.transform.position = pos;
    }
  }
}
