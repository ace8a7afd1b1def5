/*
 * Turns meshes into flat-coloured shadows. The owner's MeshRenderer, or each one under it when
 * isRecursive is set, gets a new material in color using OptionallyShader or the unlit fade
 * shader. That material keeps the old main texture and, when Alpha is set, its alpha masks, with
 * outline and texture influence zeroed, and the old material is destroyed. With everyFrame the
 * pass repeats in OnUpdate, making a fresh material each frame.
 */
using UnityEngine;
using System;
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("FF2_Garrovex")]
    public class RZ_CreateShadowObject : FsmStateAction
    {

        private Transform tr;

        public FsmOwnerDefault obj;
        public FsmColor color;
        public FsmBool sourceName;
        public FsmBool Alpha;
        public FsmString OptionallyShader;//selected shader. If empty, the default shader is used
        public FsmBool isRecursive = true;//Если true, то дочерние элементы использованного объекта тоже будут отработаны скриптом
        public FsmBool everyFrame = false;//Если true, то скрипт будет отрабатывать в апдейт (например для анимированных объектов)


        public override void OnEnter()
        {
            // The transform is cached here because OnUpdate reuses it on every frame.
            tr = Fsm.GetOwnerDefaultTarget(obj).transform;
            if (isRecursive.Value)
            {
                RecursiveCreateShadowObject(tr);
            }
            else
            {
                CreateShadowObject(tr);
            }
            if (!everyFrame.Value)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            if (isRecursive.Value)
            {
                RecursiveCreateShadowObject(tr);
            }
            else
            {
                CreateShadowObject(tr);
            }
        }

        private void CreateShadowObject(Transform trans)
        {
            Material mainMat;
            Material shadowMat;
            MeshRenderer mesh = trans.GetComponent<MeshRenderer>();
            if (mesh != null)
            {
                if (!sourceName.Value)
                {
                    // The rename happens first, so the material name below also starts with
                    // "SHADOW".
                    trans.name = "SHADOW";
                }


                mainMat = mesh.material;

                if (!string.IsNullOrEmpty(OptionallyShader.Value))
                {
                    shadowMat = new Material(Shader.Find(OptionallyShader.Value));
                }
                else
                {
                    shadowMat = new Material(Shader.Find("Unlit/AlphaSelfIllumWithFade"));
                }

                // The random number only serves to tell the generated materials apart by name.
                shadowMat.name = String.Format("{0}_ID{1}_mat", trans.name, UnityEngine.Random.Range(0, Int16.MaxValue + UnityEngine.Random.Range(-50, 378)));

                shadowMat.color = color.Value;
                shadowMat.mainTexture = mainMat.mainTexture;

                if (Alpha.Value)
                {
                    if (shadowMat.HasProperty("_AlphaMap"))
                    {
                        shadowMat.SetTexture("_AlphaMap", mainMat.GetTexture("_AlphaMap"));
                    }

                    // When the source has no _MainTex_Alpha, its _AlphaMap fills the shadow's
                    // _MainTex_Alpha slot instead.
                    if (shadowMat.HasProperty("_MainTex_Alpha"))
                    {
                        if (mainMat.HasProperty("_MainTex_Alpha"))
                        {
                            shadowMat.SetTexture("_MainTex_Alpha", mainMat.GetTexture("_MainTex_Alpha"));
                        }
                        else
                        {
                            shadowMat.SetTexture("_MainTex_Alpha", mainMat.GetTexture("_AlphaMap"));
                        }
                    }

                }

                shadowMat.SetFloat("_OutlineSize", 0f);
                shadowMat.SetFloat("_TexInfluence", 0f);
                shadowMat.SetVector("_OutlineColor", new Vector4(0, 0, 0, 0));

                mesh.material = shadowMat;
                // The replaced material is destroyed after the swap, so on repeated passes the
                // previous shadow material is the one removed.
                UnityEngine.Object.Destroy(mainMat);
            }

        }

        private void RecursiveCreateShadowObject(Transform trans)
        {
            CreateShadowObject(trans);

            // Each child is passed to CreateShadowObject here and again at the start of its own
            // recursive call, so descendants go through the pass more than once.
            for (int i = 0; i < trans.childCount; i++)
            {
                CreateShadowObject(trans.GetChild(i));
                RecursiveCreateShadowObject(trans.GetChild(i));
            }
        }
    }
}
