/*
 * Sets the alpha of each listed object's renderer material color to one shared value clamped to
 * 0..1. It does this once on entry, or on every update when everyFrame is true.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Caltavel_UniAction")]
  public class Caltavel_SetAlphaVar : FsmStateAction
  {
    public FsmGameObject[] objs;
    public FsmFloat alpha;
    public FsmBool everyFrame;

    public override void OnEnter()
    {
      SetAlpha();
      if (!everyFrame.Value)
      {
        Finish();
      }
    }

    public override void OnUpdate()
    {
      SetAlpha();
    }

    public void SetAlpha()
    {
      // The clamp is written back into the FSM variable itself, so a value of 1.4 is stored as 1
      // for later readers.
      if (alpha.Value > 1)
      {
        alpha.Value = 1;
      }
      if (alpha.Value < 0)
      {
        alpha.Value = 0;
      }

      for (int i = 0; i < objs.Length; i++)
      {
        GameObject go = objs[i].Value;
        // Color is a struct, so the copy is edited and then assigned back to the material.
        Color col = go.GetComponent<Renderer>().material.color;
        col.a = alpha.Value;
        go.GetComponent<Renderer>().material.color = col;
      }
    }
  }
}
