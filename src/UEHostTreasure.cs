/*
 * Holds the host player's money (with its capacity), cash and bind cash, plus the CurVital and
 * VitalBuyTimes counters. Other code writes balances through the setters and asks this class
 * whether the player can afford something. The Check methods only read balances, log negative ones
 * as errors and, when asked, show a notice or a top-up prompt whose answer goes to CallbackGoTo.
 * The Get...Str methods format balances for display.
 */
using System.Runtime;
using System.Text;
using UnityEngine;

public class UEHostTreasure
{
	/// <summary>
	/// All four balances start at -1 until a setter runs; the Check methods log that as an error,
	/// and GetTotalCash returns -2 while both cash values are unset.
	/// </summary>
	private long  mMoney = -1;
	private long	mMoneyCapacity = -1;
	private long	mCash = -1;
	private long  mBindCash = -1;//礼金，绑钻

	public int ReturnIntegral;

	public long Money
	{
		get {
			return mMoney;
		}
		
		set {
			this.mMoney = value;
		}
	}
	
	public long MoneyCapacity
	{
		get {
			return mMoneyCapacity;
		}
		
		set {
			this.mMoneyCapacity = value;
		}
	}

	public long BindCash
	{
		get {
			return mBindCash;
		}
		set {
			this.mBindCash = value;
		}
	}

	public long Cash
	{
		get {
			return mCash;
		}
		set {
			this.mCash = value;
		}
	}
	
	public	int	CurVital
	{
		get;set;
	}
	
	public	int	VitalBuyTimes
	{
		get;set;
	}
	
