/*
 * Drives the military medal panel. The player picks a filter mode (quality or type) and a filter
 * cell, which rebuilds the medal list from the host's medals. Picking a medal fills the upgrade
 * panel, and the upgrade button sends a request to the server. UpgradeMedalRe handles the server's
 * reply and redraws the affected cell. Tick uses two counters: one refreshes the scroll arrows and
 * the other refreshes the displayed meritorious total. mMedals and mShowMedal are shared across
 * these paths.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class DlgMilitaryMedal : DlgPanel 
{
	public  string DecomposeEffectPath = "Effect&UI&Prefabs&UI_ChongNeng_HuangSe" ;

	public enum CheckType
	{
		QUALITY	,
		TYPE,
		COUNT ,
	}

	public DlgButton DeComposeBtn ;
	public DlgCheckBox CheckBoxQuality ;
	public DlgCheckBox CheckBoxType ;

	public DlgScrollView CheckQualityView ;
	public DlgScrollView CheckTypeView ;

	public DlgButton LotteryBtn ;

	public GameObject FirstNode ;
	public GameObject EndNode ;

	public DlgScrollView MedalView ;

	public DlgButton UpgradeBtn;
	public UILabel UpgradeNeedMeritorious ;
	public DlgContainer MedalAttrView ;
	public DlgContainer NoMedalAttrView ;

	public UILabel MedalName ;
	public UILabel Meritorious ;

	public DlgScrollTextView NowLevelAttributeView ;
	public DlgScrollTextView NextLevelAttributeView ;
	public UILabel NowLevel ;
	public UILabel NextLevel ;

	public GameObject MaxLevelAttributeView ;
	public GameObject NotMaxLevelAttributeView ;

	public UISprite MeritoriousSprite;
	public Transform EffectNode ;
	public Transform EffectNodeForver ;

	/// <summary>
	/// Current filter mode; OnCheckQuality and OnCheckType switch it, and FilterMedal reads it.
	/// </summary>
	CheckType mCheckType ;
	/// <summary>
	/// Sentinel for the "all" entry: a filter value equal to this matches every medal.
	/// </summary>
	int mCheckAll = -1;
	/// <summary>
	/// Returned when an index has no dictionary entry, so the lookup yields a value that is still
	/// compared against medals rather than throwing.
	/// </summary>
	int mCheckErr = -2;
	/// <summary>
	/// Number of cells in the type view; InitDic maps indices 0 to this value.
	/// </summary>
	int mShowTypeCount = 7 ;
	int mShowQualityCount ;
	/// <summary>
	/// Maps a quality cell index to the quality value it filters on; built in InitDic from the
	/// manager's filter list.
	/// </summary>
	Dictionary<int ,int > mIndexToQualityDic ;
	Dictionary<int,int > mIndexToTypeDic ;
	List<MedalSelectInfo > mMedals ;
	UECounter mtickCounter ;
	MedalSelectInfo mShowMedal ;

	UEMilitaryTitleMan mMilitaryTitleMan ;

	UECounter mCntFreshMeritorious ;

	bool mHaveEffectForever = false ;
	public  string ChongNengEffectPath = "Effect&UI&Prefabs&UI_ChongNengShuiJing_Huang" ;
	public int ChongNengEffectDepth = 4 ;
	List<UIDataMilitaryMedalQualityFilter > mMilitaryMedalQualityFilter;

	/// <summary>
	/// Any early return leaves the buttons unwired, and mShowQualityCount stays 0, so the quality
	/// view gets no cells.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit ();
		mMedals = new List<MedalSelectInfo >();
		mMilitaryTitleMan = UEGlobal.GetMilitaryTitleMan();
		if( mMilitaryTitleMan == null )
		{
			return ;
		}
		
		mMilitaryMedalQualityFilter = mMilitaryTitleMan.GetMilitaryMedalQualityFilter();
		if( mMilitaryMedalQualityFilter== null )
		{
			return ;
		}

		mShowQualityCount = mMilitaryMedalQualityFilter.Count;

		// Must run after mMilitaryMedalQualityFilter is assigned, because the quality dictionary
		// is built from it.
		InitDic ();

		if( DeComposeBtn != null )
		{
			DeComposeBtn.SetOnClickCallback(OnClickDecompose);
		}

		if( UpgradeBtn != null )
		{
			UpgradeBtn.SetOnClickCallback(OnClickUpgrade);
		}

		if( CheckBoxQuality != null )
		{
			CheckBoxQuality.SetOnCheckCallback(OnCheckQuality);
		}
		if( LotteryBtn != null )
		{
			LotteryBtn.SetOnClickCallback(OnClickLotteryBtn);
		}
	}

	public override void OnShow()
	{
		base.OnShow ();
		RefreshView();
	}

	void RefreshView()
	{
	
		// Both scroll views are rebuilt on every show, and the counters are recreated, so their
		// elapsed time starts from zero each time.
		if( CheckBoxType != null )
		{
			CheckBoxType.SetOnCheckCallback(OnCheckType);
		}

		if( CheckQualityView != null )
		{
			CheckQualityView.Init( this.GetCellCount(CheckType.QUALITY) , OnCreateQualityCell , OnSelectQualityCell );
			CheckQualityView.UpdateView(-1);
		}
		if( CheckTypeView != null )
		{
			CheckTypeView.Init( this.GetCellCount(CheckType.TYPE) , OnCreateTypeCell , OnSelectTypeCell);
			CheckTypeView.UpdateView(-1);
		}
		if( CheckBoxQuality != null )
		{
			// Starts the panel in quality mode. OnCheckQuality sets the type box to the opposite
			// state, so the two boxes act as an exclusive pair.
			CheckBoxQuality.SetChecked(true,true);
		}

		// Meritorious text refreshes every 1000 ms and arrow visibility every 300 ms; both are
		// advanced in Tick.
		mCntFreshMeritorious = new UECounter();
		mCntFreshMeritorious.period = 1000 ;
		mCntFreshMeritorious.Reset ();

		mtickCounter = new UECounter ();
		mtickCounter.period = 300;

		RefreshArrow ();
		RefreshMeritorious ();

		InitEmpowerForver ();
	}

	/// <summary>
	/// Quality cells map index i to filter[i].quality. Type cells map 0 to mCheckAll and 1..7 to
	/// the same number, so type cell 3 filters medalType 3.
	/// </summary>
	void InitDic()
	{
		mIndexToQualityDic = new Dictionary<int ,int >();

		if( mMilitaryMedalQualityFilter != null )
		{
			for( int i = 0 ;i < mMilitaryMedalQualityFilter.Count ;++i)
			{
				mIndexToQualityDic.Add(i,mMilitaryMedalQualityFilter[i].quality);
			}
		}

		mIndexToTypeDic = new Dictionary<int ,int >();
		mIndexToTypeDic.Add(0,mCheckAll);
		for (int i = 1; i <= mShowTypeCount ; ++i)
		{
			mIndexToTypeDic.Add(i,i);
		}

	}

	void OnClickDecompose()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgMilitaryMedalDecompose>();
	}

	/// <summary>
	/// Checks run in order: a medal must be selected, it must not be at max level, and the host
	/// must have enough meritorious. Only then is the request sent.
	/// </summary>
	void OnClickUpgrade()
	{
		if( mShowMedal == null )
		{
			return ;
		}

		if( mShowMedal.medal.IsMaxLevel() )
		{
			UEGlobal.ShowNotify( UEGlobal.GetString( "MILITARY_UPGRADE_MAX_LEVEL") ,DlgTipMan.MessageType.ERROR);
			return ;
		}

		if( !CheckUpgradeMaterial() )
		{
			UEGlobal.ShowNotify( UEGlobal.GetString( "MILITARY_UPGRADE_NOT_ENOUGH_MERITORIOUS") ,DlgTipMan.MessageType.ERROR);
			return ;
		}

		// The medal is identified by bigLevel, Index and Tid; UpgradeMedalRe later matches the
		// reply against bigLevel and Index.
		UEC2SCmd.MilitaryMedalUpgrade( mShowMedal.bigLevel , mShowMedal.Index , mShowMedal.medal.Tid );
	}

	bool CheckUpgradeMaterial()
	{
		if( mShowMedal == null )
		{
			return false ;
		}

		// Only a cost strictly above the host's meritorious fails, so a cost of 500 with exactly
		// 500 on hand passes.
		if( mShowMedal.medal.GetCurrentUpgradeMeritorious() > UEGlobal.GetHostMeritorious() )
		{
			return false ;
		}

		return true ;
	}

	void OnCheckQuality( bool check )
	{
		if( CheckBoxType != null )
		{
			// The other box is set to the inverse of this one, so exactly one mode is active after
			// the change.
			CheckBoxType.SetChecked( !check , false );
		}

		if( check )
		{
			mCheckType = CheckType.QUALITY ;
		}
		else
		{
			mCheckType = CheckType.TYPE;
		}
		FilterChange ();
	}

	void OnCheckType( bool check )
	{
		if( CheckBoxQuality != null )
		{
			CheckBoxQuality.SetChecked( !check , false ) ;
		}

		if( check )
		{
			mCheckType = CheckType.TYPE;
		}
		else
		{
			mCheckType = CheckType.QUALITY;
		}
		FilterChange ();
	}

	/// <summary>
	/// Shows only the view for the current mode and selects its first cell, so each mode switch
	/// rebuilds the medal list from that mode's first filter.
	/// </summary>
	void FilterChange()
	{
		if( mCheckType == CheckType.QUALITY  )
		{
			if( CheckQualityView != null )
			{
				CheckQualityView.Show() ;
				CheckQualityView.SelectCell( 0 );
			}
			if( CheckTypeView != null )
			{
				CheckTypeView.Show( false );
			}
		}
		else
		{
			if( CheckTypeView != null )
			{
				CheckTypeView.Show() ;
				CheckTypeView.SelectCell( 0 );
			}
			if( CheckQualityView != null )
			{
				CheckQualityView.Show( false );
			}
		}
	}

	int GetCellCount( CheckType type)
	{
		if( type == CheckType.QUALITY )
		{
			return mShowQualityCount ;
		}
		else if( type == CheckType.TYPE )
		{
			return mShowTypeCount ;
		}

		// Any other mode, including COUNT, gets no cells.
		return 0 ;
	}

	void OnCreateQualityCell( DlgGridCell cell , int index )
	{
		if( mMilitaryMedalQualityFilter == null )
		{
			return ;
		}
		UILabel label = cell.GetCellComponent<UILabel>(1);
		if( label != null )
		{
			string str = string.Empty ;
			// A filter entry whose quality equals mCheckAll gets the same "all" label that type
			// cell 0 uses.
			if( mMilitaryMedalQualityFilter[index].quality == mCheckAll )
			{
				str = UEGlobal.GetString("MEDAL_TYPE_0");
			}
			else
			{
				str = UEUtility.GetQualityName( mMilitaryMedalQualityFilter[index].quality );
			}
			label.text = str ;
		}
	}

	void  OnSelectQualityCell( DlgGridCell cell , int index )
	{
		GetPackMedal( CheckType.TYPE,index );
		RefreshMedalView ();
	}

	void OnCreateTypeCell( DlgGridCell cell , int index )
	{
		UILabel label = cell.GetCellComponent<UILabel>(1);
		if( label != null )
		{
			// The label key is built from the cell index, so index 0 gives the "all" text and the
			// others their type names.
			label.text = UEGlobal.GetString("MEDAL_TYPE_" + index) ;
		}

	}

	void  OnSelectTypeCell( DlgGridCell cell , int index )
	{
		GetPackMedal(  CheckType.TYPE,index );
		RefreshMedalView ();
	}

	void GetPackMedal( CheckType type , int index)
	{
		mMedals.Clear();
		if( mMilitaryTitleMan == null )
		{
			return ;
		}

		// The list is cleared and rebuilt from scratch on every selection. Matching follows
		// mCheckType, the mode set by the check boxes.
		List<MedalSelectInfo > medals = mMilitaryTitleMan.GetHostMedals( true , true );
		if( medals != null )
		{
			UEIvtrMedal medal = null ;

			for ( int i = 0; i < medals.Count; ++i)
			{
				medal = medals[i].medal ;
				if( medal != null && FilterMedal( medal,index) )
				{
					mMedals.Add(medals[i]) ;
				}
			}
		}
	}

	bool FilterMedal( UEIvtrMedal medal ,int index )
	{
		// Experience medals are excluded in every mode, before any filter is applied.
		if( medal.isExperience )
		{
			return false ;
		}

		if( mCheckType == CheckType.QUALITY )
		{
			int quality = GetQualityByIndex( index );
			if( quality == mCheckAll )
			{
				return true;
			}
			else if( medal.Quality == quality )
			{
				return true ;
			}
			else
			{
				return false ;
			}
		}
		else if( mCheckType == CheckType.TYPE )
		{	
			int medalType = GetTypeByIndex(index) ;
			if( medalType == mCheckAll )
			{
				return true ;
			}
			else if( medal.medalType == medalType )
			{
				return true ;
			}
			else
			{
				return false ;
			}
		}

		return false ;
	}

	int GetQualityByIndex( int index )
	{
		// Defaults to mCheckErr, so an index without a dictionary entry yields -2.
		int quality = mCheckErr;
		if( mIndexToQualityDic != null && mIndexToQualityDic.ContainsKey( index ) )
		{
			mIndexToQualityDic.TryGetValue( index , out quality);
		}
		return quality ;
	}

	int GetTypeByIndex( int index )
	{
		int medalType = mCheckErr ;

		if( mIndexToTypeDic != null && mIndexToTypeDic.ContainsKey(index))
		{
			mIndexToTypeDic.TryGetValue( index ,out medalType);
		}

		return medalType;
	}

	void RefreshMedalView()
	{
		if( mMedals != null && MedalView != null )
		{
			MedalView.Init( mMedals.Count , OnCreateMedalCell, OnSelectMedalCell ) ;
			MedalView.UpdateView(0) ;
			MedalView.SetOnLongPressCallback( OnLongPressMedalCell );
		}
		// Clearing the selection when nothing matches lets RefreshUpgradeView fall back to the
		// empty panel and disable the button.
		if( mMedals.Count == 0 )
		{
			mShowMedal = null ;
		}
		RefreshUpgradeView ();
	}
	void OnCreateMedalCell( DlgGridCell cell , int index )
	{
		DlgMedalUpgradeCell medalCell = cell as DlgMedalUpgradeCell; 
		if( medalCell != null)
		{
			medalCell.SetMedalInfo(mMedals[index] );
		}
		DlgMedalItem item = cell.GetCellComponent<DlgMedalItem>(0);
		if( item != null )
		{
			item.Init( mMedals[index].medal , -1 );
		}
		// The inlayed marker is shown for every medal whose bigLevel is not -1.
		Transform inlayedNode = cell.GetCellComponent<Transform>(1);
		if(inlayedNode!=null)
			inlayedNode.gameObject.SetActive(mMedals[index].bigLevel!=-1);
	}

	void OnSelectMedalCell( DlgGridCell cell , int index )
	{
		mShowMedal = mMedals[index];
		RefreshUpgradeView ();
	}

	void OnLongPressMedalCell( DlgGridCell cell , int index )
	{
		// The bounds check guards against a long press on a cell index beyond the current list.
		if( index < mMedals.Count && mMedals[index].medal != null)
		{
			UIUtility.ShowIvtrItemHover(mMedals[index].medal,DlgEquipHover.From.Other,EQUIPMENT_SLOT.INVALID,-1);
		}
	}

	void RefreshUpgradeView()
	{
		// The upgrade panel is shown only when a medal with dynamic data is selected; any missing
		// link shows the empty state.
		if( mShowMedal == null || mShowMedal.medal == null || mShowMedal.medal.DynaData == null )
		{
			ShowNoMedalUpgradeView() ;
		}
		else
		{
			ShowMedalUpgradeView();
		}
	}

	void ShowNoMedalUpgradeView()
	{
		if( NoMedalAttrView != null )
		{
			NoMedalAttrView.Show();
		}

		if( MedalAttrView != null )
		{
			MedalAttrView.Show(false);
		}

		if( UpgradeBtn != null )
		{
			UpgradeBtn.SetEnable(false);
		}

		if( MedalName != null )
		{
			MedalName.text = UEGlobal.GetString("MEDAL");
		}
	}
	void ShowMedalUpgradeView()
	{
		if( mMilitaryTitleMan == null )
		{
			return ;
		}

		if( NoMedalAttrView != null )
		{
			NoMedalAttrView.Show(false);
		}
		
		if( MedalAttrView != null )
		{
			MedalAttrView.Show();
		}

		// The button was disabled by ShowNoMedalUpgradeView, so it is re-enabled whenever a medal
		// is shown.
		if( UpgradeBtn != null && !UpgradeBtn.IsEnable() )
		{
			UpgradeBtn.SetEnable(true);
		}

		if( MedalName != null )
		{
			MedalName.text = mShowMedal.medal.Name ;
		}
		if( NowLevel != null )
		{
			NowLevel.text = mShowMedal.medal.GetLevelStr();
		}

		if( UpgradeNeedMeritorious != null )
		{
			int curMeritorious = mShowMedal.medal.GetCurrentUpgradeMeritorious();
			UpgradeNeedMeritorious.text = curMeritorious.ToString();
			// The cost turns red when the host cannot afford it, e.g. cost 500 with 480 on hand;
			// this is the same comparison CheckUpgradeMaterial makes.
			UpgradeNeedMeritorious.color = (UEGlobal.GetHostMeritorious() >= curMeritorious)? Color.white : Color.red ;
		}

		if( NowLevelAttributeView != null )
		{
			List<string > propStrs	=	mMilitaryTitleMan.GetMedalInfoPropsDesc( mShowMedal.medal);
			
			StringBuilder strBulder = new StringBuilder() ;
            for (int i = 0; i < propStrs.Count; i++)
            {
				strBulder.Append(propStrs[i]) ;
				// Joins the lines with newlines and adds none after the last, so ["A","B","C"]
				// becomes "A\nB\nC".
				if( i != (propStrs.Count-1) )
				{
					strBulder.AppendLine() ;
				}
            }

            NowLevelAttributeView.SetText(strBulder.ToString());
		}

		if( mShowMedal.medal.IsMaxLevel() )
		{
			if( MaxLevelAttributeView != null )
			{
				MaxLevelAttributeView.SetActive( true );
			}
			if( NotMaxLevelAttributeView != null )
			{
				NotMaxLevelAttributeView.SetActive( false ) ;
			}
		}
		else
		{
			if( MaxLevelAttributeView != null )
			{
				MaxLevelAttributeView.SetActive( false );
			}
			if( NotMaxLevelAttributeView != null )
			{
				NotMaxLevelAttributeView.SetActive( true ) ;
			}

			if( NextLevel != null )
			{
				NextLevel.text = mShowMedal.medal.GetNextLevelStr();
			}

			if( NextLevelAttributeView != null )
			{
				List<string >	propStrs	=	mMilitaryTitleMan.GetMedalNextLevelInfoPropsDesc( mShowMedal.medal);

                StringBuilder strBulder = new StringBuilder();
                for (int i = 0; i < propStrs.Count; i++)
                {
                    strBulder.Append(propStrs[i]);
                    if (i != (propStrs.Count - 1))
                    {
                        strBulder.AppendLine();
                    }
                }
                NextLevelAttributeView.SetText(strBulder.ToString());
			}
		}
	}

	void OnClickLotteryBtn()
	{
		DlgLottery dlgLottery = UEGlobal.GetUIMan().OpenDialog<DlgLottery>();
		if( dlgLottery!= null )
		{
			dlgLottery.ShowLotteryType(DlgLottery.SHOW_LOTTERY_TYPE.MEDAL);
		}
	}

	/// <summary>
	/// Elapsed time is truncated to whole milliseconds. At 60 fps about 16 ms is added per frame,
	/// so the 300 ms arrow counter fills after about 19 frames.
	/// </summary>
	protected override void Tick ()
	{
		base.Tick ();
		if (mtickCounter != null)
		{
			uint delta = (uint)(Time.deltaTime * 1000.0f);
			if (mtickCounter.IncCounter(delta))
			{
				mtickCounter.Reset(false);
				RefreshArrow();
			}
		}
		if (mCntFreshMeritorious != null)
		{
			int delta = (int)(Time.deltaTime * 1000.0f);
			mCntFreshMeritorious.IncCounter((uint)delta);
			// The counter is reset after refreshing so the next 1000 ms period starts again.
			if (mCntFreshMeritorious.IsFull())
			{
				RefreshMeritorious();
				mCntFreshMeritorious.Reset(false);
			}
		}
	}

	void RefreshArrow()
	{
		bool firstInView = false ;
		bool endInView = false ;
		
		if( CheckQualityView != null && CheckQualityView.IsShow() )
		{
			DlgGridCell firstCell = CheckQualityView.GetCell( 0 );
			if( firstCell != null)
			{
				firstInView = CheckQualityView.IsCellInView( firstCell );
			}
			DlgGridCell endCell = CheckQualityView.GetCell( CheckQualityView.GetCellCount() -1 );
			if( endCell != null)
			{
				endInView = CheckQualityView.IsCellInView( endCell );
			}
		}
		else if( CheckTypeView != null && CheckTypeView.IsShow() )
		{
			DlgGridCell firstCell = CheckTypeView.GetCell( 0 );
			if( firstCell != null)
			{
				firstInView = CheckTypeView.IsCellInView( firstCell );
			}
			DlgGridCell endCell = CheckTypeView.GetCell( CheckTypeView.GetCellCount() -1 );
			if( endCell != null)
			{
				endInView = CheckTypeView.IsCellInView( endCell );
			}
		}

		// An arrow is shown while its end cell is out of view. If neither view is shown, both
		// flags stay false and both arrows appear.
		if( FirstNode != null )
		{
			FirstNode.SetActive( !firstInView) ;
		}

		if( EndNode != null )
		{
			EndNode.SetActive( !endInView );
		}
	}

	void RefreshMeritorious()
	{
		if( Meritorious != null )
		{
			Meritorious.text = UEGlobal.GetHostMeritorious().ToString();
		}
	}

	public void UpgradeMedalRe(int bigLevel,int index)
	{

		// Replies for any medal other than the one on display are ignored.
		if( mShowMedal == null || mShowMedal.bigLevel != bigLevel || mShowMedal.Index != index )
		{
			return ;
		}

		UEGlobal.ShowNotify(UEGlobal.GetString("MEDAL_UPGRADE_SUC"),DlgTipMan.MessageType.ERROR);
		for (int i = 0;i < mMedals.Count; ++i)
		{
			// The selected medal is found by reference in mMedals to locate its cell, which then
			// plays its effect and redraws its item.
			if( mShowMedal == mMedals[i])
			{
				DlgMedalUpgradeCell cell = MedalView.GetCell(i) as DlgMedalUpgradeCell; 
				if( cell != null )
				{
					cell.PlayEffect();
					DlgMedalItem item = cell.GetCellComponent<DlgMedalItem>(0);
					if( item != null )
					{
						item.Init( mMedals[i].medal , -1 );
					}
				}
			}
		}

		RefreshMeritorious() ;
		ShowMedalUpgradeView() ;

		InitEmpowerForver();
	}

	public void PlayerDecomposeEffect()
	{
		if( EffectNode != null )
		{
			UEGlobal.AddUIEffect( DecomposeEffectPath , EffectNode);
		}
	}
	public void InitEmpowerForver()
	{
		if( EffectNodeForver != null && MeritoriousSprite != null)
		{
			// The sprite is grayed while meritorious is 0 or below, and is changed only when its
			// gray state differs from that.
			if( (UEGlobal.GetHostMeritorious() <= 0) != MeritoriousSprite.IsGray() )
			{
				MeritoriousSprite.SetGray(UEGlobal.GetHostMeritorious() <= 0 );
			}
			// mHaveEffectForever prevents adding the looping effect twice. When meritorious drops
			// to 0 or below, the node's children are destroyed and the flag is cleared so the
			// effect can be added again later.
			if( UEGlobal.GetHostMeritorious() > 0 && !mHaveEffectForever)
			{
				mHaveEffectForever = UEGlobal.AddUIEffect( ChongNengEffectPath , EffectNodeForver,null,null,ChongNengEffectDepth);
			}
			else if( UEGlobal.GetHostMeritorious() <= 0 && mHaveEffectForever)
			{
				UEMonoTools.DestroyAllChildren( EffectNodeForver.gameObject );
				mHaveEffectForever = false ;
			}
		}
	}

}
