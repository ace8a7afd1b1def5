/*
 * Walks down the hierarchy from the owner, stepping into one child for each entry in childIndexes.
 * The object reached at the end goes into store. An empty childIndexes array stores the owner
 * itself.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("Gets the Child of a GameObject by Index.\nE.g., O to get the first child. HINT: Use this with an integer variable to iterate through children.")]
  [ActionCategory("Monster_GameObject")]
  public class GetChildNumNum : FsmStateAction
  {
    [Tooltip("The GameObject to search.")]
    [RequiredField]
    public FsmOwnerDefault gameObject;

    [Tooltip("The index of the child to find.")]
    [RequiredField]
    public FsmInt[] childIndexes;

    [RequiredField]
    [Tooltip("Store the child in a GameObject variable.")]
    [UIHint(UIHint.Variable)]
    public FsmGameObject store;

   public override void OnEnter()
    {
      store.Value = DoGetChildNum(Fsm.GetOwnerDefaultTarget(gameObject));
      Finish();
    }

    private GameObject DoGetChildNum(GameObject go)
    {
      foreach (var ind in this.childIndexes)
      {
        // Each index wraps by the current level's child count. For example, index 5 on an object
        // with 3 children selects child 2.
        go = go.transform.GetChild(ind.Value % go.transform.childCount).gameObject;
      }
      return go;
    }

  }
}
