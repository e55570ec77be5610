/*
 * Spins a refresh button while loading: StartLoading swaps in the loading sprite, and LateUpdate
 * turns it in 30-degree steps. StopLoading, or a five-second timeout, restores the idle sprite and
 * zero rotation. Awake must run before either call, since it finds the sprite that all later code
 * uses. Timing uses Time.realtimeSinceStartup, so Time.timeScale does not affect it.
 */
using UnityEngine;
using E;

namespace E
{
    public class UIViewRefreshButton : MonoBehaviour
    {
        /// <summary>
        /// The first UISprite on this object or its children, found in Awake.
        /// </summary>
        private UISprite _refreshSprite;
        private bool _isLoading = false;
        /// <summary>
        /// The real time when loading began; LateUpdate stops loading once 5 s have passed since
        /// then.
        /// </summary>
        private float _startime = 0f;
        /// <summary>
        /// The real time of the last rotation step, which keeps steps more than 0.3 s apart.
        /// </summary>
        private float _refreshTime = 0f;

        /// 是否正在加载
        public bool IsLoading
        {
            get {
                return _isLoading;
            }
        }

        private void Awake()
        {
            _refreshSprite = this.GetComponentInChildren<UISprite>();
            if(_refreshSprite != null)
                _refreshSprite.pivot = UIWidget.Pivot.Center;
            _refreshSprite.spriteName = "刷新2";
        }

        /// <summary>
        /// Sets a fixed hit area of 150 by 80 centred at (10, -24), so it spans x from -65 to 85
        /// and y from -64 to 16.
        /// </summary>
        private void Start()
        {
            EasyImageButton btn = GetComponent<EasyImageButton> ();
            
            if (btn != null) {
                
                btn.NeedFitCollider = false;
                btn.ColliderPivot = ButtonColliderPivot.Center;
                
                BoxCollider collider = btn.GetComponent<BoxCollider> ();
                
                if (collider != null) {
                    
                    collider.size = new Vector3(150f, 80f);
                    collider.center = new Vector3(10f, -24f);
                }
            }
        }
        
        /// 开启加载
        public void StartLoading()
        {
            // A repeat call returns here, so it neither extends the timeout nor resets the step
            // timer.
            if(_isLoading)
                return;
            
            _isLoading = true;
            
            _refreshSprite.spriteName ="refresh2";
            
            _startime =  Time.realtimeSinceStartup;
            
            // Setting the step timer to now delays the first rotation by 0.3 s.
            _refreshTime = Time.realtimeSinceStartup;
        }
        
        /// 关闭加载
        public void StopLoading()
        {
            _isLoading = false;
            
            _refreshSprite.spriteName = "刷新2";

            // Clears the built-up rotation so the idle sprite is shown upright.
            _refreshSprite.cachedTransform.eulerAngles = Vector3.zero;
        }
        
        private void LateUpdate()
        {
            if(!_isLoading)
                return;
            
            // For example, loading that starts at 10.0 s stops on the first LateUpdate after 15.0
            // s.
            if(Time.realtimeSinceStartup - _startime > 5f)
            {
                this.StopLoading();
                return;
            }
            
            if(_refreshSprite != null && Time.realtimeSinceStartup - _refreshTime > 0.3f)
            {
                _refreshTime = Time.realtimeSinceStartup;

                // Vector3.back is (0,0,-1), so z drops by 30 degrees each step; twelve steps make
                // one turn, at least 3.6 s.
                _refreshSprite.cachedTransform.eulerAngles +=  Vector3.back *30f;
            }
        }
    }
}
