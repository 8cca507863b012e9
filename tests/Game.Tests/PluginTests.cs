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
}
