/*
 * Timed QTE button: a click goes to the callback given in Init, and SetScale resizes the time
 * ring.
 */
using UnityEngine;

public class DlgQTEBtn : DlgChild
{
    public DlgButton _btn;
    public UISprite _timeSprite;
    public Transform _effectNode;

    private int _dimensionSize;
    private DelegateWithOneQTEBtn _callBack;

    public void Init(DlgPanel parentPane, DelegateWithOneQTEBtn callBack)
    {
        Init(parentPane);

        _callBack = callBack;
        // The ring's starting width is the base size; for example, width 100 at scale 0.5 becomes
        // 50×50, and the int cast truncates fractions.
        _dimensionSize = _timeSprite.width;

        _btn.SetOnClickCallback(OnClickCallBack);
    }

    public void SetScale(float scale)
    {
        int dimension = (int)(_dimensionSize * scale);
        _timeSprite.SetDimensions(dimension, dimension);
    }

    void OnClickCallBack()
    {    
        if (_callBack != null)
        {
            _callBack(this);
        }
    }
}
