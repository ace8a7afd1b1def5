/*
 * On Awake, clears button touch tracking, unlocks widgets, sets normal UI mode, then removes
 * itself.
 */
using UnityEngine;

public class ResetTouchCounts : MonoBehaviour
{
	void Awake()
	{
        ButtonWidget.ResetTouchInProcess();
        GlobalSingletonBehaviourStd<AppState>.Instance.lockWidgets = false;
        GlobalSingletonBehaviourStd<AppState>.Instance.UIViewMode = MageAppUIViewMode.Normal;

        UnityEngine.GameObject.Destroy(this);
	}
}
