/*
 * Loads an audio clip by name from the Shop resources folder and stores it, falling back to an
 * empty clip when loading fails.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class ShopGetRandSound : FsmStateAction
    {

        public FsmString clipName;

        public FsmObject storeClip;

        public ShopGetRandSound()
        {
            // Both fields default to variable mode, so they bind to FSM variables.
            this.clipName = new FsmString { UseVariable = true };
            this.storeClip = new FsmObject { UseVariable = true };
        }

        public override void OnEnter()
        {
            UnityEngine.AudioClip clip = UnityEngine.Resources.Load("Shop/" + clipName) as UnityEngine.AudioClip;

            storeClip.Value = clip != null ? clip : new UnityEngine.AudioClip();
            Finish();
        }

    }
}
