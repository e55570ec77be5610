/*
 * Plays a frame-by-frame sprite animation by changing the sprite name of a UISprite on the same
 * GameObject as time advances. Play turns the serialized frame rate and frame count into a
 * duration. Sample then maps a time to a frame index, applies the play type's rule when the time
 * leaves the range, and assigns the matching name from _imgNames. While the state is Playing,
 * Update feeds Sample the previous time plus the scaled deltaTime. Stop and Pause only change that
 * state, so the current time and frame are kept.
 */
using UnityEngine;

/// <summary>
/// UI动画组件
/// </summary>
[ExecuteInEditMode]
public class UIAnim : MonoBehaviour
{
    /// <summary>
    /// 动画播放状态
    /// </summary>
    public enum EPlayState
    {
        Stop,           //停止状态
        Pause,          //暂停状态
        Playing,        //播放状态
    }

    /// <summary>
    /// 动画播放类型
    /// </summary>
    public enum EPlayType
    {
        Loop,           //循环
        OnceStayEnd,    //播放一次停留在最后一帧
        OnceDisappear,  //播放一次直接消失
        PingPong,       //往复播放
    }

    public Transform CachedTransfrom;
    public UISprite TargetSprite;

    public bool AutoPlay = true;

    #region 动画相关数据(以下数据均可在编辑器模式下保存，最终生成动画数据)

    [SerializeField]
    protected int _animIdx = 0; //这个动画在图集中的索引
    [SerializeField]
    protected int _frameNum = 0; //待播放帧张数
    [SerializeField]
    protected int _frameRate = 400; //帧率
    [SerializeField]
    protected int _firstFrameIdx = 0; //首帧在图集中的序号
    [SerializeField]
    protected UIAtlas _atlas; //图集
    [SerializeField]
    protected string[] _imgNames; //每帧的图片名，*顺序就是每帧的顺序
    [SerializeField]
    protected EPlayType _playType = EPlayType.Loop;

    #endregion
    /// <summary>
    /// Playback position in seconds; after its end checks, Sample keeps it within [0, _totalTime].
    /// </summary>
    protected float _currentTime = 0f;
    protected int _currentFrame = 0;
    protected float _totalTime = 0f;
    /// <summary>
    /// Despite the name, this holds frames per second, so a time multiplied by it gives the frame
    /// index.
    /// </summary>
    protected float _frameTimeRecip = 0f;
    /// <summary>
    /// Multiplies deltaTime in Update; PingPong flips its sign at each end, so a negative value
    /// plays backwards.
    /// </summary>
    protected float _speedScale = 1.0f;

    protected EPlayState _playState = EPlayState.Stop;

    public UIAtlas Atlas { get { return _atlas; } }
    public string StartImgName
    {
        get
        {
            if (_imgNames != null && _imgNames.Length > 0)
            {
                return _imgNames[0];
            }

            // With no names, the text "null" is returned rather than a null reference.
            return "null";
        }
    }

    public int FrameRate { get { return _frameRate; } }
    public int FrameNum { get { return _frameNum; } }
    public EPlayType PlayType { get { return _playType; } }
    public float PlaySpeedScale { get { return _speedScale; } }

    public EPlayState PlayState { get { return _playState; } }
    
    protected virtual void Awake()
    {
        CachedTransfrom = transform;
        // If no UISprite is found here, Sample logs an error and does nothing.
        TargetSprite = GetComponent<UISprite>();
    }

    void Start()
    {
        if (AutoPlay)
        {
            // Auto-play starts from time zero at normal speed.
            Play(0.0f, 1.0f);
        }
    }

