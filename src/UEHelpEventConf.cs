/*
 * Maps game events to help hint ids loaded from a HelpEventConf XML document. ParseData first
 * calls InitDic to create the private lookup tables. It then fills one table per event kind from
 * the first element carrying each section tag, plus a list of buff/level pairs and extra per-task
 * data for task acceptance. GetEventHelpID chooses a table by a HelpEventType code and looks up
 * the event parameter, returning -1 when nothing matches. GetEventInfo returns the stored
 * task-acceptance details. The private tables are created only inside ParseData, so the lookups
 * need ParseData to have run first.
 */
using System.Collections.Generic;
using System.Xml;
using BelraVex;

/// <summary>
/// These are the event-kind codes GetEventHelpID accepts as evttype. Each code selects one lookup
/// table, and any value outside 0 to 10 reaches the default branch and yields -1.
/// </summary>
public class HelpEventType
{
	public const int REACH_LEVEL = 0;
	public const int ACCEPT_TASK = 1;
	public const int FINISH_TASK = 2;
	public const int GAIN_SPEC_ITEM = 3;
	public const int USE_SPEC_ITEM = 4;
	public const int EQUIP_SPEC_ITEM = 5;
	public const int FINISH_SPEC_TALK = 6;

	/// <summary>
	/// For this kind the event parameter is looked up in the NoParamList table, whose keys come
	/// from each entry's eventID attribute.
	/// </summary>
	public const int NO_PARAM = 7;

	//buff等级
	public const int BUFF_TO_SPEC_LEVEL= 8;
	
	//开始指定对话
	public const int START_SPEC_TALK = 9; 
	
	//打开指定界面
	public const int OPEN_SPEC_DLG   = 10; 
}

//无参数帮助的类型
//不精确对应且一一对应
public class NoParamHelpHint
{
	public const int ENTER_GAME = 0;
}
	
//Buff与等级
public class BuffPair
{
	//buffID
	public int buffID { get;set; }
	
	//等级
	public int level  { get;set; }
	public int helphintID { get; set; }
	
	/// <summary>
	/// ParseData builds one of these for each BuffToSpecLevel entry. GetEventHelpID returns
	/// helphintID only when both buffID and level equal the event's two int parameters.
	/// </summary>
	public BuffPair(int id, int lvl, int help)
	{
		buffID = id;
		level = lvl;
		helphintID = help;
	}
}

/// <summary>
/// Xml配置：帮助事件信息
/// </summary>
public class UEHelpEventConf : UEXmlConfigBase
{

	/// <summary>
	/// Holds the extra settings of a TaskAcceptList entry. It is stored in TaskAcceptEventDic under
	/// its task id and returned by GetEventInfo.
	/// </summary>
	public class TaskAcceptEventInfo
	{
		/// <summary>
		/// ParseData never assigns this field, so parsed entries keep 0.
		/// </summary>
		public int EventId = 0;
		
		public int TaskId = 0;
		
		public int helpHintId = 0;
		
		/// <summary>
		/// These three fields are filled from the needCheckComplete, tickSeconds and maxCount
		/// attributes. MaxTime takes its value from maxCount.
		/// </summary>
		public bool needCheckComplete = false;
		
		public int tickSeconds = 0;
		
		public int MaxTime = 0;
	}
	
	 
	
	
	/// <summary>
	/// There is one table per event kind, each mapping the event's parameter (a level, task, item
	/// or talk id) to a help hint id. A key may appear only once per table, because ParseData adds
	/// entries with Dictionary.Add, which throws on a duplicate key.
	/// </summary>
	private Dictionary<int,int>         mDictReachLevel;          //   key:level     value: helpHintID
	private Dictionary<int,int>         mDictTaskAccept;          //   key:taskID     value: helpHintID
	private Dictionary<int,int>         mDictTaskFinish;          //   key:taskID     value: helpHintID
	private Dictionary<int,int>         mDictGainSpecItem;        //   key:itemID     value: helpHintID
	private Dictionary<int,int>         mDictUseSpecItem;         //   key:itemID     value: helpHintID
	private Dictionary<int,int>         mDictEquipSpecItem;       //   key:itemID     value: helpHintID
	private Dictionary<int,int>         mDictFinishSpecTalk;      //   key:talkID     value: helpHintID
	private Dictionary<int,int>         mDictNoParam;       //无参数key:paramID	value: helpHintID

