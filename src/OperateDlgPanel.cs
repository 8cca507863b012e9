/*
 * Opens a named dialog and, if it shows, passes it an optional call string before finishing; if
 * the dialog fails to open or stays hidden, End is never called.
 */
using System;
using System.Xml;
using UnityEngine;

public class OperateDlgPanel : OperateBase
{
	string dlgName;
	string callParam = string.Empty;
	DlgPanel panel;
	public override void Init(XmlElement element, string param1)
	{
		base.Init(element, param1);
		if(element.HasAttribute("dlgName"))
		{
			dlgName = UEXmlTools.GetStr(element, "dlgName");
		}
		if(element.HasAttribute("param"))
		{
			callParam = UEXmlTools.GetStr(element, "param");
		}
	}
	
	public override void Begin()
	{
		base.Begin();
		panel = UEGlobal.GetUIMan().OpenDialog(dlgName,false);
		if(null != panel && panel.IsShow())
		{
			if(false == string.IsNullOrEmpty(callParam))
			{
				string paramStr = callParam;
				if(false == string.IsNullOrEmpty(param1))
				{
					// Example: callParam "open_{0}" with param1 "7" calls OperateCall("open_7").
					paramStr = callParam.Replace("{0}",param1);
				}
				panel.OperateCall(paramStr);
			}
			
			End();
		}
	}
	
	public override void Tick(float deltime)
	{
		
	}
}
