/*
 * Loads a GameObject asset from Resources under "Prefabs/" plus the given name and stores that
 * asset reference, not an instance of it.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  public class CreateObjectFromPrefab : FsmStateAction
  {
    public FsmString prefabName;
    public FsmGameObject storeGameObject;
   
    public override void OnEnter()
    {
      storeGameObject.Value = Resources.Load("Prefabs/"+prefabName.Value) as GameObject;
      Finish();
    }
  }
}
