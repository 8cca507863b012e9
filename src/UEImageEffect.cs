/*
 * A Unity camera component that draws one full-screen post effect at a time: a QTE frame
 * animation, a fade to gray, a fade to black, a hurt overlay or a simple blur, plus a timed scene
 * darkening through fog colour and a global shader value. The Set* methods check shader support,
 * set a flag and timing fields, and enable the component. Update advances each active effect's
 * factor from Time.time and clears the flag when a fade-out ends. OnRenderImage then blits through
 * the first active effect's material in a fixed priority order. When no flag is set, Update
 * disables the component. Materials are created lazily on first use and destroyed in Release.
 */
using UnityEngine;
using BelraVex;

/// <summary>
/// Unity calls OnRenderImage only on scripts on a camera, so the blits below run only when this
/// component sits on one.
/// </summary>
public class UEImageEffect : MonoBehaviour {
    private bool isShowGlow;
    private bool isGlobalDark;
    /// <summary>
    /// Each of these flags, while true, keeps NeedDisable false. OnRenderImage also reads them in a
    /// fixed order to choose the single material it draws with.
    /// </summary>
    public bool isQTE;
    public bool isDeadGray;
    public bool isBadHurt;
    public bool isBlackFade;
    private bool isShowBloom;
    public bool isBlur;
    private Material m_blackFadeMaterial;
    private Material m_badHurtMaterial;
    private Material m_deadMaterial;
    private Material m_qteMaterial;
    private Material m_CompositeMaterial;
    private Material m_BlurMaterial;
    private Material m_DownsampleMaterial;
    private Material m_BloomBlurMaterial;
    private Material m_SimpleBlurMaterial;
    private Material m_BloomFilterMaterial;
    private Material m_DownsampleBloomMaterial;
    /// <summary>
    /// Sent to the SimpleBlur shader as _BlurRadius on every frame the blur is drawn.
    /// </summary>
    public float BlurRadius = 1f;
    /// <summary>
    /// Timing state for each animated effect, written by the Set* methods, advanced by Update and
    /// cleared by ResetAllEffect.
    /// </summary>
    private BlackFadeParam _blackFadeParam = new BlackFadeParam();
    private DeadParam _deadParam = new DeadParam();
    private QTEParam _qteParam = new QTEParam();
    private GlobalDark _globalDarkParam = new GlobalDark();

    /// <summary>
    /// 设置黑屏渐变
    /// </summary>
    /// <param name="changeTime">值越大越慢</param>
    public bool SetBlackFade(bool isFadeInBlack, float changeTime = -1) {
        // The support check reads the material property, so it creates the material on first call.
        // On false, no state changes.
        if (!IsBlackFadeSupported()) {
            return false;
        }
        isBlackFade = true;
        // Update turns the component off once no flag is set. Without re-enabling it here, neither
        // Update nor OnRenderImage would run the fade.
        enabled = true;
        // True fades the factor from 0 up to 1 and holds it at 1. False fades it from 1 down to 0
        // and then clears isBlackFade.
        _blackFadeParam.isIncrease = isFadeInBlack;
        _blackFadeParam.startTime = Time.time;
        // Any negative value, the default -1 included, selects 1 second. Zero and positive values
        // are used as given.
        if (changeTime < 0) {
            _blackFadeParam.changeTime = 1;
        }
        else {
            _blackFadeParam.changeTime = changeTime;
        }
        return true;
    }

    #region 黑屏渐变
    /// <summary>
    /// Same pattern as every material property here: build from the shader on first access, with
    /// HideAndDontSave so it stays out of the hierarchy and scene saves. Release destroys it and
    /// nulls the field, so a later access builds a new one.
    /// </summary>
    protected Material blackFadeMaterial {
        get {
            if (m_blackFadeMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&BlackFade");
                m_blackFadeMaterial = new Material(shader);
                m_blackFadeMaterial.hideFlags=HideFlags.HideAndDontSave;
            }
            return m_blackFadeMaterial;
        }
    }
    public bool IsBlackFadeSupported() {
        if (!blackFadeMaterial.shader.isSupported) {
            return false;
        }
        return true;
    }
    #endregion
    /// <summary>
    /// 设置半血效果
    /// </summary>
    public bool SetBadHurt(bool isTrue) {
        if (!IsBadHurtSupported()) {
            return false;
        }
        // Turning the effect off only clears the flag. The component stays enabled until Update
        // finds every flag false.
        isBadHurt = isTrue;
        if (isTrue) {
            enabled = true;
        }
        return true;
    }