	private Dictionary<int,int>         mDictStartSpecTalk; 	  // key:talkID  value: helpHintID			
	/// <summary>
	/// This table is keyed by a dialog name string rather than an id, and it is queried with the
	/// strparam argument of GetEventHelpID.
	/// </summary>
	private Dictionary<string, int>		mDictOpenSpecDlg;         // key:DLG_XXX value: helpHintID	
	
	/// <summary>
	/// A match needs two values, so this is a list instead of a dictionary. Repeated pairs are
	/// allowed, and lookup is a linear scan.
	/// </summary>
	private List<BuffPair>				mListBuffLevel;					//buff+等级

	//任务接受事件
	public Dictionary<int,TaskAcceptEventInfo> TaskAcceptEventDic = new Dictionary<int, TaskAcceptEventInfo>();
	
	/// <summary>
	/// Creates fresh empty tables and drops any left from an earlier parse. It must run before the
	/// Clear and Add calls in ParseData, which would otherwise hit null fields on the first load.
	/// </summary>
	private void InitDic()
	{
		mDictReachLevel           = new Dictionary<int, int>();
		mDictTaskAccept           = new Dictionary<int, int>();
		mDictTaskFinish           = new Dictionary<int, int>();
		mDictGainSpecItem         = new Dictionary<int, int>();
		mDictUseSpecItem          = new Dictionary<int, int>(); 
		mDictEquipSpecItem        = new Dictionary<int, int>(); 
		mDictFinishSpecTalk       = new Dictionary<int, int>();
		mDictNoParam			  = new Dictionary<int, int>();
		mListBuffLevel			  = new List<BuffPair>();
		mDictStartSpecTalk        = new Dictionary<int, int>();
		mDictOpenSpecDlg		  = new Dictionary<string,int>();
	}


