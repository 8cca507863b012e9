/*
 * Fills one row of a currency exchange grid from a MidasData record: the diamond cost, the gold
 * received and a diamond icon that depends on the bind flag.
 */
using UnityEngine;

public class DlgMidasCell : DlgGridCell
{
	public UILabel DiamondConsumeLabel ;
	public UILabel GetGoldLabel ;

	public UISprite DiamondSprite ;

	const string BindDiamond = "common_ico_diamond_blue";
	const string Diamond = "common_ico_diamond_gold";

	public void Init( int index ,DlgMidas.MidasData data)
	{
		Index = index ;
		if( DiamondConsumeLabel != null )
		{
			DiamondConsumeLabel.text = data.diamondNum.ToString() ;
		}

		if( GetGoldLabel != null )
		{
			// With a multiplier above 1 the label reads as a product, e.g. goldNum 100, critFactor
			// 20, critNum 3 gives "120 X 3"; otherwise getMoney is shown.
			if( data.critNum > 1 )
			{
				GetGoldLabel.text = string.Format("{0} X {1}",(data.goldNum + data.critFactor),data.critNum) ;
			}
			else
			{
				GetGoldLabel.text = data.getMoney.ToString() ;
			}
		}
		if( data.bind && DiamondSprite != null )
		{
			DiamondSprite.spriteName = BindDiamond ;
		}
		else if( DiamondSprite != null )
		{
			DiamondSprite.spriteName = Diamond ;
		}

	}
}
