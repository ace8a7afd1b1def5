/*
 * Moves the target's Shadow2DCaster onto the Shadow2DPlane of another object, and finishes whether
 * or not both objects and components are found.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Velverel/FunnyFoods2+")]
    public class SetShadowPlane : FsmStateAction
    {

        public FsmOwnerDefault gameObject;
        public FsmGameObject shadowPlane;

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            GameObject plane = shadowPlane.Value;

            if (go && plane)
            {
                Shadow2DCaster shadowCaster = go.GetComponent<Shadow2DCaster>();
                Shadow2DPlane casterPlane = plane.GetComponent<Shadow2DPlane>();

                if (shadowCaster && casterPlane)
                {
                    Shadow2DPlane oldPlane = shadowCaster.ShadowPlane;

                    // The caster is first removed from the plane it currently references. Then its
                    // reference is set and the new plane receives it through AddCaster, so both
                    // sides name the same plane.
                    if (oldPlane)
                    {
                        oldPlane.RemoveCaster(shadowCaster);
                    }

                    shadowCaster.ShadowPlane = casterPlane;
                    casterPlane.AddCaster(shadowCaster);
                }
            }

            Finish();
        }
    }
}
