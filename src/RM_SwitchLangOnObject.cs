/*
 * Shows only the child named after the current language. Children are matched by name without
 * regard to case, and the language comes either from a PlayMaker global string or from AppState's
 * CurrentLangStr. The switch runs in both OnEnable and Start. Unless dontDestroy is set, Start
 * then removes the component, so later enables no longer switch.
 */
using UnityEngine;

public class RM_SwitchLangOnObject : MonoBehaviour
{

    public bool isTakeFromAppLangVariable;

    public bool dontDestroy;

    /// <summary>
    /// Searches direct children only and returns the first match, or null.
    /// </summary>
    private GameObject FindChild(GameObject parent, string childName)
    {
        for (int index = 0; index < parent.transform.childCount; index++)
        {
            if (parent.transform.GetChild(index).name.ToLower() == childName.ToLower())
            {
                return parent.transform.GetChild(index).gameObject;
            }
        }
        return null;
    }


    private GameObject needLangObj;

    // Use this for initialization
    void Start()
    {

        if (isTakeFromAppLangVariable)
        {
            needLangObj = FindChild(this.gameObject, HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value);
        }
        else
        {
            needLangObj = FindChild(this.gameObject, GlobalSingletonBehaviourStd<AppState>.Instance.CurrentLangStr);
        }

        // With no matching child, every child keeps its current active state. Otherwise all
        // children are hidden first and the match is then re-shown.
        if (needLangObj != null)
        {
            for (int index = 0; index < transform.childCount; index++)
            {
                transform.GetChild(index).gameObject.SetActive(false);
            }
            needLangObj.SetActive(true);
        }

        if (!dontDestroy)
        {
            var selfCompo = transform.GetComponent<RM_SwitchLangOnObject>();
            UnityEngine.GameObject.Destroy(selfCompo);
        }
    }

    void OnEnable()
    {
        if (isTakeFromAppLangVariable)
        {
            needLangObj = FindChild(this.gameObject, HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value);
        }
        else
        {
            needLangObj = FindChild(this.gameObject, GlobalSingletonBehaviourStd<AppState>.Instance.CurrentLangStr);
        }

        if (needLangObj != null)
        {
            for (int index = 0; index < transform.childCount; index++)
            {
                transform.GetChild(index).gameObject.SetActive(false);
            }
            needLangObj.SetActive(true);
        }
    }

}
