/*
 * Holds a particle scale, a flag for also scaling the GameObject, and a previous scale; it runs in
 * edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleScaler : MonoBehaviour
{
	public float particleScale = 1.0f;
	public bool alsoScaleGameobject = true;
	private float prevScale;
}
