/*
 * Searches ParentShadow's children for one with the same name as ParentGO that also lies within
 * Distance of the owner on the XY plane. A match is stored and raises CorrectShadowFounded; if
 * nothing matches, Not is sent.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_GameObject")]
  public class PickShadowEventScript : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;

    public FsmGameObject ParentShadow;
    public FsmGameObject ParentGO;
    public FsmGameObject store;
    public FsmFloat Distance;
    public FsmEvent CorrectShadowFounded;
    public FsmEvent Not;

    public override void OnEnter()
    {
      GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
      GameObject parent = ParentShadow.Value;
      bool found = false;
      for (int i = 0; i < parent.transform.childCount; i ++)
      {
        GameObject child = parent.transform.GetChild(i).gameObject;
        // Both tests must hold. The loop continues after a match, so with several matches store
        // ends on the last one and the event is sent for each.
        if (child.name == ParentGO.Value.name && range(child.transform.position - go.transform.position) < Distance.Value)
        {
          store.Value = child;
          found = true;
          Fsm.Event(CorrectShadowFounded);
        }
      }
      if (!found) Fsm.Event(Not);
      Finish();
    }

    public float range(Vector3 V)
    {
      // Only x and y count; an offset of (3, 4, 9) gives 5.
      return Mathf.Sqrt(V.x*V.x + V.y*V.y);
    }
  }
}
