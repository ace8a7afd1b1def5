using UnityEngine;

using HutongGames.PlayMaker;
namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Stores in StoreGO the direct child of ParentGO closest to the owner.
    /// </summary>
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

		private GameObject go, go1;
		private Vector3 pos, pos1;

        public override void OnEnter()
        {
			go = Fsm.GetOwnerDefaultTarget(gameObject);
			go1 = ParentGO.Value;

			pos = go.transform.position;

			// Distances of 99999 or more are never matched, and then StoreGO keeps its old value;
			// that also happens when ParentGO has no children.
			float minDist = 99999;

			for(int i = 0; i < go1.transform.childCount; i++)
			{
				GameObject temp = go1.transform.GetChild(i).gameObject;

				pos1 = temp.transform.position;

				float dx = pos1.x - pos.x;
				float dy = pos1.y - pos.y;
				float dz = pos1.z - pos.z;

				// Switching off an axis ignores it, so with Z off the distance is measured in the
				// XY plane only.
				if(!X.Value) dx = 0;
				if(!Y.Value) dy = 0;
				if(!Z.Value) dz = 0;

				float dist = Mathf.Sqrt(dx*dx + dy*dy + dz*dz);

				// Strict less-than keeps the first child found when two are equally close.
				if(dist < minDist)
				{
					StoreGO.Value = temp;
					minDist = dist;
				}
			}


			Finish();
        }
    }
}
