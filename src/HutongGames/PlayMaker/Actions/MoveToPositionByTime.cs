/*
 * Moves the owner linearly to a target position over a fixed duration, then snaps, sends FinishEv
 * and finishes. OnExit also snaps, so leaving the state early still lands the object on the
 * target.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Transform")]
  public class MoveToPositionByTime : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;

    public FsmFloat Xpos;
    public FsmFloat Ypos;
    public FsmFloat Zpos;
    public FsmFloat time;

    public FsmBool X;
    public FsmBool Y;
    public FsmBool Z;

    public FsmEvent FinishEv;

    private Vector3 StartPos;
    private Vector3 Pos;
    private float t;
    
    private GameObject go;

    public override void OnEnter()
    {

      go = Fsm.GetOwnerDefaultTarget(gameObject);
      Pos = go.transform.position;

      // An axis is replaced when its value is nonzero or its flag is set. The flag allows a target
      // of exactly 0, so Xpos 0 with X true moves x to 0.
      if (Xpos.Value != 0 || X.Value)
      {
        Pos.x = Xpos.Value;
      }

      if (Ypos.Value != 0 || Y.Value)
      {
        Pos.y = Ypos.Value;
      }

      if (Zpos.Value != 0 || Z.Value)
      {
        Pos.z = Zpos.Value;
      }
      t = 0;
      StartPos = go.transform.position;
    }

    public override void OnUpdate()
    {
      t += Time.deltaTime;
      // Progress is linear in time. With time 2, after 0.5 seconds the object is a quarter of the
      // way there.
      go.transform.position = StartPos + (t/time.Value) * (Pos - StartPos);

      if (t > time.Value)
      {
        go.transform.position = Pos;
        Fsm.Event(FinishEv);
        Finish();
      }
    }

    public override void OnExit()
    {
      go.transform.position = Pos;
    }
  }
}
