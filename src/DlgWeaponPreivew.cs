/*
 * Shows a rotatable 3D preview of a weapon model, plus its enhancement effect for a given level,
 * in the shared UI viewport. RefreshUIByWeapon or RefreshUIByHorcrux works out the model paths,
 * and SetWeaponModelPath loads them asynchronously into _weapon1 (the right or single slot) and
 * _weapon2 (the left slot). ShowEffect separately requests the effect and distortion textures for
 * the level's enhancement setting and raises _waitForLoadEffect. Tick polls each frame until those
 * textures and the needed weapon objects exist, then attaches the effects once. Close destroys the
 * effects and releases each asset callback by its stored resource name, so every name field must
 * stay in step with its request.
 */
using UnityEngine;
using System;
using BelraVex;


public class DlgWeaponPreivew : Dlg3DViewPort
{

    public GameObject _rotateCollider;

    public Transform _modelRoot_single;
    public Transform _modelRoot_Dancer;
    public Transform _modelDoubleRoot;
    public Transform _modelRoot_left;
    public Transform _modelRoot_right;
    public Transform _modelParent;


    /// <summary>
    /// _weapon1 holds the right-hand or single weapon instance and _weapon2 the left-hand one;
    /// SetWeaponModelPath destroys an instance before its path changes.
    /// </summary>
    private GameObject _weapon1 = null;
    private GameObject _weapon2 = null;

    /// <summary>
    /// Scale and vertical offset applied to each weapon after it is parented; the Refresh methods
    /// set them before any load starts, so the load callbacks see the new values.
    /// </summary>
    private float mScale = 1.0f;


    /// <summary>
    /// Each Refresh method zeroes the other id when it switches source, so a later call with the
    /// old id counts as a change and reloads the model.
    /// </summary>
    private uint _weaponTid;
	private uint mHorcruxId = 0;

	/// <summary>
	/// Resource names of the enhancement textures requested for each side; they are also the keys
	/// for ReleaseAssetCallback, and an empty name means nothing is held for that slot.
	/// </summary>
	private string _weaponEffectTexResNameL = string.Empty;
	private string _weaponEffectTexResNameR = string.Empty;
	private string _weaponDistortTexResNameL = string.Empty;
	private string _weaponDistortTexResNameR = string.Empty;

	/// <summary>
	/// Model paths currently loaded or loading; SetWeaponModelPath compares new paths against them
	/// to skip reloads, and Close releases callbacks by them.
	/// </summary>
	private string _weaponResPathL = string.Empty;
	private string _weaponResPathR = string.Empty;

    /// <summary>
    /// Enhancement level whose effects are shown; ShowEffect does nothing when asked for the same
    /// level again.
    /// </summary>
    private int _effectLV;
    /// <summary>
    /// Filled by reference inside HandelWeaponEnhanceData, destroyed on every level change and in
    /// Close.
    /// </summary>
    private BelraVex.UEEffect _weaponEnhanceEffect1 = null;
    private BelraVex.UEEffect _weaponEnhanceEffect2 = null;

    /// <summary>
    /// Set by the texture load callbacks; null means the texture has not arrived, which keeps
    /// IsWeaponEnhanceTexResReady false.
    /// </summary>
    private Texture _weaponEffectTexL;
    private Texture _weaponEffectTexR;
    private Texture _weaponDistortTexL;
    private Texture _weaponDistortTexR;

    /// <summary>
    /// Setting for (profession, _effectLV); IsWeaponEnhanceTexResReady dereferences it and relies
    /// on it being non-null whenever _waitForLoadEffect is true, which ShowEffect guarantees.
    /// </summary>
    private UEWeaponEnhanceConf.WeaponEnhanceSetting _settingData;

	/// <summary>
	/// Raised by ShowEffect when a setting exists and cleared by Tick once the effects are
	/// attached, so they are applied only once per level.
	/// </summary>
	private bool _waitForLoadEffect;

	/// <summary>
	/// Taken from the host player in OnInit; the setters can override them. Gender 0 selects the
	/// male model files.
	/// </summary>
	private int profession;
	private int gender;

