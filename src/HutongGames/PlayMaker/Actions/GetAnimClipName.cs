/*
 * Copies the animName field into Store on entry and finishes. No Animation component is read, so
 * Store receives exactly what animName holds.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Animation")]
  [Tooltip("Not Work With -1 Speed!!!")]
  public class GetAnimClipName : FsmStateAction
  {
    [Tooltip("Game Object to play the animation on.")]
    [RequiredField]
    public FsmOwnerDefault gameObject;

    [Tooltip("The name of the animation to play.")]
    [UIHint(UIHint.Animation)]
    public FsmString animName;

    public FsmString Store;


    public override void OnEnter()
    {
      Store.Value = animName.Value;
      Finish();
    }


  }
}
