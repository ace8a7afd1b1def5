/*
 * Finds the child of ParentGO nearest to the owner and stores it in StoreGO, measuring only along
 * the axes whose X, Y or Z flag is set. For example, with Z off, a child offset (3,4,9) from the
 * owner is 5 away.
 */
using UnityEngine;

using HutongGames.PlayMaker;
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_GameObject")]
    public class CaltavelGetNearestChild: FsmStateAction
    {
		[RequiredField]
        public FsmOwnerDefault gameObject;

		public FsmBool X = true;
		public FsmBool Y = true;
		public FsmBool Z = true;
		public FsmGameObject ParentGO;
		public FsmGameObject StoreGO;

		private GameObject go, parent;
		private Vector3 pos, childPos;

        public override void OnEnter()
        {
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			parent = ParentGO.Value;

			pos = go.transform.position;

			// A child 99999 or more away is never picked. If no child is closer, StoreGO keeps its
			// previous value, and on a tie the earlier child wins.
			float minDist = 99999;

			for(int i = 0; i < parent.transform.childCount; i++)
			{
				GameObject child = parent.transform.GetChild(i).gameObject;

				childPos = child.transform.position;

				float dx = childPos.x - pos.x;
				float dy = childPos.y - pos.y;
				float dz = childPos.z - pos.z;

				if(!X.Value) dx = 0;
				if(!Y.Value) dy = 0;
				if(!Z.Value) dz = 0;

				float dist = Mathf.Sqrt(dx*dx + dy*dy + dz*dz);

				if(dist < minDist)
				{
					StoreGO.Value = child;
					minDist = dist;
				}
			}


			Finish();
        }
    }
}
