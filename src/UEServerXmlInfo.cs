/*
 * A config type whose parse step reads nothing from the document.
 */
using System.Xml;

// 服务器读取的Xml静态数据配置信息类
public class UEServerXmlInfo : UEXmlConfigBase
{

	public UEServerXmlInfo()
	{
	}

	protected override void ParseData(XmlDocument document)
	{
	}
}
