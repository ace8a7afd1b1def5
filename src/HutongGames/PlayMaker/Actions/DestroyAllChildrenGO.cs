/*
 * Destroys every child of the owner object on entry, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("Verification is anim plaing")]
  [ActionCategory("Monster_GameObject")]
  public class DestroyAllChildrenGO : FsmStateAction
  {
    
    public FsmOwnerDefault gameObject;

    public override void OnEnter()
    {
      var go = Fsm.GetOwnerDefaultTarget(gameObject);
      var childCount = go.transform.childCount;
      if (childCount > 0)
      {
        // Destroy takes effect at the end of the frame. The child count and indices therefore stay
        // stable while this loop runs.
        for (int i = childCount - 1; i >= 0; i --)
        {
          var child = go.transform.GetChild(i).gameObject;
          UnityEngine.Object.Destroy(child);
        }
      }
      Finish();
    }

  }
}
