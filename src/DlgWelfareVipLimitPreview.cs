/*
 * Preview dialog opened from DlgWelfareVipLimit, behaving wholly as DlgWelfareMultiAward.
 */
using UnityEngine;

public class DlgWelfareVipLimitPreview : DlgWelfareMultiAward 
{
}
