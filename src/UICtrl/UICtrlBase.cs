/*
 * Runs one UI screen from loading to closing. Init loads a prefab named after the concrete class
 * from Resources, instantiates it, connects its UIViewBase to this controller, parents it under
 * the anchor GUIManager gives for the view's side, and makes sure it has a UIPanel. Open and Close
 * go through ShowImpl and CloseImpl, which either switch state at once or start a timed animation.
 * Update advances that animation each frame on unscaled real time until ReallyClose hides the
 * view, moves it off screen or destroys it. Panel depth is the group depth times
 * GUIManager.GroupThickness plus the UI depth, with related panels stacked just above. Bit flags
 * in _uiStyle pick the animation effects, parameter structs filled by the SetAnimInfo presets
 * drive them, and Init must succeed before depth, position or animation code touches the view.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

namespace E
{
    /// <summary>
    /// 所有UI逻辑的基类,规范了UI的一些基本操作
    /// </summary>
    [Serializable]
    public class UICtrlBase : IUIMessage
    {
        /// <summary>
        /// 是否跳过UI动画播放,如为true,UI不播放动画,false播放动画
        /// </summary>
        public bool IsUnAnim = false;

        /// <summary>
        /// GrupDepth
        /// 见C++ OgreUIManager::OpenUIPanel
        /// </summary>
        [SerializeField]
        private int _groupDepth;

        /// <summary>
        /// Init sets this to the concrete class name, which is both the prefab file name and the
        /// name given to the instantiated GameObject.
        /// </summary>
        [SerializeField]
        private string _name;

        /// <summary>
        /// UIDepth
        /// 见C++ OgreUIManager::OpenUIPanel
        /// </summary>
        [SerializeField]
        private int _uiDepth;

        /// <summary>
        /// Taken from, or added to, the instantiated prefab root, so it lives on the same
        /// GameObject as _uiTrans. Animating _uiPanel.transform therefore moves the whole view, and
        /// UpdateDepth writes its depth.
        /// </summary>
        [SerializeField]
        protected UIPanel _uiPanel;

        [SerializeField]
        protected Transform _uiTrans;

        /// <summary>
        /// Stays null until Init finds a UIViewBase. DefaultGroupId, UpdateDepth and the end of the
        /// open animation read it without a null check.
        /// </summary>
        protected UIViewBase _uiView = null;

        /// <summary>
        /// 界面关闭类型
        /// </summary>
        protected EUICloseType _uiCloseType;

        /// <summary>
        /// 是否分组遮罩
        /// </summary>
        private bool _isGroupCollider;

        /// <summary>
        /// 是否打开了
        /// </summary>
        protected bool _isOpen;

        /// <summary>
        /// Close的时候执行的操作
        /// </summary>
        protected EUIVislbleType _uiVisibleType;

        /// <summary>
        /// 背景遮罩类型,决定UI打开的时候是否弹出背景遮罩
        /// </summary>
        protected EUIShadeType _shadeType;

        /// <summary>
        /// 是否包含屏蔽碰撞的组件
        /// </summary>
        protected bool _hasCollider;

        /// <summary>
        /// UI的样式
        /// </summary>
        protected short _uiStyle;

        /// <summary>
        /// The default of 51 falls outside every range that DefaultGroupId tests, so a controller
        /// that never changes it uses the view's own group id.
        /// </summary>
        protected int _uiType = 51;

        /// <summary>
        /// UI的状态,是正常,还是正在出现的动画中,还是正在消失的动画中
        /// </summary>
        protected EUIState _currentUIState;
        /// <summary>
        /// 动画开始时间
        /// </summary>
        private float _startAnimTime;

        /// <summary>
        /// 关于淡入的参数设置
        /// </summary>
        protected FadeAnimParas _fadeInParas;

        /// <summary>
        /// 关于缩放的参数设置
        /// </summary>
        protected ScaleAnimParas _scaleInParas;

        /// <summary>
        /// 关于移动的参数设置
        /// </summary>
        protected MoveAnimParas _moveInParas;

        /// <summary>
        /// 退出动画时关于淡入的参数设置
        /// </summary>
        protected FadeAnimParas _fadeOutParas;

        /// <summary>
        /// 退出动画时关于缩放的参数设置
        /// </summary>
        protected ScaleAnimParas _scaleOutParas;

        /// <summary>
        /// 退出动画时关于移动的参数设置
        /// </summary>
        protected MoveAnimParas _moveOutParas;

        /// <summary>
        /// 打开UI时播放的音乐索引
        /// </summary>
        protected int _openSoundType;

        /// <summary>
        /// 关闭UI时播放的音乐索引
        /// </summary>
        protected int _closeSoundType;

        /// <summary>
        /// Holds the current offset of the move effect, or zero when the running animation has no
        /// move flag. It is added on top of the rest position, after any scale compensation.
        /// </summary>
        private Vector2 _moveAnimAssistOffset = Vector2.zero;

        /// <summary>
        /// 存储临时的在新动画ON的状态下的UIPanel.localPosition.
        /// </summary>
        private Vector2 _tempOnScreenChangeAdjustLocalPosition;

        /// <summary>
        /// Set only as the last step of a successful Init. Update and AddPanelToRelated return
        /// early while it is false.
        /// </summary>
        protected bool _isInit;

        /// <summary>
        /// 关闭动画结束后是否销毁界面
        /// </summary>
        private bool _destroyAfterCloseAnim;

        /// <summary>
        /// Called by ReallyClose just before Destroy, but only when CloseAndDestroy has set
        /// _destroyAfterCloseAnim.
        /// </summary>
        private Action _destroyCallBack;

        public UIPanel UiPanel
        {
            get { return _uiPanel; }
        }

        public UIViewBase UiView
        {
            get { return _uiView; }
        }

        public bool IsInit
        {
            get { return _isInit; }
        }

        public Transform UITrans
        {
            get { return _uiTrans; }
        }

        public string Name
        {
            get { return _name; }
        }

        public int GroupDepth
        {
            get { return _groupDepth; }
            // Assigning the current value does nothing. Any change recomputes panel depths at once
            // through UpdateDepth, so _uiPanel and _uiView must already exist.
            set
            {
                if (_groupDepth == value)
                {
                    return;
                }
                _groupDepth = value;
                UpdateDepth();
            }
        }

        public int UIDepth
        {
            get { return _uiDepth; }
            set
            {
                // The value is clamped to 1 through GroupThickness - 1 so the UI depth stays
                // inside its group's band. With a thickness of 100, setting 0 stores 1 and setting
                // 150 stores 99, and the stored value is compared before refreshing depths.
                int upper = GUIManager.GroupThickness - 1;
                int lower = 1;
                
                int nUIDepth = Mathf.Clamp(value, lower, upper);
                if (_uiDepth == nUIDepth)
                {
                    return;
                }
                _uiDepth = nUIDepth;
                UpdateDepth();
            }
        }

        public int DefaultGroupId
        {
            get
            {
                // The view's group id is the fallback. Every branch below returns _uiType itself,
                // so any _uiType under 50, negatives included (they fail the first test but pass
                // "< 10"), wins; 51 or more keeps the view's value.
                int nOut = this._uiView.DefaultGroupId;
                if (0 <= _uiType && _uiType < 5)
                {
                    nOut = _uiType;
                }
                else if (_uiType < 10)
                {
                    nOut = _uiType;
                }
                else if (_uiType < 15)
                {
                    nOut = _uiType;
                }
                else if (_uiType < 20)
                {
                    nOut = _uiType;
                }
                else if (_uiType < 30)
                {
                    nOut = _uiType;
                }
                else if (_uiType < 50)
                {
                    nOut = _uiType;
                }
                return nOut;
            }

        }

        public bool IsOpen
        {
            get { return _isOpen; }
        }

        public EUICloseType UICloseType
        {
            get { return _uiCloseType; }
        }

        public int GetInstanceID
        {
            // Returns 0 before Init has created the transform; after that, the transform's Unity
            // instance id.
            get { return _uiTrans == null ? 0 : _uiTrans.GetInstanceID(); }
        }

        public bool IsGroupCollider
        {
            get { return _isGroupCollider; }
        }

        public EUIVislbleType UIVisibleType
        {
            get { return _uiVisibleType; }
        }

        public int UIType
        {
            get { return _uiType; }
        }

        public short UIStyle
        {
            get { return _uiStyle; }
        }

        public EUIState CurrentUIState
        {
            get { return _currentUIState; }
        }

        #region Interface function

        public virtual void Awake()
        {
        }

        /// <summary>
        /// 处理Messenger模块的消息
        /// 获取EUIEventType.OnOpenUI的参数有两种,一种是使用CommonParam,另一种是使用object
        /// 但是这两种方式值根据传值方式不同,并没有本质区别
        /// 此外针对EUIEventType.OnShowMsg这个特定的事件,参数可以使用ArrayList
        /// </summary>
        public virtual void HandleMessage(EUIEventType type, object value)
        {
        }
        /// <summary>
        /// 处理服务器发出的消息
        /// </summary>
        public virtual void HandleMessage(byte notice, object value)
        {
        }
        /// <summary>
        /// 预制体所在的子路径
        /// </summary>
        public virtual string GetPrefabPackage()
        {
            return string.Empty;
        }
        /// <summary>
        /// 必须确保可以进行加载,异步加载的UI请按照OnFinishedLoadUI的方式重写本方法
        /// </summary>
        public virtual bool Init()
        {
            // Example: a subclass named ShopCtrl with a package of "Hall/" loads
            // UIViewPrefabRootPath + "Hall/ShopCtrl".
            _name = GetType().Name;
            var prefabObj = Resources.Load(GUIManager.UIViewPrefabRootPath + GetPrefabPackage() + _name);

            if (prefabObj == null)
            {
                // This failure happens before anything is instantiated, so there is nothing to
                // destroy.
                Debug.LogError(string.Format("UI Resources:{0} Load Failed", _name));
                return false;
            }

            var go = UnityEngine.Object.Instantiate(prefabObj) as GameObject;
            _uiTrans = go.transform;
            _uiTrans.name = _name;
            _uiView = go.GetComponent<UIViewBase>();
            if (_uiView == null)
            {
                Debug.LogError(string.Format("UI Resources:{0} has no component of UiViewBase", _name));
                // From here on, each failed check destroys the new instance before returning
                // false, so a failed Init leaves no copy of the prefab in the scene.
                UnityEngine.Object.Destroy(go);
                return false;
            }
            //为UIPanel添加消息回调
            _uiView.MessageHandler = this;
            if (_uiView.MessageHandler == null)
            {
                Debug.LogError("Error get IUIMessage!");
                UnityEngine.Object.Destroy(go);
                return false;
            }

            //分门别类,什么窗口放到什么层面上面
            GameObject anchor = GUIManager.Instance.GetAnchor(_uiView.UISideType);
            if (anchor == null)
            {
                Debug.LogError(string.Format("GUIManager.GetAnchor return an error value:{0}", _uiView.UISideType));
                UnityEngine.Object.Destroy(go);
                return false;
            }
            // The view is parented first because UpdatePostion then writes a local position, which
            // only means something relative to the anchor.
            GUITools.SetParent(_uiTrans, anchor.transform);
            UpdatePostion();

            GUITools.SetLayerIncludeChild(_uiTrans, SceneLayer.GUI2D, false);

            // A missing UIPanel is added, so after a successful Init _uiPanel is never null and
            // UpdateDepth and the animations can use it.
            _uiPanel = go.GetComponent<UIPanel>();
            if (_uiPanel == null)
            {
                _uiPanel = go.AddComponent<UIPanel>();
            }
            _isInit = true;
            return _isInit;
        }

        public virtual void OnScreenSizeChanged()
        {
        }

        /// <summary>
        /// Acts as a state machine. Close and Normal need no work, OpenAnim and CloseAnim step
        /// their animation, and nothing runs before Init.
        /// </summary>
        public virtual void Update()
        { 
            if (!_isInit)
            {
                return;
            }
            switch (_currentUIState)
            {
                case EUIState.Close:
                    break;
                case EUIState.Normal:
                    break;
                case EUIState.OpenAnim:
                    // Uses realtimeSinceStartup, so animations are not affected by Time.timeScale
                    // and still play when the game is paused. _startAnimTime was set by ShowImpl
                    // or CloseImpl.
                    float dtTime = Time.realtimeSinceStartup - _startAnimTime;

                    // UpdateOpenAnim returns true while any effect is still running. False means
                    // every enabled effect has used up its delay and duration, or that IsUnAnim
                    // skipped the animation.
                    if (!UpdateOpenAnim(dtTime))
                    {
                        _currentUIState = EUIState.Normal;
                        var panels = _uiView.RelatedPanels;
                        if (panels != null)
                        {
                            // Each related panel is disabled and re-enabled, and then the main
                            // panel's GameObject is deactivated and reactivated. This makes Unity
                            // run their OnDisable and OnEnable again once the animation has
                            // settled.
                            for (var i = panels.Length - 1; i >= 0; i--)
                            {
                                panels[i].enabled = false;
                                panels[i].enabled = true;
                            }
                        }
                        OnFinishOpenAnim();
                        _uiPanel.gameObject.SetActive(false);
                        _uiPanel.gameObject.SetActive(true);
                    }
                    break;
                case EUIState.CloseAnim:
                    dtTime = Time.realtimeSinceStartup - _startAnimTime;
                    // When the close animation ends, the state becomes Close first, and then
                    // ReallyClose hides, moves or destroys the view.
                    if (!UpdateCloseAnim(dtTime))
                    {
                        _currentUIState = EUIState.Close;
                        ReallyClose();
                    }
                    break;
            }
        }

        protected virtual void OnFinishOpenAnim()
        {
            
        }
        /// <summary>
        /// 限定高度.
        /// height可以为0, 为0读UILabel本身的值
        /// </summary>
        public virtual void LimitHeight(UILabel label , int height)
        {
			// A non-zero height only ever shrinks the label: a label already shorter than height
			// keeps its size.
			if (label.height >height && height != 0)
            {
				label.height = height;
            }

            string tipText = string.Empty;
            // A height of 0 means "use the label's current height" for the wrap test.
            if (height == 0)
            {
                height = label.height;
            }
            // Wrap puts the text that fits within height into tipText and returns false when it
            // had to cut some off.
            bool noTooLong = label.Wrap(label.text, out tipText, height);
            if (!noTooLong)
            {
                // After a cut, a trailing "[" with no "]" after it is removed along with
                // everything that follows. For example "Hi [ff00" becomes "Hi ", so no half
                // bracket tag is left at the end.
                int laslPos = tipText.LastIndexOf("[");
                int lastPosEnd = tipText.LastIndexOf("]");
                if (laslPos > lastPosEnd)
                {
                    tipText = tipText.Substring(0, laslPos);
                }
            }
            label.text = tipText;
        }
        /// <summary>
        /// 减少轮询压力, 统一UI入口
        /// </summary>
        public virtual void SlowUpdate(float slowDeltaTime)
        {
        }

        /// <summary>
        /// Destroys the view's GameObject, which is also the object of _uiTrans and _uiPanel. The
        /// fields keep their now-destroyed references.
        /// </summary>
        public virtual void Destroy()
        {
            if (_uiView != null)
            {
                UnityEngine.Object.Destroy(_uiView.gameObject);
            }
        }

        public virtual bool Open(object value = null, bool ignoreAnim = false)
        {
            // Opening an already open UI logs a warning and returns false. The base method ignores
            // value.
            if (_isOpen)
            {
                TKLog.LogWarning("{0} can't do open operator,CurStage is {1}!!",GetType(), "open");
                return false;
            }
            ShowImpl(ignoreAnim);
            return true;
        }
        /// <summary>
        /// 加载完毕后进行打开的特殊方法
        /// </summary>
        public virtual bool Open(object value, Action openCallBack, bool ignoreAnim = false)
        {
            // In this class this overload neither shows the UI nor calls openCallBack. It only
            // refuses an already open UI and otherwise returns true.
            if (_isOpen)
            {
                TKLog.LogWarning("{0} can't do open operator,CurStage is {1}!!", GetType(), "open");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Add Special Resource
        /// </summary>
        public virtual void LoadResourceBeforeOpen()
        {

        }

        /// <summary>
        /// 打开前的回调(包括播放动画)
        /// </summary>

        protected void ShowImpl(bool ignoreAnim = false)
        {
            // _isOpen is set before anything else, so a second Open while the animation runs is
            // refused.
            _isOpen = true;
            // In Active mode the view is shown by activating its GameObject, and alpha is reset to
            // 1 because a fade-out may have left it at 0. In the other mode the view stays active
            // and UpdatePostion alone brings it back from off screen.
            if (_uiVisibleType == EUIVislbleType.Active)
            {
                SetViewShow(true);
                UpdatePostion();
                if (_uiPanel != null)
                {
                    _uiPanel.alpha = 1;
                }
            }
            else
            {
                UpdatePostion();
            }
            // An animation starts only when ignoreAnim is false and _uiStyle has at least one
            // opening flag. Otherwise the state goes straight to Normal.
            if (!ignoreAnim && HasOpenAnimStyle(_uiStyle))
            {
                _startAnimTime = Time.realtimeSinceStartup;
                OnScreenSizeChanged();
                // The rest position is captured only when no animation is running. Reopening in
                // the middle of a close animation keeps the position captured before it, instead
                // of a position already displaced by scale or move.
                if ((_currentUIState != EUIState.CloseAnim) && (_currentUIState != EUIState.OpenAnim))
                {
                    _tempOnScreenChangeAdjustLocalPosition = _uiPanel.transform.localPosition;
                }
                _currentUIState = EUIState.OpenAnim;
                // Calling Update at once applies the first animation frame, such as alpha 0 for a
                // fade-in, before the next render.
                Update();
            }
            else
            {
                _currentUIState = EUIState.Normal;
            }
            // With ignoreAnim the shade step is skipped, so GUIManager is not asked to bring this
            // UI to the front.
            if (ignoreAnim)
            {
                return;
            }
            switch (_shadeType)
            {
                case EUIShadeType.ShadeType1:
                    // The result is stored so that CloseImpl calls ResetCustomeUI only when
                    // bringing the UI to the front actually applied.
                    _hasCollider = GUIManager.Instance.BringFrontCustomeUI(this, true);
                    break;
            }
        }

        /// <summary>
        /// 关闭前的回调(包括播放动画)
        /// </summary>
        protected void CloseImpl(bool ignoreAnim = false)
        {
            // _isOpen is cleared before the close animation, so Open is accepted while the UI is
            // still fading out. ShowImpl then takes over from the current state.
            _isOpen = false;
            if (!ignoreAnim && HasCloseAnimStyle(_uiStyle))
            {
                _startAnimTime = Time.realtimeSinceStartup;
                // Same rule as in ShowImpl: an animation already running keeps the rest position
                // captured earlier.
                if ((_currentUIState != EUIState.CloseAnim) && (_currentUIState != EUIState.OpenAnim))
                {
                    _tempOnScreenChangeAdjustLocalPosition = _uiPanel.transform.localPosition;
                }
                _currentUIState = EUIState.CloseAnim;
                Update();
            }
            else
            {
                // With no close flags, or with ignoreAnim, the view is closed within this call.
                _currentUIState = EUIState.Close;
                ReallyClose();
            }
            // With ignoreAnim the shade reset is skipped as well, matching ShowImpl.
            if (ignoreAnim)
            {
                return;
            }
            switch (_shadeType)
            {
                case EUIShadeType.ShadeType1:
                    if (_hasCollider)
                    {
                        GUIManager.Instance.ResetCustomeUI(this);
                    }
                    break;
            }
        }

        private void ReallyClose(bool destroy = false)
        {
            // When _destroyAfterCloseAnim is set, it overrides the visible type: the callback runs
            // first, then the view is destroyed.
            if (_destroyAfterCloseAnim)
            {
                if (_destroyCallBack != null)
                {
                    _destroyCallBack();
                }
                Destroy();
                return;
            }
            if (destroy)
            {
                Destroy();
            }
            else if (_uiVisibleType == EUIVislbleType.Active)
            {
                // In Active mode, closing deactivates the panel's GameObject.
                SetViewShow(false);
            }
            else
            {
                // In the other mode, the view stays active and is moved to
                // UIConstDefine.UIOutScreenPosition. UpdatePostion brings it back on the next
                // open.
                MoveOutOfScreen();
            }
        }

        public virtual bool Close(bool ignoreAnim = false)
        {
            // Closing a UI that is not open only logs a warning and still returns true.
            if (!_isOpen)
            {
                TKLog.LogWarning("{0} can't do close operator,CurStage is {1}!!", GetType(), "close");
                return true;
            }

            CloseImpl(ignoreAnim);
		    return true;
        }

        /// <summary>
        /// 退出界面的操作
        /// </summary>
        public bool CloseAndDestroy(Action destroyCallBack)
        {
            // The same not-open guard as Close. When it passes, CloseImpl runs with animation, and
            // ReallyClose sees the flag set here when the close finishes.
            if (!_isOpen)
            {
                TKLog.LogWarning("{0} can't do close operator,CurStage is {1}!!", GetType(), "close");
                return true;
            }
            _destroyAfterCloseAnim = true;
            _destroyCallBack = destroyCallBack;
            CloseImpl();
            return true;
        }

        /// <summary>
        /// 更改UIDepth
        /// </summary>
        public void UpdateDepth()
        {
            // Example: with GroupThickness 100, group depth 3 and UI depth 5, the main panel gets
            // 305 and related panels get 306, 307 and so on, in array order.
            int depth = _groupDepth * GUIManager.GroupThickness + _uiDepth;
            _uiPanel.depth = depth;
            //添加依赖Panel,使用UIPanel管理相应的UI
            var relatedPanels = _uiView.RelatedPanels;
            if (relatedPanels != null)
            {
                for (int i = 0, updatePanelCount = relatedPanels.Length; i < updatePanelCount; i++)
                {
                    relatedPanels[i].depth = depth + i + 1;
                }
            }
        }
        /// <summary>
        /// 更新UI的摆放位置
        /// </summary>
        /// <returns></returns>
        protected virtual void OnUpdatePosition()
        {
        }

        /// <summary>
        /// 更新UI的摆放位置
        /// </summary>
        public void UpdatePostion()
        {
            // The check is on _uiView, but the writes go to _uiTrans. Both are only valid after
            // Init has instantiated the prefab.
            if (_uiView != null)
            {
                // The hook runs first, so an override can change the view's OffsetWidth and
                // OffsetHeight before they are applied. Scale is reset to one, undoing any scale
                // left by an animation.
                OnUpdatePosition();
                _uiTrans.localPosition = new Vector3(_uiView.OffsetWidth, _uiView.OffsetHeight);
                _uiTrans.localScale = Vector3.one;
            }
            else
            {
                TKLog.LogError("_uiTrans is null when UpdatePostion");
            }
        }

        /// <summary>
        /// 将本UI添加进GUIManager进行管理,会遮住之前所有的角色和界面
        /// </summary>
        public void SetGroupCollider(int groupDepth, int uiDepth)
        {
            // The fields are written directly, not through the properties, so there is no clamping
            // and no UpdateDepth. The new depths reach the panel only when UpdateDepth is next
            // called.
            _groupDepth = groupDepth;
            _uiDepth = uiDepth;
            _isGroupCollider = true;
        }

        #endregion

        /// <summary>
        /// 添加一个消息监听
        /// </summary>
        protected void AddListener(string eventType, Callback handler)
        {
            // Each helper passes the concrete controller type as the owner of the listener in
            // Messenger.
            Messenger.AddListener(eventType, handler, GetType());
        }
        /// <summary>
        /// 移除一个消息监听
        /// </summary>
        protected void RemoveListener(string eventType, Callback handler)
        {
            Messenger.RemoveListener(eventType, handler, GetType());
        }
        /// <summary>
        /// 添加一个消息监听(带一个参数)
        /// </summary>
        protected void AddListener<T>(string eventType, Callback<T> handler)
        {
            Messenger<T>.AddListener(eventType, handler, GetType());
        }
        /// <summary>
        /// 移除一个消息监听(带一个参数)
        /// </summary>
        protected void RemoveListener<T>(string eventType, Callback<T> handler)
        {
            Messenger<T>.RemoveListener(eventType, handler, GetType());
        }
        /// <summary>
        /// 添加一个消息监听(带两个个参数)
        /// </summary>
        protected void AddListener<T, U>(string eventType, Callback<T, U> handler)
        {
            Messenger<T, U>.AddListener(eventType, handler, GetType());
        }
        /// <summary>
        /// 移除一个消息监听(带两个参数)
        /// </summary>
        protected void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
        {
            Messenger<T, U>.RemoveListener(eventType, handler, GetType());
        }
        /// <summary>
        /// 添加一个消息监听(带三个个参数)
        /// </summary>
        public void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
        {
            Messenger<T, U, V>.AddListener(eventType, handler, GetType());
        }
        /// <summary>
        /// 移除一个消息监听(带三个参数)
        /// </summary>
        protected void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler)
        {
            Messenger<T, U, V>.RemoveListener(eventType, handler, GetType());
        }

        /// <summary>
        /// 重写消息处理函数,需要注册消息
        /// 添加一个/移除一个监听监听消息
        /// </summary>
        protected virtual void MessengerOperator(bool operatorType)
        {
        }
        protected virtual void InitViewTextkey()
        {
            
        }
        private void SetViewShow(bool value)
        {
            // Toggles the GameObject that holds both _uiPanel and the view.
            _uiPanel.gameObject.SetActive(value);
        }

        private void MoveOutOfScreen()
        {
            if (_uiTrans != null)
            {
                // Moves _uiTrans, the prefab root, which is also the transform the animations
                // position.
                _uiTrans.localPosition = UIConstDefine.UIOutScreenPosition;
            }
        }

        protected void AddPanelToRelated(UIPanel panel)
        {
            if (!IsInit)
            {
                TKLog.LogError("AddPanelToRelated called but IsInit is false!");
                return;
            }

            if (_uiView == null)
            {
                TKLog.LogError("AddPanelToRelated called but _uiView is null!");
                return;
            }

            // RelatedPanels is replaced by an array one slot longer. With two existing panels, the
            // new one goes at index 2.
            int count = _uiView.RelatedPanels == null ? 0 : _uiView.RelatedPanels.Length;
            UIPanel[] newRelated = new UIPanel[count + 1];

            for (int i = 0; i < count; i++)
            {
                newRelated[i] = _uiView.RelatedPanels[i];
            }
            newRelated[count] = panel;

            // The new panel takes the main panel's depth for now. The next UpdateDepth gives it
            // depth + 3 in the two-panel example.
            panel.depth = _uiPanel.depth;
            _uiView.RelatedPanels = newRelated;
        }

        #region 动画接口

        protected bool HasOpenAnimStyle(short style)
        {
            // True when any of FadeIn, ScaleIn or MoveIn is set. HasCloseAnimStyle does the same
            // test for the matching closing flags.
            return (style & (short)EUIAnimStyle.FadeIn) != 0 || ((style & (short)EUIAnimStyle.ScaleIn) != 0)
                   || ((style & (short)EUIAnimStyle.MoveIn) != 0);
        }

        protected bool HasCloseAnimStyle(short style)
        {
            return (style & (short)EUIAnimStyle.FadeOut) != 0 || ((style & (short)EUIAnimStyle.ScaleOut) != 0)
                   || ((style & (short)EUIAnimStyle.MoveOut) != 0);
        }

        /// <summary>
        /// 更新UI打开动画
        /// </summary>
        /// <returns></returns>
        private bool UpdateOpenAnim(float time)
        {
            // With IsUnAnim set, nothing is animated and false is returned. The first Update then
            // moves the state to Normal, leaving alpha, scale and position as ShowImpl left them.
            if (IsUnAnim)
            {
                return false;
            }

            if (_uiPanel)
            {

                // pass starts true and is ANDed with "delay + duration elapsed" for each enabled
                // effect. The animation therefore lasts as long as its slowest effect.
                bool pass = true;
               
                if ((_uiStyle & (short)EUIAnimStyle.FadeIn) != 0)
                {
                    // Progress is (time - delay) clamped to 0..duration, divided by duration. With
                    // AnimTime 0.3 and no delay, time 0.15 gives progress 0.5. During a delay
                    // progress stays 0, so alpha stays 0.
                    pass &= time >= _fadeInParas.AnimTime + _fadeInParas.DelayTime;
                    _uiPanel.alpha =
                        iTween.Easing(0, 1,
                                      Mathf.Clamp(time - _fadeInParas.DelayTime, 0, _fadeInParas.AnimTime) /
                                      _fadeInParas.AnimTime, _fadeInParas.EasingType);
                }
                if ((_uiStyle & (short)EUIAnimStyle.MoveIn) != 0)
                {
                    pass &= time >= _moveInParas.AnimTime + _moveInParas.DelayTime;
                    // The offset eases from -MoveVector to zero. With MoveVector (200, 0) and
                    // linear easing at half progress, the offset is (-100, 0).
                    _moveAnimAssistOffset =
                        Vector2.Lerp(-_moveInParas.MoveVector, Vector2.zero,
                                                              iTween.Easing(0, 1,
                                                                            Mathf.Clamp(
                                                                                time - _moveInParas.DelayTime, 0,
                                                                                _moveInParas.AnimTime)/
                                                                            _moveInParas.AnimTime,
                                                                            _moveInParas.EasingType));
                }
                else
                {
                    _moveAnimAssistOffset = Vector2.zero;
                }
                if ((_uiStyle & (short)EUIAnimStyle.ScaleIn) != 0)
                {
                    pass &= time >= _scaleInParas.AnimTime + _scaleInParas.DelayTime;

                    // Scale eases from StartSize up to 1.
                    float scaleIn = iTween.Easing(_scaleInParas.StartSize, 1,
                        Mathf.Clamp(time - _scaleInParas.DelayTime, 0, _scaleInParas.AnimTime) /
                        _scaleInParas.AnimTime, _scaleInParas.EasingType);
                    _uiPanel.transform.localScale = Vector3.one * scaleIn;

                    // The position is corrected for the scale around Anchor, a fraction of Size.
                    // With Size (600, 400), Anchor (0.5, 0.5) and scale 0.5, x is raised by 150
                    // and y lowered by 100, then the move offset is added.
                    _uiPanel.transform.localPosition = new Vector2(_tempOnScreenChangeAdjustLocalPosition.x + _scaleInParas.Size.x * _scaleInParas.Anchor.x * (1 - scaleIn),
                                                                   _tempOnScreenChangeAdjustLocalPosition.y - _scaleInParas.Size.y * _scaleInParas.Anchor.y * (1 - scaleIn)) + _moveAnimAssistOffset;
                }
                else
                {
                    // Without scale, the panel sits at the captured rest position plus the move
                    // offset, or exactly at rest when there is no move.
                    _uiPanel.transform.localPosition = new Vector2(_tempOnScreenChangeAdjustLocalPosition.x, _tempOnScreenChangeAdjustLocalPosition.y) + _moveAnimAssistOffset;
                }
                // Returns true while the animation is still running, which is what Update expects.
                return !pass;
            }
            return false;
        }

        /// <summary>
        /// 更新UI关闭动画
        /// </summary>
        /// <returns></returns>
        private bool UpdateCloseAnim(float time)
        {
            if (_uiPanel)
            {
                bool pass = true;
              
                if ((_uiStyle & (short)EUIAnimStyle.FadeOut) != 0)
                {
                    pass &= time >= _fadeOutParas.AnimTime + _fadeOutParas.DelayTime;
                    // Alpha eases from 1 down to 0 over the same clamped progress as the opening
                    // fade.
                    _uiPanel.alpha =
                        iTween.Easing(1, 0,
                        Mathf.Clamp(time - _fadeOutParas.DelayTime, 0, _fadeOutParas.AnimTime) / _fadeOutParas.AnimTime,
                        _fadeOutParas.EasingType);
                }
                if ((_uiStyle & (short)EUIAnimStyle.MoveOut) != 0)
                {
                    pass &= time >= _moveOutParas.AnimTime + _moveOutParas.DelayTime;
                    // The close move eases from zero out to +MoveVector, the direction opposite to
                    // where the opening move starts.
                    _moveAnimAssistOffset =
                        Vector2.Lerp(Vector2.zero, _moveOutParas.MoveVector,
                                                              iTween.Easing(0, 1,
                                                                            Mathf.Clamp(
                                                                                time - _moveOutParas.DelayTime, 0,
                                                                                _moveOutParas.AnimTime) /
                                                                            _moveOutParas.AnimTime,
                                                                            _moveOutParas.EasingType));
                }
                else
                {
                    _moveAnimAssistOffset = Vector2.zero;
                }
                if ((_uiStyle & (short)EUIAnimStyle.ScaleOut) != 0)
                {
                    pass &= time >= _scaleOutParas.AnimTime + _scaleOutParas.DelayTime;

                    // On close, StartSize is the end scale. With 1.3 the view grows as it fades,
                    // and because 1 - scale turns negative, the position correction shifts the
                    // other way.
                    float scaleOut = iTween.Easing(1, _scaleOutParas.StartSize,
                        Mathf.Clamp(time - _scaleOutParas.DelayTime, 0, _scaleOutParas.AnimTime) /
                        _scaleOutParas.AnimTime, _scaleOutParas.EasingType);
                    _uiPanel.transform.localScale = Vector3.one * scaleOut;

                    _uiPanel.transform.localPosition = new Vector2(_tempOnScreenChangeAdjustLocalPosition.x + _scaleOutParas.Size.x * _scaleOutParas.Anchor.x * (1 - scaleOut),
                                                              _tempOnScreenChangeAdjustLocalPosition.y - _scaleOutParas.Size.y * _scaleOutParas.Anchor.y * (1 - scaleOut)) + _moveAnimAssistOffset;

                }
                else
                {
                    _uiPanel.transform.localPosition = new Vector2(_tempOnScreenChangeAdjustLocalPosition.x, _tempOnScreenChangeAdjustLocalPosition.y) + _moveAnimAssistOffset;
                }
                return !pass;
            }
            return false;

        }

        protected void SetAnimInfoHallLevel2()
        {
            // Flags are ORed in, so flags set earlier stay set. The view slides in from 200 to the
            // left of its rest position over 0.5 s and slides out 200 to the right over 0.4 s.
            _uiStyle |= (short)(EUIAnimStyle.FadeIn | EUIAnimStyle.MoveIn | EUIAnimStyle.FadeOut | EUIAnimStyle.MoveOut);
            _fadeInParas = new FadeAnimParas(0.3f, iTween.EasingType.easeInQuad);
            _moveInParas = new MoveAnimParas(new Vector2(200 , 0), 0.5f, iTween.EasingType.easeOutQuad);
            _fadeOutParas = new FadeAnimParas(0.4f, iTween.EasingType.easeOutQuad);
            _moveOutParas = new MoveAnimParas(new Vector2(200 , 0), 0.4f, iTween.EasingType.easeInQuad);
            _openSoundType = 1;
            _closeSoundType = 1;
        }

        protected void SetAnimInfoHallLevel2Level3Child(int width, int height)
        {
            // Opens from scale 0.5 with an overshooting easing, anchored at (0.5, 0.2) of width by
            // height. Closes by growing to 1.3 around the centre while fading over 0.2 s.
            _uiStyle |= (short)(EUIAnimStyle.FadeIn | EUIAnimStyle.ScaleIn | EUIAnimStyle.FadeOut | EUIAnimStyle.ScaleOut);
            _fadeInParas = new FadeAnimParas(0.3f, iTween.EasingType.easeInQuad);
            _scaleInParas = new ScaleAnimParas(new Vector2(width, height), new Vector2(0.5f, 0.2f), 0.3f, 0.5f, iTween.EasingType.easeOutBack);
            _fadeOutParas = new FadeAnimParas(0.2f, iTween.EasingType.easeOutQuad);
            _scaleOutParas = new ScaleAnimParas(new Vector2(width, height), new Vector2(0.5f, 0.5f), 0.2f, 1.3f, iTween.EasingType.easeInQuad);
            _openSoundType = 1;
            _closeSoundType = 1;

        }

        protected void SetAnimInfoHallLevel2Level3Child2(int width, int height)
        {
            // Like the preset above, except the opening anchor is the centre with a plain quad
            // easing, and the close shrinks to 0.5 instead of growing.
            _uiStyle |= (short)(EUIAnimStyle.FadeIn | EUIAnimStyle.ScaleIn | EUIAnimStyle.FadeOut | EUIAnimStyle.ScaleOut);
            _fadeInParas = new FadeAnimParas(0.3f, iTween.EasingType.easeInQuad);
            _scaleInParas = new ScaleAnimParas(new Vector2(width, height), new Vector2(0.5f, 0.5f), 0.3f, 0.5f, iTween.EasingType.easeOutQuad);
            _fadeOutParas = new FadeAnimParas(0.2f, iTween.EasingType.easeOutQuad);
            _scaleOutParas = new ScaleAnimParas(new Vector2(width, height), new Vector2(0.5f, 0.5f), 0.2f, 0.5f , iTween.EasingType.easeInQuad);


        }

        protected void SetAnimInfoMsgDialog()
        {
            // The dialog slides in from 100 above its rest position (-MoveVector is (0, 100)) and
            // slides out 100 below it, each over 0.2 s.
            _uiStyle |= (short)(EUIAnimStyle.FadeIn | EUIAnimStyle.MoveIn | EUIAnimStyle.FadeOut | EUIAnimStyle.MoveOut);
            _fadeInParas = new FadeAnimParas(0.2f, iTween.EasingType.easeInQuad);
            _fadeOutParas = new FadeAnimParas(0.2f, iTween.EasingType.easeOutQuad);
            _moveInParas = new MoveAnimParas(new Vector2(0, -100), 0.2f, iTween.EasingType.easeOutQuad);
            _moveOutParas = new MoveAnimParas(new Vector2(0, -100), 0.2f, iTween.EasingType.easeInQuad);
            _openSoundType = 2;
        }

        protected void SetAnimInfoMsgDialog1()
        {
            //无动画style
            _uiStyle |= (short)(EUIAnimStyle.FadeIn | EUIAnimStyle.MoveIn | EUIAnimStyle.FadeOut | EUIAnimStyle.MoveOut);
            // Durations of 0.001 s with zero move vectors make both animations finish on the first
            // Update after they start, while the state still passes through OpenAnim and
            // CloseAnim.
            _fadeInParas = new FadeAnimParas(0.001f, iTween.EasingType.easeInQuad);
            _moveInParas = new MoveAnimParas(new Vector2(0 , 0), 0.001f,
                                             iTween.EasingType.easeInOutQuad);
            _fadeOutParas = new FadeAnimParas(0.001f, iTween.EasingType.easeOutQuad);
            _moveOutParas = new MoveAnimParas(new Vector2(0 , 0), 0.001f,
                                              iTween.EasingType.easeOutQuad);

        }
        /// <summary>
        /// 设置M3的动画
        /// </summary>
        protected void SetAnimInfoMoveIn()
        {
            _uiStyle |= (short)(EUIAnimStyle.FadeIn | EUIAnimStyle.MoveIn | EUIAnimStyle.FadeOut | EUIAnimStyle.MoveOut);
            // The 0.0001 s fade-in is effectively instant. The view enters from 750 to the right
            // (the negated MoveVector) and leaves 750 to the right. Closing takes 1 s because the
            // 1 s fade-out outlasts the 0.6 s move.
            _fadeInParas = new FadeAnimParas(0.0001f, iTween.EasingType.easeInQuad);
            _moveInParas = new MoveAnimParas(new Vector2(-750, 0), 0.6f,
                                             iTween.EasingType.easeOutQuad);
            _fadeOutParas = new FadeAnimParas(1, iTween.EasingType.easeInOutQuad);
            _moveOutParas = new MoveAnimParas(new Vector2(750, 0), 0.6f,
                                              iTween.EasingType.easeInOutQuad);          
        }

        protected void SetAnimInfoMoveOut(Vector2 dir, float time = 0.4f)
        {
            // Adds only closing effects. Closing lasts at least 1 s because of the fade-out,
            // however small time is.
            _uiStyle |= (short)(EUIAnimStyle.FadeOut | EUIAnimStyle.MoveOut);
            _fadeOutParas = new FadeAnimParas(1, iTween.EasingType.easeInOutQuad);
            _moveOutParas = new MoveAnimParas(dir, time, iTween.EasingType.easeInOutQuad);
        }

        protected void SetAnimInfoHomePageChildPage()
        {
            _uiStyle |= (short)(EUIAnimStyle.FadeIn | EUIAnimStyle.ScaleIn | EUIAnimStyle.ScaleOut | EUIAnimStyle.FadeOut | EUIAnimStyle.MoveOut);
            // Fade-in and scale-in both wait 0.2 s, so for that time the view is invisible at
            // scale 0.5 and the open takes 0.5 s in all. On close, fade-out and move-out each wait
            // 0.2 s and run 0.2 s, so closing takes 0.4 s.
            _fadeInParas = new FadeAnimParas(0.3f, iTween.EasingType.easeInQuad, 0.2f);
            _scaleInParas = new ScaleAnimParas(new Vector2(674, 617), new Vector2(1.5f, 0.5f), 0.3f, 0.5f,
                                               iTween.EasingType.easeOutQuad, 0.2f);
            _fadeOutParas = new FadeAnimParas(0.2f, iTween.EasingType.linear, 0.2f);
            _scaleOutParas = new ScaleAnimParas(new Vector2(674, 617), new Vector2(0.5f, 0.5f), 0.2f, 0.9f,
                                                iTween.EasingType.easeInOutQuad);
            _moveOutParas = new MoveAnimParas(new Vector2(250 , 0), 0.2f, iTween.EasingType.linear, 0.2f);
            _openSoundType = 1;
        }

        protected void SetAnimInfoHomePageChildPageNew()
        {
            // The page rises from 200 below its rest position into place over 0.4 s and sinks 200
            // back down over 0.3 s while fading.
            _uiStyle |= (short)( EUIAnimStyle.FadeIn | EUIAnimStyle.FadeOut | EUIAnimStyle.MoveIn | EUIAnimStyle.MoveOut );

            _fadeInParas = new FadeAnimParas(0.4f , iTween.EasingType.easeInQuad );
            _moveInParas = new MoveAnimParas(new Vector2(0,-200), 0.4f ,iTween.EasingType.easeOutQuad);
            _fadeOutParas = new FadeAnimParas(0.3f , iTween.EasingType.easeOutQuad );
            _moveOutParas = new MoveAnimParas(new Vector2(0,-200), 0.3f ,iTween.EasingType.easeInQuad);
        }
        public virtual void SwipeLeftEvent()
        {

        }

        public virtual void SwipeRightEvent()
        {

        }

        public virtual void AndroidReturnEvent()
        {

        }
        /// <summary>
        /// 刷新界面, 为以后扩展.
        /// </summary>
        public virtual void RefreshPanel()
        {
            
        }
        /// <summary>
        /// 一般来说控制器和代理类均实现了部分接口,
        /// 用于提升代理类的灵活性,加入一些不必要的外来的逻辑
        /// Part前缀表示仅仅实现了部分的操作(即有些操作有,有些没有)
        /// 调用他人接口的时候,需要明确知道部分实现
        /// 如果无法区分是否是部分实现，那么会导致一些代码逻辑错误
        /// 由Ctrl本身提供对外的接口
        /// </summary>
        public virtual bool PartOpenHandle(bool need)
        {
            // Returns the open state only when need is true, and false otherwise.
            if (need)
            {
                return _isOpen;
            }
            return false;
        }

        #endregion
    }
    /// <summary>
    /// Fade settings. The Optional and DefaultParameterValue attributes let callers omit animTime
    /// and easingType, which then default to 0.4 s and linear, like the C# default given for
    /// delayTime.
    /// </summary>
    public struct FadeAnimParas
    {
        public float AnimTime;
        public float DelayTime;
        public iTween.EasingType EasingType;
        public FadeAnimParas([Optional, DefaultParameterValue(0.4f)] float animTime,
                             [Optional, DefaultParameterValue(iTween.EasingType.linear)] iTween.EasingType easingType,
                             float delayTime = 0)
        {
            this.EasingType = easingType;
            AnimTime = animTime;
            DelayTime = delayTime;
        }
    }

    /// <summary>
    /// Size is the panel size in pixels and Anchor the fraction of it that stays fixed while
    /// scaling. StartSize is the scale an open starts from and the scale a close ends at.
    /// </summary>
    public struct ScaleAnimParas
    {
        public float AnimTime;
        public float DelayTime;
        public Vector2 Size;
        public Vector2 Anchor;
        public float StartSize;
        public iTween.EasingType EasingType;
        public ScaleAnimParas(Vector2 size, Vector2 anchor, [Optional, DefaultParameterValue(0.4f)] float animTime,
                              [Optional, DefaultParameterValue(0.5f)] float startSize,
            [Optional, DefaultParameterValue(iTween.EasingType.linear)] iTween.EasingType easingType,
                              float delayTime = 0)
        {
            Size = size;
            Anchor = anchor;
            this.StartSize = startSize;
            this.EasingType = easingType;
            AnimTime = animTime;
            DelayTime = delayTime;
        }
    }

    /// <summary>
    /// MoveVector is the offset from the rest position: an open starts at its negation and a close
    /// ends at it.
    /// </summary>
    public struct MoveAnimParas
    {
        public float AnimTime;
        public float DelayTime;
        public Vector2 MoveVector;
        public iTween.EasingType EasingType;
        public MoveAnimParas(Vector2 moveVector, [Optional, DefaultParameterValue(0.4f)] float animTime,
            [Optional, DefaultParameterValue(iTween.EasingType.linear)] iTween.EasingType easingType, float delayTime = 0)
        {
            MoveVector = moveVector;
            EasingType = easingType;
            AnimTime = animTime;
            DelayTime = delayTime;
        }
    }

}
