/*
 * While Counter is positive, each entry spawns one copy of the template under the owner,
 * decrements Counter, and moves StartPosition 20 units along z for the next copy. Once Counter is
 * zero or below, it sends LastInstantiate instead.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("Verification Correct Number Click")]
  [ActionCategory("Monster_GameObject")]
  public class InstantiateGameObjForSecondGameAction : FsmStateAction
  {
    public FsmOwnerDefault gameObject;

    [RequiredField]
    [Tooltip("The GameObject With All Other GObjs")]
    public FsmGameObject GOForInstantiate;
    
    public FsmInt NeededNum;
    public FsmInt Counter;
    public FsmVector3 StartPosition;
    public FsmEvent LastInstantiate;

    public override void OnEnter()
    {
      var prefab = GOForInstantiate.Value; 
      var parent = Fsm.GetOwnerDefaultTarget(gameObject);
      
      if (Counter.Value > 0)
      {
        var go = Object.Instantiate<GameObject>(prefab);
        go.transform.position = StartPosition.Value;
        go.SetActive(true);
        Counter.Value--;
        // Vector3 is a struct, so the value is copied, edited and written back to the FSM
        // variable.
        Vector3 temp = StartPosition.Value;
        temp.z += 20;
        StartPosition.Value = temp;
        // Parenting after positioning keeps the world position assigned above.
        go.transform.parent = parent.transform;
        
      }
      else
      {
        Fsm.Event(LastInstantiate);
      }
        
        
      Finish();
    }
    
    
    
  }
}
