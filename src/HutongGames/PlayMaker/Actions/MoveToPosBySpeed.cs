/*
 * Moves the owner in a straight line at constant speed to a target position, then snaps to it and
 * sends FinishEv.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Transform")]
  public class MoveToPosBySpeed : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;

    public FsmFloat Xpos;
    public FsmFloat Ypos;
    public FsmFloat Zpos;
    public FsmFloat speed;

    public FsmEvent FinishEv;

    private Vector3 StartPos;
    private Vector3 Pos;
    private float t;
    private float time;
    private GameObject go;
    
    public float range(Vector3 A)
    {
      return Mathf.Sqrt(A.x*A.x + A.y*A.y + A.z*A.z);
    }

    public override void OnEnter()
    {
      go = Fsm.GetOwnerDefaultTarget(gameObject);
      Pos = go.transform.position;

      // A zero value leaves that axis at the object's current coordinate. Only nonzero values
      // replace it.
      if (Xpos.Value != 0)
      {
        Pos.x = Xpos.Value;
      }

      if (Ypos.Value != 0)
      {
        Pos.y = Ypos.Value;
      }

      if (Zpos.Value != 0)
      {
        Pos.z = Zpos.Value;
      }
      
      StartPos = go.transform.position;
      // The duration is distance divided by speed. For example, a target 6 units away at speed 2
      // takes 3 seconds.
      time = range(Pos-StartPos )/speed.Value;
      t = 0;
    }

    public override void OnUpdate()
    {
      
      t += Time.deltaTime;
      // On the last frame t/time can exceed 1, and the check below then snaps the object exactly
      // onto Pos.
      go.transform.position = StartPos + (t/time)*(Pos - StartPos);

      if (t > time)
      {
        go.transform.position = Pos;
        Fsm.Event(FinishEv);
      }
    }
  }
}
