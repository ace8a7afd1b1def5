/*
 * Samples the chosen mouse button's pressed state through InputMT on entry and again on every
 * update, writing it to a bool. The action calls no Finish, so it keeps polling for as long as its
 * state is active.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [Tooltip("Gets the pressed state of the specified Mouse Button and stores it in a Bool Variable. See Unity Input Manager doc.")]
  [ActionCategory(ActionCategory.Input)]
  public class GetMouseButtonWithOnEnter : FsmStateAction
  {
    [RequiredField]
    public MouseButton button;
    [UIHint(UIHint.Variable)]
    [RequiredField]
    public FsmBool storeResult;

    public override void Reset()
    {
      this.button = MouseButton.LeftMouse;
      this.storeResult = null;
    }

    public override void OnEnter()
    {
      // Reading on entry makes the bool valid from the first frame, before any OnUpdate runs.
      this.storeResult.Value = InputMT.GetMouseButton((int) button);
    }

    public override void OnUpdate()
    {
      this.storeResult.Value = InputMT.GetMouseButton((int) button);
    }
  }
}
