/*
 * Reads the gem compose XML: every child of the Root element becomes one GemTypeInfo with a name
 * and a frame icon, and each child of that element becomes a GemComposeInfo with an id, a name, an
 * icon and the id of the material gem it needs. Types and gems are appended in document order to
 * typeList and to each type's Gems list.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Xml配置：宝石合成配置
/// </summary>
public class UEGemComposeConf : UEXmlConfigBase
{
	public struct GemComposeInfo		//同一类宝石的信息
	{
		public uint			id;					//宝石ID
		public string		icon;				//图片
		public string		name;				//名称
		public uint			matrrialGemId;		//所需的材料宝石
	}
	
	public struct GemTypeInfo		//宝石类型信息
	{
		public string 						name;			//类型名

		public string						icon;			//同一类型宝石的框图片

		public List<GemComposeInfo>			Gems;			//每一个宝石的信息
	}

	/// <summary>
	/// 该类下的所有宝石合成信息		
	/// </summary>
	public List<GemTypeInfo> 				typeList		= new List<GemTypeInfo>();


	protected override void	ParseData( XmlDocument document )
	{		
		XmlElement rootNode = document[ "Root" ];

		foreach( XmlElement node in rootNode )
		{
			GemTypeInfo s = new GemTypeInfo();
			
			//读取该类型所有宝石通用的属性---
			//宝石类型名：
			string strText = UEXmlTools.GetStr(node, "name");
			// The name attribute holds a text key, and the stored name is whatever GetConfigText
			// returns for that key. Each gem name below is resolved the same way.
			s.name = UEXmlConfigMan.GetInstance().GetConfigText( strText );
			//宝石类型背景框图片
			s.icon	= UEXmlTools.GetStr(node, "icon");
			
			s.Gems	= new List<GemComposeInfo> ();

			//读取每一个宝石的信息:

			foreach( XmlElement gemNode in node )
			{
				GemComposeInfo comp = new GemComposeInfo ();


				//读取宝石信息
				//宝石ID
				comp.id = UEXmlTools.GetUInt(gemNode, "id");
				//宝适名称
				strText = UEXmlTools.GetStr(gemNode, "name");
				comp.name = UEXmlConfigMan.GetInstance().GetConfigText( strText );
				//宝石图片名称
				comp.icon = UEXmlTools.GetStr(gemNode, "icon");
				//所需要的材料宝石ID
				comp.matrrialGemId = UEXmlTools.GetUInt(gemNode, "materialGemId");
				
				s.Gems.Add(comp);

			}//移动下一个宝石
			
			typeList.Add (s);
		}//移动下一种类型宝石　
	}
}
