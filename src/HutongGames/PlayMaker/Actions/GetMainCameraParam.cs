/*
 * Reads the main camera's half-width, half-height, aspect and position into FSM variables once on
 * entry.
 */
using UnityEngine;


namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Camera")]
  public class GetMainCameraParam : FsmStateAction
  {
    public FsmFloat XSize;
    public FsmFloat YSize;
    public FsmFloat aspect;
    public FsmVector3 Pos;

    public override void OnEnter()
    {
      Camera Cam = Camera.main;

      // For an orthographic camera, orthographicSize is half the view height, and multiplying by
      // aspect gives half the width. For example, size 5 at aspect 1.6 gives 8.
      XSize.Value = Cam.orthographicSize * Cam.aspect;
      YSize.Value = Cam.orthographicSize;
      aspect.Value = Cam.aspect;
      Pos.Value = Cam.gameObject.transform.position;

      Finish();
    }

  }
}
