/*
 * Test panel that loads a typed URL into a DlgWebView, runs a JavaScript call in it and writes
 * each web-view callback to the error log. OnPostInit fills in the address field, binds both
 * buttons and registers the three web-view handlers, skipping any reference left unset.
 */
using UnityEngine;
using System.Collections.Generic;
using BelraVex;

public class DlgWebViewTest : DlgPanel
{


	public UIInput UrlInput;
	public DlgButton LoadBtn;
	public DlgButton CallJSBbtn;
	public DlgWebView WebView;

    public DlgWebViewTest()
    { }

	public override void OnPostInit()
	{
		base.OnPostInit();
		if( UrlInput != null )
		{
			UrlInput.value = "http://uniwebview.onevcat.com/demo/index1-1.html";
		}

		if( LoadBtn != null )
		{
			LoadBtn.SetOnClickCallback( OnLoadBtnClickHandler );
		}

		if( CallJSBbtn != null )
		{
			CallJSBbtn.SetOnClickCallback( OnCallJSBtnClickHandler );
		}

		if( WebView != null )
		{
			WebView.RegLoadComplete( new WVLoadComplete(OnLoadComplete) );
			WebView.RegReceiveMessage( new WVReceiveDelegate(OnReceiveMessage) );
			WebView.RegEvaluatingJSFinish(new WVEvaluatingJSFinish(OnEvaluatingJSFinish));
		}
	}

	void OnLoadBtnClickHandler()
	{
		string url = string.Empty;
		if(UrlInput != null)
		{
			url = UrlInput.value;
		}

		// An empty address is ignored; otherwise the page opens with the second OpenURL flag set.
		if( WebView != null && !string.IsNullOrEmpty( url ) )
		{
			WebView.OpenURL( url, true );
		}
	}

	void OnCallJSBtnClickHandler()
	{
		if( WebView != null )
		{
			// Builds a call such as sample(0.016) from the current frame's delta time; the result
			// arrives in OnEvaluatingJSFinish.
			string js = "sample("+Time.deltaTime + ")";
			WebView.EvaluatingJavaScript(js);
		}
	}

	/// <summary>
	/// Logged at error level, so the result shows up in error-only logs.
	/// </summary>
	void OnLoadComplete(bool success, string errorMessage)
	{
		UELogMan.LogError("loadResult =" + success +"  erromessage=" +errorMessage, LoggerFile.LF_DEFAULT);
	}

	void OnReceiveMessage( WebViewMessage msg )
	{
		UELogMan.LogError("receiveMessage path=" + msg.path, LoggerFile.LF_DEFAULT);
		UELogMan.LogError("receiveMessage scheme=" + msg.scheme, LoggerFile.LF_DEFAULT);
		string args = string.Empty;
		// Pairs are appended with no separator, e.g. [key:]a[value:]1[key:]b[value:]2.
		foreach(KeyValuePair<string, string> item in msg.args)
		{
			args += "[key:]";
			args += item.Key;
			args += "[value:]";
			args += item.Value;
		}
		UELogMan.LogError("receiveMessage args=" + args, LoggerFile.LF_DEFAULT);
	}

	void OnEvaluatingJSFinish(string result)
	{
		UELogMan.LogError("OnEvaluationgJSFinish ==" + result, LoggerFile.LF_DEFAULT);
	}
}
