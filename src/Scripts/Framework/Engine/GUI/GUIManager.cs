/*
 * Central registry and lifecycle driver for the NGUI screens. Marked controller types are found by
 * reflection at start-up and kept one per simple type name. Runtime-created "dynamic" controllers
 * are kept per instance ID, so several copies can be open at once. Opening, closing and depth
 * ordering go through a GUIGroupManager, which also holds one backdrop collider per group.
 * LateUpdate ticks every controller each frame and defers dynamic removals to a later frame. Node
 * prefabs are instantiated once into a hidden container and reused.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using E;

public class GUIManager : MonoBehaviour {
	#region struct

	// 窗口打开窗口关闭后根据记录的位置返回上个位置
	// 中间位置需要参考数据
	public List<EReturnCach> returnList = new List<EReturnCach> ();
	public static int GroupThickness = 20;
	public static string UIViewPrefabRootPath = "Prefabs/";
	public static string UINodePrefabRootPath = "NodePrefabs/";
	// 滑动的窗口
	public UICtrlBase SwRight;
	#endregion

	#region 成员变量

	/// <summary>
	/// Set in Awake, so it is assigned before any Start, but its dictionaries only exist once this
	/// object's own Start has run.
	/// </summary>
	public static GUIManager Instance;
	[System.NonSerialized]
	public string jsState = "未判断";
	[System.NonSerialized]
	public bool isCloseJieshao = false;

	[System.NonSerialized]
	public int firstTip;
	[System.NonSerialized]
	public bool IsShowSys = false;
	public bool CanMacPos = false;
	public Action JiaZaiCloseState;
	public bool IsAskComment = false;
	protected Dictionary<string, UICtrlBase> _guiCtrls;
	/// <summary>
	/// Keyed by each controller's GetInstanceID, so repeated OpenDynamicUI&lt;T&gt; calls for the
	/// same T each get their own entry. The group backdrop colliders created by SetCollider live
	/// here too.
	/// </summary>
	protected Dictionary<int, UICtrlBase> _dynamicCtrls;	
	
	private GUIGroupManager _groupManager;
	/// <summary>
	/// Seconds of real time between SlowUpdate ticks. Because it uses realtimeSinceStartup, the
	/// interval ignores Time.timeScale.
	/// </summary>
	private static float slowUpdateInterval = 0.1f;
	/// <summary>
	/// Starts at -1 so the first LateUpdate always counts as a slow tick: at time 0.5 the delta is
	/// 1.5, which exceeds 0.1.
	/// </summary>
	private float _lastSlowUpdateTime = -1f;
	
	private UIRoot _cachedUIRoot;
	private UIAnchor[] _uiAnchorArray;


	// 预置缓存
	private Dictionary<string,GameObject> _cachedPrefabDic;
	// 缓存根节点
	private GameObject _cachedPrefabcContainer;

	/// <summary>
	/// Filled by the CloseAndDestroy callbacks and drained in LateUpdate. Controllers are only
	/// taken out of _dynamicCtrls there, never while the dictionary is being enumerated.
	/// </summary>
	private List<UICtrlBase> _dynamicCtrlstoDelete = new List<UICtrlBase> ();

	private bool _hallUiCanUse = false;
	
	#endregion

	#region 属性
	public UIRoot CachedUIRoot
	{
		get{
			return _cachedUIRoot;
		}
	}

	public bool IsHallUiCanUse
	{
		get{
			return _hallUiCanUse;
		}
	}



	/// <summary>
	/// Width over height of the real screen. For example, 1080x1920 gives 0.5625 and 1080x2160
	/// gives 0.5.
	/// </summary>
	private float deviceAspect
	{
		get
		{
			float devw = Screen.width;
			float devh = Screen.height;
			return devw / devh;
		}
	}
	
	private float standardAspect
	{
		get
		{
			// Evaluates to 0.5625, the aspect of a 360x640 portrait design, which matches the
			// 720x1280 manual size set in InitAnchors.
			return 360 / 640f;
		}
	}

	#endregion

	#region 初始化

	private void Awake(){
		Instance = this;
		firstTip = 3;
	}
	
	private void Start (){
		// The order here matters. The group manager and the anchors must exist before InitUI adds
		// controllers, the registry must be filled by InitUICtrl before OpenUI looks up
		// UICtrlMainTag, and the prefab container must exist before LoadNodePrefab caches
		// anything.
		_groupManager = new GUIGroupManager();

		InitAnchors();
		_guiCtrls = new Dictionary<string,UICtrlBase>();
		_dynamicCtrls = new Dictionary<int, UICtrlBase>();

		_cachedPrefabDic = new Dictionary<string,GameObject>();
		ResetPrefabContainer();
		
		InitUICtrl();
		Instance.OpenUI<UICtrlMainTag>();
		GUIFrontUIManager.Instance.OpenUI<UICtrlStartGuangGaoPanel>(null,false);

	}

	void Update(){
		if(CanMacPos){
			MculatePosition();	
		}
	}

	public bool MculatePosition(){
		// Normalised vertical mouse position, where 0 is the bottom edge and 1 is the top. On a
		// 1000 px tall screen, y = 500 gives 0.5 and returns true, while y = 50 gives 0.05 and
		// returns false.
		float curYPos = Input.mousePosition.y/UnityEngine.Screen.height;
		if(curYPos>=0.08f && curYPos<=0.84f)
			return true;
		else
			return false;
	}

	private void LateUpdate(){
		float curTime = Time.realtimeSinceStartup;
		// On a slow tick, every controller gets Update plus SlowUpdate with the real elapsed time.
		// Otherwise they get Update only, and that branch also flushes queued dynamic removals.
		// Pending deletions therefore wait for the next non-slow frame.
		float detal = curTime - _lastSlowUpdateTime;
		if (detal > slowUpdateInterval){
			_lastSlowUpdateTime = Time.realtimeSinceStartup;
			foreach (var t in _guiCtrls) {
				var ctrl = t.Value;
				ctrl.Update();
				ctrl.SlowUpdate(detal);
			}
			foreach (var t in _dynamicCtrls) {
				var ctrl = t.Value;
				ctrl.Update();
				ctrl.SlowUpdate(detal);
			}		
		}
		else{
			foreach (var t in _guiCtrls) {
				t.Value.Update();
			}

			// Each queued controller is removed from both the instance dictionary and its group.
			// The foreach over _dynamicCtrls runs afterwards, so the removal never happens during
			// enumeration.
			for(int i=_dynamicCtrlstoDelete.Count-1;i>=0;--i){
				_dynamicCtrls.Remove(_dynamicCtrlstoDelete[i].GetInstanceID);
				_groupManager.RemoveUIFromGroup(_dynamicCtrlstoDelete[i]);
			}
			_dynamicCtrlstoDelete.Clear();

			foreach (var t in _dynamicCtrls) {
				t.Value.Update();
			}				

		}
	}

	
	private void InitAnchors(){
		_cachedUIRoot = GUITools.Create2DUIRoot(SceneLayer.GUI2D);
		GL.Clear(false, true, Color.black);
		// 0xf5/255 is about 0.96 in each channel, a light grey clear colour for the GUI camera.
		_cachedUIRoot.GetComponentInChildren<Camera>().backgroundColor = new Color(0xf5 / 255f, 0xf5 / 255f, 0xf5 / 255f);
		_uiAnchorArray = new UIAnchor[9];
		
		GameObject root = NGUITools.AddChild(_cachedUIRoot.gameObject);
		root.name = "Anchor";

		// The anchor root is stretched horizontally by the ratio of real to design aspect. For a
		// 1080x2160 screen this is 0.5 / 0.5625, roughly 0.889. An exact match, such as 1080x1920,
		// leaves the scale unchanged.
		if (deviceAspect != standardAspect) {
			root.transform.localScale = new Vector3(root.transform.localScale.x*(this.deviceAspect / this.standardAspect),1,1);
		}
		// One UIAnchor is created per side value from 0 to 8, with the loop index cast to
		// UIAnchor.Side. GetAnchor relies on this by indexing the array with the same numeric
		// value.
		for (int i = 0; i < 9; ++i) {
			_uiAnchorArray[i] = NGUITools.AddChild<UIAnchor>(root);
			_uiAnchorArray[i].uiCamera = UICamera.mainCamera;
			_uiAnchorArray[i].side = (UIAnchor.Side)i;
			_uiAnchorArray[i].name = _uiAnchorArray[i].side.ToString();
		}

		_cachedUIRoot.manualWidth = 720;
		_cachedUIRoot.manualHeight = 1280;
		_cachedUIRoot.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;

	}
	
	private void ResetPrefabContainer(){
		// Destroying the old container also destroys every cached node instance parented under it,
		// which is why the dictionary is cleared first.
		_cachedPrefabDic.Clear();
		
		if(_cachedPrefabcContainer!=null){
			UnityEngine.Object.Destroy(_cachedPrefabcContainer);
		}
		
		// 创建容器
		_cachedPrefabcContainer = new GameObject("PrefabContainer");
		// The container is inactive and far off-screen, so cached node instances stay hidden until
		// callers clone or reparent them.
		_cachedPrefabcContainer.transform.localPosition = new Vector3(-500,-2000,-500);
		_cachedPrefabcContainer.SetActive(false);
	}

	#endregion

	#region 外部接口

	/// <summary>
	/// Returns null if Init fails or group placement fails. UpdateDepth runs only after the
	/// controller has been placed in its default group.
	/// </summary>
	public UICtrlBase InitUI(UICtrlBase item){
		if(!item.Init()){
			return null;
		}
		if(!_groupManager.AddGUIToGroup(item, item.DefaultGroupId)){
			TKLog.LogError("AddUI Failed,AddGUIToGroup Failed,GroupId:{0}",item.GroupDepth);
			return null;
		}

		item.UpdateDepth();

		return item;
	}

	private bool SetCollider(int groupId){
		return SetCollider(groupId, SceneLayer.GUI2D, 0);
	}

	/// <summary>
	/// Only one backdrop is created per group; if the group already has one, the call returns false
	/// without creating another. An alpha of 0 gives an invisible backdrop, while 0.72 is used for
	/// the dimmed look. The backdrop is registered as a dynamic controller so it receives updates
	/// and screen-size events.
	/// </summary>
	private bool SetCollider(int groupId, SceneLayer layer, float alpha = 0){
		if(_groupManager.CheckHasCollider(groupId))
			return false;
		UICtrlGroupColliderBg collider = new UICtrlGroupColliderBg();
		if(!collider.Init()){
			return false;
		}
		
		collider.UITrans.gameObject.layer = (int)layer;
		_groupManager.SetCollider(collider, groupId);
		collider.UpdateDepth();
		collider.SetAlpha(alpha);

		_dynamicCtrls.Add(collider.GetInstanceID, collider);

		return true;
	}

	private void OnScreenSizeChanged(){
		if(_guiCtrls!=null){
			foreach (var t in _guiCtrls) {
				UICtrlBase ctrl = t.Value;
				if(ctrl.IsInit)
					ctrl.OnScreenSizeChanged();		
			}
		}
		
		if(_dynamicCtrls!=null){
			foreach (var t in _dynamicCtrls) {
				UICtrlBase ctrl = t.Value;
				if(ctrl.IsInit){
					ctrl.OnScreenSizeChanged();	
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys the controller and drops it from both the registry and its group. It returns true
	/// only if both removals succeed. After this, GetUI&lt;T&gt; for that type returns null until
	/// the type is registered again.
	/// </summary>
	private bool RemoveUI(UICtrlBase uiCtrl){
		if(uiCtrl==null)
			return false;
		uiCtrl.Destroy();
		bool removeRet = _guiCtrls.Remove(uiCtrl.GetType().Name);
		bool removeRetInGroup = _groupManager.RemoveUIFromGroup(uiCtrl);
		return removeRet && removeRetInGroup;
	}

	private bool RemoveDynamicUI(UICtrlBase uiCtrl){
		if(uiCtrl==null)
			return false;
		
		// Removal is asynchronous. The controller is queued only when CloseAndDestroy invokes the
		// callback, and LateUpdate then takes it out of the dictionaries.
		uiCtrl.CloseAndDestroy(()=>{
			ReallyRemoveDynamicUI(uiCtrl);	
		});
		
		return true;

	}

	private void ReallyRemoveDynamicUI(UICtrlBase uiCtrl){
		_dynamicCtrlstoDelete.Add(uiCtrl);
	}

	public GameObject GetAnchor(UIAnchor.Side type){
		if (_uiAnchorArray == null || _uiAnchorArray.Length <= (byte)type)
		{
			TKLog.LogError("Can't find a correct anchor!");
			return null;
		}
		return _uiAnchorArray[(byte)type].gameObject;
	}

	private void InitUICtrl(){
		if(_guiCtrls==null){
			_guiCtrls = new Dictionary<string,UICtrlBase>();
		}
		// Scans every type in the assembly that defines UICtrlBase. Each type carrying
		// UICtrlBaseAttribute gets exactly one instance, keyed by its simple name. Dictionary.Add
		// throws if two marked types share that name.
		Type[] typeArray = typeof(UICtrlBase).Assembly.GetTypes();
		int typeNum = typeArray.Length;
		for (int i = 0; i < typeNum; i++) {
			Type type = typeArray[i];
			if (Attribute.IsDefined(type, typeof(UICtrlBaseAttribute))) {
				UICtrlBase itemCtrl = (UICtrlBase)Activator.CreateInstance(type);
				_guiCtrls.Add(type.Name, itemCtrl);
				itemCtrl.Awake();
			}
		}
	}

	private void OnDestroy(){
	}

	public T AddUI<T> () where T : UICtrlBase
	{
		UICtrlBase ctrl = GetUI<T>();
		if(ctrl==null)
		{
			TKLog.LogError("AddUI<{0}>() return null!!!", typeof(T).Name);
			return null;
		}
		return (T)InitUI(ctrl);
	}

	/// <summary>
	/// If the type is already registered, the existing controller is returned as it is, without
	/// InitUI. Otherwise a fresh controller is created, registered, woken, and then initialised and
	/// grouped.
	/// </summary>
	public T AddUIWithCtrl<T> ()where T : UICtrlBase{
		if(_guiCtrls==null){
			TKLog.LogError("_guiCtrls is null!");
			return null;		
		}
		string typeName = typeof(T).Name;
		if(_guiCtrls.ContainsKey(typeName)){
			TKLog.LogError("AddUIWithCtrl called,but typeName is exist!");
			return (T)_guiCtrls[typeName];
		}
		UICtrlBase ctrl = (UICtrlBase)Activator.CreateInstance (typeof(T));
		_guiCtrls.Add(typeName,ctrl);
		ctrl.Awake();
		UICtrlBase cachCtrl = GetUI<T>();
		if(cachCtrl==null)
		{
			TKLog.LogError("AddUIWithCtrl<{0}>() return null!!!", typeof(T).Name);
			return null;
		}
		return (T)InitUI(cachCtrl);
	}

	public void AddCtrl<T>()where T:UICtrlBase{
		if(_guiCtrls==null){
			TKLog.LogError("_guiCtrls is null!");
			return;			
		}
		if(!_guiCtrls.ContainsKey(typeof(T).Name)){
			UICtrlBase ctrl = (UICtrlBase)Activator.CreateInstance (typeof(T));
			_guiCtrls.Add(typeof(T).Name,ctrl);
			ctrl.Awake();
		}
	}

	public T OpenDynamicUI<T>(object parameter) where T : UICtrlBase{
		// A new controller is created on every call. It goes through Awake, Init, bring-to-front
		// and UpdateDepth before being stored by instance ID. After opening, a dimmed 0.72
		// backdrop is added to its group, unless that group already has one.
		UICtrlBase item = (UICtrlBase)Activator.CreateInstance<T>();
		item.Awake();
		if(!item.Init()){
			return null;
		}
		
		if(!BringDynamicGUIToFront(item)){
			TKLog.LogError("AddUI Failed,AddGUIToGroup Failed,GroupId:{0}",item.GroupDepth);
			return null;
		}
		item.UpdateDepth();
		
		if(_dynamicCtrls==null){
			TKLog.LogError("_dynamicCtrls is null!");
			return null;
		}
		
		if(_dynamicCtrls.ContainsKey(item.GetInstanceID)){
			TKLog.LogError("_dynamicCtrls.ContainsKey(item.GetInstanceID)");
			return null;
		}

		_dynamicCtrls.Add(item.GetInstanceID, item);
		if (item.IsOpen) {
			TKLog.LogWarning("UI {0} can't do open operator,CurStage is {1}!", typeof(T), "open");
			return item as T;
		}
		item.Open(parameter);
		SetCollider(item.GroupDepth,SceneLayer.GUI2D,0.72f);
		return item as T;
	}
	
	public T OpenDynamicUI<T>() where T : UICtrlBase{
		return OpenDynamicUI<T>(null);
	}

    
    public  T OpenUI<T>(object parameter = null, bool ignoreAnim = false) where T : UICtrlBase
    {
        UICtrlBase ctrl = GetUI<T>();
        if (ctrl == null)
        {
            TKLog.LogWarning("{0} has been destroied, open failed!", typeof(T).Name);
            return null;        
        }
		
		// A controller is initialised lazily the first time it is opened, so registered
		// controllers cost nothing until they are used. An already open controller is returned
		// unchanged rather than opened again.
		if(!ctrl.IsInit){
			InitUI(ctrl);
		}
		
        if (ctrl.IsOpen)
        {
            return (T)ctrl;
        }

        if (ctrl.Open(parameter,ignoreAnim))
        {
            return (T)ctrl;
        }

        return null;
    }

	public bool SwipeRightEvent()
	{
		if(SwRight!=null)
		{
			SwRight.SwipeLeftEvent();
			// The reference is cleared after handling, so a second swipe returns false until
			// something assigns SwRight again.
			SwRight = null;
			return true;
		}
		return false;
		
        
	}
    
    public  T OpenUI<T>(object parameter, Action openCallBack,  bool ignoreAnim = false) where T : UICtrlBase
    {

        UICtrlBase ctrl = GetUI<T>();
        if (ctrl == null)
        {
            TKLog.LogWarning("{0} has been destroied, open failed!", typeof(T).Name);
            return null;        
        }
		
		if(!ctrl.IsInit){
			InitUI(ctrl);
		}
		
        if (ctrl.IsOpen)
        {
            return (T)ctrl;
        }

        if (ctrl.Open(parameter, openCallBack, ignoreAnim))
        {
            return (T)ctrl;
        }

        return null;
    }
    
    /// <summary>
    /// 包括打开带有窗口，返回控件
    /// </summary>
    /// <returns>The UI.</returns>
    /// <param name="parameter">Parameter.</param>
    /// <param name="ctrl">Ctrl.</param>
    /// <param name="ignoreAnim">If set to <c>true</c> ignore anim.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public  T OpenUI<T>(object parameter,out T ctrl, bool ignoreAnim = false) where T : UICtrlBase
    {
        ctrl = GetUI<T>();
        if (ctrl == null)
        {
            TKLog.LogWarning("{0} has been destroied, open failed!", typeof(T).Name);
            return null;        
        }
		
		if(!ctrl.IsInit){
			Debug.Log(ctrl.IsInit);
			InitUI(ctrl);
		}
		
        if (ctrl.IsOpen)
        {
            TKLog.LogWarning("UI {0} can't do open operator,CurStage is {1}!", typeof(T), "open");
            return null;
        }
		
        if(ctrl.Open(parameter, ignoreAnim))
		{
        	return ctrl;
		}
		return null;
    }
	
	public bool CloseDynamicUI(UICtrlBase ctrl){
		if (ctrl == null) {
			TKLog.LogWarning("UI {0} can't do close operator,parameter is null!", typeof(UICtrlBase));
			return false;
		}
		
		if(_dynamicCtrls==null){
			TKLog.LogError("_dynamicCtrls is null!");
			return false;			
		}
		if(!_dynamicCtrls.ContainsKey(ctrl.GetInstanceID)){
			TKLog.LogWarning("UI {0} can't do close operator,not in Dic is null!", ctrl.GetType());
			return false;			
			
		}
		
		return RemoveDynamicUI(ctrl);
	}
    
    public  bool CloseUI<T>(bool ignoreAnim = false) where T : UICtrlBase
    {
        UICtrlBase ctrl = GetUI<T>();
        return CloseUI(ctrl, ignoreAnim);
    }

    public  bool CloseUI(UICtrlBase target, bool ignoreAnim = false)
    {
        if (target == null)
        {
            TKLog.LogWarning("target is null!, close failed!");
            return false;
        }

        // A controller that was never initialised or is already closed counts as a successful
        // close. HIDE controllers are only closed and stay registered for reuse, while any other
        // close type destroys and unregisters the controller through RemoveUI.
        if (!target.IsInit)
        {
            return true;
        }
        if (!target.IsOpen)
        {
            return true;
        }

        if (target.UICloseType == EUICloseType.HIDE)
        {
            return target.Close(ignoreAnim);
        }
        return RemoveUI(target);
    }

	public T GetUI<T>() where T : UICtrlBase
    {
		UICtrlBase result;
		
		// If the lookup misses, result stays null and casting null to T is legal, so callers must
		// null-check the return value.
		if(!_guiCtrls.TryGetValue(typeof(T).Name, out result))
		{
			TKLog.LogError("\t{0} Need UICtrlBaseAttribute, GetUI<{0}>() returns null!!!", typeof(T).Name);
		}
		return (T)result;
    }

	public bool BringFrontCustomeUI(UICtrlBase uiCtrl,bool isBlur = false){
		float alpha = 0;
		if(isBlur)
			alpha = 0.72F;
		return SetCollider(uiCtrl.GroupDepth, SceneLayer.GUI2D, alpha);
	}
	
	public void ResetCustomeUI(UICtrlBase uiCtrl){
		_groupManager.ResetCustomGroup(uiCtrl);
	}

    public  bool BringGUIToFront<T>() where T : UICtrlBase
    {
        UICtrlBase ctrl = GetUI<T>();
        if (ctrl == null)
        {
            TKLog.LogWarning("{0} has been destroied, BringGUIToFront failed!", typeof(T).Name);
            return false;
        }
		
		return _groupManager.BringGUIToFront(ctrl);
    }
    
    public bool BringDynamicGUIToFront(UICtrlBase uiCtrl){
        return _groupManager.BringGUIToFront(uiCtrl);
    }
    	
	public bool BringGUIToFrontAndLockScreen(UICtrlBase uiCtrl, bool isBlurBG){
		if(!BringDynamicGUIToFront(uiCtrl)){
			TKLog.LogError("AddUI Failed,AddGUIToGroup Failed,GroupId:{0}",uiCtrl.GroupDepth);
			return false;
		}
		if(isBlurBG)
			SetCollider(uiCtrl.GroupDepth,SceneLayer.GUI2D,0.72f);
		else
			SetCollider(uiCtrl.GroupDepth);
		return true;
	}

    public bool BringGUIToFront(UICtrlBase uiCtrl, UICtrlBase targetEntity)
    {
        return _groupManager.BringGUIToFront(uiCtrl, targetEntity);
    }
	
    public bool ResetGUIToDefaultGroupId(UICtrlBase uiCtrl)
	{
		if (uiCtrl == null) {
			return false;
		}
		return _groupManager.AddGUIToGroup(uiCtrl, uiCtrl.DefaultGroupId);
	}
	
    public bool SetGUIToTheGroupOfGUI(UICtrlBase uiCtrl, UICtrlBase targetEntity){
    	if(uiCtrl==null||targetEntity==null)
			return false;
		return _groupManager.AddGUIToGroup(uiCtrl,targetEntity.GroupDepth);
	}

	public bool IsTop(UICtrlBase ctrl)
	{
		if (_groupManager == null)
		{
			return false;
		}
		
		return _groupManager.IsTop(ctrl);
	}



	public UnityEngine.Object LoadNodePrefab(Type uiNodeType)
    {
        if (uiNodeType == null)
        {
            TKLog.LogError("GUIManager.LoadNodePrefab called but uiNodeType is null!");
            return null;
        }

        // Type.ToString yields the namespace-qualified name, so this cache key and the resource
        // path include the namespace. The string overload uses the name exactly as given.
        string prefabName = uiNodeType.ToString();
        // 如果已经创建 则不重复创建
        if (_cachedPrefabDic.ContainsKey(prefabName))
        {
            return _cachedPrefabDic[prefabName];
        }
        UnityEngine.Object prefab = Resources.Load(UINodePrefabRootPath + prefabName);
        if (prefab == null)
        {
            return null;
        }

        if (_cachedPrefabcContainer == null)
        {
            TKLog.LogError("_cachedPrefabcContainer is null!");
            // Without a container, the raw loaded asset is returned and nothing is cached.
            return prefab;
        }
		
        GameObject itemObj = Instantiate(prefab) as GameObject;
        if (itemObj == null)
        {
            return null;
        }
        
        GUITools.SetParent(itemObj.transform, _cachedPrefabcContainer.transform);
		
        _cachedPrefabDic.Add(prefabName, itemObj);
        // What is returned and cached is the hidden instance, not the asset, so later calls for
        // the same name get this same GameObject.
        return itemObj;
    }
    
    public  UnityEngine.Object LoadNodePrefab(string prefabName)
    {
        if(string.IsNullOrEmpty(prefabName))
        {
            TKLog.LogError("GUIManager.LoadNodePrefab called but prefabName IsNullOrEmpty!");
            return null;
        }
        // 如果已经创建 则不重复创建
        if (_cachedPrefabDic.ContainsKey(prefabName))
        {
            return _cachedPrefabDic[prefabName];
        }
        UnityEngine.Object prefab = Resources.Load(UINodePrefabRootPath + prefabName);
        if (prefab == null)
        {
            return null;
        }

        if (_cachedPrefabcContainer == null)
        {
            TKLog.LogError("_cachedPrefabcContainer is null!");
            return prefab;
        }
        
		
        GameObject itemObj = Instantiate(prefab) as GameObject;
        if (itemObj == null)
        {
            return null;
        }
        
        GUITools.SetParent(itemObj.transform, _cachedPrefabcContainer.transform);
        _cachedPrefabDic.Add(prefabName, itemObj);
        return itemObj;
    }
	
	//toggle UICtrl
	public bool ToggleUI<T>(object parameter) where T : UICtrlBase{
		
		UICtrlBase ctrl = GetUI<T>();
        if (ctrl == null){
            TKLog.LogWarning("{0} has been destroied, ToggleUI failed!", typeof(T).Name);
            return false;
		}
		
        if (ctrl.IsOpen){
            // An open controller is closed, and a closed one is opened with the parameter. The
            // result reports whether that action succeeded.
            return CloseUI<T>();
        }
        else if(OpenUI<T>(parameter)!=null){
			return true;
		}
		return false;
	}
	
	public void RemoveAllUI()
	{
		// The values are copied first because RemoveUI removes entries from _guiCtrls, which
		// cannot be changed while it is being enumerated. After the clear, the registry is empty,
		// and GetUI returns null for every type until AddCtrl or AddUIWithCtrl registers them
		// again.
		List<UICtrlBase> removeList = new List<UICtrlBase>();

		foreach (var t in _guiCtrls.Values) {
			removeList.Add(t);
		}

		int removeNum = removeList.Count;
		for (int i = 0; i < removeNum; i++) {
			RemoveUI(removeList[i]);
		}

        _guiCtrls.Clear();
		
		List<UICtrlBase> removeDList = new List<UICtrlBase>();

		foreach (var t in _dynamicCtrls.Values)
		{
			removeDList.Add(t);
		}

		int removeDNum = removeDList.Count;
		for (int j = 0; j < removeDNum; j++)
		{
			// Dynamic controllers are only queued for deletion through their close callbacks; the
			// actual removal happens in a later LateUpdate.
			CloseDynamicUI(removeDList[j]);
		}

		
		_groupManager.RemoveAllUI();
		ResetPrefabContainer();	
		
		_hallUiCanUse = false;
		
	}
	
	public void RemoveUI<T>() where T : UICtrlBase
    {
		if(_guiCtrls!=null){
			// This only drops the registry entry. The controller is neither destroyed nor removed
			// from its group here.
			if(!_guiCtrls.Remove(typeof(T).Name)){
				TKLog.LogError(" RemoveUI Error");
			}
		}
		else
		{
				TKLog.LogError(" _guiCtrls si null when you remove ui");
		}
    }
	
	// 添加记录窗口打开前的位置
	public void AddReturnCache(EContentType type,int id,bool common = true){
		EReturnCach rect = new EReturnCach ();
		// Both branches evaluate to Count + 1, so ids run 1, 2, 3 in insertion order. With two
		// entries already stored, the new one gets id 3.
		rect.id = returnList.Count == 0 ? 1 : returnList.Count+1;
		rect.type = type;
		rect.orderid = id;
		rect.common = common;
		returnList.Add (rect);
	}
	
	public void RemoveAllDynamicUI()
	{
		foreach (var t in _dynamicCtrls) {
			UICtrlBase ctrl = t.Value;
			// Unlike CloseDynamicUI, this destroys each controller immediately and clears the
			// dictionary directly, without the deferred close callback or group removal.
			ctrl.Destroy();
		}
			
		_dynamicCtrls.Clear();	
	}
	
	public  void ShowOrHideAllUI(bool value)
    {
		if (value) {
        	// Showing sets the mask to only the GUI2D layer bit, while hiding sets it to 0 so the
        	// GUI camera renders nothing. Any other layers that were in the mask before are not
        	// restored.
        	int mask = 1 << (int)SceneLayer.GUI2D;
	        UICamera.mainCamera.cullingMask = mask;
		} else {
			UICamera.mainCamera.cullingMask = 0;
		}
    }
	

	#endregion
}
