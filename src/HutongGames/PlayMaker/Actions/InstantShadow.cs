/*
 * Each entry instantiates one copy of the template under the owner container. Copies are laid out
 * in a row spaced by Distance, and for more than three items the row wraps once onto a second row.
 * StartPosition and isSdvig are FSM variables updated here, so later entries continue the layout.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("Verification Correct Number Click")]
  [ActionCategory("Monster_GameObject")]
  public class InstantShadow : FsmStateAction
  {
    [RequiredField]
    [Tooltip("The GameObject With All Other GObjs")]
    public FsmOwnerDefault gameObject;

    public FsmGameObject GOForInstantiate;
    public FsmInt NeededNum;
    public FsmInt Counter;
    public FsmVector3 StartPosition;
    public FsmVector3 scale;
    public FsmFloat Distance;
    public FsmBool isSdvig = false;

    public override void OnEnter()
    {
      var prefab = GOForInstantiate.Value;
      var container = Fsm.GetOwnerDefaultTarget(gameObject);

      var go = Object.Instantiate<GameObject>(prefab);
      
      go.transform.position = StartPosition.Value;
      // Names count upward as Counter falls; NeededNum 6 with Counter 6 gives "0thShadow".
      go.name = "" + (NeededNum.Value - Counter.Value) + "thShadow";
      // Assigning the parent keeps the world position set above. localScale is applied after
      // parenting, so the scale is relative to the container.
      go.transform.parent = container.transform;
      go.transform.localScale = scale.Value;
      go.SetActive(true);
      
      StartPosition.Value += new Vector3(Distance.Value, 0, 0);
      
      // With NeededNum 6, the wrap happens on the first entry where Counter is below 4. Integer
      // math gives (6 - 1) / 2 + 1 = 3, so the next position moves back 3 Distance in x and down
      // one Distance in y. isSdvig then blocks any second wrap.
      if (NeededNum.Value > 3 && Counter.Value < ((NeededNum.Value / 2) + 1) && !isSdvig.Value)
      {
        StartPosition.Value -= new Vector3(Distance.Value * ((NeededNum.Value - 1)/2 + 1) , Distance.Value, 0);
        isSdvig.Value = true;
      }

      Finish();
    }
  }
}