    /// <summary>
    /// Generate serialize data in editor mode
    /// </summary>
    public void InitInEditor(int animIdx, int firstFrameIdx, int frameNum, int frameRate, int playType, UIAtlas atlas, string[] imgs)
    {
        _animIdx = animIdx;
        _firstFrameIdx = firstFrameIdx;
        _frameNum = frameNum;
        _frameRate = frameRate;
        _playType = (EPlayType)playType;
        _atlas = atlas;
        _imgNames = imgs;
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    public virtual void Play(float startTime, float speed)
    {
        _speedScale = speed;
        // The stored rate is in hundredths of a frame per second: the default 400 gives 4 frames
        // per second, so 8 frames last 8 / 4 = 2 seconds.
        _frameTimeRecip = _frameRate * 0.01f;

        if (_frameTimeRecip != 0)
        {
            _totalTime = _frameNum / _frameTimeRecip;
        }
        else
        {
            // A zero rate makes the duration unbounded, so the end checks in Sample never fire.
            _totalTime = float.MaxValue;
        }

        // Sampling here shows the start frame at once instead of waiting for the next Update.
        Sample(startTime);
        _playState = EPlayState.Playing;
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public virtual void Stop()
    {
        _playState = EPlayState.Stop;
    }

    /// <summary>
    /// 暂停播放
    /// </summary>
    public virtual void Pause()
    {
        _playState = EPlayState.Pause;
    }

    /// <summary>
    /// seek to frame and jump to this frame
    /// </summary>
    protected virtual void Sample(float time)
    {
        if (TargetSprite == null)
        {
            TKLog.LogError("TargetSprite is null when UIAnim Sample");
            return;
        }

        _currentTime = time;

        //When time is greater than total time, 
        //we just cycle the current time point. Anyway, the current time must be in [0, _totalTime)
        if (_currentTime >= _totalTime)
        {
            switch (_playType)
            {
                case EPlayType.Loop:
                    _currentTime = 0;
                    break;
                case EPlayType.OnceDisappear:
                    _currentTime = _totalTime;
                    _playState = EPlayState.Stop;
                    break;
                case EPlayType.OnceStayEnd:
                    _currentTime = _totalTime;
                    _playState = EPlayState.Stop;
                    break;
                case EPlayType.PingPong:
                    // Steps back one frame duration and reverses direction: with 8 frames at 4 per
                    // second, a time of 2.1 becomes 1.75, which is frame 7.
                    _currentTime = _totalTime - 1.0f / _frameTimeRecip;
                    _speedScale = -_speedScale;
                    break;
            }
        }
        else if (_currentTime < 0)
        {
            switch (_playType)
            {
                case EPlayType.Loop:
                    _currentTime = 0;
                    // Outside PingPong, a negative time is logged as invalid, pinned at zero, and
                    // playback stops.
                    TKLog.LogError("UIAnim invalid sample. GameObject Name: {0}", gameObject.name);
                    _playState = EPlayState.Stop;
                    break;
                case EPlayType.OnceDisappear:
                    _currentTime = 0;
                    TKLog.LogError("UIAnim invalid sample. GameObject Name: {0}", gameObject.name);
                    _playState = EPlayState.Stop;
                    break;
                case EPlayType.OnceStayEnd:
                    _currentTime = 0;
                    TKLog.LogError("UIAnim invalid sample. GameObject Name: {0}", gameObject.name);
                    _playState = EPlayState.Stop;
                    break;
                case EPlayType.PingPong:
                    // Moves one frame in from the start: 0.25 seconds at 4 frames per second gives
                    // frame 1.
                    _currentTime = 0 + 1.0f / _frameTimeRecip;
                    _speedScale = -_speedScale;
                    break;
            }
        }

        // The cast truncates toward zero: 1.3 seconds at 4 frames per second gives frame 5.
        int tmpFrame = (int)(_currentTime * _frameTimeRecip);

        // The sprite is only touched when the frame index changes, so samples that land within the
        // same frame change nothing.
        if (tmpFrame != _currentFrame)
        {
            if (TargetSprite.atlas != _atlas)
            {
                TargetSprite.atlas = _atlas;
            }

            _currentFrame = tmpFrame;

            // A time equal to the duration yields frameNum, e.g. 2 * 4 = 8, which is clamped to
            // the last frame, 7.
            if (_currentFrame == _frameNum)
            {
                _currentFrame = _frameNum - 1;
            }

            if (_imgNames != null)
            {
                // At the end of a OnceDisappear play the sprite name is cleared, so nothing is
                // shown.
                if (_playType == EPlayType.OnceDisappear && _currentTime == _totalTime)
                {
                    TargetSprite.spriteName = string.Empty;
                }
                else if (_currentFrame >= 0 && _currentFrame < _imgNames.Length)
                {
                    TargetSprite.spriteName = _imgNames[_currentFrame];
                }
                else
                {
                    TKLog.LogError("UIAnim frame out of range. GameObject Name: {0}", gameObject.name);
                }
            }
            else
            {
                TKLog.LogError("UIAnim images is null. GameObject Name: {0}", gameObject.name);
            }
        }
    }

    public void Update()
    {
        switch (_playState)
        {
            case EPlayState.Stop:
                break;
            case EPlayState.Playing:
                // Example: at speed 0.5 and a deltaTime of 0.02 s, the time advances 0.01 s per
                // frame; a negative scale moves it backwards.
                Sample(_currentTime + (Time.deltaTime * _speedScale));
                break;
            case EPlayState.Pause:
                break;
            default:
                break;
        }
    }

    void OnDestroy()
    {
        // Drops the reference to the name array when the component is destroyed.
        _imgNames = null;
    }
  
}
