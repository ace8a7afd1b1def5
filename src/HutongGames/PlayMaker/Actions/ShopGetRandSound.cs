using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class ShopGetRandSound : FsmStateAction
    {

        public FsmString clipName;

        public FsmObject storeClip;

        /// <summary>
        /// Both fields start in variable mode, so the Inspector asks for FSM variables.
        /// </summary>
        public ShopGetRandSound()
        {
            FsmString tmp0 = new FsmString();
            tmp0.UseVariable = true;
            this.clipName = tmp0;

            FsmObject tmp1 = new FsmObject();
            tmp1.UseVariable = true;
            this.storeClip = tmp1;
        }

        public override void OnEnter()
        {
            UnityEngine.AudioClip _clip = UnityEngine.Resources.Load("Shop/" + clipName) as UnityEngine.AudioClip;

            // Falls back to an empty clip, so storeClip is never left null.
            storeClip.Value = _clip != null ? _clip : new UnityEngine.AudioClip();
            Finish();
        }

    }
}
