using UnityEngine;

/// <summary>
/// 序列帧动画文件
/// 只需要重载UpdateFrame方法即可。
/// 调用者调用Init方法后自动开始播放。调用者也可以调用Play,Stop方法设置动画。
/// </summary>
public abstract class SpriteFrameAnimationBase : MonoBehaviour
{
	public bool _isDelay;
	public float _aniDelayTime;	
	/// <summary>
	/// 动画类型
	/// </summary>
	public Style _style = Style.Loop;
	/// <summary>
	/// 动画自动开始播放
	/// </summary>
	public bool playAutomatically = true;
	/// <summary>
	/// 动画帧时间间隔
	/// </summary>
	public float _ainmDeltaTime = 0.5f;

	/// <summary>
	/// 动画帧总数
	/// </summary>
	private int _animFrameCount = -1;
	/// <summary>
	/// 动画帧索引
	/// </summary>
	private int _ainmIndex = 0;
	/// <summary>
	/// 已播放时间
	/// </summary>
	private float _passTime = 0.0f;
	/// <summary>
	/// 动画状态（播放中，暂停）
	/// </summary>
	private State _state;
	/// <summary>
	/// 判断动画播放方向 _style == Style.PingPong
	/// </summary>
	private bool _isPlayingForward = true;
	private float _aniStartTime;
	private void OnEnable()
	{	
		_ainmIndex = 0;
		_aniStartTime = Time.time;
		if (_isDelay)
		{
			GetComponent<Renderer>().enabled = false;
		}		
	}
	void Update ()
	{
		if (_isDelay)
		{
			if (Time.time - _aniStartTime >= _aniDelayTime)
			{
				GetComponent<Renderer>().enabled = true;
				// Cleared here, so only the first enable is delayed; later OnEnable calls leave
				// the renderer visible.
				_isDelay = false;		
			}
			else
				return;
		}
		switch (_state)
		{
			case State.Stoped:
				break;
			case State.Playing:
				UpdateAnim(); 
				break;
		};
	}

	protected void Init(int animFrameCount)
	{
		_animFrameCount = animFrameCount;
		if (playAutomatically)
		{
			_state = State.Playing;
		}
		else
		{
			_state = State.Stoped;
		}
		// Frame 0 is shown even when playback starts stopped.
		UpdateFrame(0);
	}
	/// <summary>
	/// 更新动画
	/// </summary>
	private void UpdateAnim() 
	{
		// -1 means Init has not run yet; each tick logs and skips until it does.
		if (_animFrameCount < 0)
		{
			BelraVex.UELogMan.LogError("Method Init() hasn't called !",BelraVex.LoggerFile.LF_DEFAULT);
			return;
		}
		_passTime += Time.deltaTime;
		if (_passTime > _ainmDeltaTime)
		{
			// Time beyond the interval is dropped, so frames never catch up after a long frame.
			_passTime = 0.0f;
			if (UpdateFrameIndex())
			{
				if (_ainmIndex >= 0 && _ainmIndex < _animFrameCount)
				{
					UpdateFrame(_ainmIndex);
				}
			}
		}
	}  
	
	/// <summary>
	/// 更新动画帧索引
	/// 返回索引是否有效
	/// </summary>
	/// <returns></returns>
	private bool UpdateFrameIndex()
	{
		switch (_style)
		{
			case Style.Loop:
				_ainmIndex = (_ainmIndex + 1) % _animFrameCount;
				break;
			case Style.Once:
				_ainmIndex++;
				if (_ainmIndex >= _animFrameCount)
				{
					// The index stays past the end, so every later tick returns false and the last
					// drawn frame stays visible.
					return false;
				}
				break;
			case Style.PingPong:
			if (_isPlayingForward)
			  {
				_ainmIndex++;
				if (_ainmIndex >= _animFrameCount)
				{
					_isPlayingForward = false;
					// On a bounce nothing is drawn that tick: with 4 frames, index 4 becomes 2; at
					// the other end, -1 becomes 1.
					_ainmIndex -= 2;
					return false;
				}
			  }
			  else
			  {
				_ainmIndex--;
				if (_ainmIndex < 0)
				{
					_isPlayingForward = true;
					_ainmIndex += 2;
					return false;
				}
			}
			 break;
		}
		return true;
	}

	public void Play()
	{
		// Starting at -1 makes the first advance land on frame 0 in Once, Loop and forward
		// PingPong.
		_ainmIndex = -1;
		_isPlayingForward = true;
		_state = State.Playing;
	}

	public void Stop()
	{
		_state = State.Stoped;
	}

	/// <summary>
	/// 第i帧
	/// </summary>
	/// <param name="ainmIndex"></param>
	public abstract void UpdateFrame(int ainmIndex);

	/// <summary>
	/// 动画类型
	/// </summary>
	public enum Style
	{
		/// <summary>
		/// 只播放一次
		/// </summary>
		Once,
		/// <summary>
		/// 循环播放
		/// </summary>
		Loop,
		/// <summary>
		/// 先往前播，再反方向播
		/// </summary>
		PingPong,
	}
	/// <summary>
	/// 动画状态
	/// </summary>
	public enum State
	{
		/// <summary>
		/// 播放中
		/// </summary>
		Playing,
		/// <summary>
		/// 暂停
		/// </summary>
		Stoped,
	};
}
