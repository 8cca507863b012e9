/*
 * Base of chained operations built from XML: each child element becomes a follow-up operation,
 * Begin and Tick are empty hooks, and End marks the operation finished.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public abstract class OperateBase
{
	protected string param1 = string.Empty;
	public bool isFinish = false;
	public List<OperateBase> nextOperateList = new List<OperateBase>();
	public virtual void Init(XmlElement element, string replaceParam)
	{
		param1 = replaceParam;
		// Cleared first so a repeated Init does not keep older children.
		nextOperateList.Clear();
		OperateBase operate = null;
		foreach(XmlElement el in element)
		{
			operate = UELinkOperateMan.CreateOperate(el,replaceParam);
			if(null != operate)
				nextOperateList.Add(operate);
		}
	}
	public virtual void Begin()
	{
		
	}
	public virtual void Tick(float deltime)
	{
		
	}
	public virtual void End()
	{
		isFinish = true;
	}
}
