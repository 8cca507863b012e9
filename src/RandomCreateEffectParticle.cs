/*
 * Shows a pooled effect prefab at randomly chosen child transforms and keeps up to maxCount slots
 * busy. Each slot takes a free child point, waits a random delay, then shows an effect there for
 * effectShowTime seconds. After that the point goes back to the free list, and the effect object
 * is deactivated into a cache that GetEffectInstance uses before it instantiates new copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomCreateEffectParticle : MonoBehaviour 
{
	/// <summary>
	/// One slot holds its spawn point, its shown effect (null while still waiting), the elapsed
	/// time, and the length of its current phase.
	/// </summary>
	public class OnShowEffect
	{
		public Transform		pos;
        public GameObject       effect;
		public float			counter;
		public float			timeLength;
		public float			randomScale;
	}

	public GameObject	effect;
	public int			maxCount;
	public float		randomStartTime = 1f;

    private float particleScaleMin = 1f;
    private float particleScaleMax = 1f;
	public float		effectShowTime = 1f;

    private List<GameObject>				cachedObjList = new List<GameObject>();
	private List<Transform>					randomPosArray = new List<Transform>();			
	
	private List<OnShowEffect>				currentEffects = new List<OnShowEffect>();

	void Start() 
	{
		for (int i = 0; i < transform.childCount; ++i )
		{
			randomPosArray.Add(transform.GetChild(i));
		}

		// Each slot removes a point from randomPosArray, so there can be no more slots than child
		// points.
		maxCount = Mathf.Min(randomPosArray.Count, maxCount);
	}
	
	void Update()
	{
		if (effect == null)
		{
			return;
		}

		if (currentEffects.Count < maxCount)
		{
			// create effects
			int	createCount = maxCount - currentEffects.Count;
			for (int i = 0; i < createCount; ++i)
			{
				// Points freed in the previous frame are used again here, so maxCount slots stay
				// running.
				CreateEffect(i);
			}
		}

        List<OnShowEffect> removeList = new List<OnShowEffect>();
		for (int i = 0; i < currentEffects.Count; ++i)
		{
			OnShowEffect effect = currentEffects[i];
            if (effect.counter < effect.timeLength)
			{
                effect.counter += Time.deltaTime;
				if (effect.counter>=effect.timeLength)
				{
					// The first time a slot's timer runs out, the slot gets an effect and restarts
					// its timer for the show phase; the second time, the slot is removed.
					if (null == effect.effect)
					{
						effect.effect = GetEffectInstance() ;
						effect.effect.SetActive(true);
						effect.effect.transform.position = effect.pos.position;
						effect.counter = 0;
						effect.timeLength = effectShowTime;
					}
					else
					{
                        removeList.Add(effect);
					}
                    
				}
			}
		}
        for ( int i = 0; i < removeList.Count; ++i )
		{
            currentEffects.Remove( removeList[i] );
            randomPosArray.Add( removeList[i].pos);
            removeList[i].effect.SetActive( false );
            cachedObjList.Add(removeList[i].effect);
            removeList[i].effect = null;
            removeList[i] = null;
		}
        removeList.Clear();
        removeList = null;
	}

    GameObject GetEffectInstance()
    {
        GameObject newEff;
        if ( cachedObjList.Count>0 )
        {
            newEff = cachedObjList[0];
            cachedObjList.RemoveAt(0);
        }
        else
        {
            newEff = UEMonoTools.Instantiate(effect) as GameObject;
            newEff.transform.parent = transform;
        }
        return newEff;
    }

	private void CreateEffect(int idx)
	{
		if (effect == null)
		{
			return;
		}

		OnShowEffect newEffect = new OnShowEffect();
		int posIdx = Random.Range(0, randomPosArray.Count);

		newEffect.counter = 0;
		// The delay grows with the slot index; for example, idx 2 with randomStartTime 1 gives a
		// random delay between 2 and 3 seconds.
		newEffect.timeLength = Random.Range(idx, randomStartTime + idx);
		newEffect.pos = randomPosArray[posIdx];
		randomPosArray.RemoveAt(posIdx);
		currentEffects.Add(newEffect);
	}
}
