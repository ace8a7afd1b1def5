/*
 * Copies the target's own active flag into isEnable on entry. When everyFrame is set, it copies it
 * again each frame, using the object cached on entry.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Velverel/FunnyFoods2+")]
	public class isEnubleGameObject : FsmStateAction {

		[RequiredField]
		public FsmOwnerDefault gameObject;
		
		public FsmBool everyFrame;

		public FsmBool isEnable;

		UnityEngine.GameObject go;

		public override void OnEnter ()
		{
			go = Fsm.GetOwnerDefaultTarget (gameObject);
			isEnable.Value = go.activeSelf;

			if (! everyFrame.Value)
				Finish ();
		}

		public override void OnUpdate ()
		{
			isEnable.Value = go.activeSelf;
		}
	}
}
