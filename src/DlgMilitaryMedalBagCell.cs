/*
 * Bag grid cell that shows one of two sprites for its inlay state and stores that state for
 * GetCanInlay.
 */
using UnityEngine;

public class DlgMilitaryMedalBagCell : DlgGridCell
{
	public GameObject InlaySprite;
	public GameObject CantInlaySprite;

	bool mCanInlay = false;



	public void SetCanInlay( bool canInlay  )
	{
		mCanInlay = canInlay;
		if( InlaySprite != null )
		{
			InlaySprite.SetActive( canInlay );
		}
		if( CantInlaySprite != null )
		{
			CantInlaySprite.SetActive( !canInlay );
		}
	}

	public bool GetCanInlay()
	{
		return mCanInlay ;
	}
}
