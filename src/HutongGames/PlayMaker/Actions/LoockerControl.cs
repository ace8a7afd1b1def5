/*
 * Sets lookObject to the owner's transform on every Looker found on Vedro or its active children,
 * then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("Verification Correct Number Click")]
  [ActionCategory("Monster_GameObject")]
  public class LoockerControl : FsmStateAction
  {
    [RequiredField]
    [Tooltip("The GameObject Clicked")]
    public FsmOwnerDefault gameObject;

    public FsmGameObject Vedro;
    
    private GameObject go;

    public override void OnEnter()
    {
      go = Fsm.GetOwnerDefaultTarget(gameObject);
      Looker[] lookers = Vedro.Value.GetComponentsInChildren<Looker>();
      foreach (Looker look in lookers)
      {
        look.lookObject = go.transform;
      }
      Finish();
    }

  }
}