	/// <summary>
	/// Every section follows one pattern. It finds elements with the section tag anywhere under the
	/// root, uses only the first one, and adds one table entry per child element. A missing section
	/// leaves its table empty, so lookups for that event kind return -1.
	/// </summary>
	protected override void	ParseData( XmlDocument document )
	{		
		InitDic();
		XmlElement rootElem = document[ "HelpEventConf" ];


		// GetElementsByTagName searches all descendants, so the tag may sit at any depth. If the
		// tag occurs more than once, the later occurrences are ignored.
		XmlNodeList nodeList1 = rootElem.GetElementsByTagName("NoParamList");
		mDictNoParam.Clear();
		if(null != nodeList1 && nodeList1.Count > 0)
		{
			XmlNode node1 = nodeList1[0];
			if(null != node1)
			{
				foreach(XmlElement varEle in node1)
				{
					int id = UEXmlTools.GetInt(varEle, "eventID");
					int hint = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictNoParam.Add(id, hint);
				}
			}
		}
		
		
		XmlNodeList nodeList2 = rootElem.GetElementsByTagName("ReachLevelList");
		mDictReachLevel.Clear();
		if(null != nodeList2 && nodeList2.Count > 0)
		{
			XmlNode node2 = nodeList2[0];
			if(null != node2)
			{
				foreach(XmlElement varEle in node2)
				{
					int level = UEXmlTools.GetInt(varEle, "level");
					int help  = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictReachLevel.Add(level,help);
				}
			}
		}
		
		
		XmlNodeList nodeList3 = rootElem.GetElementsByTagName("TaskAcceptList");
		mDictTaskAccept.Clear();
		if( null != nodeList3 && nodeList3.Count > 0 )
		{
			XmlNode node3 = nodeList3[0];
			if(null != node3)
			{
				foreach(XmlElement varEle in node3)
				{
					int taskid = UEXmlTools.GetInt(varEle, "taskID");
					int help = UEXmlTools.GetInt(varEle, "helpHintID");
					// The same task id also goes into TaskAcceptEventDic. That dictionary uses the
					// indexer, which would overwrite an entry, but the Add just above already
					// throws on a repeated task id.
					mDictTaskAccept.Add(taskid,help);
					//任务接受事件信息
					TaskAcceptEventInfo info = new TaskAcceptEventInfo();
					info.TaskId = taskid;
					info.helpHintId = help;
					info.needCheckComplete = UEXmlTools.GetBool(varEle, "needCheckComplete", false);
					info.tickSeconds = UEXmlTools.GetInt(varEle, "tickSeconds", false);
					info.MaxTime = UEXmlTools.GetInt(varEle, "maxCount", false);
					TaskAcceptEventDic[taskid]=info;
				}
			}
		}
		
		XmlNodeList nodeList4 = rootElem.GetElementsByTagName("TaskFinishList");
		mDictTaskFinish.Clear();
		if(null != nodeList4 && nodeList4.Count > 0)
		{
			XmlNode node4 = nodeList4[0];
			if(null != node4)
			{
				foreach(XmlElement varEle in node4)
				{
					int taskid = UEXmlTools.GetInt(varEle, "taskID");
					int help = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictTaskFinish.Add(taskid,help);
				}
			}
		}
		
		
		XmlNodeList nodeList5 = rootElem.GetElementsByTagName("GainSpecItemList");
		mDictGainSpecItem.Clear();
		if(null != nodeList5 && nodeList5.Count > 0)
		{
			XmlNode node5 = nodeList5[0];
			if(null != node5)
			{
				foreach(XmlElement varEle in node5)
				{
					int itemid = UEXmlTools.GetInt(varEle, "itemID");
					int help   = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictGainSpecItem.Add(itemid,help);
				}
			}
		}
		
		XmlNodeList nodeList6 = rootElem.GetElementsByTagName("UseSpecItemList");
		mDictUseSpecItem.Clear();
		if(null !=  nodeList6 && nodeList6.Count > 0)
		{
			XmlNode node6 =  nodeList6[0];
			if(null != node6)
			{
				foreach(XmlElement varEle in node6)
				{
					int itemid = UEXmlTools.GetInt(varEle, "itemID");
					int help   = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictUseSpecItem.Add(itemid,help);
				}
			}
		}
		
		XmlNodeList nodeList7 = rootElem.GetElementsByTagName("EquipSpecItemList");
		mDictEquipSpecItem.Clear();
		if(null !=  nodeList7 && nodeList7.Count > 0)
		{
			XmlNode node7 =  nodeList7[0];
			if(null != node7)
			{
				foreach(XmlElement varEle in node7)
				{
					int itemid  = UEXmlTools.GetInt(varEle, "itemID");
					int help    = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictEquipSpecItem.Add(itemid,help);
				}
			}
		}
		
		XmlNodeList nodeList8 = rootElem.GetElementsByTagName("FinishSpecTalkList");
		mDictFinishSpecTalk.Clear();
		if(null != nodeList8 && nodeList8.Count > 0)
		{
			XmlNode node8 = nodeList8[0];
			if(null != node8)
			{
				foreach(XmlElement varEle in node8)
				{
					int talkid = UEXmlTools.GetInt(varEle, "talkID");
					int help   = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictFinishSpecTalk.Add(talkid,help);
				}
			}
		}
		
		
		// The tag names of this section and the next two have no List suffix and are matched
		// exactly as written.
		XmlNodeList  nodeList9 = rootElem.GetElementsByTagName("BuffToSpecLevel");
		mListBuffLevel.Clear();
		
		if(null != nodeList9 && nodeList9.Count > 0)
		{
			XmlNode node9 = nodeList9[0];
			if(null != node9)
			{
				foreach(XmlElement varEle in node9)
				{
					int buffID = UEXmlTools.GetInt(varEle, "buffID");
					int level = UEXmlTools.GetInt(varEle , "level");
					int hintID =  UEXmlTools.GetInt(varEle, "helpHintID");
					 
					
					BuffPair buffPair = new BuffPair(buffID,level,hintID);
					
					mListBuffLevel.Add(buffPair);
				}
			}
		}
		 
		XmlNodeList nodeList10 = rootElem.GetElementsByTagName("StartSpecTalk");
		mDictStartSpecTalk.Clear();
		if( null != nodeList10 && nodeList10.Count > 0 )
		{
			XmlNode node10 = nodeList10[0];
			if(null != node10)
			{
				foreach(XmlElement varEle in node10)
				{
					int talkid = UEXmlTools.GetInt(varEle, "talkID");
					int help = UEXmlTools.GetInt(varEle, "helpHintID");
					mDictStartSpecTalk.Add(talkid,help);
				}
			}
		}
		
		XmlNodeList nodeList11 = rootElem.GetElementsByTagName("OpenSpecDlg");
		mDictOpenSpecDlg.Clear();
		if( null != nodeList11 && nodeList11.Count > 0 )
		{
			XmlNode node11 = nodeList11[0];
			if(null != node11)
			{
				foreach(XmlElement varEle in node11)
				{
					string dlgname = UEXmlTools.GetStr(varEle, "dlgName");
					int help = UEXmlTools.GetInt(varEle, "helpHintID");
					// Dialog names are compared with the default string equality, which is
					// case-sensitive, so the caller's name must match dlgName exactly.
					mDictOpenSpecDlg.Add(dlgname, help);
				}
			}
		}
	}
	
	
	//not find is the id is -1
	public int GetEventHelpID(int evttype , int evtparam , int extraParam , string strparam = null)
	{
		// This stays -1 unless the chosen table holds evtparam, or strparam for dialogs. For
		// example, with a ReachLevelList entry mapping level 10 to hint 42, passing REACH_LEVEL
		// with evtparam 10 returns 42, and evtparam 11 returns -1. extraParam only matters for
		// BUFF_TO_SPEC_LEVEL.
		int helphint = -1;
		bool bTaskEx = false;
		
		switch(evttype)
		{
			case HelpEventType.REACH_LEVEL:
				int levelHelp;
				bTaskEx = mDictReachLevel.TryGetValue(evtparam, out levelHelp);
				if(true == bTaskEx)
					helphint = levelHelp;
				break;
			case  HelpEventType.ACCEPT_TASK:
				int taskAcceptHelp ;
				bTaskEx = mDictTaskAccept.TryGetValue(evtparam,out taskAcceptHelp);
				if(true == bTaskEx)
					helphint = taskAcceptHelp;
				break;
			case  HelpEventType.FINISH_TASK:
				int taskFinishHelp;
				bTaskEx = mDictTaskFinish.TryGetValue(evtparam,out taskFinishHelp);
				if( true == bTaskEx )
					helphint = taskFinishHelp;
				break;
			case  HelpEventType.GAIN_SPEC_ITEM:
				int gainSpecItemHint;
				bTaskEx = mDictGainSpecItem.TryGetValue(evtparam, out gainSpecItemHint);
				if( true == bTaskEx )
					helphint =  gainSpecItemHint;
				break;
			case  HelpEventType.USE_SPEC_ITEM:
				int useSpenItemHint;
				bTaskEx = mDictUseSpecItem.TryGetValue(evtparam, out useSpenItemHint);
				if( true == bTaskEx )
					helphint = useSpenItemHint;
				break;
			case  HelpEventType.EQUIP_SPEC_ITEM:
				int equipSpecItemHint;
				bTaskEx = mDictEquipSpecItem.TryGetValue(evtparam, out equipSpecItemHint);
				if( true == bTaskEx )
					helphint = equipSpecItemHint;
				break;
			case  HelpEventType.FINISH_SPEC_TALK:
				int finishSpecTalk;
				bTaskEx = mDictFinishSpecTalk.TryGetValue(evtparam, out finishSpecTalk);
				if( true == bTaskEx )
					helphint = finishSpecTalk;
				break;
			case HelpEventType.NO_PARAM:
				int noParam;
				bTaskEx = mDictNoParam.TryGetValue(evtparam, out noParam);
				if( true == bTaskEx)
					helphint = noParam;
				break;
			case HelpEventType.BUFF_TO_SPEC_LEVEL:
				for(int i = 0; i<mListBuffLevel.Count ; ++i)
				{
					// There is no break after a match, so the last matching pair wins. With rows
					// (buff 5, level 2, hint 30) and (5, 2, 31), evtparam 5 with extraParam 2
					// returns 31.
					if( mListBuffLevel[i].buffID == evtparam  && mListBuffLevel[i].level == extraParam)
					{
						helphint = mListBuffLevel[i].helphintID;
					}
				}
				break;
			case HelpEventType.START_SPEC_TALK:
			{
				int startSpecTalk;
				bTaskEx = mDictStartSpecTalk.TryGetValue(evtparam, out startSpecTalk);
				if( true == bTaskEx )
					helphint = startSpecTalk;
				break;
			}
			case HelpEventType.OPEN_SPEC_DLG:
				// A null or empty name skips the lookup, which also keeps a null key away from
				// TryGetValue, since TryGetValue throws on a null key.
				if(strparam != null && strparam != string.Empty)
				{
					int hintDlg;
					bTaskEx = mDictOpenSpecDlg.TryGetValue(strparam, out hintDlg);
					if( true == bTaskEx )
						helphint = hintDlg;
				}
				break;
			// Unknown event codes end up here, and the method returns -1.
			default:
				
				break;
		}
		
		return helphint;
	}

	/// <summary>
	/// Despite the parameter name, the keys are task ids taken from TaskAcceptList. Returns null
	/// when the task has no entry.
	/// </summary>
	public TaskAcceptEventInfo GetEventInfo(int EventId)
	{
		if (TaskAcceptEventDic.ContainsKey(EventId))
		{
			return TaskAcceptEventDic[EventId];
		}
		return null;
	}
}
