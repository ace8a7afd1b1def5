/*
 * Tests whether a candidate position keeps its distance from every child of two parent objects. It
 * stores false if any child lies closer than distance on the XY plane, and true otherwise.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory("Monster_Vector3")]
  [Tooltip("change to corr")]
  public class CheckPosForPikabooGO : FsmStateAction
  {
    public FsmVector3 posToTest;

    public FsmGameObject Parent1;
    public FsmGameObject Parent2;

    public FsmFloat distance;
    public FsmBool storeValue;

    private Vector3 thisPos;
    private Vector3 otherPos;
    
    /// <summary>
    /// Reset on every entry and only ever cleared afterwards, so a single close child is enough to
    /// make the result false.
    /// </summary>
    private bool good = true;

    public override void OnEnter()
    {
      storeValue.Value = true;
      good = true;
      GameObject go1 = Parent1.Value;
      GameObject go2 = Parent2.Value;
      int childCount1 = go1.transform.childCount;
      int childCount2 = go2.transform.childCount;

      if (childCount1 > 0)
      {
        for (int i = 0; i < childCount1; i++)
        {
          if (CheckDistance(posToTest.Value - go1.transform.GetChild(i).position))
          {
            good = false;
          }
        }
      }
      
      if (childCount2 > 0)
      {
        for (int i = 0; i < childCount2; i++)
        {
          if (CheckDistance(posToTest.Value - go2.transform.GetChild(i).position))
          {
            good = false;
          }
        }
      }

      storeValue.Value = good;

      Finish();
    }

    public bool CheckDistance(Vector3 V1)
    {
      // Only x and y count and z is ignored; for example, an offset of (3, 4, 10) gives 5.
      float range = Mathf.Sqrt(V1.x * V1.x + V1.y * V1.y);
      // The comparison is strict, so a child exactly at distance does not fail the test.
      return range < distance.Value;
    }


  }
}
