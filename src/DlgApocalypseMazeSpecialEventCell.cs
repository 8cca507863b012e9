using UnityEngine;
/// <summary>
/// Shows one condition of a special event as a text line.
/// </summary>
public class DlgApocalypseMazeSpecialEventCell : DlgGridCell {
	
	public UILabel conditionDesc_Label;
	/// <summary>
	/// This should only be called in DlgApocalypseSpecialEvent Script. look below at those functions
	/// </summary>
	private APOCALYPSE_MYSTIC_CONFIG.MysticConditionInfo mCondition;

	public void SetEventCondition(APOCALYPSE_MYSTIC_CONFIG.MysticConditionInfo condition)
	{
		mCondition = condition;
		if(mCondition != null)
		{
			// Every condition type only shows its description text; no type needs extra setup
			// here.
			switch((UEHostApocalypseMaze.ConditionType) mCondition.condition)
			{
			case UEHostApocalypseMaze.ConditionType.MYSTIC_INSTANCE:
				// when it's instance, the condition_param data maps to instances in dynamic_instances.xml, nothing else is needed.
				break;
			case UEHostApocalypseMaze.ConditionType.MYSTIC_BUFF:
				// when it's buff, the condition_param data maps to the condition buffs in apocalypse_buff_table.xml, nothing else is needed.
				break;
			case UEHostApocalypseMaze.ConditionType.MYSTIC_DECLINE_HP:
				break;
			case UEHostApocalypseMaze.ConditionType.MYSTIC_RECOVER_HP:
				break;
			case UEHostApocalypseMaze.ConditionType.MYSTIC_REPU:
				break;
			case UEHostApocalypseMaze.ConditionType.MYSTIC_ADD_PERCENT_HP:
				break;
			case UEHostApocalypseMaze.ConditionType.MYSTIC_DECLINE_PERCENT_HP:
				break;
			}
			if(conditionDesc_Label != null)
				conditionDesc_Label.text = UEGlobal.GetDataMan().GetTextByID(mCondition.condition_description);
		}
	}
}
