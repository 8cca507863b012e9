/*
 * Links a chat message to a web address, stored as the whole extra field and used as the displayed
 * name.
 */
using System;
using System.Collections.Generic;
public class UEWebLinkMsg : UEEditItemBase
{
	public string link_url = string.Empty;
	
	public UEWebLinkMsg() : base(UEEditItemType.Web_link)
	{
	}

	public override string Serialize()
	{
		return base.Serialize() + string.Format("<{0}>", link_url);
	}

	public override void DoLink()
	{
        // Only absolute http or https addresses are opened; anything else is ignored.
        if (!IsWebUrl(link_url))
        {
            return;
        }
        UEUtility.OpenUrl(link_url);	
	}

	private static bool IsWebUrl(string url)
	{
		Uri uri;
		if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri))
		{
			return false;
		}
		return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
	}

	public override void UnserializeContent(string content)
	{
		base.UnserializeContent(content);
		List<string> list = UEEditItemBase.SplitContent(content);
		if (list.Count >= 4)
		{
			// The field is taken whole, without splitting on "|".
			link_url = list[3];
		}
	}
	
	public static UEWebLinkMsg CreateLinkItem(string url)
	{
		UEWebLinkMsg message = UEEditItemBase.CreateItem(UEEditItemType.Web_link) as UEWebLinkMsg;
	    if (message != null)
	    {
			message.link_url = url;
			message.name = url;
		    message.CreateContent();
	    }
	    return message;
	}
}
