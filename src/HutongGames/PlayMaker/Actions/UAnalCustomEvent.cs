/*
 * Takes an event name, but on entry it only finishes.
 */
namespace HutongGames.PlayMaker.Actions
{
    public class UAnalCustomEvent : FsmStateAction
    {
        public FsmString eventName;
		public override void OnEnter ()
        {
			Finish();
        }
    }
}
