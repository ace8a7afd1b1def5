/*
 * Derives a randomized wait time from CorrectNumber. It may also store the owner's child named
 * after that number into storeResult. On the first round the child is always stored; on later
 * rounds it is stored only by chance, with odds that shrink as CorrectNumber grows.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("change to corr")]
  [ActionCategory("Monster_GameObject")]
  public class ChangerToCorrectNum : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;

    public FsmGameObject storeResult;

    [Tooltip("The Correct Number")]
    public FsmInt CorrectNumber;

    [Tooltip("The Wait Time")]
    public FsmFloat TimeForWait;
    
    [Tooltip("Bool for first round")]
    public FsmBool IsThisFirstRound = true;

    public override void OnEnter()
    {
      // The base time falls by 0.1 per number and is scaled by a random factor between 0.8 and
      // 1.2. For example, CorrectNumber 5 gives a base of 1.5 seconds, so the result lands between
      // 1.2 and 1.8.
      TimeForWait.Value = (2.0f - CorrectNumber.Value * 0.1f) * (0.8f + UnityEngine.Random.value * 0.4f);
      DoGetRandomChild();
      Finish();
    }

    private void DoGetRandomChild()
    {
      var go = Fsm.GetOwnerDefaultTarget(gameObject);
      
      if (go == null)
        return;
      
      int childCount = go.transform.childCount;
      if (childCount == 0)
        return;

      // The chance is 0.6 minus 0.02 per number, so CorrectNumber 5 gives 0.5. When the check
      // fails, storeResult keeps its previous value.
      if (UnityEngine.Random.value < 0.6f - CorrectNumber.Value * 0.02f || IsThisFirstRound.Value)
      {
        IsThisFirstRound.Value = false;
        // The child is looked up by name, so CorrectNumber 5 searches for "5_NUM".
        GameObject child = MgUnityExtension.FindChild(go, string.Empty + CorrectNumber.Value + "_NUM");
        if (child)
          storeResult.Value = child;
      }
      
    }
  }
}