    /// <summary>
    /// When true, ShowWeapon skips the left model, and the right model is parented under
    /// _modelRoot_single whatever the profession.
    /// </summary>
    private bool _forceSingleWeapon;

    private float mOffset = 0.0f;

    public DlgWeaponPreivew()
    {

    }
	public override void OnInit()
	{
		base.OnInit ();

		// SetRotateOnDrag runs only once profession is read, because the spin target depends on
		// it.
		UEHostPlayer host = UEGlobal.GetHostPlayer();
		if (host != null)
		{
			profession = host.Profession;
			gender = host.Gender;
			SetRotateOnDrag ();
		}
	}
	protected override void OnEnable()
	{
		base.OnEnable ();
		InitViewPort ();
		// The two single-bit masks are distinct, so adding them equals OR-ing: while enabled, the
		// viewport camera renders only the PLAYER and UI layers, and OnDisable restores it.
		DlgRoot.Instance.Camera3DViewport.cullingMask = (1 << (int)UEConfig.FigureLayer.PLAYER) + (1 << (int)UEConfig.FigureLayer.UI);
	}
	protected override void OnDisable()
	{
		base.OnDisable ();
        DlgRoot.Instance.Reset3DViewCam();
    }
    

	public override void OnClose()
	{
		base.OnClose ();
	}

	protected  override  void Tick()
	{
		base .Tick ();

		// Effects are attached only after both kinds of async load have finished, textures and
		// weapon objects, whichever arrives last; the branch depends on whether the profession is
		// dual-wield.
		if (_waitForLoadEffect && IsWeaponEnhanceTexResReady())
		{
			// single weapon
			if (!UEPlayerUtil.DoHaveDoubleWeapon(profession) && _weapon1 != null)
			{
				if (_settingData != null)
				{
                    UEPlayerUtil.HandelWeaponEnhanceData(_weapon1, profession, _weaponEffectTexR, _weaponDistortTexR, _settingData.RightWeapon, _effectLV, ref _weaponEnhanceEffect1, ref _weaponEnhanceEffect2);
					_waitForLoadEffect = false;
				}
			}
			// double wepaon
			else if (UEPlayerUtil.DoHaveDoubleWeapon(profession) && _weapon1 != null && _weapon2 != null)
			{
				if (_settingData != null)
				{
                    // The left weapon gets the left textures and the LeftWeapon setting, and its
                    // call passes the two effect references in the opposite order from the
                    // right-weapon call.
                    UEPlayerUtil.HandelWeaponEnhanceData(_weapon1, profession, _weaponEffectTexR, _weaponDistortTexR, _settingData.RightWeapon, _effectLV, ref _weaponEnhanceEffect1, ref _weaponEnhanceEffect2);
                    UEPlayerUtil.HandelWeaponEnhanceData(_weapon2, profession, _weaponEffectTexL, _weaponDistortTexL, _settingData.LeftWeapon, _effectLV, ref _weaponEnhanceEffect2, ref _weaponEnhanceEffect1);
					_waitForLoadEffect = false;
				}
			}
		}
	}

	/// <summary>
	/// Only stores the value; the spin target and any loaded weapons change only on the next
	/// SetRotateOnDrag call or model load.
	/// </summary>
	public void SetProfession(int prof)
	{
		profession = prof;
	}

	public void SetGender(int gender)
	{
		this.gender = gender;
	}
    
    /// <summary>
    /// Resetting to level 0 before switching weapon makes the later ShowEffect(lv) see a change.
    /// Example: level 5 shown, new weapon at level 5, so ShowEffect(0) clears it and ShowEffect(5)
    /// rebuilds the effects for the new model.
    /// </summary>
    public void RefreshUIByWeapon(uint weaponTid, int lv, float scale = 1.0f, float yoffset = 0.0f, bool forceSingle = false)
    {
        _forceSingleWeapon = forceSingle;
        SetScale(scale);
        SetYOffset(yoffset);

        if (_weaponTid != weaponTid)
        {
            ShowEffect(0);
            mHorcruxId = 0;
            ShowWeapon(weaponTid);
        }

        ShowEffect(lv);
    }

