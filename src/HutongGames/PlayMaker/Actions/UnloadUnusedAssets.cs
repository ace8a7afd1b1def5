/*
 * Starts unloading unreferenced assets on entry and finishes without waiting for completion.
 */
namespace HutongGames.PlayMaker.Actions
{
    public class UnloadUnusedAssets : FsmStateAction
    {
        public override void OnEnter()
        {
            UnityEngine.Resources.UnloadUnusedAssets();

            Finish();
        }
    }
}
