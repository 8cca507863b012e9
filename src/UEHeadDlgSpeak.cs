/*
 * A speech bubble over a head that shows a chat line for mKeepTime (five) seconds. Speak turns
 * known emotion texts into inline image markup, sets the text, optionally reskins the background
 * from the chat-skin config, and shows itself through the head dialog manager. Tick counts time
 * only while shown and hides the bubble through the manager when the time runs out.
 */
using System;
using UnityEngine;

public class UEHeadDlgSpeak : UEHeadDlgBase
{
	private DlgBgLabel mDlgLabel;

	private float mDeltaTime;

	private float mKeepTime = 5f;

	public UEHeadDlgSpeak(UEHeadDlgMan lableMan) : base(lableMan)
	{
		this.mDlgLabel = lableMan.CreateDlgLabel();
		this.mDlgObj = this.mDlgLabel.gameObject;
	}

	public void Speak(string str, int chatSkinID = -1)
	{
		// Resetting the timer means a new line shown while the bubble is still up gets a full five
		// seconds again.
		this.mDeltaTime = 0f;
		string richText = this.ChangeToRichText(str);
		this.mDlgLabel.SetText(richText);
		// Only a positive skin id with an existing background changes the sprite. The default -1
		// leaves whatever sprite the bubble already has, including one set by an earlier call.
		if (this.mDlgLabel._bg != null && chatSkinID > 0)
		{
			UEHostUserChatSkin userChatSkin = UEGlobal.GetUserChatSkin();
			if (userChatSkin != null)
			{
				CHAT_SKIN_CONFIG config = userChatSkin.GetConfig(chatSkinID);
				if (config != null)
				{
					string iconName = UIUtility.GetIconName((uint)config.skin_path1);
					UEUITools.SetSpriteName(this.mDlgLabel._bg as UISprite, iconName, UEUITools.SpriteSetType.None);
				}
			}
		}
		this.HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Speak, true);
	}

	public override void Tick()
	{
		base.Tick();
		if (this.IsShow())
		{
			this.mDeltaTime += Time.deltaTime;
			if (this.mDeltaTime >= this.mKeepTime)
			{
				this.HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Speak, false);
				this.mDeltaTime = 0f;
			}
		}
	}

	public override float GetHeight()
	{
		return this.mDlgLabel.GetHeight();
	}

	public override void clear()
	{
		base.clear();
		this.mDlgLabel.SetText(string.Empty);
	}

	/// <summary>
	/// For each non-empty emotion name, every occurrence of its display form from
	/// UEEmotionItem.ChangeShowFomat is replaced with "*#img=" + name + "#*". If the display form
	/// of name "a" is X, then "hi X" becomes "hi *#img=a#*". Names are processed in list order.
	/// </summary>
	private string ChangeToRichText(string text)
	{
		string richText = text;
		if (this.HeadDlgMan.emotionNames != null)
		{
			for (int i = 0; i < this.HeadDlgMan.emotionNames.Count; i++)
			{
				if (!string.IsNullOrEmpty(this.HeadDlgMan.emotionNames[i]))
				{
					string emotionShowText = this.GetText(this.HeadDlgMan.emotionNames[i]);
					if (!string.IsNullOrEmpty(emotionShowText) && richText.Contains(emotionShowText))
					{
						string linkText = this.GetLinkText(this.HeadDlgMan.emotionNames[i]);
						richText = richText.Replace(emotionShowText, linkText);
					}
				}
			}
		}
		return richText;
	}

	private string GetText(string inputstr)
	{
		if (inputstr != null)
		{
			string result = UEEmotionItem.ChangeShowFomat(inputstr);
			return result;
		}
		return null;
	}

	private string GetLinkText(string inputstr)
	{
		string result = "*#img=" + inputstr + "#*";
		return result;
	}
}