	/// <summary>
	/// Same flow as RefreshUIByWeapon, but the model paths come from the host horcrux manager; if
	/// that manager is missing, both paths stay empty and the loaded models are cleared.
	/// </summary>
	public void RefreshUIByHorcrux(uint horcruxId, int lv, float scale = 1.0f, float yoffset = 0.0f, bool forceSingle = false)
	{
        _forceSingleWeapon = forceSingle;
		SetScale (scale);
        SetYOffset(yoffset);

		if (mHorcruxId != horcruxId)
		{
			ShowEffect(0);
			mHorcruxId = horcruxId;
			_weaponTid = 0;
			string modelPath = string.Empty;
			string modelPathL = string.Empty;
			UEHostHorcrux man = UEGlobal.GetHostHorcruxMan();
			if(man != null)
			{
				man.GetHostModelPath(mHorcruxId, ref modelPath, ref modelPathL);
			}

			// For a single-weapon profession the first path is blanked, so only the second path is
			// loaded, into the _weapon1 slot.
			if (!UEPlayerUtil.DoHaveDoubleWeapon(profession))
			{
				modelPath = string.Empty;
			}
			SetWeaponModelPath(modelPath, modelPathL);
		}

		ShowEffect(lv);
	}

    private void ShowWeapon(uint weaponTid)
    {
        if (_weaponTid != weaponTid)
        {
            _weaponTid = weaponTid;

            EQUIPMENT_ESSENCE equipEssence = UEDataUtil.GetEquipEssence(_weaponTid);
            if (equipEssence != null)
            {
                // The essence picks the male or female model file ids by gender; the data manager
                // turns each id into a loadable path.
                uint fileid = gender == 0 ? equipEssence.file_model_male : equipEssence.file_model_female;
                // These locals shadow the path fields of the same name; the fields change only
                // inside SetWeaponModelPath, which compares these new paths against them.
                string _weaponResPathR = UEGlobal.GetDataMan().GetPathByID(fileid);

                string _weaponResPathL = string.Empty;
                if (UEPlayerUtil.DoHaveDoubleWeapon(profession) && !_forceSingleWeapon)
                {
                    uint fileidLeft = gender == 0 ? equipEssence.file_model_male_l : equipEssence.file_model_female_l;
                    _weaponResPathL = UEGlobal.GetDataMan().GetPathByID(fileidLeft);
                }

                SetWeaponModelPath(_weaponResPathL, _weaponResPathR);

            }

        }
    }

