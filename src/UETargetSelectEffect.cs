/*
 * Target-selection marker that hides itself on Awake and plays an "enter_1" animation on request.
 */
using UnityEngine;

public class UETargetSelectEffect : MonoBehaviour {
	Animator animator;
	string Enter = "enter_1";
	void Awake() {
		animator = GetComponent<Animator>();
		gameObject.SetActive(false);
	}
	
	public void PlayEnter() {
		if (animator != null) {
			animator.Play(Enter);
		}
	}
	
	/// <summary>
	/// False only when an active animator is off that state or past normalizedTime 1; otherwise,
	/// even without an animator, true.
	/// </summary>
	public bool IsPlayingEnter() {
		if (animator!= null && animator.gameObject.activeSelf) {
			AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			if (!stateInfo.IsName(Enter) || stateInfo.normalizedTime > 1.0f) {
				return false;
			}
		}
		return true;
	}
}
