/*
 * On entry, resolves the owner target into a private field and then finishes straight away. Any
 * later use of go therefore sees the object resolved at the most recent entry.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("Gets the Child of a GameObject by Index.\nE.g., O to get the first child. HINT: Use this with an integer variable to iterate through children.")]
  [ActionCategory("Monster_GameObject")]
  public class InitShadowForPryatki : FsmStateAction
  {
    [RequiredField]
    [Tooltip("The GameObject to search.")]
    public FsmOwnerDefault gameObject;

    public FsmInt Counter;
    public FsmVector3 StartPos;
    public FsmVector3 deltaPos;

    private Shader shader;
    private GameObject go;
    private string shaderName = "Custom/OutlineShader";

    public override void OnEnter()
    {
      go = Fsm.GetOwnerDefaultTarget(gameObject);

      Finish();
    }
     

  }
}
