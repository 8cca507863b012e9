/*
 * Starts host-player navigation to a position read from XML and finishes immediately, without
 * waiting for arrival.
 */
using System.Xml;
using UnityEngine;

public class OperateNavigation:OperateBase
{
	int mInstanceID = 0;
	Vector3 mDestPos = new Vector3();
	public override void Init(XmlElement element, string param1)
	{
		base.Init(element, param1);
		mInstanceID = UEXmlTools.GetInt(element, "instanceID");
		mDestPos = UEXmlTools.GetVector3(element, "destPos");
	}
	
	public override void Begin()
	{
		base.Begin();
		
		// A missing host player skips both navigation and the log; a false result from NavToPos is
		// only logged.
		if(UEGlobal.GetHostPlayer() != null
		   && false == UEGlobal.GetHostPlayer().
		   NavToPos(mDestPos, mInstanceID, null, false, true))
		{
			BelraVex.UELogMan.LogError("Link navagate error, mInstanceID == " + mInstanceID + ", mDestPos == " + mDestPos, BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		End();
	}
}
