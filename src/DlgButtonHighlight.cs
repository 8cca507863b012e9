/*
 * Highlights the sprites under this button while it is pressed. It skips any sprite for which the
 * DlgObject on the same object returns true from NoGrayContains.
 */
using UnityEngine;


public class DlgButtonHighlight : MonoBehaviour
{
	#region private member
	private UIBasicSprite[] mWidgets;
	
	private DlgObject mDlgObj;
	#endregion private member
	
	#region MonoBehaviour
	private void Start ()
	{
		// Sprites are gathered once at Start, so children added later are not highlighted.
		mWidgets = UEMonoTools.GetComponentsInChildren<UIBasicSprite>(base.gameObject, false, true);
		mDlgObj = UEMonoTools.GetComponent<DlgObject>(base.gameObject, true);
	}

	private void OnPress (bool isPressed)
	{
        if (base.enabled)
        {
            SetHighlight(isPressed);
        }
	}
	#endregion MonoBehaviour
	
	#region Load
	private void SetHighlight (bool isHighlight)
	{
		if (mWidgets != null && mWidgets.Length != 0)
		{
			for (int i = 0; i < mWidgets.Length; i++)
			{
				// 不需要置灰的控件不需要给刷色
				if(mDlgObj == null || !mDlgObj.NoGrayContains(mWidgets[i]))
				{
					mWidgets[i].SetHighlight(isHighlight);
				}
			}
		}
	}
	#endregion Load
}
