/*
 * Plays a child Animation when a skill event reaches this object and records that it played. At
 * Start the power is clamped to the range 0 to 10 and auto-play is turned off.
 */
using UnityEngine;

public class UEScnSkillAffectedPlayAniObj : UEScnSkillAffectedObjBase
{
	Animation _ani;
	public bool _isPlayed = false;
	public float _activePower = 5;
	public override void Start()
	{
		_activePower = Mathf.Clamp(_activePower, 0, 10);
		
		_ani = gameObject.GetComponentInChildren<Animation>();
		if (_ani != null)
		{
			_ani.playAutomatically = false;
		}
	}
	
	public override void OnEvent(BelraVex.UEScnSkillAffectedObjParam param)
	{
		if (_ani != null)
		{
			_ani.Play();
		}
		_isPlayed = true;
	}
	
	public override void OnDestroy()
	{
	}
}