    #region 半血效果
    protected Material badHurtMaterial {
        get {
            if (m_badHurtMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&BadHurtShader");
                m_badHurtMaterial = new Material(shader);
                m_badHurtMaterial.hideFlags=HideFlags.HideAndDontSave;
            }
            return m_badHurtMaterial;
        }
    }
    public bool IsBadHurtSupported() {
        if (!badHurtMaterial.shader.isSupported) {
            return false;
        }
        return true;
    }
   
    #endregion
    public bool isBlurSupported() {
        if (!SimpleBlurMaterial.shader.isSupported) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 死亡黑白效果
    /// </summary>
    public bool SetDeadEffect(bool isDead, float changeTime = -1) {
        // 我方死亡时不显示受伤效果
        if (!IsDeadSupported()) {
            return false;
        }
        if (isDead) {
            isBadHurt = false;
        } 
        // Calling with false while no gray effect is running returns false and starts nothing, so
        // there is no fade-out from an ungrayed screen.
        if (!isDead && !isDeadGray) {
            isDeadGray = false;
            return false;
        }
        else {
            // Reached when dying, or when reviving while gray is active. Either way the timing
            // restarts, so a fade-out always begins from factor 1, even if a fade-in was only
            // partway done.
            isDeadGray = true;
        }
        enabled = true;
        _deadParam.startTime = Time.time;
        _deadParam.isIncrease = isDead;
        if (changeTime < 0) {
            _deadParam.changeTime = 1;
        }
        else {
            _deadParam.changeTime = changeTime;
        }
        return true;
    }

    #region 死亡黑白效果
    protected Material deadMaterial {
        get {
            if (m_deadMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&DeadGrayEffect");
                m_deadMaterial = new Material(shader);
                m_deadMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_deadMaterial;
        }
    }
    public bool IsDeadSupported() {
        if (!deadMaterial.shader.isSupported) {
            return false;
        }
        return true;
    }

    #endregion

    /// <summary>
    /// QTE效果
    /// </summary>
    public bool SetQTEEffect(bool isStart) {
        if (!IsQTESupported()) {
            return false;
        }
        // Starting always rewinds to cell 0 and plays forward, even if an animation is already
        // running.
        if (isStart) {
            isQTE = true;
            _qteParam.aniIndex = 0;
            _qteParam.isPlayBack = false;
            _qteParam.changeStartTime = Time.time;
            enabled = true;
        }
        else {
            // Stopping when nothing is running returns false and leaves the state as it is.
            if (!isQTE) {
                return false;
            }
            // Plays back from the current cell toward cell 0. Update clears isQTE when cell 0 is
            // reached.
            _qteParam.isPlayBack = true;
            _qteParam.changeStartTime = Time.time;
        }
        return true;
    }

    #region QTE效果
    protected Material qteMaterial {
        get {
            if (m_qteMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&QTEShader");
                m_qteMaterial = new Material(shader);
                m_qteMaterial.hideFlags = HideFlags.HideAndDontSave;
                // A 0.25 by 0.5 scale shows one cell of a 4 by 2 sheet, matching QTEParam's countX
                // and countY. OnRenderImage sets the offset that picks the cell.
                m_qteMaterial.SetTextureScale("_ControlTex", new Vector2(0.25f,0.5f));
            }
            return m_qteMaterial;
        }
    }
    public bool IsQTESupported() {
        if (!qteMaterial.shader.isSupported) {
            return false;
        }
        return true;
    }
    #endregion

    
    #region 场景变暗效果
    /// <summary>
    /// 场景变暗效果
    /// 降低雾的颜色
    /// </summary>
    /// <param name="destDarkFactor">希望达到的最大暗度</param>
    /// <param name="stayTime">达到最大暗度之后维持的时间</param>
    public void SetGlobalDark(bool isTrue,float destDarkFactor=0.7f,float stayTime=1f) {
        // A darkening still running is undone first, so fog and the global shader value go back
        // to the base colour and 0.
        if (isGlobalDark) {
            RenderSettings.fogColor = _globalDarkParam.lastFogColor;
            Shader.SetGlobalFloat("_globalDarkFactor", 0);
        }
        isGlobalDark = isTrue;
        _globalDarkParam.destDarkFactor = destDarkFactor;
        _globalDarkParam.stayTime = stayTime;
        _globalDarkParam.isIncrease = true;
        _globalDarkParam.startTime = Time.time;
        // The current fog colour is captured as the base to lerp from and to restore at the end.
        // Calling this again mid-effect captures the restored base colour.
        _globalDarkParam.lastFogColor = RenderSettings.fogColor;
    }
    #endregion

    #region 泛光（单个物体发亮才有效果）
    public float glowIntensity = 1.1f;
    public int glowBlurIterations = 4;
    public float glowBlurSpread = 0.5f;
    public bool SetGlow(bool isGlow) {
        return true;
    }
    protected Material compositeMaterial {
        get {
            if (m_CompositeMaterial == null) {
                Shader shader = Shader.Find("Hidden/GlowCompose");
                m_CompositeMaterial = new Material(shader);
                m_CompositeMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_CompositeMaterial;
        }
    }

    protected Material blurMaterial {
        get {
            if (m_BlurMaterial == null) {
                Shader shader = Shader.Find("Hidden/GlowConeTap");
                m_BlurMaterial = new Material(shader);
                m_BlurMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_BlurMaterial;
        }
    }

    protected Material downsampleMaterial {
        get {
            if (m_DownsampleMaterial == null) {
                Shader shader = Shader.Find("Hidden/Glow Downsample");
                m_DownsampleMaterial = new Material(shader);
                m_DownsampleMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_DownsampleMaterial;
        }
    }
    /// <summary>
    /// The four diagonal taps move outward with each iteration. With glowBlurSpread 0.5, iteration
    /// 0 gives off 0.5 and iteration 3 gives 0.5 + 3 * 0.5 = 2.0.
    /// </summary>
    public void FourTapCone(RenderTexture source, RenderTexture dest, int iteration) {
        float off = 0.5f + iteration * this.glowBlurSpread;
        Graphics.BlitMultiTap(source, dest, this.blurMaterial, new Vector2(off, off), new Vector2(-off, off), new Vector2(off, -off), new Vector2(-off, -off));
    }
    private void DownSample4x(RenderTexture source, RenderTexture dest) {
        Graphics.Blit(source, dest, this.downsampleMaterial);
    }
    /// <summary>
    /// The blurred texture must be bound before the blit. glowIntensity goes into the colour's
    /// alpha clamped to 0..1, so the default 1.1 becomes 1.
    /// </summary>
    public void BlitGlow(RenderTexture source, RenderTexture dest, RenderTexture blurTex) {
        compositeMaterial.SetTexture("_BlurTex", blurTex);
        compositeMaterial.color = new Color(1f, 1f, 1f, Mathf.Clamp01(glowIntensity));
        Graphics.Blit(source, dest, compositeMaterial);
    }
    public bool IsGlowSupported() {
        // Glow needs all three shaders; if any one is unsupported, the result is false.
        if (!blurMaterial.shader.isSupported || !compositeMaterial.shader.isSupported || !downsampleMaterial.shader.isSupported) {
            return false;
        }
        return true;
    }
    #endregion

    #region 泛光效果（只要场景中有亮的物体就有效果）
    public float bloomIntensity = 0.5f;
    public float bloomThreshhold = 0.5f;
    public Color bloomThreshholdColor = Color.white;
    public int bloomBlurIterations = 4;
    public float bloomBlurSpread = 2.5f;
    public bool isBloomHighEffect = true;
    public bool SetBloom(bool isBloom) {
        return true;
    }
    public bool IsBloomSupported() {
        if (!bloomBlurMaterial.shader.isSupported || !bloomFilterMaterial.shader.isSupported || !downsampleBloomMaterial.shader.isSupported) {
            return false;
        }
        return true;
    }
    private void BrightFilter(Color threshColor, RenderTexture from, RenderTexture to) {
        // The threshold Color is passed as a vector, one component per channel, before the filter
        // blit.
        bloomFilterMaterial.SetVector("_Threshhold", threshColor);
        Graphics.Blit(from, to, bloomFilterMaterial);
    }

    protected Material bloomBlurMaterial {
        get {
            if (m_BloomBlurMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&BloomBlur");
                m_BloomBlurMaterial = new Material(shader);
                m_BloomBlurMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_BloomBlurMaterial;
        }
    }
    /// <summary>
    /// Works like SetBadHurt: turning it on enables the component, and turning it off only clears
    /// the flag. Unlike the other setters, it does no support check.
    /// </summary>
    public void SetSimpleBlur(bool showBlur) {
        if (showBlur) {
            isBlur = true;
            enabled = true;
        }
        else {
            isBlur = false;
        }
    }
    protected Material SimpleBlurMaterial {
        get {
            if (m_SimpleBlurMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&SimpleBlur");
                m_SimpleBlurMaterial = new Material(shader);
                m_SimpleBlurMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_SimpleBlurMaterial;
        }
    }

    protected Material bloomFilterMaterial {
        get {
            if (m_BloomFilterMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&BloomFilter");
                m_BloomFilterMaterial = new Material(shader);
                m_BloomFilterMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_BloomFilterMaterial;
        }
    }

    protected Material downsampleBloomMaterial {
        get {
            if (m_DownsampleBloomMaterial == null) {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&BloomDownsample");
                m_DownsampleBloomMaterial = new Material(shader);
                m_DownsampleBloomMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_DownsampleBloomMaterial;
        }
    }
  
    #endregion

    /// <summary>
    /// 重置特效状态
    /// </summary>
    public void ResetAllEffect() {
        // Clears every flag and parameter set but keeps the materials. The component itself
        // switches off on the next Update, when NeedDisable sees all flags false.
        isDeadGray = false;
        _deadParam.Reset();

        isQTE = false;
        _qteParam.Reset();

        // Fog is restored only while darkening is active. Reset does not touch lastFogColor, so at
        // other times it may hold an old value.
        if (isGlobalDark) {
            RenderSettings.fogColor = _globalDarkParam.lastFogColor;
            Shader.SetGlobalFloat("_globalDarkFactor", 0);
        }
        isGlobalDark = false;
        _globalDarkParam.Reset();

        isShowGlow = false;

        isBlackFade = false;
        _blackFadeParam.Reset();

        isShowBloom = false;

        isBadHurt = false;

        isBlur=false;
    }
    //------------------各种效果相关参数------------------------------------------------------
    #region 黑屏渐变效果参数
    public class BlackFadeParam
    {
        public const float defaultChangeTime = 1.0f;
        /// <summary>
        /// SetBlackFade always overwrites this before a fade starts, so this initial value and the
        /// Reset value only matter before the first call.
        /// </summary>
        public float changeTime = 0.5f;
        /// <summary>
        /// Current fade amount in 0..1. Update writes it, and OnRenderImage sends it as
        /// _blackFactor.
        /// </summary>
        public float destBlackFactor=0;
        public float startTime=0;
        public bool isIncrease=true;

        public void Reset()
        {
            changeTime = defaultChangeTime;
            destBlackFactor = 0;
            startTime = 0;
            isIncrease = true;
        }
    }
    #endregion

    #region 死亡效果参数
    public class DeadParam
    {
        public const float defaultChangeTime = 1.0f;
        public float changeTime = defaultChangeTime;
        /// <summary>
        /// Current gray amount in 0..1. Update writes it, and OnRenderImage sends it as
        /// _GrayFactor.
        /// </summary>
        public float destGrayFactor;
        public float startTime;
        public bool isIncrease = true;

        public void Reset()
        {
            changeTime = defaultChangeTime;
            destGrayFactor = 0;
            startTime = 0;
            isIncrease = true;
        }
    }
    #endregion

    #region QTE效果参数
    public class QTEParam {
        /// <summary>
        /// 4 columns by 2 rows gives 8 cells, matching the length of offsetArray.
        /// </summary>
        public const int countX = 4;
        public const int countY = 2;
        public int aniIndex = 0;
        public bool isPlayBack = false;
        public float changeStartTime = 0;
        /// <summary>
        /// Seconds between cell steps. Update advances at most one cell per call, so going from
        /// cell 0 to 7 takes at least 7 * 0.025 = 0.175 s and at least 7 frames.
        /// </summary>
        public float changeTime = 0.025f;
        public Vector2[] offsetArray = new Vector2[8];
        public QTEParam() {
            for (int i = 0; i < offsetArray.Length; i++) {
                // Example for i = 5: x = (5 % 4) * 1.0 / 4 = 0.25, and y = 1 - (5 / 4 + 1) / 2f =
                // 1 - 2 / 2 = 0. For i = 0, y = 1 - 1 / 2f = 0.5. Cells 0–3 use the upper half of
                // the sheet and cells 4–7 the lower half.
                float xOffset = i % countX * 1.0f / countX;
                float yOffset = 1.0f - (i / countX + 1) / (float)countY;
                offsetArray[i] = new Vector2(xOffset, yOffset);
            }
        }

        public void Reset()
        {
            aniIndex = 0;
            changeTime = 0.025f;
            isPlayBack=false;
            changeStartTime=0;
        }
    }
    #endregion

    #region 场景亮度变化(调暗）
    public class GlobalDark {
        /// <summary>
        /// Length in seconds of each ramp, darkening and brightening, around stayTime.
        /// </summary>
        public float changeTime = 0.3f;
        public float destDarkFactor = 0;
        public float stayTime = 0;
        public float startTime = 0;
        public bool isIncrease = true;
        /// <summary>
        /// The fog colour captured when darkening starts, lerped from and restored at the end.
        /// Reset leaves it unchanged.
        /// </summary>
        public Color lastFogColor;

        public void Reset()
        {
            changeTime = 0.3f;
            destDarkFactor = 0;
            stayTime = 0;
            startTime = 0;
            isIncrease = true;
        }
    }
    #endregion

    private void Start() {
        // Without image effect support, the materials are released and the component removes
        // itself. Unity defers Destroy to the end of the frame, so the lines below still run in
        // this call.
        if (!SystemInfo.supportsImageEffects) {
            Release();
            GameObject.Destroy(this);
        }
        
        // Both textures load asynchronously. Until their callbacks run, the QTE and hurt materials
        // draw without _ControlTex and _BloodTex.
        if (BelraVex.BelraVexRoot.ResMgr != null) {
            BelraVex.BelraVexRoot.ResMgr.GetAsset("Texture&TexForShader&qteTexture", LoadQTETextureCallBack, BelraVex.LOADPRIORITY.NORMAL, BelraVex.ASSET_STAY_TYPE.USE_LIFE, BelraVex.LOAD_ASYNC.ASYNC);
            BelraVex.BelraVexRoot.ResMgr.GetAsset("Texture&TexForShader&badHurt", LoadBadHurtTextureCallBack, BelraVex.LOADPRIORITY.NORMAL, BelraVex.ASSET_STAY_TYPE.USE_LIFE, BelraVex.LOAD_ASYNC.ASYNC);
        }
    }
    void LoadQTETextureCallBack(string name, object obj) {
        if (obj != null) {
            // The property getter creates the material if needed. "as Texture" yields null if the
            // loaded object is some other type.
            qteMaterial.SetTexture("_ControlTex", obj as Texture);
        }
    }
    void LoadBadHurtTextureCallBack(string name, object obj) {
        if (obj != null) {
            badHurtMaterial.SetTexture("_BloodTex", obj as Texture);
        }
    }
    private void Update() {
        // Disabling stops both Update and OnRenderImage until a Set* method enables the component
        // again.
        if (NeedDisable()) {
            enabled = false;
            return;
        }
        
        if (isGlobalDark) {
            // Timeline with changeTime 0.3, stayTime 1 and destDarkFactor 0.7: at t = 0.15,
            // percent = 0.15 / 0.3 * 0.7 = 0.35, and the fog is lerped 35% toward black. From 0.3
            // to 1.3 the factor holds at 0.7, from 1.3 to 1.6 it ramps back down, and after 1.6
            // everything is restored.
            float delta = Time.time - _globalDarkParam.startTime;
            if (delta <= _globalDarkParam.changeTime) {
                float percent = delta / _globalDarkParam.changeTime * _globalDarkParam.destDarkFactor;
                RenderSettings.fogColor = Color.Lerp(_globalDarkParam.lastFogColor, Color.black, percent);
                Shader.SetGlobalFloat("_globalDarkFactor", percent);
            }
            else if (delta <= _globalDarkParam.changeTime + _globalDarkParam.stayTime) {
                // During the hold, only the shader value is set. The fog keeps the last colour the
                // ramp wrote.
                Shader.SetGlobalFloat("_globalDarkFactor", _globalDarkParam.destDarkFactor);
            }
            else if (delta <= _globalDarkParam.changeTime * 2 + _globalDarkParam.stayTime) {
                delta -= (_globalDarkParam.changeTime + _globalDarkParam.stayTime);
                // At t = 1.45, delta becomes 0.15 and percent = (1 - 0.5) * 0.7 = 0.35, mirroring
                // the ramp-up.
                float percent = (1 - delta / _globalDarkParam.changeTime) * _globalDarkParam.destDarkFactor;
                RenderSettings.fogColor = Color.Lerp(_globalDarkParam.lastFogColor, Color.black, percent);
                Shader.SetGlobalFloat("_globalDarkFactor", percent);
            }
            else if (delta > _globalDarkParam.changeTime * 2 + _globalDarkParam.stayTime) {
                RenderSettings.fogColor = _globalDarkParam.lastFogColor;
                Shader.SetGlobalFloat("_globalDarkFactor", 0);
                isGlobalDark = false;
            }
        }

        if (isQTE) {
            float delta = Time.time - _qteParam.changeStartTime;
            if (!_qteParam.isPlayBack) {
                // Forward play stops at the last cell, 7, and stays there with isQTE still true
                // until SetQTEEffect(false) starts playback.
                if (_qteParam.aniIndex < _qteParam.offsetArray.Length - 1 && delta >= _qteParam.changeTime) {
                    _qteParam.aniIndex += 1;
                    _qteParam.changeStartTime = Time.time;
                }
            }
            else {
                if (_qteParam.aniIndex > 0 && delta >= _qteParam.changeTime) {
                    _qteParam.aniIndex -= 1;
                    _qteParam.changeStartTime = Time.time;
                }
                // Checked after the step, so the Update that reaches cell 0 also clears the flag.
                // Playback started at cell 0 clears it at once.
                if (_qteParam.aniIndex == 0) {
                    isQTE = false;
                }
            }
        }
        if (isDeadGray) {
            float delta = Time.time -_deadParam.startTime;
            // With changeTime 1, the factor at delta 0.25 is 0.25. After the fade-in, it stays at
            // 1 and isDeadGray stays true until a fade-out runs and finishes.
            if (_deadParam.isIncrease) {
                if (delta <= _deadParam.changeTime) {
                    _deadParam.destGrayFactor = delta / _deadParam.changeTime;
                }
                else {
                    _deadParam.destGrayFactor = 1;
                }
            }
            else {
                if (delta <= _deadParam.changeTime) {
                    _deadParam.destGrayFactor = 1 - delta / _deadParam.changeTime;
                }
                else {
                    isDeadGray = false;
                }
            }
        }

        if (isBlackFade) {
            float delta = Time.time - _blackFadeParam.startTime;
            // Same scheme as the gray fade: a fade to black holds at 1 indefinitely, and only a
            // finished fade-out clears the flag.
            if (_blackFadeParam.isIncrease) {
                if (delta <= _blackFadeParam.changeTime) {
                    _blackFadeParam.destBlackFactor = delta / _blackFadeParam.changeTime;
                }
                else {
                    _blackFadeParam.destBlackFactor = 1;
                }
            }
            else {
                if (delta <= _blackFadeParam.changeTime) {
                    _blackFadeParam.destBlackFactor = 1 -delta / _blackFadeParam.changeTime;
                }
                else {
                    isBlackFade = false;
                }
            }
        }
    }
    private bool NeedDisable() {
        // True only when every effect flag is false. Any single flag keeps the component running.
        if (!isShowBloom && !isShowGlow && !isQTE && !isBadHurt && !isDeadGray && !isBlackFade && !isGlobalDark&& !isBlur) {
            return true;
        }
        return false;
    }
    

    private void OnEnable() {
       
    }
    private void OnDisable() {
        
    }
    private void OnDestroy() {
        Release();
    }
    /// <summary>
    /// Destroys each material that was created and nulls its field, so a later property access or
    /// support check builds a fresh one.
    /// </summary>
    private void Release() {
        if (m_blackFadeMaterial != null) {
            Destroy(m_blackFadeMaterial);
            m_blackFadeMaterial = null;
        }
        if (m_badHurtMaterial != null) {
            Destroy(m_badHurtMaterial);
            m_badHurtMaterial = null;
        }
        if (m_deadMaterial != null) {
            Destroy(m_deadMaterial);
            m_deadMaterial = null;
        }
        if (m_qteMaterial != null) {
            Destroy(m_qteMaterial);
            m_qteMaterial = null;
        }
        if (m_CompositeMaterial != null) {
            Destroy(m_CompositeMaterial);
            m_CompositeMaterial = null;
        }
        if (m_BlurMaterial != null) {
            Destroy(m_BlurMaterial);
            m_BlurMaterial = null;
        }
        if (m_DownsampleMaterial != null) {
            Destroy(m_DownsampleMaterial);
            m_DownsampleMaterial = null;
        }
        if (m_BloomBlurMaterial != null) {
            Destroy(m_BloomBlurMaterial);
            m_BloomBlurMaterial = null;
        }
        
        if (m_BloomFilterMaterial != null) {
            Destroy(m_BloomFilterMaterial);
            m_BloomFilterMaterial = null;
        }
        if (m_DownsampleBloomMaterial != null) {
            Destroy(m_DownsampleBloomMaterial);
            m_DownsampleBloomMaterial = null;
        }
        if (m_SimpleBlurMaterial != null) {
            Destroy(m_SimpleBlurMaterial);
            m_SimpleBlurMaterial = null;
        }

    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination) {
        // Copies the frame unchanged when nothing is active. This guards the frame before Update
        // gets to disable the component.
        if (NeedDisable()) {
            Graphics.Blit(source, destination);
            return;
        }
        // Priority order: QTE, then gray, then black fade, then hurt, then blur. Only the first
        // one that is active and supported is drawn, so while dying during a black fade, only the
        // gray shows.
        if (isQTE && IsQTESupported()) {
            // Moves the scaled texture window onto the current cell of the 4 by 2 sheet.
            qteMaterial.SetTextureOffset("_ControlTex", _qteParam.offsetArray[_qteParam.aniIndex]);
            Graphics.Blit(source, destination, qteMaterial);
            return;
        }
        if (isDeadGray && IsDeadSupported()) {
            deadMaterial.SetFloat("_GrayFactor", _deadParam.destGrayFactor);
            Graphics.Blit(source, destination, deadMaterial);
            return;
        }
        if (isBlackFade && IsBlackFadeSupported()) {
            blackFadeMaterial.SetFloat("_blackFactor", _blackFadeParam.destBlackFactor);
            Graphics.Blit(source, destination, blackFadeMaterial);
            return;
        }
        if (isBadHurt && IsBadHurtSupported()) {
            // The hurt overlay takes no per-frame values. It relies on the _BloodTex set by the
            // load callback in Start.
            Graphics.Blit(source, destination, badHurtMaterial);
            return;
        }
        if (isBlur && isBlurSupported()) {
            SimpleBlurMaterial.SetFloat("_BlurRadius", BlurRadius);
            Graphics.Blit(source, destination, SimpleBlurMaterial);
            return;
        }
        // Reached when flags are set but none of the effects above is drawn, for example when only
        // global darkening is active, which works through fog and the global shader value rather
        // than a blit.
        Graphics.Blit(source, destination);
    }

    private RenderTextureFormat GetRightFormat() {
        // Prefers ARGBInt where the device supports it as a render texture format; otherwise it
        // falls back to Default.
        if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBInt)) {
            return RenderTextureFormat.ARGBInt;
        }
        return RenderTextureFormat.Default;
    }
}
