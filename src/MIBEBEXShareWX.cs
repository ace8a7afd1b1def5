/*
 * A button widget that, when touched, sets its mode bit in AppState.UIViewMode and optionally
 * passes through a parental gate. It then either asks the Android activity to run shareWX, or,
 * with fading on, fades the screen out, instantiates a UI prefab under a container and fades back
 * in. A closeUIView broadcast with the same mode clears the bit again. DoAwake must run before any
 * touch, because it caches AppState, subscribes to that event and finds the container.
 */
using System;
using UnityEngine;
using FullInspector;
using Mage;
using Mage.Effects;

// 示例：微信朋友圈分享
[DisallowMultipleComponent]
public class MIBEBEXShareWX : ButtonWidget
{
    [InspectorCategory("Action")]
    [InspectorName("Auto Bind UIContainer")]
    public bool autoBindUIContainer = true;
    [InspectorHeader("Настройки создания UIView")]
    [InspectorCategory("Action")]
    [InspectorTooltip("Родительский объект для загружаемого префаба UIView")]
    [InspectorName("UIContainer")]
    public GameObject UIContainer;
    [InspectorCategory("Action")]
    public string uriUIView = "UI/AboutMelrovik";
    [InspectorCategory("Action")]
    [InspectorComment(CommentType.None, "Режим отображения UIView")]
    public MageAppUIViewMode modeUIView;
    [InspectorCategory("Action")]
    [InspectorComment(CommentType.None, "Эффект перехода")]
    public bool fading;
    [InspectorCategory("Action")]
    [InspectorShowIf("isUIContainer")]
    [InspectorTooltip("Относительно родительский объект UIContainer")]
    [InspectorName("Position UIView")]
    public Vector3 positionUIView = Vector3.zero;
    [InspectorCategory("Action")]
    [InspectorTooltip("Относительно родительский объект UIContainer")]
    [InspectorShowIf("isUIContainer")]
    [InspectorName("Scale UIView")]
    public Vector3 scaleUIView = Vector3.one;
    [InspectorCategory("Action")]
    [InspectorTooltip("Относительно родительский объект UIContainer")]
    [InspectorShowIf("isUIContainer")]
    [InspectorName("Rotation UIView")]
    public Quaternion rotationUIView = Quaternion.identity;
    [InspectorCategory("Action")]
    [InspectorShowIf("fading")]
    public float fadingOutTime = 0.5f;
    [InspectorCategory("Action")]
    [InspectorShowIf("fading")]
    public float fadingInTime = 0.5f;
    private GameObject _handleView;
    private AppState _appState;

    private bool isUIContainer
    {
        // Drives the InspectorShowIf on the transform fields: they are shown when a container is
        // set or will be auto-bound.
        get { return UIContainer != null || autoBindUIContainer; }
    }

    /// <summary>
    /// The prefab is cached after the first load. Lite apps first try the name with the type
    /// appended, e.g. "UI/AboutMelrovikLite".
    /// </summary>
    private GameObject GetHandleUIView()
    {
        if (_handleView != null) return _handleView;
        if (AppSettings.Instance.appInfo.ActiveAppType == MageAppType.Lite)
        {
            var uri = uriUIView + Enum.GetName(typeof(MageAppType), MageAppType.Lite);
            _handleView = Resources.Load<GameObject>(uri);
            // Если указанный файл не существует, то будет использоваться файл из общей директории
            // Если он тоже не будет найден, то _handleView = null
            if (_handleView == null)
            {
                _handleView = Resources.Load<GameObject>(uriUIView);
            }
        }
        else
        {
            _handleView = Resources.Load<GameObject>(uriUIView);
        }

        return _handleView;
    }

    private void OnCloseUIView(MageAppUIViewMode mode)
    {
        if (mode != modeUIView) // Если режим не совпал - игнорируем
        {
            return;
        }

        // Сбрасываем настройки
        _appState.UIViewMode = _appState.UIViewMode & ~modeUIView;
    }

    #region Override methods

