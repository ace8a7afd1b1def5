/*
 * Takes an event name, a parameter and its value, yet on entry it only finishes.
 */
namespace HutongGames.PlayMaker.Actions
{
    public class UAnalUniversalCustomEvent : FsmStateAction
    {
		[RequiredField]
		public FsmString eventName;
		[RequiredField]
		public UAnalParameters parametr;
		[RequiredField]
		public FsmString parametrValue;
        public override void OnEnter()
        {
			Finish();
        }
    }
}
