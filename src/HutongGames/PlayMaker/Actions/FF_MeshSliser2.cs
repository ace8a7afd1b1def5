/*
 * Cuts a textured mesh into wedge-shaped pieces and judges a player's cut against an expected
 * line, with (0,0) standing for the bounds' minimum corner and (1,1) for the maximum.
 * Caltavel_MeshSliser picks cut points on the border of that unit square from presets, random
 * draws or inspector values, and sorts them along the border. For each pair of neighbouring points
 * it fans a mesh from a shared center, giving a part with a templated PlayMaker FSM and a matching
 * silhouette. Caltavel_MeshSliser_GetShaderProp turns a material's _Angle and _PosScale into the
 * two border points of a straight line. Caltavel_MeshSliser_VerifyInOutPoints maps a swipe onto
 * the same square and fires a good or bad event by how close its ends land to two expected points.
 */
using UnityEngine;

using HutongGames.PlayMaker;
namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("Caltavel_UniAction")]
    public class Caltavel_MeshSliser: FsmStateAction
    {
        public FsmOwnerDefault fromGameObject;
        public FsmTexture AlphaMap;
        public FsmGameObject GOWithFSMTemplate;
        /// <summary>
        /// These are inspector cut points in unit-square coordinates. With fewer than two entries,
        /// ArrayCreator ignores them and uses completedVersion instead.
        /// </summary>
        public FsmVector2[] points = new FsmVector2[3];
        /// <summary>
        /// A value of 0 picks one of the four presets at random, 1 to 4 pick that preset, and a
        /// negative value generates random cut positions.
        /// </summary>
        public FsmInt completedVersion = 0;
        public FsmVector2 center;
        public FsmString NameStartForGO;
        public FsmString varName;
        public FsmString siluetteShName;
        public FsmFloat NewPosKoef;
        public FsmFloat NewPosKoefSiluet;
        public FsmBool OffSiluet;
        public FsmBool SetAlphaMapTexture;

        /// <summary>
        /// Holds the cut points actually used, in border order, as filled by ArrayCreator.
        /// </summary>
        Vector2[] Points;
        /// <summary>
        /// These are the source mesh's local bounds corners, and vert maps unit-square points
        /// between them, so they must be set before Creator runs.
        /// </summary>
        Vector2 min, max;
        Texture tex;
        Shader siluette;
        Vector2 zero = Vector2.zero;
        Vector2 up = Vector2.up;
        Vector2 one = Vector2.one;
        Vector2 right = Vector2.right;
        public override void OnEnter()
        {
            var fromGO = Fsm.GetOwnerDefaultTarget(fromGameObject);
            var partsParent = new GameObject();
            var siluetteParent = new GameObject();
            partsParent.name = NameStartForGO.Value + "Parent";
            siluetteParent.name = NameStartForGO.Value + "Siluette_Parent";
            partsParent.transform.parent = fromGO.transform;
            siluetteParent.transform.parent = fromGO.transform;
            // Both holders sit at the source's origin with unit local scale, so pieces built from
            // the source's bounds line up with it and match its size.
            partsParent.transform.localPosition = Vector3.zero;
            siluetteParent.transform.localPosition = Vector3.zero;
            if(OffSiluet.Value)siluetteParent.SetActive(false);
            partsParent.transform.localScale = Vector3.one;
            siluetteParent.transform.localScale = Vector3.one;

            // The template comes from GOWithFSMTemplate's PlayMakerFSM, and each part's copy later
            // receives its silhouette through the template's GameObject variable named varName.
            var template = GOWithFSMTemplate.Value.GetComponent<PlayMakerFSM>().FsmTemplate;
            MeshFilter mesh = fromGO.GetComponent<MeshFilter>();
            tex = fromGO.GetComponent<Renderer>().material.mainTexture;
            // With an alpha map, the silhouette uses the same unlit fade shader as the parts so
            // _AlphaMap can be set on it too. Otherwise siluetteShName chooses the shader by name.
            if(SetAlphaMapTexture.Value) siluette = Shader.Find("Unlit/AlphaSelfIllumWithFade");
            else siluette = Shader.Find(siluetteShName.Value);

            var bounds = mesh.mesh.bounds;
            min = bounds.min;
            max = bounds.max;

            // Points must be filled before the loop, because the loop creates one part and one
            // silhouette per entry.
            ArrayCreator();

            for (int i = 0; i < Points.Length; i++)
            {
                var PartsObj = new GameObject();
                PartsObj.transform.parent = partsParent.transform;
                var SilettObj = new GameObject();
                SilettObj.transform.parent = siluetteParent.transform;
                PartsObj.name = NameStartForGO.Value+(i + 1);
                // Each part starts one unit along -z from the source, while its silhouette stays
                // at the source's depth.
                PartsObj.transform.position = fromGO.transform.position + Vector3.back;
                var fsm = PartsObj.AddComponent<PlayMakerFSM>();
                fsm.SetFsmTemplate(template);
                fsm.FsmVariables.GetFsmGameObject(varName.Value).Value = SilettObj;
                SilettObj.name = NameStartForGO.Value + (i + 1)+"_siluette";
                SilettObj.transform.position = fromGO.transform.position;
                PartsObj.AddComponent<MeshRenderer>();
                SilettObj.AddComponent<MeshRenderer>();

                // Every part and silhouette gets its own new Material that reuses the source's
                // main texture, so per-piece changes leave the source material alone.
                Material m = new Material(Shader.Find("Unlit/AlphaSelfIllumWithFade"));
                m.mainTexture = fromGO.GetComponent<Renderer>().material.mainTexture;
                PartsObj.GetComponent<Renderer>().material= m;
                if (SetAlphaMapTexture.Value) PartsObj.GetComponent<Renderer>().material.SetTexture("_AlphaMap", AlphaMap.Value);
                PartsObj.GetComponent<Renderer>().useLightProbes = false;
                PartsObj.GetComponent<Renderer>().receiveShadows = false;
                PartsObj.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

                Material ms = new Material(siluette);
                ms.mainTexture = fromGO.GetComponent<Renderer>().material.mainTexture;
                SilettObj.GetComponent<Renderer>().material = ms;
                if (SetAlphaMapTexture.Value) SilettObj.GetComponent<Renderer>().material.SetTexture("_AlphaMap", AlphaMap.Value);

                // The modulo closes the ring by pairing the last point with the first, so N cut
                // points give N wedges around center.
                Creator(Points[i], Points[(i + 1) % Points.Length], center.Value, PartsObj,SilettObj);
            }
            // Only the source's renderer is hidden; the object stays active as the parent of both
            // holders.
            fromGO.GetComponent<Renderer>().enabled = false;
            Finish();

        }

        /// <summary>
        /// Fills Points from a preset, random positions or the inspector values. It then reorders
        /// them by border position so that consecutive entries bound neighbouring wedges.
        /// </summary>
        public void ArrayCreator()
        {
            if (points.Length < 2)
            {//empty array
                int Version = completedVersion.Value;
                // Random.Range with ints excludes its upper bound, so this draws 1 to 4.
                if (Version == 0) Version = Random.Range(1, 5);//0 - случайный вариант от 1 до 4
                if (Version > 0)
                {
                    switch (Version)
                    {
                        // Preset 1 cuts at the four corners (border positions 0, 1, 2, 3). Presets
                        // 2 to 4 put one cut on each edge at coordinate 0.5, about 0.75 or about
                        // 0.33 respectively.
                        case 1: Points = new Vector2[] { zero, up, one, right } ; break;//full
                        case 2: Points = new Vector2[] { up / 2, new Vector2(0.5f, 1), new Vector2(1, 0.5f), right / 2 }; break;//center
                        case 3: Points = new Vector2[] { up / 1.33f, new Vector2(0.75f, 1), new Vector2(1, 0.75f), right / 1.33f }; break;//less then center
                        case 4: Points = new Vector2[] { up / 3, new Vector2(0.33f, 1), new Vector2(1, 0.33f), right / 3 }; break;//less than less than center =)
                        default:
                            break;
                    }
                }
                else//полностью случайный
                {
                    //generate rnd array
                    float first = 0, second = 0, third = 0, fourth = 5;
                    // Four cumulative steps of 0.65 to 1.2 each are redrawn until the last
                    // position is at most 4, one lap of the border. For example, steps 0.9, 1.0,
                    // 0.8 and 1.1 give 0.9, 1.9, 2.7 and 3.8.
                    while (fourth > 4)
                    {
                        first = Random.Range(0.65f, 1.2f); second = first + Random.Range(0.65f, 1.2f); third = second + Random.Range(0.65f, 1.2f); fourth = third + Random.Range(0.65f, 1.2f);
                    }
                    Points = new Vector2[] { P(first), P(second), P(third), P(fourth) };//rendomize
                }
            }
            else
            {//weird version
                // Inspector values are copied as given and are expected on the square's border,
                // since F maps any other point to 0.
                Points = new Vector2[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    Points[i] = points[i].Value;
                }
            }
            

            
            
            // Each point becomes its border position, those positions are bubble-sorted ascending,
            // and then converted back. This leaves Points running clockwise from (0,0) with y
            // pointing up.
            float[] array = new float[Points.Length];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = F(Points[i]);
            }
            //sort
            for (int i = 0; i < array.Length - 1; i++)
            {
                for (int j = 0; j < array.Length - 1 - i; j++)
                {
                    if (array[j] > array[j + 1])
                    {
                        float temp = array[j];
                        array[j] = array[j + 1];
                        array[j + 1] = temp;
                    }
                }
            }
            // Converting back through P turns an off-border point into (0,0), and a position of
            // exactly 4 also becomes (0,0).
            for (int i = 0; i < array.Length; i++)
            {
                Points[i] = P(array[i]);
            }

        }
        /// <summary>
        /// Returns how far a border point lies clockwise from (0,0): the left edge is 0 to 1 going
        /// up, the top 1 to 2, the right 2 to 3 going down, and the bottom 3 to 4. For example,
        /// (1,0.25) gives 2.75 and (0.5,0) gives 3.5. Corners are tested first so each has one
        /// fixed value, and a point off the border returns 0.
        /// </summary>
        public float F(Vector2 point)
        {
            if (point == Vector2.zero) return 0;
            if (point == Vector2.one) return 2;
            if (point == Vector2.up) return 1;
            if (point == Vector2.right) return 3;
            if (point.x == 0) return point.y;
            if (point.x == 1) return 3 - point.y;
            if (point.y == 0) return 4 - point.x;
            if (point.y == 1) return 1 + point.x;
            return 0;
        }
        /// <summary>
        /// Inverse of F: it wraps f into 0 to 4 by whole laps, then walks that far along the
        /// border. For example, 5.5 wraps to 1.5 and gives (0.5,1).
        /// </summary>
        public Vector2 P(float f)
        {
            while (f > 4)
            {
                f -= 4;
            }
            while (f < 0)
            {
                f += 4;
            }
            if (f < 1) return new Vector2(0, f);
            if (f < 2) return new Vector2(f - 1, 1);
            if (f < 3) return new Vector2(1, 3 - f);
            return new Vector2(4 - f, 0);
        }

        /// <summary>
        /// Scales a unit-square point into the source mesh's local bounds at z 0. With min (-2,-1)
        /// and max (2,1), the point (0.5,1) becomes (0,1,0).
        /// </summary>
        Vector3 vert(Vector2 point)
        {
            return new Vector3(min.x + (max - min).x * point.x, min.y + (max - min).y * point.y, 0);
        }

        /// <summary>
        /// Builds the wedge running clockwise along the border from one to two and fanned from
        /// center. It gives it to both go and sil as their mesh, adds a polygon collider to go, and
        /// moves both objects by the wedge's center.
        /// </summary>
        public void Creator(Vector2 one, Vector2 two, Vector2 center, GameObject go, GameObject sil)
        {
            Vector3[] vert3Array;
            Vector2[] vert2Array;
            float minX, maxX, minY, maxY, centerX, centerY;
            Vector2 corner1, corner2, corner3;
            float fromPos = F(one);
            float toPos = F(two);
            // This is the difference between the edge indices, the integer parts of the border
            // positions. Pairs 1/-3 and 2/-2 cover one and two edges ahead with wrap-around;
            // anything else means three edges ahead.
            int sideDiff = (int)toPos - (int)fromPos;
            int[] indexes;
            switch (sideDiff)
            {
                case 0: //same
                        //{ "side1", "side2", "side3" }
                    vert2Array = new Vector2[] { center, one, two };
                    vert3Array = new Vector3[] { vert(center), vert(one), vert(two) };
                    indexes = new int[] { 0, 1, 2 };
                    break;
                // Example: one (0,0.5) at 0.5 and two (0.5,1) at 1.5 differ by 1, so corner (0,1)
                // is inserted, giving triangles center-(0,0.5)-(0,1) and center-(0,1)-(0.5,1).
                // Preset 2's closing pair, 3.5 to 0.5, differs by -3 and inserts (0,0).
                case 1: //side1, side2
                case -3://side2, side1
                        //{ "side1", "f", "side2"}
                    corner1 = P((int)F(two));
                    vert2Array = new Vector2[] { center, one, corner1, two };
                    vert3Array = new Vector3[] { vert(center), vert(one), vert(corner1), vert(two) };
                    indexes = new int[] { 0, 1, 2, 0, 2, 3 };
                    break;
                // Inserts the corner at the end of one's edge and the corner at the start of two's
                // edge.
                case 2: //side1, side3
                case -2://side2, side4
                        //{ "side1", "f", "side3"}
                    corner1 = P((int)F(one) + 1);
                    corner2 = P((int)F(two));
                    vert2Array = new Vector2[] { center, one, corner1, corner2, two };
                    vert3Array = new Vector3[] { vert(center), vert(one), vert(corner1), vert(corner2), vert(two) };
                    indexes = new int[] { 0, 1, 2, 0, 2, 3, 0, 3, 4 };
                    break;
                // Covers differences 3 and -1, which have three corners between the ends. Every
                // case fans its triangles from vertex 0, the center.
                default: //side1, side4; 
                         //{ "side1", "f", "side3", "g"}
                    corner1 = P((int)F(one) + 1);
                    corner2 = P((int)F(one) + 2);
                    corner3 = P((int)F(two));
                    vert2Array = new Vector2[] { center, one, corner1, corner2, corner3, two };
                    vert3Array = new Vector3[] { vert(center), vert(one), vert(corner1), vert(corner2), vert(corner3), vert(two) };
                    indexes = new int[] { 0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 5 };
                    break;
            }

            // Finds the wedge's bounding box in mesh space, then shifts the vertices so the mesh
            // origin sits at the box center, leaving that offset for the transforms below.
            minX = vert3Array[0].x;
            maxX = vert3Array[0].x;
            minY = vert3Array[0].y;
            maxY = vert3Array[0].y;
            for (int j2 = 0; j2 < vert3Array.Length; j2++)
            {
                if (minX > vert3Array[j2].x)
                {
                    minX = vert3Array[j2].x;
                }
                if (maxX < vert3Array[j2].x)
                {
                    maxX = vert3Array[j2].x;
                }
                if (minY > vert3Array[j2].y)
                {
                    minY = vert3Array[j2].y;
                }
                if (maxY < vert3Array[j2].y)
                {
                    maxY = vert3Array[j2].y;
                }
            }
            centerX = (maxX + minX) / 2;
            centerY = (maxY + minY) / 2;
            for (int k2 = 0; k2 < vert3Array.Length; k2++)
            {
                vert3Array[k2] -= new Vector3(centerX, centerY, 0);
            }

            // When either center coordinate is below 1, each of the four tests that holds adds its
            // own shift of the center plus 30 along one axis, and the shifts add up. For example,
            // center (0.5,-0.5) passes the first and fourth tests and moves by (31,-31).
            if (centerX < 1 || centerY < 1)
            {
                if (centerX < 1 && centerY < 0)
                {
                    go.transform.position += new Vector3(centerX, centerY - 30, 0);
                }
                if (centerY > 0)
                {
                    go.transform.position += new Vector3(centerX, centerY + 30, 0);
                }
                if (centerY < 1 && centerX < 0)
                {
                    go.transform.position += new Vector3(centerX - 30, centerY, 0);
                }
                if (centerX > 0)
                {
                    go.transform.position += new Vector3(centerX + 30, centerY, 0);
                }
            }
            else
            {
                // A piece whose box center is at least 1 on both axes moves by that center times
                // NewPosKoef.
                go.transform.position += new Vector3(centerX*NewPosKoef.Value, centerY*NewPosKoef.Value, 0);
            }
            // The silhouette always moves outward by its center times NewPosKoefSiluet plus 0.1,
            // whichever branch the part took.
            sil.transform.position += new Vector3(centerX*(NewPosKoefSiluet.Value+0.1f), centerY * (NewPosKoefSiluet.Value+0.1f), 0);

            Mesh pieceMesh = new Mesh();
            // The mesh name is the last character of the part name, so with ten or more pieces
            // only the final digit remains.
            pieceMesh.name = "" + go.name[go.name.Length - 1];
            pieceMesh.vertices = vert3Array;
            // UVs are the unscaled unit-square points, so texture coordinates run 0 to 1 across
            // the source's bounds.
            pieceMesh.uv = vert2Array;
            pieceMesh.triangles = indexes;
            MeshFilter filter = go.AddComponent<MeshFilter>();
            MeshFilter filter2 = sil.AddComponent<MeshFilter>();
            filter.mesh = pieceMesh;
            // Both filters are given the same Mesh object.
            filter2.mesh = pieceMesh;

            // The collider outline follows the vertex order from the center around the wedge's
            // border points, so it encloses the whole wedge.
            PolygonCollider2D coll = go.AddComponent<PolygonCollider2D>();
            Vector2[] poli = new Vector2[vert3Array.Length];
            for (int j = 0; j < poli.Length; j++)
            {
                poli[j] = vert3Array[j];
            }
            coll.points = poli;
        }
    }


    /// <summary>
    /// Reads a cut line from the owner's material, with _Angle in degrees taken modulo 180 and
    /// _PosScale x,y as its offset from the mesh center in mesh units. It outputs where that line
    /// meets the mesh bounds, both as unit-square points and as world points.
    /// </summary>
    [ActionCategory("Mesh_Sliser")]
    public class Caltavel_MeshSliser_GetShaderProp : FsmStateAction
    {
        public FsmOwnerDefault owner;
        public FsmVector2 point1, point2;
        public FsmVector3 p1, p2;
        public FsmFloat alpha;

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(owner);
            var mat = go.GetComponent<Renderer>().material;
            Vector4 posScale = mat.GetVector("_PosScale");
            float an = mat.GetFloat("_Angle") % 180;
            alpha.Value = an;

            var mesh = go.GetComponent<MeshFilter>().mesh;
            Vector2 min = mesh.bounds.min;
            Vector2 max = mesh.bounds.max;

            if (an == 0)
            {
                // This is a horizontal cut at 0.5 plus the y offset over the mesh height; for
                // example, offset 0.5 on a mesh 2 high gives y 0.75.
                point1.Value = new Vector2(0f, 0.5f + posScale.y / (max.y - min.y));
                point2.Value = new Vector2(1f, 0.5f + posScale.y / (max.y - min.y));
                Finish();
            }
            if (an == 90)
            {
                point1.Value = new Vector2(0.5f + posScale.x / (max.x - min.x), 1f);
                point2.Value = new Vector2(0.5f + posScale.x / (max.x - min.x), 0f);
                Finish();
            }
            float anTan = Mathf.Tan(an / 180 * Mathf.PI);
            float k1x = 0, k2x = 0, k1y = 0, k2y = 0;
            Vector2 diff = max - min;

            // k1x and k2x are where the line crosses the bottom and top edges, and k1y and k2y
            // where it crosses the left and right edges, each as a 0-to-1 fraction. For example,
            // 45 degrees with zero offset on bounds -1 to 1 gives 0, 1, 0 and 1, so the points
            // become (0,0) and (1,1).
            k1x = (posScale.x + diff.x / 2 - (posScale.y + diff.y / 2) / anTan) / diff.x;
            k2x = (posScale.x + diff.x / 2 + (diff.y / 2 - posScale.y) / anTan) / diff.x;
            k1y = (posScale.y + diff.y / 2 - (posScale.x + diff.x / 2) * anTan) / diff.y;
            k2y = (posScale.y + diff.y / 2 + (diff.x / 2 - posScale.x) * anTan) / diff.y;
            // A rising line takes point1 on the bottom edge, or on the left edge when that
            // crossing falls outside 0 to 1, and point2 on the top edge or else the right. A
            // falling line pairs top-or-left with bottom-or-right.
            if (anTan > 0)
            {
                if (k1x > 0 && k1x < 1) point1.Value = new Vector2(k1x, 0); else point1.Value = new Vector2(0, k1y);
                if (k2x > 0 && k2x < 1) point2.Value = new Vector2(k2x, 1); else point2.Value = new Vector2(1, k2y);
            }
            else
            {
                if (k2x > 0 && k2x < 1) point1.Value = new Vector2(k2x, 1); else point1.Value = new Vector2(0, k1y);
                if (k1x > 0 && k1x < 1) point2.Value = new Vector2(k1x, 0); else point2.Value = new Vector2(1, k2y);
            }
            // A world point is the owner's position plus the mesh-local offset scaled by
            // lossyScale; the owner's rotation is not applied.
            Vector2 offsetP1 = min;
            offsetP1.x += (max.x - min.x)*point1.Value.x;
            offsetP1.y += (max.y - min.y)*point1.Value.y;
            offsetP1.x *= go.transform.lossyScale.x;
            offsetP1.y *= go.transform.lossyScale.y;
            p1.Value = go.transform.position + (Vector3)offsetP1;
            
            Vector2 offsetP2 = min;
            offsetP2.x += (max.x - min.x) * point2.Value.x;
            offsetP2.y += (max.y - min.y) * point2.Value.y;
            offsetP2.x *= go.transform.lossyScale.x;
            offsetP2.y *= go.transform.lossyScale.y;
            p2.Value = go.transform.position + (Vector3)offsetP2;
            Finish();
            
            
        }
    }

    /// <summary>
    /// Compares a player's swipe with an expected cut. Both swipe ends are converted into the
    /// owner's renderer bounds as unit-square points and stretched to the border. goodResult is
    /// sent when each end lies within maxNormalizzedDistance of one expected point, in either
    /// pairing; otherwise badResult is sent.
    /// </summary>
    [ActionCategory("Mesh_Sliser")]
    public class Caltavel_MeshSliser_VerifyInOutPoints : FsmStateAction
    {
        public FsmOwnerDefault owner;
        public FsmVector2 point1, point2;
        public FsmVector2 storeIn, storeOut, storeCenter;
        public FsmFloat inX, inY, outX, outY, maxNormalizzedDistance;
        public FsmEvent goodResult, badResult;

        Vector2 center, pIn, pOut;
        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(owner);
            center = (point1.Value + point2.Value) / 2;
            var b = go.GetComponent<MeshRenderer>().bounds;
            Vector3 min = b.min;
            Vector3 max = b.max;
            float zoom = Camera.main.orthographicSize;
            float ar = zoom * Camera.main.aspect;
            // inX, inY, outX and outY are 0-to-1 screen fractions turned into world units for the
            // main orthographic camera, with the camera position not used. For example, size 5,
            // aspect 2 and inX 0.75 give x 5, which is then normalized into the renderer's world
            // bounds.
            float x = inX.Value * ar * 2 - ar;
            x = (x - min.x) / (max.x - min.x);
            float y = inY.Value * zoom * 2 - zoom;
            y = (y - min.y) / (max.y - min.y);
            pIn = new Vector2(x, y);

            x = outX.Value * ar * 2 - ar;
            x = (x - min.x) / (max.x - min.x);
            y = outY.Value * zoom * 2 - zoom;
            y = (y - min.y) / (max.y - min.y);
            pOut = new Vector2(x, y);
            // From here, ar and zoom hold the swipe's x and y extents in unit-square terms.
            ar = pOut.x - pIn.x; zoom = pOut.y - pIn.y;
            // Vertical and horizontal swipes are placed straight on opposite edges, because they
            // have no finite nonzero slope.
            if (ar == 0)
            {
                pIn = new Vector2(pIn.x, 0); 
                pOut = new Vector2(pOut.x, 1); Finish();
            }
            else if(zoom == 0)
            {
                pIn = new Vector2(0, pIn.y);
                pOut = new Vector2(1, pOut.y);
            }
            else
            {
                // Uses the same crossing formulas as GetShaderProp with a 1 by 1 box, for the line
                // through the swipe midpoint, where dif is that midpoint's offset from (0.5,0.5).
                float anTan = zoom / ar;
                float k1x = 0, k2x = 0, k1y = 0, k2y = 0;
                ar = 1; zoom = 1;
                Vector2 dif = (pIn + pOut - Vector2.one) / 2;
                k1x = (dif.x + ar / 2 - (dif.y + zoom / 2) / anTan )/ar;
                k2x = (dif.x + ar / 2 + (zoom / 2 - dif.y) / anTan )/ar;
                k1y = (dif.y + zoom / 2 - (dif.x + ar / 2) * anTan )/zoom;
                k2y = (dif.y + zoom / 2 + (ar / 2 - dif.x) * anTan )/zoom;
                if (anTan > 0)
                {
                    if (k1x > 0 && k1x < 1) pIn = new Vector2(k1x, 0); else pIn = new Vector2(0, k1y);
                    if (k2x > 0 && k2x < 1) pOut = new Vector2(k2x, 1); else pOut = new Vector2(1, k2y);
                }
                else
                {
                    if (k2x > 0 && k2x < 1) pIn = new Vector2(k2x, 1); else pIn = new Vector2(0, k1y);
                    if (k1x > 0 && k1x < 1) pOut = new Vector2(k1x, 0); else pOut = new Vector2(1, k2y);
                }
            }
            storeIn.Value = pIn;
            storeOut.Value = pOut;
            storeCenter.Value = (pIn + pOut) / 2;
            float maxLength = maxNormalizzedDistance.Value;
            // For example, a swipe from (0.2,0.5) to (0.8,0.5) is horizontal and becomes (0,0.5)
            // and (1,0.5). Against expected (1,0.5) and (0,0.5), it passes through the second
            // pairing at distance 0.
            if (((pIn - point1.Value).magnitude < maxLength && (pOut - point2.Value).magnitude < maxLength) ||
                ((pIn - point2.Value).magnitude < maxLength && (pOut - point1.Value).magnitude < maxLength))
            {
                Fsm.Event(goodResult);
            }
            else
            {
                Fsm.Event(badResult);
            }
            Finish();
        }
        
    }
}