	/// <summary>
	/// The sum is stored before the range test, so the result only reports whether the new Money
	/// lies in 0..MoneyCapacity: Money 900, capacity 1000 and money 200 store 1100 and return
	/// false.
	/// </summary>
	public bool MoneyDeal(long money)
	{
		this.Money += money;
		if (Money < 0 || Money > MoneyCapacity)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public long GetTotalCash(bool includebind = true)
	{
		if (includebind)
		{
			return mCash + mBindCash;
		}
		else
		{
			return mCash;
		}
	}
	
	/// <summary>
	/// From 1,000,000 up, the value is divided by 10000 with truncation and passed to the
	/// MATH_MILLION template (2,345,678 gives 234); smaller values print in full. The three methods
	/// below use the same rule.
	/// </summary>
	public string GetMoneyStr()
	{
		if (Money >= 1000000)
		{
			return string.Format(UEGlobal.GetString("MATH_MILLION"), Money / 10000);
		}
		else
		{
			return Money.ToString();
		}
	}

	public string GetBindCashStr()
	{
		if (BindCash >= 1000000)
		{
			return string.Format(UEGlobal.GetString("MATH_MILLION"), BindCash / 10000);
		}
		else
		{
			return BindCash.ToString();
		}
	}
	public string GetCashStr()
	{
		if (Cash >= 1000000)
		{
			return string.Format(UEGlobal.GetString("MATH_MILLION"), Cash / 10000);
		}
		else
		{
			return Cash.ToString();
		}
	}

	public string GetTotalCashStr()
	{
		long totalcash = GetTotalCash(true);
		if (totalcash >= 1000000)
		{
			return string.Format(UEGlobal.GetString("MATH_MILLION"), totalcash / 10000);
		}
		else
		{
			return totalcash.ToString();
		}
	}

	/// <summary>
	/// max is max_vital at index level minus one (level 1 reads entry 0), or 0 when the level falls
	/// outside the table.
	/// </summary>
	public string GetVitalStr(bool onlycur = false)
	{
		if (onlycur)
		{
			return CurVital.ToString();
		}
		else
		{
			LEVEL_VITAL_MAX_CONFIG vitalMaxConfig = UEDataUtil.GetVitalMaxConfig();
			UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
			if (vitalMaxConfig != null && hostPlayer != null)
			{
				int maxVital = hostPlayer.Level - 1 >= 0 && hostPlayer.Level - 1 < vitalMaxConfig.max_vital.Length ? vitalMaxConfig.max_vital[hostPlayer.Level - 1] : 0;
				return string.Format("{0}/{1}", CurVital, maxVital);
			}
		}

		return "-/-";
	}
	//检查玩家是否有足够存款
	//@param money 要进行检查的数量
	//@return true表示成功           false表示失败
	public bool CheckMoney(long money, bool notify = false)
	{
		// A negative balance is only logged; the comparison still runs, and any request of zero or
		// less counts as affordable.
		if (Money < 0)
		{
			BelraVex.UELogMan.LogError("Fatal Error !!! CheckMoney Error, Money < 0, Player Money == " + Money, BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (money <= 0)
		{
			return true;
		}
		
		if (Money < money)
		{
			if (notify)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_MONEY"), DlgTipMan.MessageType.ERROR);
			}
			return false;
		}
		
		return true;
	}
	
	//检查玩家是否有足够素钻
	//@param needcash 要进行检查的现金数量
	//@param unbindcost 非绑钻消耗数量
	//@param notify 是否显示提示
	//@return true 表示成功，false 表示失败
	public bool CheckCash(long needcash, ref long unbindcost, bool includebind = true, bool notify = false)
	{
		if (mBindCash < 0)
		{
			BelraVex.UELogMan.LogError("Fatal Error !!! CheckBindCash Error, BindCash < 0, BindCash == " + BindCash, BelraVex.LoggerFile.LF_DEFAULT);
		}
		if (mCash < 0)
		{
			BelraVex.UELogMan.LogError("Fatal Error !!! CheckBindCash Error, Cash < 0, Cash == " + Cash, BelraVex.LoggerFile.LF_DEFAULT);
		}
		// Returning here happens before unbindcost is reset, so the caller's value is left as it
		// was; on failure further down it ends as 0.
		if (needcash <= 0)
		{
			return true;
		}
		
		unbindcost = 0;
		
		if (includebind)
		{
			// Bind cash is spent first and cash covers the rest: bind 30, cash 100 and need 50
			// give unbindcost 20; with cash 10 the check fails.
			if (mBindCash >= needcash)
			{
				unbindcost = 0;
				return true;
			}
			else if (mCash + mBindCash >= needcash)
			{
				unbindcost = needcash - mBindCash;
				return true;
			}
			if (notify)
			{
				// With top-up off, only an error notice appears; otherwise a yes/no box offers
				// top-up and hands the answer to CallbackGoTo.
				if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE))
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_CASH"), DlgTipMan.MessageType.ERROR);
				}
				else
				{
					UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("NORMAL_GOLD_AND_BIND_NOT_ENOUGH")), "", CallbackGoTo);
				}
			}
		}
		else
		{
			if (mCash >= needcash)
			{
				unbindcost = needcash;
				return true;
			}
			if (notify)
			{
				if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE))
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_CASH"), DlgTipMan.MessageType.ERROR);
				}
				else
				{
					UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("NORMAL_GOLD_NOT_ENOUGH")), "", CallbackGoTo);
				}
			}
		}
		
		return false;
	}

	//检查玩家是否有足够绑钻
	//@param bindcash 要进行检查的数量
	//@return true表示成功			false表示失败
	public bool CheckBindCash(long bindcash)
	{
		if (mBindCash < 0)
		{
			BelraVex.UELogMan.LogError("Fatal Error !!! CheckBindCash Error, BindCash < 0, BindCash == " + BindCash, BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (bindcash <= 0)
		{
			return true;
		}
		
		if (mBindCash < bindcash)
		{
			return false;
		}
		
		return true;
	}
	
	//@brief 提示玩家充值
	protected void CallbackGoTo(DlgMsgBox.MB_BUTTON btn, object info1 = null, 
	                            object info2 = null, object info3 = null)
	{
		// The switch is tested again when the button is pressed, and only OK opens the charge
		// dialog on its CHARGE tab.
		if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE))
		{
			return;
		}
		
		if (btn == DlgMsgBox.MB_BUTTON.OK) 
		{
			DlgChargeMain charge = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
			if (charge != null)
			{
				charge.ClickTab(DlgChargeMain.ChargeTab.CHARGE);
			}
		}
	}
}
