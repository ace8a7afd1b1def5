/*
 * Advances Counter, looks up the matching numbered shadow object under the owner, and moves
 * StolShadow to its position.
 */
using UnityEngine;
namespace HutongGames.PlayMaker.Actions
{
	
	[ActionCategory("Monster_GameObject")]
	[Tooltip ("Verification Correct Number Click")]
	public class ShadowController : FsmStateAction
	{
		
		[RequiredField]
		[Tooltip ("The GameObject With All Other GObjs")]
		public FsmOwnerDefault ParentShadowGObj;
		public FsmInt NeededNum;
		public FsmInt Counter;
		GameObject go;
		public FsmGameObject TargetShadow;
		public FsmGameObject StolShadow;
		
		
		
		public override void OnEnter ()
		{
			go = Fsm.GetOwnerDefaultTarget (ParentShadowGObj);	
			Counter.Value ++;
			// Counter is incremented before the lookup, so a Counter of 2 on entry searches for
			// "3thShadow".
			TargetShadow.Value = go.FindChild (Counter.Value + "thShadow");
			StolShadow.Value.transform.position = TargetShadow.Value.transform.position;
			
			Finish();
		}
		
	}
}
