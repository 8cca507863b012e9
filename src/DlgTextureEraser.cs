/*
 * Implements a scratch card. A per-pixel alpha mask the size of the UITexture is sent to the
 * material as _AlphaTex, and touch or drag input stamps a brush into it to lower alpha. EasyTouch
 * events switch an erasing flag and stamp at the gesture position, while Update keeps stamping at
 * finger 0 as long as the flag is set. Each stamp uploads the mask and measures how much of the
 * event area is fully cleared. It fires ClearBegin once, and ThresholdOut then ClearFinish once,
 * when finishPercent is reached. Reset refills the mask and rearms both one-shot events; the
 * callback comes from Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgTextureEraser : MonoBehaviour
{
    public enum EraserEvent
    {
        TextureLoaded,//texture路径中的图片加载完成（非必须）
        ClearFinish,//筛选完成
        ClearBegin,//开始筛选
        ThresholdOut,//cleared past finishPercent, sent just before ClearFinish

    }
    public delegate void EraserEventDelegate(EraserEvent eraserEvent);

    //挖掘的图片名字
    public UITexture texture;
    //触发原型的控件，不填的话默认是自己
    public UIWidget eventWidget;
    //texture路径
    public string texturePath;
    //挖掘笔刷路径
    public string brushPath;
    //挖掘笔刷的大小
    public int brushHalfScale = 8;
    //是否触摸就开始筛选
    public bool eraseOnTouchDown;
    //筛选完成后是否直接清空
    public bool clearWhenFinish;
    //筛选的完成度 取值范围0～1
    public float finishPercent = 0.2f;

    /// <summary>
    /// Brush image sampled by GetBrushAlpha. It stays null until its load completes, and until then
    /// each stamp clears a full square.
    /// </summary>
    private Texture2D mBrush;

    /// <summary>
    /// Created in Start with the widget's width and height; pixels are indexed in widget-local
    /// units measured from its bottom-left corner.
    /// </summary>
    private Texture2D mTexAlpha;

    /// <summary>
    /// Checked by every input handler and by DrawTouchPosition; SetEnable changes it.
    /// </summary>
    private bool mIsEnable = true;
    private bool mIsErasing = false;



    private EraserEventDelegate mEventCallback = null;
    /// <summary>
    /// One-shot guards; only Reset sets them back to false.
    /// </summary>
    private bool mHasInvokeFinishCallback = false;
    private bool mHasInvokeBeginCallback = false;
    //擦除区域的四个角
    private int mEventMinX;
    private int mEventMinY;
    private int mEventMaxX;
    private int mEventMaxY;
    /// <summary>
    /// Denominator for GetClearPercent: the event rectangle's width times its height, so corners at
    /// (0,0) and (100,50) give 5000.
    /// </summary>
    private int mEventPixelTotalCount;


    //上一次鼠标的坐标
    Vector2 lastPixelPos = Vector2.zero;
    //经过的点集合
    List<Vector2> posList = new List<Vector2>();

    // Use this for initialization
    void Start ()
    {

		// Falls back to a UITexture on this object. Without one no mask is created, and
		// DrawTouchPosition then returns before drawing anything.
		if(texture == null)
        {
            texture = GetComponent<UITexture>();
        }
        if(texture != null)
        {
            mTexAlpha = new Texture2D(texture.width, texture.height, TextureFormat.ARGB32, false);
            if (eventWidget == null)
            {
                eventWidget = texture;
            }
            // worldCorners[0] and [2] are the widget's bottom-left and top-right corners;
            // converted, they give the rectangle in mask pixels that GetClearPercent counts.
            Vector2 eventMin = ConvertWorldToPixel(eventWidget.worldCorners[0]);
            Vector2 eventMax = ConvertWorldToPixel(eventWidget.worldCorners[2]);
            this.mEventMinX = (int)eventMin.x;
            this.mEventMinY = (int)eventMin.y;
            this.mEventMaxX = (int)eventMax.x;
            this.mEventMaxY = (int)eventMax.y;
            this.mEventPixelTotalCount = (mEventMaxX - mEventMinX) * (mEventMaxY - mEventMinY);

            // Makes the mask opaque and pushes it to the material before either asset has been
            // requested.
            Reset();
            //加载texture
            UEGlobal.GetUIAsset(this.texturePath, OnTextureLoaded, false);
            //加载Brush图片
            UEGlobal.GetUIAsset(this.brushPath, OnBrushTextureLoaded, false);

        }
        else
        {
            Debug.LogError("UIEraserTexture Error, texture is null !");
        }

    }

    public void SetEnable(bool isEnabel)  
    {
        this.mIsEnable = isEnabel;
    }

    #region 加载刮刮卡样式和刮刮笔刷
    /// <summary>
    /// The image is assigned, and TextureLoaded reported, only when the widget has a material; a
    /// null result is ignored.
    /// </summary>
    void OnTextureLoaded(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (texture != null && texture.material != null)
        {
            texture.mainTexture = obj as Texture;
            if(this.mEventCallback != null)
            {
                this.mEventCallback(EraserEvent.TextureLoaded);
            }
        }

    }

    void OnBrushTextureLoaded(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        mBrush = obj as Texture2D;
    }
    #endregion

    #region UI触发事件

    /// <summary>
    /// eraseOnTouchDown selects raw touch events, otherwise swipe and drag events. OnDisable
    /// removes the set chosen by the current value, so the flag must stay unchanged while enabled.
    /// Two-finger gestures are off while this component is enabled.
    /// </summary>
    void OnEnable()
    {
        if (EasyTouch.instance != null)
            EasyTouch.instance.enable2FingersGesture = false;
        if(eraseOnTouchDown)
        {
            EasyTouch.On_TouchStart += On_EraseStart;
            EasyTouch.On_TouchUp += On_EraseEnd;
            EasyTouch.On_TouchDown += OnErase;
        }
        else
        {
            EasyTouch.On_SwipeStart += On_EraseStart;
            EasyTouch.On_SwipeEnd += On_EraseEnd;
            EasyTouch.On_Swipe += OnErase;
            EasyTouch.On_DragStart += On_EraseStart;
            EasyTouch.On_DragEnd += On_EraseEnd;
            EasyTouch.On_Drag += OnErase;
        }
    }
    void OnDisable()
    {
        if (EasyTouch.instance != null)
            EasyTouch.instance.enable2FingersGesture = true;
        if (eraseOnTouchDown)
        {
            EasyTouch.On_TouchStart -= On_EraseStart;
            EasyTouch.On_TouchUp -= On_EraseEnd;
            EasyTouch.On_TouchDown -= OnErase;
        }
        else
        {
            EasyTouch.On_SwipeStart -= On_EraseStart;
            EasyTouch.On_SwipeEnd -= On_EraseEnd;
            EasyTouch.On_Swipe -= OnErase;
            EasyTouch.On_DragStart -= On_EraseStart;
            EasyTouch.On_DragEnd -= On_EraseEnd;
            EasyTouch.On_Drag -= OnErase;
        }
    }
    void On_EraseStart(Gesture gesture)
    {
        if (this.mIsEnable)
        {
            this.mIsErasing = true;
        }
    }
    /// <summary>
    /// lastPixelPos is cleared even when disabled, so the next stroke does not join onto where this
    /// one ended.
    /// </summary>
    void On_EraseEnd(Gesture gesture)
    {
        if (this.mIsEnable)
        {
            this.mIsErasing = false;
        }
        this.lastPixelPos = Vector2.zero;
    }
    
    void OnErase(Gesture gesture)
    {
        if(this.mIsEnable == false)
        {
            return;
        }
        this.DrawTouchPosition(gesture.position);
    }
    #endregion

    /// <summary>
    /// While the flag is set, finger 0 is stamped every frame, on top of the stamps the gesture
    /// events make.
    /// </summary>
    void Update()
    {
        if (this.mIsErasing)  
        {
            this.DrawTouchPosition(EasyTouch.GetFingerPosition(0));
        }
    }
    /// <summary>
    /// 刮刮卡屏幕坐标转刮刮卡内部坐标
    /// </summary>
    /// <param name="screenPos"></param>
    /// <returns></returns>

    private Vector2 ConvertScreenToPixel(Vector3 screenPos)
    {
        Vector3 worldPos = UEUITools.GetWorldPos(screenPos);
        return ConvertWorldToPixel(worldPos);
    }
    /// <summary>
    /// 刮刮卡世界坐标转刮刮卡内部坐标
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    private Vector2 ConvertWorldToPixel(Vector3 worldPos)
    {
        if (texture != null)
        {
            // Moves into the widget's local space and offsets by its bottom-left local corner, so
            // (0,0) is that corner. Without a texture it returns zero.
            Vector3 localPos = texture.transform.InverseTransformPoint(worldPos);
            return (Vector2)(localPos - texture.localCorners[0]);
        }
        return Vector2.zero;
    }
    /// <summary>
    /// 绘制刮刮卡屏幕坐标
    /// </summary>
    /// <param name="touchPos"></param>
    private void DrawTouchPosition(Vector2 touchPos)
    {
        if (this.mIsEnable == false)
        {
            return;
        }
        if (this.mTexAlpha == null)
        {
            return;
        }
        Vector2 pixelPos = ConvertScreenToPixel(touchPos);
        // Vector2.zero means no previous point, so the stroke begins with a single stamp. A real
        // touch at mask pixel (0,0) is treated the same way.
        if (this.lastPixelPos == Vector2.zero)
        {
            HandleTouchPosition(pixelPos);
        }
        else
        {
            float distance = Vector2.Distance(pixelPos, this.lastPixelPos);
            float brushRadius = this.brushHalfScale;// This can be calculated from your brush too.
            if (distance > brushRadius)
            {
                posList.Clear();
                int count = 0;
                // Points farther apart than the radius are joined by stamps one radius apart. With
                // radius 8, last (10,10) and new (30,10): distance 20, fCount 2.5, count 2, giving
                // stamps at (10,10), (18,10), (26,10) and (30,10). An exact multiple such as 16
                // drops one step, count 1, so no middle stamp lands on the endpoint.
                float fCount = distance / brushRadius;
                int iCount = Mathf.FloorToInt(fCount);
                // Unit direction from the last point to the new one, scaled to one radius.
                Vector2 dir = (pixelPos - this.lastPixelPos) / distance * brushRadius;
                if (fCount > iCount)
                {
                    count = iCount;
                }
                else if (fCount == iCount)
                {
                    count = iCount - 1;
                }
                posList.Add(this.lastPixelPos);
                for (int i = 0; i < count; i++)
                {
                    posList.Add(this.lastPixelPos + dir * (i + 1));
                }
                posList.Add(pixelPos);
                for (int i = 0; i < posList.Count; i++)
                {
                    HandleTouchPosition(posList[i]);
                }
            }
            else
            {
                HandleTouchPosition(pixelPos);
            }
        }

    }

    /// <summary>
    /// Stamps a square 2*brushHalfScale pixels wide, from x - half up to but not including x +
    /// half, skipping pixels outside the mask. Each alpha is multiplied by the brush factor, so
    /// repeated stamps only lower it.
    /// </summary>
    private void HandleTouchPosition(Vector2 pixelPos)
    {
        bool hasChange = false;
        for (int i = (int)pixelPos.x - this.brushHalfScale; i < (int)pixelPos.x + this.brushHalfScale; i++)
        {
            for (int j = (int)pixelPos.y - this.brushHalfScale; j < (int)pixelPos.y + this.brushHalfScale; j++)
            {
                if (i >= 0 && i < this.mTexAlpha.width
                    && j >= 0 && j < this.mTexAlpha.height)
                {
                    Color pixelColor = this.mTexAlpha.GetPixel((int)i, (int)j);
                    pixelColor.a *= GetBrushAlpha(i - (int)pixelPos.x + this.brushHalfScale, j - (int)pixelPos.y + this.brushHalfScale);
                    this.mTexAlpha.SetPixel((int)i, (int)j, pixelColor);
                    if (hasChange == false)
                    {
                        hasChange = true;
                    }
                }
            }
        }
        // hasChange means at least one pixel lay inside the mask, not that any alpha dropped. The
        // finish check runs before the begin check, so a first stamp that already reaches
        // finishPercent reports ThresholdOut and ClearFinish before ClearBegin. A stamp wholly
        // outside the mask clears lastPixelPos, so the next point starts a new segment.
        if (hasChange)
        {
            this.Refresh();
            this.TryFinishCallback();
            this.TryBeginCallback();
            this.lastPixelPos = pixelPos;
        }   
        else
        {
            this.lastPixelPos = Vector2.zero;
        }      
    }

    /// <summary>
    /// Maps square coordinates 0..2*half-1 onto the brush image: a 64-pixel-wide brush with half 8
    /// scales by 4, so x 0..15 samples columns 0..60. Returns 1 minus the brush alpha, so opaque
    /// brush pixels zero the mask; with no brush it returns 0 and every covered pixel is cleared.
    /// </summary>
    private float GetBrushAlpha(int x, int y)
    {
        if (this.mBrush != null)
        {
            int brushX = (int)((float)this.mBrush.width / (this.brushHalfScale * 2) * x);
            int brushY = (int)((float)this.mBrush.height / (this.brushHalfScale * 2) * y);
            return 1- this.mBrush.GetPixel(brushX, brushY).a;
        }
        return 0;
    }

    /// <summary>
    /// Sets alpha to 1 on every pixel and keeps the color channels. It uploads the mask and rearms
    /// both one-shot events; before Start has created the mask it does nothing.
    /// </summary>
    public void Reset()
    {
        if (this.mTexAlpha != null)
        {
            for (int i = 0; i < this.mTexAlpha.width; i++)
            {
                for (int j = 0; j < this.mTexAlpha.height; j++)
                {
                    Color pixelColor = this.mTexAlpha.GetPixel(i, j);
                    pixelColor.a = 1;
                    this.mTexAlpha.SetPixel(i, j, pixelColor);
                }
            }
            this.Refresh();
            this.mHasInvokeFinishCallback = false;
            this.mHasInvokeBeginCallback = false;
        }
    }

    /// <summary>
    /// Zeros every alpha, then runs the finish check, which fires ThresholdOut and ClearFinish if
    /// they have not fired and the cleared share of the event area reaches finishPercent.
    /// </summary>
    public void Clear()
    {
        if (this.mTexAlpha != null)
        {
            for (int i = 0; i < this.mTexAlpha.width; i++)
            {
                for (int j = 0; j < this.mTexAlpha.height; j++)
                {
                    Color pixelColor = this.mTexAlpha.GetPixel(i, j);
                    pixelColor.a = 0;
                    this.mTexAlpha.SetPixel(i, j, pixelColor);
                }
            }
            this.Refresh();
            this.TryFinishCallback();
        }
    }

    /// <summary>
    /// Apply uploads the pixel edits made with SetPixel; the material's _AlphaTex slot is set again
    /// on every call.
    /// </summary>
    private void Refresh()
    {
        if (this.mTexAlpha != null && texture != null && texture.material != null)
        {
            this.mTexAlpha.Apply();
            texture.material.SetTexture("_AlphaTex", mTexAlpha);
        }
    }

    /// <summary>
    /// Stores the single callback used for every EraserEvent, replacing any earlier one.
    /// </summary>
    public void Init(EraserEventDelegate clearCallback)
    {
        this.mEventCallback = clearCallback;
    }

    /// <summary>
    /// The flag is set before Clear runs, so Clear's own call back into this method returns at once
    /// instead of recursing. The flag is set even when no callback is registered.
    /// </summary>
    private void TryFinishCallback()
    {
        if (this.mHasInvokeFinishCallback == false)
        {
            float clearPercent = this.GetClearPercent();
            if (clearPercent >= this.finishPercent)
            {
                if (this.mEventCallback != null)
                {
                    this.mEventCallback(EraserEvent.ThresholdOut);
                    this.mEventCallback(EraserEvent.ClearFinish);
                }
                this.mHasInvokeFinishCallback = true;
                if (this.clearWhenFinish)
                {
                    this.Clear();
                }
            }
        }
    }

    private void TryBeginCallback()
    {
        // Fires ClearBegin on the first stamp that touches the mask after Start or Reset.
        if (this.mHasInvokeBeginCallback == false)
        {
            if (this.mEventCallback != null)
            {
                this.mEventCallback(EraserEvent.ClearBegin);
            }
            this.mHasInvokeBeginCallback = true;
        }
    }

    /// <summary>
    /// Counts pixels inside the event rectangle, bounds included, whose alpha is exactly 0; partly
    /// faded pixels do not count. For example, 1000 cleared pixels over a 5000-pixel area give 0.2,
    /// which meets the default finishPercent. Returns 0 before the mask exists.
    /// </summary>
    private float GetClearPercent()
    {
        if (this.mTexAlpha != null)
        {
            int totalAlpha = 0;
            for (int i = 0; i < this.mTexAlpha.width; i++)
            {
                for (int j = 0; j < this.mTexAlpha.height; j++)
                {
                    if (this.IsInEventArea(i, j))
                    {
                        if (this.mTexAlpha.GetPixel(i, j).a == 0)
                        {
                            totalAlpha += 1;
                        }
                    }

                }
            }
            return ((float)totalAlpha) / this.mEventPixelTotalCount;
        }
        return 0;
    }

    private bool IsInEventArea(int x, int y)
    {
        return x >= this.mEventMinX && x <= this.mEventMaxX && y >= this.mEventMinY && y <= this.mEventMaxY;
    }

    #region 资源释放
    /// <summary>
    /// Destroys the mask this component created and releases both assets, passing the callbacks
    /// that were used to request them.
    /// </summary>
    void OnDestroy()
    {
        if (this.mTexAlpha != null)
        {
            UEMonoTools.Destroy(this.mTexAlpha, false);
            this.mTexAlpha = null;
        }
        // The brush is a loaded asset, so it is only dropped here and released below.
        this.mBrush = null;
        UEUITools.ReleaseAsset(this.texturePath, OnTextureLoaded, true);
        UEUITools.ReleaseAsset(this.brushPath, OnBrushTextureLoaded, true);

        this.posList.Clear();
        this.posList = null;
    }
    #endregion

    /// <summary>
    /// 筛选结果事件是否已经执行过
    /// </summary>
    /// <returns></returns>
    public bool HasInvokeFinishCallback()
    {
        return this.mHasInvokeFinishCallback;
    }
}
