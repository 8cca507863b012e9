/*
 * Loads help hint definitions from a HelpHintConf XML document into HelpInfos, keyed by id, and
 * looks them up by id. Each HelpHintList child may carry the sections PopLimit, HintContentConf,
 * CloseTypeConf, NextHelp and Operation. Most fields missing from an entry, whether a whole
 * section or a single attribute, are copied from the entry with id 0, which serves as a template.
 * Entries are parsed in document order, so the id 0 entry must be listed before any entry that
 * relies on defaults, and must itself supply every such field. Otherwise the HelpInfos[0] lookup
 * throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Xml;
using BelraVex;

/// <summary>
/// Integer codes grouped into nested classes. Several groups share names with HelpInfo's int
/// properties, which store the raw integers read from the XML. Nothing in this file checks those
/// integers against these constants.
/// </summary>
public class HelpInfoDef
{
	public class Rect
	{
		public const int LEFT = 0;
		public const int TOP = 1;
		public const int RIGHT = 2;
		public const int BOTTOM = 3;
	}

	public class FrameType
	{
		public const int ALL = 0;
		public const int LEFTUP_RIGHTDOWN = 1;
		public const int LEFTDOWN_RIGHTUP = 2;
		public const int NO = 3;
		public const int BUTTON_SURROUD_EEFECT = 4;
	}

	public class HintType
	{
		public const int ARROW = 0;
		public const int PORTRAIT = 1;
		public const int MOVING = 2;
		public const int ATTACKING = 3;
		/// <summary>
		/// The codes jump from 3 to 9, so the values 4 to 8 have no named constant.
		/// </summary>
		public const int NOHINT = 9;
		public const int OPENDLG = 10;
	}

	public class CloseType
	{
		/// <summary>
		/// This group starts at 1, so 0 matches no CloseType constant.
		/// </summary>
		public const int HINT_CLOSE_UIGESTURE = 1;
		public const int HINT_CLOSE_TIMEOUT = 2;
	}
}

/// <summary>
/// Holds one parsed hint. HelpInfos and GetHelpInfo hand out these same instances, so a caller that
/// changes a property changes it for every later lookup.
/// </summary>
public class HelpInfo
{
	public int HelpId { get; set; }

	public int ReqProf { get; set; }
	public int ReqLvlMin { get; set; }
	public int ReqLvlMax { get; set; }
	public int TrigTimesMax { get; set; }

	public int DelayStartCnt { get; set; }

	public bool UseCover { get; set; }
	public int CoverType { get; set; }

	public bool SkillUnFold { get; set; }

	public int HintType { get; set; }
	public int ModelID { get; set; }
	public int ModelNameID { get; set; }
	public int AudioID { get; set; }
	public int FrameType { get; set; }
	public string HintText { get; set; }
	public string AlignImg { get; set; }
	public int CellID { get; set; }
	public string AlignDlg { get; set; }
	public int[] AlignRect { get; set; }
	public int AlignItemId { get; set; }
	public int SkillBtnId { get; set; }
	public int DungeonId { get; set; }
	public int DungeonButton { get; set; }
	public int ActivityId { get; set; }
	
	public int CloseType { get; set; }
	public int TimeOutCnt { get; set; }

	public int GestureType { get; set; }

	public int ClickTime { get; set; }

	public string TrigCloseImg { get; set; }

	public int TrigCell { get; set; }

	public int TrigItemId { get; set; }
	public int NextHelp { get; set; }

	public uint TrigTalk { get; set; }
}

/// <summary>
/// Xml配置：帮助信息
/// </summary>
public class UEHelpInfoConf : UEXmlConfigBase
{
	/// <summary>
	/// Filled only by ParseData. Besides serving lookups, the entry keyed 0 supplies default values
	/// to the entries parsed after it.
	/// </summary>
	public Dictionary<int, HelpInfo> HelpInfos = new Dictionary<int, HelpInfo>();

	protected override void ParseData(XmlDocument document)
	{		
		XmlElement rootElem = document["HelpHintConf"];


		XmlNodeList nodeList = rootElem.GetElementsByTagName("HelpHintList");
		// The dictionary is cleared first, so a reload starts over and the id 0 template has to
		// come from the new document.
		HelpInfos.Clear();
		if(null != nodeList && nodeList.Count > 0)
		{
			XmlNode node = nodeList[0];
			if(null != node)
			{
				foreach(XmlNode varNode in node)
				{
					// Non-element children, such as XML comments, are skipped by this cast check
					// instead of failing the loop.
					XmlElement varEle = varNode as XmlElement;
					if (varEle == null)
					{
						continue;
					}
					HelpInfo info = new HelpInfo();
					info.HelpId = UEXmlTools.GetInt(varEle, "id");

					XmlElement popLimitEle = varEle.SelectSingleNode("PopLimit") as XmlElement;
					if (popLimitEle != null)
					{
						info.ReqProf = UEXmlTools.GetInt(popLimitEle, "profReq", false);
						// The value is read first and then overwritten when the attribute node is
						// absent, so the fallback depends only on whether the attribute exists. A
						// present attribute with value 0 keeps 0 rather than taking entry 0's
						// value.
						if (popLimitEle.GetAttributeNode("profReq") == null)
						{
							info.ReqProf = HelpInfos[0].ReqProf;
						}

						info.ReqLvlMin = UEXmlTools.GetInt(popLimitEle, "lvlReqMin", false);
						if (popLimitEle.GetAttributeNode("lvlReqMin") == null)
						{
							info.ReqLvlMin = HelpInfos[0].ReqLvlMin;
						}

						info.ReqLvlMax = UEXmlTools.GetInt(popLimitEle, "lvlReqMax", false);
						if (popLimitEle.GetAttributeNode("lvlReqMax") == null)
						{
							info.ReqLvlMax = HelpInfos[0].ReqLvlMax;
						}

						info.TrigTimesMax = UEXmlTools.GetInt(popLimitEle, "trigTimesMax", false);
						if (popLimitEle.GetAttributeNode("trigTimesMax") == null)
						{
							info.TrigTimesMax = HelpInfos[0].TrigTimesMax;
						}

						info.DelayStartCnt = UEXmlTools.GetInt(popLimitEle, "delayStartCnt", false);
						if (popLimitEle.GetAttributeNode("delayStartCnt") == null)
						{
							info.DelayStartCnt = HelpInfos[0].DelayStartCnt;
						}

						// True only when the read value is 1. Unlike the surrounding fields there
						// is no fallback to entry 0 when the attribute is absent, and SkillUnFold
						// below works the same way.
						info.UseCover = UEXmlTools.GetInt(popLimitEle, "useCover", false) == 1 ? true : false;
						info.CoverType = UEXmlTools.GetInt(popLimitEle, "coverType", false);
						if (popLimitEle.GetAttributeNode("coverType") == null)
						{
							info.CoverType = HelpInfos[0].CoverType;
						}

						info.SkillUnFold = UEXmlTools.GetInt(popLimitEle, "skillunfold", false) == 1 ? true : false;
					}
					else
					{
						// With no PopLimit element, every limit field, including both flags, is
						// copied from entry 0.
						info.ReqProf = HelpInfos[0].ReqProf;
						info.ReqLvlMin = HelpInfos[0].ReqLvlMin;
						info.ReqLvlMax = HelpInfos[0].ReqLvlMax;
						info.TrigTimesMax = HelpInfos[0].TrigTimesMax;
						info.DelayStartCnt = HelpInfos[0].DelayStartCnt;

						info.UseCover = HelpInfos[0].UseCover;
						info.CoverType = HelpInfos[0].CoverType;

						info.SkillUnFold = HelpInfos[0].SkillUnFold;
					}

					XmlElement contentEle = varEle.SelectSingleNode("HintContentConf") as XmlElement;
					if (contentEle != null)
					{
						info.HintType = UEXmlTools.GetInt(contentEle, "hintType", false);
						if (contentEle.GetAttributeNode("hintType") == null)
						{
							info.HintType = HelpInfos[0].HintType;
						}

						info.ModelID = UEXmlTools.GetInt(contentEle, "modelID", false);
						if (contentEle.GetAttributeNode("modelID") == null)
						{
							info.ModelID = HelpInfos[0].ModelID;
						}

						info.ModelNameID = UEXmlTools.GetInt(contentEle, "modelNameID", false);
						if (contentEle.GetAttributeNode("modelNameID") == null)
						{
							info.ModelNameID = HelpInfos[0].ModelNameID;
						}

						info.AudioID = UEXmlTools.GetInt(contentEle, "audioID", false);
						if (contentEle.GetAttributeNode("audioID") == null)
						{
							info.AudioID = HelpInfos[0].AudioID;
						}

						info.FrameType = UEXmlTools.GetInt(contentEle, "frame", false);
						if (contentEle.GetAttributeNode("frame") == null)
						{
							info.FrameType = HelpInfos[0].FrameType;
						}

						// The text key is built from the entry id instead of being read from the
						// XML: id 12 gives HELP_HINT_TEXT_12, which is resolved through
						// GetConfigText. Without a HintContentConf element the text is copied from
						// entry 0 instead.
						string strText = string.Format("HELP_HINT_TEXT_{0}", info.HelpId);
						info.HintText = UEXmlConfigMan.GetInstance().GetConfigText( strText );

						// alignImg is read from the inner text of a child element, not from an
						// attribute like the rest of this section.
						if(contentEle.SelectSingleNode("alignImg") != null)
						{
							info.AlignImg = contentEle.SelectSingleNode("alignImg").InnerText;
						}
						else
						{
							info.AlignImg = HelpInfos[0].AlignImg;
						}

						info.CellID = UEXmlTools.GetInt(contentEle, "cellID", false);
						if (contentEle.GetAttributeNode("cellID") == null)
						{
							info.CellID = HelpInfos[0].CellID;
						}

						// AlignDlg and AlignRect are stored as read, with no fallback to entry 0
						// when their attributes are missing.
						info.AlignDlg = UEXmlTools.GetStr(contentEle, "alignDlg", false);
						info.AlignRect =  UEXmlTools.GetIntArray(contentEle, "alignRect", false);
						info.AlignItemId = UEXmlTools.GetInt(contentEle, "alignItem", false);
						if (contentEle.GetAttributeNode("alignItem") == null)
						{
							info.AlignItemId = HelpInfos[0].AlignItemId;
						}


						info.SkillBtnId = UEXmlTools.GetInt(contentEle, "skillBtn", false);
						if (contentEle.GetAttributeNode("skillBtn") == null)
						{
							info.SkillBtnId = HelpInfos[0].SkillBtnId;
						}

						info.DungeonId = UEXmlTools.GetInt(contentEle, "DungeonId", false);
						if (contentEle.GetAttributeNode("DungeonId") == null)
						{
							info.DungeonId = HelpInfos[0].DungeonId;
						}
						info.DungeonButton = UEXmlTools.GetInt(contentEle, "DungeonButton", false);
						if (contentEle.GetAttributeNode("DungeonButton") == null)
						{
							info.DungeonButton = HelpInfos[0].DungeonButton;
						}
						info.ActivityId = UEXmlTools.GetInt(contentEle, "ActivityId", false);
						if (contentEle.GetAttributeNode("ActivityId") == null)
						{
							info.ActivityId = HelpInfos[0].ActivityId;
						}
					}
					else
					{
						info.HintType = HelpInfos[0].HintType;
						info.ModelID = HelpInfos[0].ModelID;
						info.ModelNameID = HelpInfos[0].ModelNameID;
						info.AudioID = HelpInfos[0].AudioID;
						info.FrameType = HelpInfos[0].FrameType;
						info.HintText = HelpInfos[0].HintText;
						info.AlignImg = HelpInfos[0].AlignImg;
						info.CellID = HelpInfos[0].CellID;
						info.AlignDlg = HelpInfos[0].AlignDlg;
						// The array is shared, not copied, so this entry and entry 0 then point to
						// the same AlignRect array.
						info.AlignRect = HelpInfos[0].AlignRect;
						info.AlignItemId = HelpInfos[0].AlignItemId;
						info.SkillBtnId = HelpInfos[0].SkillBtnId;
						info.DungeonId = HelpInfos[0].DungeonId;
						info.DungeonButton = HelpInfos[0].DungeonButton;
						info.ActivityId = HelpInfos[0].ActivityId;
					}

					XmlElement closeEle = varEle.SelectSingleNode("CloseTypeConf") as XmlElement;
					if (closeEle != null)
					{
						info.CloseType = UEXmlTools.GetInt (closeEle, "hintCloseType", false);
						if (closeEle.GetAttributeNode("hintCloseType") == null)
						{
							info.CloseType = HelpInfos[0].CloseType;
						}
						info.TimeOutCnt = UEXmlTools.GetInt (closeEle, "timeOutCnt", false);
						if (closeEle.GetAttributeNode("timeOutCnt") == null)
						{
							info.TimeOutCnt = HelpInfos[0].TimeOutCnt;
						}

						info.GestureType = UEXmlTools.GetInt (closeEle, "trigGesType", false);
						if (closeEle.GetAttributeNode("trigGesType") == null)
						{
							info.GestureType = HelpInfos[0].GestureType;
						}
						info.ClickTime = UEXmlTools.GetInt (closeEle, "clickTime", false);
						if (closeEle.GetAttributeNode("clickTime") == null)
						{
							info.ClickTime = HelpInfos[0].ClickTime;
						}
						// TrigCloseImg likewise has no fallback to entry 0.
						info.TrigCloseImg =  UEXmlTools.GetStr(closeEle, "trigObj", false);
						info.TrigCell = UEXmlTools.GetInt (closeEle, "trigCellID", false);
						if (closeEle.GetAttributeNode("trigCellID") == null)
						{
							info.TrigCell = HelpInfos[0].TrigCell;
						}

						info.TrigItemId  = UEXmlTools.GetInt (closeEle, "trigItemId", false);
						if (closeEle.GetAttributeNode("trigItemId") == null)
						{
							info.TrigItemId = HelpInfos[0].TrigItemId;
						}
					}
					else
					{
						info.CloseType = HelpInfos[0].CloseType;
						info.TimeOutCnt = HelpInfos[0].TimeOutCnt;
						info.GestureType = HelpInfos[0].GestureType;
						info.ClickTime = HelpInfos[0].ClickTime;
						info.TrigCloseImg = HelpInfos[0].TrigCloseImg;
						info.TrigCell = HelpInfos[0].TrigCell;
						info.TrigItemId = HelpInfos[0].TrigItemId;
					}

					XmlElement nextHelpEle = varEle.SelectSingleNode("NextHelp") as XmlElement;
					if (nextHelpEle != null)
					{
						info.NextHelp = UEXmlTools.GetInt (nextHelpEle, "nextHelp");
					}
					else
					{
						info.NextHelp = HelpInfos[0].NextHelp;
					}
					// Dictionary.Add throws on a repeated id, so each id may appear only once in
					// the list. The entry is stored before Operation is read, which still works
					// because HelpInfo is a class and the dictionary holds this same object.
					HelpInfos.Add (info.HelpId,info);

					XmlElement optionEle = varEle.SelectSingleNode("Operation") as XmlElement;

					if (optionEle != null)
					{
						// TrigTalk has no fallback: without an Operation element it keeps the
						// default 0.
						info.TrigTalk = UEXmlTools.GetUInt (optionEle, "trigTalk");
					}
				}
			}
		}		
	}

	public  HelpInfo GetHelpInfo(int helpId)
	{
		HelpInfo info = null;
		// TryGetValue leaves info null on a miss. In that case the error is logged and null is
		// returned, so callers must check for null.
		HelpInfos.TryGetValue(helpId, out info);
		if (info == null)
		{
			UELogMan.LogError("couldn't get the help info, id = "+helpId, LoggerFile.LF_DEFAULT);
		}
		return info;
	}
}
