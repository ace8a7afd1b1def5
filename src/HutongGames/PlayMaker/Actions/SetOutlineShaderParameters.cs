/*
 * Writes a fill colour, an outline colour, an outline size and a texture influence into the
 * material of each listed object, optionally including all its descendants. OnEnter applies them
 * once. If everyFrame is set, OnUpdate repeats the same pass each frame, so changing FSM variables
 * keep reaching the materials. SetParam changes one object, and RecursiveSetParam walks the
 * hierarchy.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Velverel/FunnyFoods2+")]
	public class SetOutlineShaderParameters : FsmStateAction
	{
		public FsmGameObject[] objs;
		
		public FsmFloat A;
		public FsmFloat R;
		public FsmFloat G;
		public FsmFloat B;

		public FsmFloat OutlineSize;
		public FsmFloat TextureInfluence;

		public FsmFloat OutlineR;
		public FsmFloat OutlineG;
		public FsmFloat OutlineB;
		public FsmFloat OutlineA;

		public FsmBool everyFrame;
		public FsmBool recursive;
		
		public override void OnEnter ()
		{
			for(int i = 0; i < objs.Length; i++){
				if(recursive.Value){
					RecursiveSetParam( objs[i].Value.gameObject );
				}else{
					SetParam( objs[i].Value.gameObject );
				}
			}
			
			if (!everyFrame.Value)
				Finish ();			
		}
		
		public override void OnUpdate ()
		{
			for(int i = 0; i < objs.Length; i++){
				if(recursive.Value){
					RecursiveSetParam( objs[i].Value.gameObject );
				}else{
					SetParam( objs[i].Value.gameObject );
				}
			}
		}
		
		public void RecursiveSetParam(UnityEngine.GameObject gameObj){
			SetParam (gameObj);

			for(int i = 0; i < gameObj.transform.childCount; i++){
				SetParam( gameObj.transform.GetChild(i).gameObject );
				RecursiveSetParam( gameObj.transform.GetChild(i).gameObject );
			}
		}
		
		public void SetParam(UnityEngine.GameObject go){
			// Only objects carrying a MeshRenderer are changed; any other object is left
			// untouched.
			if(go.GetComponent<UnityEngine.MeshRenderer>() != null){
				
				// Clamping writes back into the FSM variables, so they stay clamped afterwards: an
				// R of 1.4 becomes 1, and -0.2 becomes 0. OutlineSize and TextureInfluence are not
				// clamped.
				if(R.Value>1)R.Value=1;
				if(R.Value<0)R.Value=0;
				
				if(G.Value>1)G.Value=1;
				if(G.Value<0)G.Value=0;
				
				if(B.Value>1)B.Value=1;
				if(B.Value<0)B.Value=0;
				
				if(A.Value>1)A.Value=1;
				if(A.Value<0)A.Value=0;
				
				if(OutlineR.Value>1)OutlineR.Value=1;
				if(OutlineR.Value<0)OutlineR.Value=0;
				
				if(OutlineG.Value>1)OutlineG.Value=1;
				if(OutlineG.Value<0)OutlineG.Value=0;
				
				if(OutlineB.Value>1)OutlineB.Value=1;
				if(OutlineB.Value<0)OutlineB.Value=0;
				
				if(OutlineA.Value>1)OutlineA.Value=1;
				if(OutlineA.Value<0)OutlineA.Value=0;
				
				// Reading Renderer.material gives this renderer its own material instance, so
				// other objects sharing the original material are not changed.
				go.GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color (R.Value, G.Value, B.Value, A.Value);
				
				go.GetComponent<UnityEngine.Renderer>().material.SetFloat ("_OutlineSize", OutlineSize.Value);
				go.GetComponent<UnityEngine.Renderer>().material.SetFloat ("_TexInfluence", TextureInfluence.Value);
				
				go.GetComponent<UnityEngine.Renderer>().material.SetVector ("_OutlineColor", new UnityEngine.Vector4 (OutlineR.Value, OutlineG.Value, OutlineB.Value, OutlineA.Value));
				
			}
		}
	}
}
