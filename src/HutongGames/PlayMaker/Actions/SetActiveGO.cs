/*
 * On entering the state, resolves the target GameObject, sets its active flag to IsActive when the
 * object exists, and finishes immediately.
 */
namespace HutongGames.PlayMaker.Actions
{
    public class SetActiveGO : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;
        public FsmBool IsActive;
        UnityEngine.GameObject go;

        public override void OnEnter()
        {
            go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go)
            {
                go.SetActive(IsActive.Value);
            }
            Finish();
        }
    }
}