    protected override void DoAwake()
    {
        base.DoAwake();
        _appState = AppState.Instance;
        // This subscription pairs with OnCloseUIView. The lookup by name runs only when no
        // container was assigned and auto-binding is on.
        Messenger.AddListener<MageAppUIViewMode>(AppState.EventTypes.closeUIView, OnCloseUIView);
        if (UIContainer == null && autoBindUIContainer) UIContainer = GameObject.Find("UIContainer");
    }

    protected override bool DoBreakTouch()
    {
        // Turns off the touch effect on every check and rejects the touch while canExecute is
        // false, which the fading path holds for the whole transition.
        widgetSettings.isTouchEffect = false;
        return !widgetSettings.canExecute;
    }

    protected void DoAction()
    {
        if (_handleView == null)
        {
            _handleView = GetHandleUIView();
        }

        // isCreatedUI is sent with the showUIView broadcast, so listeners learn whether a prefab
        // was found even when nothing was instantiated.
        bool isCreatedUI = _handleView != null;
        // Создаем UIView
        if (isCreatedUI)
        {
            var viewInstance = Instantiate(_handleView);
            if (UIContainer)
            {
                // These fixed values overwrite positionUIView each time, so the view always lands
                // at local (-41, 70, -7) in the container and the inspector position has no
                // effect.
                positionUIView.z = -7;
                positionUIView.x = -41;
                positionUIView.y = 70;
                // The parent is set before the local transform, so the values that follow are
                // relative to the container.
                viewInstance.transform.parent = UIContainer.transform;
                viewInstance.transform.localPosition = positionUIView;
                viewInstance.transform.localRotation = rotationUIView;
                viewInstance.transform.localScale = scaleUIView;
            }
        }
        // Широковещательно уведомляем о создании UIView-а
        if (Messenger.eventTable.ContainsKey(AppState.EventTypes.showUIView))
        {
            Messenger.Broadcast(AppState.EventTypes.showUIView, modeUIView, isCreatedUI);
        }
    }
    protected void OnAction()
    {
        if (!fading)
        {
            Debug.Log("unity点击了分享按钮");
            // The using blocks dispose the JNI references to UnityPlayer and the current activity
            // once the call returns.
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("shareWX");
            }
        }
        else
        {
            // canExecute stays false until the final callback, which runs fadingOutTime + 0.2 + 1
            // + fadingInTime seconds later, or 2.2 s with the defaults. DoAction runs once the
            // fade-out has finished.
            widgetSettings.canExecute = false;
            MgScreenFaderController.Run(MageAppFadingMode.OutContinued, fadingOutTime);
            StartCoroutine(MgCoroutineHelper.WaitThenCallback(fadingOutTime + 0.2f, () =>
            {
                DoAction();
                MgScreenFaderController.Run(MageAppFadingMode.In, fadingInTime);
                StartCoroutine(MgCoroutineHelper.WaitThenCallback(1, () =>
                {
                    StartCoroutine(MgCoroutineHelper.WaitThenCallback(fadingInTime, () =>
                    {
                        widgetSettings.canExecute = true;
                    }));
                }));
            }));
        }
    }

    protected override void DoTouch()
    {
        // Treats MageAppUIViewMode as bit flags: the mode is added here and removed again by a
        // cancel or by a matching closeUIView.
        _appState.UIViewMode |= modeUIView;
        if (Messenger.eventTable.ContainsKey(AppState.EventTypes.beforeCreateUIView))
        {
            Messenger.Broadcast(AppState.EventTypes.beforeCreateUIView, modeUIView);
        }

        if (widgetSettings.parentalGate)
        {
            // The confirm callback ignores its argument and proceeds. The cancel callback undoes
            // the flag set above and notifies listeners.
            _appState.parentalGateSvc.CreateUIView(confirmed =>
            {
                OnAction();
            },
                cancel =>
                {
                    _appState.UIViewMode = _appState.UIViewMode & ~modeUIView;
                    if (Messenger.eventTable.ContainsKey(AppState.EventTypes.cancelCreateUIView))
                    {
                        Messenger.Broadcast(AppState.EventTypes.cancelCreateUIView, modeUIView);
                    }
                }
            );
            // Returning here leaves OnAction to the gate's confirm callback.
            return;
        }
        OnAction();
    }

    #endregion
}
