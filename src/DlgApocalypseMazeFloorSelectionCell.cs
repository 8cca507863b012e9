/*
 * Shows one entry in a scrollable floor list: a background texture loaded by path at init, the
 * floor name, and a lock overlay. SetFloorNumber switches the cell between its unlocked and locked
 * looks and enables or disables it. OnDestroy drops the texture reference and releases the asset
 * by the same path.
 */
using UnityEngine;
public class DlgApocalypseMazeFloorSelectionCell : DlgScrollCell {
	public UILabel floor_Label;
	public UITexture floor_bg_Widget;
	public UIWidget floor_lock_Widget;
	public string texturePath;
	
	/// <summary>
	/// Colour table from the caller: index 0 tints an unlocked floor and index 1 a locked one.
	/// </summary>
	private Color[] mColorSelections;
	
	public override void OnInit ()
	{
		base.OnInit ();
		LoadTexture();
	}
	
	public void LoadTexture()
	{
		if(!string.IsNullOrEmpty(texturePath))
		{
			UEGlobal.GetUIAsset(texturePath, OnTextureLoaded, false);
		}
	}
	
	void OnTextureLoaded(string str, System.Object obj)
	{
		Texture texture = obj as Texture;
		if(floor_bg_Widget != null && texture != null)
		{
			floor_bg_Widget.mainTexture = texture;
			//change the order of draw call by remove widget from panel, and mark as changed
			//so it'll be sent to correct panel depth with correct draw call order
			floor_bg_Widget.RemoveFromPanel();
			floor_bg_Widget.MarkAsChanged();
		}
	}
	
	void OnTextureLoaded2(string str, System.Object obj)
	{
		Texture texture = obj as Texture;
		if(floor_bg_Widget != null && texture != null)
		{
			floor_bg_Widget.mainTexture = texture;
		}
	}
	
	
	public void SetFloorNumber(string floorName, bool isLock, Color[] floorColors)
	{
		mColorSelections = floorColors;
		if(isLock)
		{
			if(floor_Label != null)
			{
				floor_Label.text = string.Empty;
			}
			
			if(floor_lock_Widget != null)
			{
				floor_lock_Widget.gameObject.SetActive(true);
			}
			
			if(floor_bg_Widget != null)
			{
				// A locked floor needs at least two colours to use index 1; otherwise whiteValue 0
				// gives opaque black.
				if(mColorSelections != null && mColorSelections.Length > 1)
				{
					floor_bg_Widget.color = mColorSelections[1];
				}
				else
				{
					float whiteValue = 0f;
					floor_bg_Widget.color = new Color(whiteValue, whiteValue, whiteValue, 1);
				}
			}
			// The locked branch passes false and the unlocked branch true, so reusing a cell for
			// another floor restores its enabled state.
			SetEnable(false, false);
		}
		else
		{
			if(floor_Label != null)
			{
				floor_Label.text = floorName;
			}
			if(floor_lock_Widget != null)
			{
				floor_lock_Widget.gameObject.SetActive(false);
			}
			if(floor_bg_Widget != null)
			{
				// With no colours given, an unlocked floor falls back to white.
				if(mColorSelections != null && mColorSelections.Length > 0)
				{
					floor_bg_Widget.color = mColorSelections[0];
				}
				else
					floor_bg_Widget.color = Color.white;
			}
			SetEnable(true, false);
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		if(floor_bg_Widget != null)
			floor_bg_Widget.mainTexture = null;
		if(!string.IsNullOrEmpty(texturePath))
		{
			UEUITools.ReleaseAsset(texturePath, OnTextureLoaded2, true);
		}
	}
}
