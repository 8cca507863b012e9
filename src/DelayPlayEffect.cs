/*
 * Hides the effect objects whenever this component is enabled, then shows them once the frame time
 * accumulated in Update reaches the delay.
 */
using UnityEngine;

public class DelayPlayEffect : MonoBehaviour {
	public float time;
	public GameObject[] effects;
	
	// Update is called once per frame
	float counter;
	void Update () {
		if(effects == null) {
			return;
		}
		// The zero check lets a zero or negative delay fire on the first frame; after firing, the
		// counter stays past the delay, so effects activate once per enable.
		if(counter < time || counter == 0) {	
			counter += Time.deltaTime;
			if(counter >= time) {
				for(int i = 0; i < effects.Length; i++) {
					if(effects[i] != null) {
						effects[i].SetActive(true);
					}
				}
			}
		}
	}
	
	void OnEnable() {
		counter = 0;
		if(effects != null) {
			for(int i = 0; i < effects.Length; i++) {
				if(effects[i] != null) {
					effects[i].SetActive(false);
				}
			}
		}
	}
	
	void OnDisable() {
	}
}
