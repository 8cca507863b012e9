/*
 * A capacity-limited pool of UEBubbleDecal objects of one DecalType, which also turns each
 * BubbleArg request into on-screen text. BubbleText takes a decal from GetNextPlayBubbleDecal.
 * That returns the first idle decal, or a new one while under capacity, or else stops and reuses
 * one in round-robin order. BubbleText then positions and scales the decal, rewrites damage
 * numbers, builds localised text from the BUBBLE_TYPE flags, picks which label to fill and plays
 * it. Clear destroys every decal and sets the list to null, so the instance must not be used
 * afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEBubbleDecalList
{
	/// <summary>
	/// debuff has a default of -1, which means no offset slot. The ten-argument constructor sets
	/// pos and a debuff of -1, and it leaves _idFrom at its default.
	/// </summary>
	public class BubbleArg
	{
		public UEBubbleDecalList.BUBBLE_TYPE _type;

		public string _content;

		public Color _col;

		public Vector3 _pos;

		public float _scale;

		/// <summary>
		/// UEBubbleDecalMan compares this against the host player id to pick which numeric list
		/// shows the bubble.
		/// </summary>
		public long _idFrom;

		/// <summary>
		/// Values 0, 1 and 2 select both a position offset from UEDecal.Offsets and which label
		/// SetDeBuffContent shows. Any other value uses neither.
		/// </summary>
		public int debuff;

		public BubbleArg()
		{
			this._type = UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN;
			this._content = string.Empty;
			this._col = Color.white;
			this._scale = 1f;
			this.debuff = -1;
		}

		public BubbleArg(UEBubbleDecalList.BUBBLE_TYPE type, string content, Color col, Vector3 pos, float scale, bool lastOne, bool showMinus, UEBubbleDecalList.NUM_SIZE_TYPE numSizeType, float yaw, bool enableyaw)
		{
			this._type = type;
			this._content = content;
			this._col = col;
			this._pos = pos;
			this._scale = scale;
			this.debuff = -1;
		}
	}

	public enum NUM_SIZE_TYPE
	{
		NUM_SIZE_NORMAL,
		NUM_SIZE_SMALL,
		NUM_SIZE_NUM
	}

	/// <summary>
	/// Every non-zero value is a single bit, so flags can be combined, and value 3 is never named.
	/// BUBBLE_UNKNOWN (0) is the "no bit set" result in every mask test below.
	/// </summary>
	public enum BUBBLE_TYPE
	{
		BUBBLE_UNKNOWN,
		BUBBLE_SKILL_DAMAGE,
		BUBBLE_CRITICAL_STRIKE,
		BUBBLE_EXP = 4,
		BUBBLE_GAIN_MONEY = 8,
		BUBBLE_HITMISSED = 16,
		BUBBLE_IMMUNE = 32,
		BUBBLE_INVINCIBLE = 64,
		BUBBLE_HPWARN = 128,
		BUBBLE_MPWARN = 256,
		BUBBLE_HEAL = 512,
		BUBBLE_DIRECT_HIT = 1024,
		BUBBLE_MPADD = 2048,
		BUBBLE_BUFF = 4096,
		BUBBLE_PIERCE = 8192,
		BUBBLE_BLOCK = 16384
	}

	/// <summary>
	/// Pool capacity, and also the point where mFirstIndex wraps back to 0.
	/// </summary>
	private int mDecalMax;

	private UEBubbleDecal.DecalType mDecalType;

	private List<UEBubbleDecal> mDecalList = new List<UEBubbleDecal>();

	/// <summary>
	/// Index of the next decal to take over when every pooled decal is playing. It cycles 0 to
	/// mDecalMax-1 regardless of which decal actually started first.
	/// </summary>
	private int mFirstIndex;

	public UEBubbleDecalList(int maxNum, UEBubbleDecal.DecalType type)
	{
		this.mDecalMax = maxNum;
		this.mDecalType = type;
	}

	/// <summary>
	/// Example with capacity 10 and all ten decals busy: the first call stops and returns entry 0
	/// and sets mFirstIndex to 1. The tenth such call returns entry 9, and the index then wraps to
	/// 0. Idle decals are always preferred over creating or taking one.
	/// </summary>
	private UEBubbleDecal GetNextPlayBubbleDecal()
	{
		for (int i = 0; i < this.mDecalList.Count; i++)
		{
			if (!this.mDecalList[i].IsPlaying())
			{
				return this.mDecalList[i];
			}
		}
		if (this.mDecalList.Count < this.mDecalMax)
		{
			UEBubbleDecal uEBubbleDecal = new UEBubbleDecal(this, this.mDecalType);
			this.mDecalList.Add(uEBubbleDecal);
			return uEBubbleDecal;
		}
		UEBubbleDecal uEBubbleDecal2 = this.mDecalList[this.mFirstIndex];
		uEBubbleDecal2.Stop();
		this.mFirstIndex++;
		if (this.mFirstIndex == this.mDecalMax)
		{
			this.mFirstIndex = 0;
		}
		return uEBubbleDecal2;
	}

	public void RemoveDecal(UEBubbleDecal bubbleDecal)
	{
		this.mDecalList.Remove(bubbleDecal);
	}

	public void BubbleText(UEBubbleDecalList.BubbleArg arg)
	{
		// Returns before a decal is fetched, so an unknown request does not use up or interrupt a
		// pool slot.
		if (arg._type == UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			return;
		}
		UEBubbleDecal nextPlayBubbleDecal = this.GetNextPlayBubbleDecal();
		UEDecal decal = nextPlayBubbleDecal.GetDecal();
		decal.SetScale(arg._scale);
		decal.transform.position = arg._pos;
		// The offset applies only for debuff 0 to 2 when the prefab defines at least three
		// offsets. For example, debuff 1 places the decal at _pos + Offsets[1]; otherwise it stays
		// at _pos.
		if (arg.debuff >= 0 && decal.Offsets.Length >= 3)
		{
			if (arg.debuff == 0)
			{
				decal.transform.position = arg._pos + decal.Offsets[0];
			}
			else if (arg.debuff == 1)
			{
				decal.transform.position = arg._pos + decal.Offsets[1];
			}
			else if (arg.debuff == 2)
			{
				decal.transform.position = arg._pos + decal.Offsets[2];
			}
		}
		// For damage-like types, numeric content is rewritten on the caller's BubbleArg: "120"
		// becomes "-120", and "0" or "-5" become empty. Non-numeric text is left alone. Because
		// the arg object itself is changed, passing the same arg a second time turns "-120" into
		// an empty string.
		if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_SKILL_DAMAGE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN || (arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_CRITICAL_STRIKE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN || (arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_PIERCE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN || (arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BLOCK) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			int num = 0;
			if (int.TryParse(arg._content, out num))
			{
				if (num <= 0)
				{
					arg._content = string.Empty;
				}
				else
				{
					arg._content = (-num).ToString();
				}
			}
		}
		string text = string.Empty;
		// Branch order sets priority. A miss hides everything else, then immune, then invincible.
		// So HITMISSED|SKILL_DAMAGE shows only the miss string.
		if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HITMISSED) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			text = UEGlobal.GetString("DAMAGE_MISS");
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_IMMUNE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			text = UEGlobal.GetString("DAMAGE_IMMUNE");
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_INVINCIBLE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			text = UEGlobal.GetString("DAMAGE_INVINCIBLE");
		}
		else if ((arg._type & (UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_PIERCE | UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_CRITICAL_STRIKE | UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BLOCK)) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			// When several of these flags are set, later assignments overwrite earlier ones, so
			// block beats pierce and pierce beats crit. CRITICAL_STRIKE|BLOCK with "120" gives the
			// block string, a space, then "-120".
			if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_CRITICAL_STRIKE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
			{
				text = UEGlobal.GetString("DAMAGE_CRITICLE") + " ";
			}
			if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_PIERCE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
			{
				text = UEGlobal.GetString("DAMAGE_PIERCE") + " ";
			}
			if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BLOCK) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
			{
				text = UEGlobal.GetString("DAMAGE_BLOCK") + " ";
			}
			text += arg._content;
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BUFF) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			text = arg._content;
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HEAL) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			// The heal amount is inserted into the localised HEAL_LIFE format string.
			text = string.Format(UEGlobal.GetString("HEAL_LIFE"), arg._content);
		}
		else
		{
			text = arg._content;
		}
		// Buff text goes to the label chosen by debuff. Heal text uses SetContent without a
		// colour, so the label keeps its current colour. Every other type applies arg._col.
		if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BUFF) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			decal.SetDeBuffContent(text, arg.debuff);
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HEAL) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			decal.SetContent(text);
		}
		else
		{
			decal.SetContent(text, arg._col);
		}
		nextPlayBubbleDecal.Play();
	}

	/// <summary>
	/// Shifts the decal sideways in screen space by a random -200 to 199 pixels, since the integer
	/// Random.Range excludes its upper bound. It then converts back to world space, keeping the
	/// screen depth from WorldToScreenPoint so the decal stays at the same distance from
	/// Camera.main.
	/// </summary>
	private void RandPostion(UEBubbleDecal bubbleDecal)
	{
		Vector3 vector = Camera.main.WorldToScreenPoint(bubbleDecal.GetDecal().transform.position);
		vector.x += (float)UnityEngine.Random.Range(-200, 200);
		Vector3 position = Camera.main.ScreenToWorldPoint(vector);
		bubbleDecal.GetDecal().transform.position = position;
	}

	public void Clear()
	{
		for (int i = 0; i < this.mDecalList.Count; i++)
		{
			if (this.mDecalList[i] != null)
			{
				this.mDecalList[i].Destory();
			}
		}
		this.mDecalList.Clear();
		// From here on mDecalList is null, so any later BubbleText, RemoveDecal or Clear on this
		// instance throws.
		this.mDecalList = null;
	}
}
