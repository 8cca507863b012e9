/*
 * A child element that holds one arrow sprite.
 */
using UnityEngine;


public class DlgNoticeArrowCell : DlgChild
{
    public UISprite _arrow;

}
