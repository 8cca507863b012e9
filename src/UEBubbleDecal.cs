/*
 * Wraps one pooled floating-text decal for a UEBubbleDecalList. Construction creates the shared
 * DecalRoot on first use, then instantiates the prefab for its DecalType under that root and
 * subscribes to the decal's finish callback. The owning list calls Play to start an animation and
 * Stop to take the decal back early. Both Stop and the finish callback clear the playing flag and
 * move the decal to UEGlobal.INVALID_POS. A cleared flag is how the list recognises a free entry.
 */
using System;
using UnityEngine;

public class UEBubbleDecal
{
	public enum DecalType
	{
		num,
		Crit,
		money,
		buff,
		other
	}

	/// <summary>
	/// Shared by every bubble decal of every type. The first instance to run CreateDecal creates it
	/// on layer 11, gives it a UIRoot and keeps it across scene loads. Nothing in this class resets
	/// or destroys it.
	/// </summary>
	public static GameObject DecalRoot;

	private UEDecal mDecal;

	private UEBubbleDecalList mDecalList;

	private UEBubbleDecal.DecalType mDecalType;

	private bool mIsPlaying;

	public UEBubbleDecal(UEBubbleDecalList list, UEBubbleDecal.DecalType type)
	{
		this.mDecalList = list;
		this.mDecalType = type;
		this.CreateDecal();
	}

	private void CreateDecal()
	{
		GameObject gameObject = null;
		// If the root prefab cannot be loaded, the method logs and returns before loading the
		// type's own prefab, so mDecal stays null. The next construction tries the root again.
		if (UEBubbleDecal.DecalRoot == null)
		{
			gameObject = this.LoadDecalPrefab("DecalRoot");
			if (gameObject == null)
			{
				BelraVex.UELogMan.LogError("cannot find ui path : DecalRoot", BelraVex.LoggerFile.LF_DEFAULT);
				return;
			}
			UEBubbleDecal.DecalRoot = (UEMonoTools.Instantiate(gameObject) as GameObject);
			UEBubbleDecal.DecalRoot.layer = 11;
			UnityEngine.Object.DontDestroyOnLoad(UEBubbleDecal.DecalRoot);
			UEBubbleDecal.DecalRoot.AddComponent<UIRoot>();
		}
		// Each of the five DecalType values has its own prefab branch, so gameObject is null below
		// only when the prefab load itself fails.
		if (this.mDecalType == UEBubbleDecal.DecalType.num)
		{
			gameObject = this.LoadDecalPrefab("UEDecal_num");
		}
		else if (this.mDecalType == UEBubbleDecal.DecalType.Crit)
		{
			gameObject = this.LoadDecalPrefab("UEDecal_crit");
		}
		else if (this.mDecalType == UEBubbleDecal.DecalType.other)
		{
			gameObject = this.LoadDecalPrefab("UEDecal_other");
		}
		else if (this.mDecalType == UEBubbleDecal.DecalType.money)
		{
			gameObject = this.LoadDecalPrefab("UEDecal_money");
		}
		else if (this.mDecalType == UEBubbleDecal.DecalType.buff)
		{
			gameObject = this.LoadDecalPrefab("UEDecal_buff");
		}
		if (gameObject == null)
		{
			BelraVex.UELogMan.LogError("cannot find ui path : decalType =" + this.mDecalType, BelraVex.LoggerFile.LF_DEFAULT);
			return;
		}
		GameObject gameObject2 = UEMonoTools.Instantiate(gameObject) as GameObject;
		gameObject2.transform.localScale = Vector3.one;
		// Parenting every decal under the one root makes them all share the root's layer setup and
		// UIRoot.
		gameObject2.transform.parent = UEBubbleDecal.DecalRoot.transform;
		gameObject2.SetActive(true);
		this.mDecal = gameObject2.GetComponent<UEDecal>();
		this.mDecal._onPlayFinish += new EventDelegate.Callback(this.OnPlayFinished);
	}

	private GameObject LoadDecalPrefab(string name)
	{
		// The prefab key is a fixed '&'-separated path prefix with the decal name appended.
		return UEUITools.GetPrefab("Interface&Dialog&Decal&" + name);
	}

	public UEDecal GetDecal()
	{
		return this.mDecal;
	}

	public UEBubbleDecal.DecalType GetBubbleType()
	{
		return this.mDecalType;
	}

	public void Play()
	{
		// Runs one controller update directly, before the tween starts, so the scale and position
		// that BubbleText has just set are pushed through first.
		this.mDecal._controller.LateUpdate();
		this.mDecal.Play();
		this.mIsPlaying = true;
	}

	/// <summary>
	/// Moving the decal to the invalid position hides it without deactivating it, so it can be
	/// reused without being re-instantiated.
	/// </summary>
	public void Stop()
	{
		this.mIsPlaying = false;
		this.mDecal.transform.position = UEGlobal.INVALID_POS;
	}

	private void OnPlayFinished()
	{
		this.mIsPlaying = false;
		this.mDecal.transform.position = UEGlobal.INVALID_POS;
	}

	/// <summary>
	/// Destroys only the decal's GameObject and does not remove this wrapper from its list.
	/// UEBubbleDecalList.Clear empties the list itself after calling this.
	/// </summary>
	public void Destory()
	{
		if (this.mDecal != null)
		{
			this.mDecal.Destroy();
		}
	}

	public bool IsPlaying()
	{
		return this.mIsPlaying;
	}
}
