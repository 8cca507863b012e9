/*
 * Adds a UI effect under a child of a visible dialog and finishes when the effect callback fires;
 * a missing or hidden dialog or child path finishes it immediately.
 */
using System;
using System.Xml;
using UnityEngine;

public class OperateAddEffect : OperateBase
{
	string dlgName;
	string path;
	string effectPath;
	public override void Init(XmlElement element, string param1)
	{
		base.Init(element,param1);
		dlgName = UEXmlTools.GetStr(element, "dlgName");
		path = UEXmlTools.GetStr(element, "path");
		effectPath = UEXmlTools.GetStr(element, "effect");
	}
	public override void Begin()
	{
		base.Begin();
		DlgPanel dlg = UEGlobal.GetUIMan().GetDialog(dlgName);
		if(null == dlg || false == dlg.IsShow())
		{
			End();
			return;
		}
		Transform trans = dlg.transform.Find(path);
		if(null != trans)
		{
			// Every "/" becomes "&", so "a/b" is passed on as "a&b".
			effectPath = effectPath.Replace("/", "&");
			UEGlobal.AddUIEffect(effectPath, trans, callBack);
		}
		else
		{
			End();
		}
	}
	private void callBack(UIEffect effect)
	{
		End();
	}
}