	/// <summary>
	/// Each side is handled on its own: a changed path destroys the old instance and stores the new
	/// path, and an empty path just leaves that side cleared.
	/// </summary>
	private void SetWeaponModelPath(string modelPathL, string modelPathR)
	{
		if (modelPathR != _weaponResPathR)
		{
			if (this._weapon1 != null){
                UEMonoTools.Destroy(this._weapon1, false);
                this._weapon1 = null;
			}

			_weaponResPathR = modelPathR;
			// A load starts only for a non-empty path when the UI model type may be loaded;
			// otherwise the slot stays empty.
			if (!string.IsNullOrEmpty(_weaponResPathR) && UEGlobal.CanLoadUIModel(UEConfig.UIModelID.WEPON_FLASH))
			{
				BelraVexRoot.ResMgr.GetAsset(_weaponResPathR, GetWeaponObjCallBackR, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
			}
		}
		
		if (modelPathL != _weaponResPathL)
		{
			if (this._weapon2 != null)
			{
                UEMonoTools.Destroy(this._weapon2, false);
                this._weapon2 = null;
			}

			_weaponResPathL = modelPathL;
			if (!string.IsNullOrEmpty(_weaponResPathL) && UEGlobal.CanLoadUIModel(UEConfig.UIModelID.WEPON_FLASH))
			{
				BelraVexRoot.ResMgr.GetAsset(_weaponResPathL, GetWeaponObjCallBackL, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
			}
		}
	}

	/// <summary>
	/// SetWeaponObj resets scale and position, so mScale and mOffset must be applied after it;
	/// without a left root the instance keeps its default transform.
	/// </summary>
	void GetWeaponObjCallBackL(string resName, System.Object res)
	{
		this._weapon2 = UEMonoTools.Instantiate(res as UnityEngine.Object) as GameObject;

		if(this._weapon2 != null && _modelRoot_left != null)
		{
			this.SetWeaponObj(this._weapon2, _modelRoot_left.transform);
            _weapon2.transform.localScale = Vector3.one * mScale;
            _weapon2.transform.localPosition = new Vector3(0.0f, mOffset, 0.0f);
		}
	}

	void GetWeaponObjCallBackR(string resName, System.Object res)
	{
		this._weapon1 = UEMonoTools.Instantiate(res as UnityEngine.Object) as GameObject;

		if(this._weapon1 != null)
		{
            // Parent choice: a dual-wield profession uses _modelRoot_right, the PROF_MUSE
            // profession uses _modelRoot_Dancer, and anything else, or a forced single weapon,
            // uses _modelRoot_single.
            if (UEPlayerUtil.DoHaveDoubleWeapon(profession) && !_forceSingleWeapon)
            {
				if (_modelRoot_right != null)
				{
					this.SetWeaponObj(this._weapon1, _modelRoot_right.transform);
				}
			}
			else if (profession == (int)PROFESSION_TYPE.PROF_MUSE && !_forceSingleWeapon)
			{
				if (_modelRoot_Dancer != null)
				{
					this.SetWeaponObj(this._weapon1, _modelRoot_Dancer.transform);
				}
			}
			else
			{
				if (_modelRoot_single != null)
				{
					this.SetWeaponObj(this._weapon1, _modelRoot_single.transform);
				}
            }
            // Applied even when no root was found, after SetWeaponObj reset the transform to
            // identity and unit scale.
            _weapon1.transform.localScale = Vector3.one * mScale;
            _weapon1.transform.localPosition = new Vector3(0.0f, mOffset, 0.0f);
		}
	}

	/// <summary>
	/// Reparents first and then resets local position, rotation and scale, so the weapon sits
	/// exactly at the root's pivot.
	/// </summary>
	private void SetWeaponObj(GameObject weapon, Transform root)
	{
		weapon.transform.parent = root;

		weapon.transform.localPosition = Vector3.zero;
		weapon.transform.localRotation = Quaternion.identity;
		weapon.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Destroys both effects, fetches the setting for the new level, and requests each side's
	/// textures. A null setting clears the wait flag, so Tick attaches nothing.
	/// </summary>
	private void ShowEffect(int lv)
	{
        if (_effectLV != lv)
        {
            _effectLV = lv;
            if (_weaponEnhanceEffect1 != null)
            {
                _weaponEnhanceEffect1.Destroy();
                _weaponEnhanceEffect1 = null;
            }
            if (_weaponEnhanceEffect2 != null)
            {
                _weaponEnhanceEffect2.Destroy();
                _weaponEnhanceEffect2 = null;
            }

            // The setting is looked up by the stored profession, so a profession change shows only
            // on the next level change.
            _settingData = UEGlobal.GetWeaponEnhanceSetting(profession, _effectLV);

            if(_settingData != null)
            {
                if(_settingData.LeftWeapon != null)
                {
                    string texResNameL = "Texture&TexForWeapon&" + _settingData.LeftWeapon.effectTex;
                    string distortTexResNameL = "Texture&TexForWeapon&" + _settingData.LeftWeapon.distortTex;

                    // An unchanged name keeps the texture already loaded. A new name releases the
                    // old callback first, then nulls the texture so the readiness check waits for
                    // the new one.
                    if (!_weaponEffectTexResNameL.Equals(texResNameL))
                    {
                        if (!string.IsNullOrEmpty(_weaponEffectTexResNameL))
                        {
                            BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponEffectTexResNameL, GetWeaponEffectTexCallBackL);
                            _weaponEffectTexResNameL = string.Empty;
                        }

                        _weaponEffectTexL = null;
                        _weaponEffectTexResNameL = texResNameL;

                        BelraVexRoot.ResMgr.GetAsset(_weaponEffectTexResNameL, GetWeaponEffectTexCallBackL,
                            LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
                    }
                    if (!_weaponDistortTexResNameL.Equals(distortTexResNameL))
                    {
                        if (!string.IsNullOrEmpty(_weaponDistortTexResNameL))
                        {
                            BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponDistortTexResNameL, GetWeaponDistortTexCallBackL);
                            _weaponDistortTexResNameL = string.Empty;
                        }

                        _weaponDistortTexL = null;
                        _weaponDistortTexResNameL = distortTexResNameL;

                        BelraVexRoot.ResMgr.GetAsset(_weaponDistortTexResNameL, GetWeaponDistortTexCallBackL,
                            LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
                    }
                }

                if (_settingData.RightWeapon != null)
                {
                    string texResNameR = "Texture&TexForWeapon&" + _settingData.RightWeapon.effectTex;
                    string distortTexResNameR = "Texture&TexForWeapon&" + _settingData.RightWeapon.distortTex;

                    if (!_weaponEffectTexResNameR.Equals(texResNameR))
                    {
                        if (!string.IsNullOrEmpty(_weaponEffectTexResNameR))
                        {
                            BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponEffectTexResNameR, GetWeaponEffectTexCallBackR);
                            _weaponEffectTexResNameR = string.Empty;
                        }

                        _weaponEffectTexR = null;
                        _weaponEffectTexResNameR = texResNameR;

                        BelraVexRoot.ResMgr.GetAsset(_weaponEffectTexResNameR, GetWeaponEffectTexCallBackR,
                            LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
                    }
                    if (!_weaponDistortTexResNameR.Equals(distortTexResNameR))
                    {
                        if (!string.IsNullOrEmpty(_weaponDistortTexResNameR))
                        {
                            BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponDistortTexResNameR, GetWeaponDistortTexCallBackR);
                            _weaponDistortTexResNameR = string.Empty;
                        }

                        _weaponDistortTexR = null;
                        _weaponDistortTexResNameR = distortTexResNameR;

                        BelraVexRoot.ResMgr.GetAsset(_weaponDistortTexResNameR, GetWeaponDistortTexCallBackR,
                            LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
                    }
                }

                // Raised even when no texture request was made, so Tick can attach effects on the
                // next frame from textures already held.
                _waitForLoadEffect = true;
            }
            else
            {
                _waitForLoadEffect = false;
            }
        }
	}

	/// <summary>
	/// Strips MeshColliders from the children so drags land on _rotateCollider's BoxCollider, then
	/// points SpinWithMouse at the root matching the profession.
	/// </summary>
	public void SetRotateOnDrag()
	{
		UEMonoTools.RemoveComponentsInChildren<MeshCollider>(gameObject, false, true);
        
		if (_rotateCollider.GetComponent<BoxCollider>() == null)
		{
            UELogMan.LogError("_rotateCollider.GetComponent<BoxCollider>() == null", LoggerFile.LF_DEFAULT);
        }
        
		if (_rotateCollider != null)
		{
			SpinWithMouse spin = UEMonoTools.GetOrAddComponent<SpinWithMouse>(_rotateCollider);
			// Same profession rule as the weapon parenting, except that _forceSingleWeapon is not
			// considered here.
			if (UEPlayerUtil.DoHaveDoubleWeapon(profession))
			{
				spin.target = _modelDoubleRoot.transform;
			}
			else if (profession == (int)PROFESSION_TYPE.PROF_MUSE)
			{
				spin.target = _modelRoot_Dancer.transform;
			}
			else
			{
				spin.target = _modelRoot_single.transform;
			}
		}
	}

	/// <summary>
	/// A null result is ignored, so the texture stays null and the readiness check keeps waiting
	/// for that slot.
	/// </summary>
	void GetWeaponEffectTexCallBackL(string resName, System.Object res)
	{
		if (res != null)
		{
			this._weaponEffectTexL = res as Texture;
		}
	}

	void GetWeaponEffectTexCallBackR(string resName, System.Object res)
	{
		if (res != null)
		{
			this._weaponEffectTexR = res as Texture;
		}
		
	}

	void GetWeaponDistortTexCallBackL(string resName, System.Object res)
	{
		if (res != null)
		{
			this._weaponDistortTexL = res as Texture;
		}
	}

	void GetWeaponDistortTexCallBackR(string resName, System.Object res)
	{
		if (res != null)
		{
			this._weaponDistortTexR = res as Texture;
		}
	}

	/// <summary>
	/// A slot whose texture name is empty needs no texture. Example: LeftWeapon with effectTex set
	/// and distortTex empty is ready once _weaponEffectTexL arrives.
	/// </summary>
	private bool IsWeaponEnhanceTexResReady()
	{
		if (_settingData.LeftWeapon != null)
		{
			if (!string.IsNullOrEmpty(_settingData.LeftWeapon.effectTex)
			    && _weaponEffectTexL == null)
			{
				return false;
			}
			
			if (!string.IsNullOrEmpty(_settingData.LeftWeapon.distortTex)
			    	&& _weaponDistortTexL == null)
			{
				return false;
			}
		}

		// The right side is checked only when its effectTex is non-empty, so a right distortion
		// texture alone is not waited for.
		if (_settingData.RightWeapon != null && !string.IsNullOrEmpty(_settingData.RightWeapon.effectTex))
        {
			if (!string.IsNullOrEmpty(_settingData.RightWeapon.effectTex)
			    && _weaponEffectTexR == null)
			{
				return false;
			}
			
			if (!string.IsNullOrEmpty(_settingData.RightWeapon.distortTex)
			    	&& _weaponDistortTexR == null)
			{
				return false;
			}
		}

		return true;
	}

    private void SetScale(float scale)
    {
        mScale = scale;
    }

    private void SetYOffset(float yoffset)
    {
        mOffset = yoffset;
    }

	/// <summary>
	/// Releases every pending callback by its stored name and empties the names, so later
	/// ShowEffect or SetWeaponModelPath calls treat all slots as new.
	/// </summary>
	public override void Close ()
	{
		base.Close ();

		if (_weaponEnhanceEffect1 != null)
		{
			_weaponEnhanceEffect1.Destroy();
		}

		if (_weaponEnhanceEffect2 != null)
		{
			_weaponEnhanceEffect2.Destroy();
		}

		if (!string.IsNullOrEmpty(_weaponEffectTexResNameL))
		{
			BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponEffectTexResNameL, GetWeaponEffectTexCallBackL);
			_weaponEffectTexResNameL = string.Empty;
		}

		if (!string.IsNullOrEmpty(_weaponEffectTexResNameR))
		{
			BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponEffectTexResNameR, GetWeaponEffectTexCallBackR);
			_weaponEffectTexResNameR = string.Empty;
		}
	
		if (!string.IsNullOrEmpty(_weaponDistortTexResNameL))
		{
			BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponDistortTexResNameL, GetWeaponDistortTexCallBackL);
			_weaponDistortTexResNameL = string.Empty;
		}

		if (!string.IsNullOrEmpty(_weaponDistortTexResNameR))
		{
			BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponDistortTexResNameR, GetWeaponDistortTexCallBackR);
			_weaponDistortTexResNameR = string.Empty;
		}

		if(!string.IsNullOrEmpty(_weaponResPathL))
		{
			BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponResPathL, GetWeaponObjCallBackL);
			_weaponResPathL = string.Empty;
		}

		if(!string.IsNullOrEmpty(_weaponResPathR))
		{
			BelraVexRoot.ResMgr.ReleaseAssetCallback(_weaponResPathR, GetWeaponObjCallBackR);
			_weaponResPathR = string.Empty;
		}
        DlgRoot.Instance.Reset3DViewCam();
    }
}
