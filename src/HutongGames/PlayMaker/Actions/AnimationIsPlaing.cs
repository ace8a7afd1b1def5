/*
 * Reports whether the Animation component on the owner object is playing. The result goes into an
 * FSM bool once on entry, or again on every update when EveryFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Animation")]
  [Tooltip("Verification is anim plaing")]
  public class AnimationIsPlaing : FsmStateAction
  {
    [RequiredField]
    [Tooltip("The GameObject Clicked")]
    public FsmOwnerDefault gameObject;

    [Tooltip("bool for store result")]
    [RequiredField]
    public FsmBool isPlaying;

    public FsmBool EveryFrame;

    /// <summary>
    /// Resolved once in OnEnter so that OnUpdate can reread the same object's Animation each frame.
    /// </summary>
    private GameObject go;

    public override void OnEnter()
    {
      go = Fsm.GetOwnerDefaultTarget(gameObject);
      isPlaying.Value = go.GetComponent<Animation>().isPlaying;
      if (!EveryFrame.Value)
      {
        Finish();
      }
    }

    public override void OnUpdate()
    {
      if (EveryFrame.Value)
      {
        isPlaying.Value = go.GetComponent<Animation>().isPlaying;
      }
    }
  }
}
