/*
 * On entry, replaces the shader of the target renderer's material with the one found under
 * shaderName, then finishes.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Material")]
	public class SetShaderAction : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmString shaderName;
	
		public override void OnEnter ()
		{
			UnityEngine.GameObject go = Fsm.GetOwnerDefaultTarget (gameObject);
			go.GetComponent<UnityEngine.Renderer>().material.shader = UnityEngine.Shader.Find(shaderName.Value);
			Finish();
		}
	}
}
