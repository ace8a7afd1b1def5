/*
 * Picks a random start point just outside the left, bottom or right edge of an x-by-y area. It
 * stores the point with depth z and sets flags telling which side was chosen.
 */
using UnityEngine;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Vector3")]
	[Tooltip("change to corr")]
	public class StartPosForPryatki : FsmStateAction
	{
		[RequiredField]
		public FsmFloat x;
		[RequiredField]
		public FsmFloat y;
		[RequiredField]
		public FsmFloat lx;
		[RequiredField]
		public FsmFloat ly;
		[RequiredField]
		public FsmFloat z;
		[RequiredField]
		public FsmVector3 StoreVector;
		public FsmBool Bottom;
		public FsmBool Right;
		public override void OnEnter ()
		{
			float xy = x.Value + y.Value * 2;
			// v is one side's share of the combined left, bottom and right length. For x=4 and
			// y=2, v=0.25, so random below 0.25 picks left, 0.25 to 0.75 picks bottom, and
			// anything above picks right.
			float v = y.Value / xy;
			float random = Random.value;
			float Vx;
			float Vy;
			if (random < v) 
			{
				Vx = -x.Value/2 - lx.Value;
				Vy = (-random / v * y.Value + y.Value * 0.5f) * 0.5f - 0.1f * y.Value;
				Bottom.Value = false;
				Right.Value = false;
			} 
			else if (random < 1 - v) 
			{
				Vy = -y.Value/2 - ly.Value;
				float  leftx = (random - v) / (1 - 2*v);
				// leftx maps the middle band to 0..1 across the bottom. With v=0.25, a random of
				// 0.5 gives leftx 0.5, Vx 0, and Right false.
				Vx = (-x.Value/2 + leftx * x.Value) * 0.8f;
				Bottom.Value = true;
				if (leftx > 0.5f)
				{
					Right.Value = true;
				}
				else 
				{
					Right.Value = false;
				}
				
			} 
			else 
			{
				Vx = x.Value/2 + lx.Value;
				random = 1 - random;
				Vy = (-random / v * y.Value + y.Value * 0.5f) * 0.6f - 0.1f * y.Value;
				Bottom.Value = false;
				Right.Value = true;
			}
			StoreVector.Value = new Vector3(Vx,Vy,z.Value);
			
			Finish();
			
		}
	}
}
