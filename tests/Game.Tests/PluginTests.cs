using OpensslLibrary.Core;
using UEDialog;
using UnityEngine;
using Xunit;

// Runs frames of the shared engine, so it does not run beside other engine tests.
[Collection("Engine")]
public class PluginTests
{
    [Fact]
    public void ClickOnLinkLabelReportsTheLinkUnderTheTouch()
    {
        GameObject target = new GameObject("LinkTarget");
        GameObject labelObject = new GameObject("Label");
        labelObject.transform.parent = target.transform;
        UILabel label = labelObject.AddComponent<UILabel>();
        label.pivot = UIWidget.Pivot.TopLeft;
        labelObject.transform.localPosition = Vector3.zero;
        label.fontSize = 20;
        label.width = 400;
        // "see " takes 4 narrow characters of 10 units, so the link spans x 40..80 on the first line.
        label.text = "see [url=item:42]this[/url] here";
        LinkLabelClick click = target.AddComponent<LinkLabelClick>();
        click.Target = target;
        string reported = "nothing";
        click.Init(url => reported = url);

        UICamera.lastWorldPosition = new Vector3(45f, -10f, 0f);
        UICamera.Notify(target, "OnClick", null);
        Assert.Equal("item:42", reported);

        // Off the link the click still reports, with no url.
        UICamera.lastWorldPosition = new Vector3(5f, -10f, 0f);
        UICamera.Notify(target, "OnClick", null);
        Assert.Null(reported);
        Object.DestroyImmediate(target);
    }

    [Fact]
    public void FillTweenMovesWithFrameTimeAndRunsItsFinishedDelegateOnce()
    {
        GameObject bar = new GameObject("Bar");
        UISprite sprite = bar.AddComponent<UISprite>();
        sprite.fillAmount = 0.2f;
        int finished = 0;
        TweenFillAmount tween = TweenFillAmount.Begin(bar, 1f, 1f);
        tween.AddOnFinished(() => finished++);

        EngineLoop.RunFrame(0.25f);
        Assert.InRange(sprite.fillAmount, 0.2f, 0.99f);
        Assert.Equal(0, finished);

        for (int i = 0; i < 8; i++)
        {
            EngineLoop.RunFrame(0.25f);
        }
        Assert.Equal(1f, sprite.fillAmount);
        Assert.Equal(1, finished);
        Assert.False(tween.enabled);
        Object.DestroyImmediate(bar);
    }

    [Fact]
    public void Asn1StringsKeepTheirBytesAndOrderByLengthThenContent()
    {
        using (Asn1String a = new Asn1String(new byte[] { 1, 2, 3 }))
        using (Asn1String same = new Asn1String(new byte[] { 1, 2, 3 }))
        using (Asn1String larger = new Asn1String(new byte[] { 1, 2, 4 }))
        using (Asn1String shorter = new Asn1String(new byte[] { 9 }))
        {
            Assert.Equal(new byte[] { 1, 2, 3 }, a.Data);
            Assert.Equal(0, a.CompareTo(same));
            Assert.True(a.CompareTo(larger) < 0);
            Assert.True(shorter.CompareTo(a) < 0);
        }
    }
}
