/*
 * Stores the InAppProducts count of bought products into an int on entry, without calling Finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  public class MG_GetCountBoughtProducts : FsmStateAction
  {
    public FsmInt boughtProducts;

    public override void OnEnter()
    {
      boughtProducts.Value = InAppProducts.Instance.GetCountBoughtProducts();
    }
  }
}
