/*
 * Builds a Vector2 from x and y and stores it; any exception is discarded, and the action still
 * finishes.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Vector2")]
	[Tooltip("Verification is anim plaing")]
	public class SetVector2 : FsmStateAction
	{
		public FsmVector2 Vector;
		public FsmFloat x;
		public FsmFloat y;
		public override void OnEnter ()
		{
			try
			{
				Vector.Value = new UnityEngine.Vector2(x.Value,y.Value);
			}
			catch
			{}
			Finish();
		}
	}
}
