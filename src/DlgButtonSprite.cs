/*
 * While pressed, swaps a sprite to SpriteName, and on release restores the name recorded at Start.
 * Nothing happens without a target sprite or a SpriteName.
 */
using UnityEngine;


public class DlgButtonSprite : MonoBehaviour
{
	public UISprite TargetSprite;
	public string SpriteName;
	private string mOrgSpriteName;
	
	private void Start()
    {
        if (this.TargetSprite == null)
        {
            this.TargetSprite = GetComponent<UISprite>();
        }

        if (this.TargetSprite != null)
        {
            // The name is recorded only once, so a sprite change made elsewhere is undone on
            // release.
            this.mOrgSpriteName = this.TargetSprite.spriteName;
        }

    }
	
	private void OnPress(bool isPressed)
    {
        if (this.TargetSprite == null || string.IsNullOrEmpty(this.SpriteName))
        {
            return;
        }

		if (enabled)
		{
            this.TargetSprite.spriteName = isPressed ? this.SpriteName : this.mOrgSpriteName;
		}
	}
}
