/*
 * Single-item variant of the batch award cell: it shows only the first award of the tier, loads a
 * UI effect when first shown, and passes clicks on to the award cell's hover display.
 */
using UnityEngine;

public class DlgWelfareBatchAwardCellSingle : DlgWelfareBatchAwardCellBase
{
    public DlgAwardCell AwardCell;
    public Transform EffectNode;
    public string EffectPath = "UI_ChongZhiJiangLi";
    private UIEffect mEffect;

	protected override void OnInitAward ()
	{
        if (AwardCell != null && mBatchAward != null && mBatchAward.ProfAwards!=null && mBatchAward.ProfAwards.Count>0)
        {
            AwardCell.OnInit();
            InitAwardCell(AwardCell, mBatchAward.ProfAwards[0]);
        }
	}

	public void ShowEffect (bool isShow)
	{
        if (EffectNode != null)
		{
		    // mEffect is set only by the load callback, so visibility can be toggled only after
		    // loading has finished.
		    if (isShow && null == mEffect)
		    {
                UEGlobal.AddUIEffect(EffectPath, EffectNode, EffectObjLoadedCallBack);
		    }
		    if (null != mEffect)
		    {
		        mEffect.SetVisible(isShow);
		    }
		}
	}

    private void EffectObjLoadedCallBack(UIEffect effect)
    {
        mEffect = effect;
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (AwardCell != null)
        {
            AwardCell.ShowAwardHover();
        }
    }
}
