/*
 * On click, finds the link under the last UICamera hit in this object's UILabel and passes it to a
 * RichTextProcessing on the parent, which is cached after the first lookup.
 */
using UnityEngine;

public class RichTextClickEvent : MonoBehaviour
{
    private RichTextProcessing processing;

	public void OnClick()
    {
        var label = GetComponent<UILabel>();

        var url = label.GetUrlAtPosition(UICamera.lastHit.point);

        if(processing == null)
        {
            processing = transform.parent.GetComponent<RichTextProcessing>();
        }
        if (processing == null) return;
        
        processing.ClickHyperLinks(url);
    }
}
