/*
 * Static helpers turn profession, gender, branch and rank numbers into asset paths, localization
 * keys and icon names. They also answer questions about the host's current map by comparing the
 * current world's InstanceID with the dungeon ID range, the chaos maze layer table and the current
 * dungeon's type. Most lookups read global state through UEGlobal and UEDataUtil and fall back to
 * false, 0, null or an empty string when a world, config or entry is missing.
 * HandelWeaponEnhanceData drives the weapon enhancement display: it edits the weapon material
 * first, then replaces the bound effects kept in the caller's ref slots.
 */
using BelraVex;
using UnityEngine;



public class UEPlayerUtil
{
    public const float PITCH_ANG_WING = 0.6981317f; // 秒除以40度
    public const float PUSH_PITCH_VEL_WING = 1.3962634f;    // 2倍 PITCH_ANG_WING

	// 两个副本 比较特殊 否则会出现chara表格修改错误
	private const int DUNGEON_INSTANCE_ID_BEGIN = 101;
	/// <summary>
	/// These are the bounds of the inclusive range used by IsDungeonInstanceId, so 101 and 500
	/// count as dungeons while 100 and 501 do not; IsHostInInstance and the PvE, PvP and newbie
	/// checks all build on this range.
	/// </summary>
	private const int DUNGEON_INSTANCE_ID_END	= 500;

    public static string GetPlayerModelPath(int gender, int prof)
    {
        // Gender 0 selects the male folder and any other value the female one. Professions outside
        // 1 to 6 leave the body name empty, so gender 0 with prof 7 gives
        // Model&Player&base&male&body&.mod. Path segments are joined with '&'.
        string genderPath = gender == 0 ? "male" : "female";
        string profPath = string.Empty;

        switch (prof)
        {
            case 1:
                profPath = "Warrior";
                break;
            case 2:
                profPath = "Demon";
                break;
            case 3:
                profPath = "Mage";
                break;
            case 5:
                profPath = "Archer";
                break;
            case 4:
                profPath = "Dancer";
                break;
            case 6:
                profPath = "Duelist";
                break;
        }
        return string.Format("Model&Player&base&{0}&body&{1}.mod", genderPath, profPath);
    }

    public static string GetProfessionName(int prof)
    {
        // The GetProfChar result is used as the localization key, so prof 3 looks up MAGE.
        return UEGlobal.GetString(GetProfChar(prof));
    }

    public static string GetLineDesc(int line)
    {
        return string.Format(UEGlobal.GetString("ROLE_LINE"), line);
    }

    public static string GetProfChar(int prof)
    {
        // Prof 0 maps to INVALID and any unlisted id returns null, unlike GetPlayerModelPath,
        // which falls back to an empty name.
        string str = null;
        switch (prof)
        {
            case 0:
                str = "INVALID";
                break;
            case 1:
                str = "WARRIOR";
                break;
            case 2:
                str = "DEMON";
                break;
            case 3:
                str = "MAGE";
                break;
            case 5:
                str = "ARCHER";
                break;
            case 4:
                str = "DANCER";
                break;
            case 6:
                str = "DUELIST";
                break;
        }
        return str;
    }

    public static string GetRealBranchName(int prof, int branch)
    {
        // The branch number is first turned into the profession's actual branch. For example, prof
        // 3 with branch 1 gives BRANCH_FIRE and the name FIRE. An unknown prof, or a branch other
        // than 1 or 2, yields -1 and so null. BRANCH_LIGHT is named BRIGHT.
        int realBranch = GetProfRealBranch(prof, branch);

        string str = null;
        switch (realBranch)
        {
            case (int)BRANCH.BRANCH_WATER:
                str = "WATER";
                break;
            case (int)BRANCH.BRANCH_FIRE:
                str = "FIRE";
                break;
            case (int)BRANCH.BRANCH_WIND:
                str = "WIND";
                break;
            case (int)BRANCH.BRANCH_LIGHT:
                str = "BRIGHT";
                break;
            case (int)BRANCH.BRANCH_DARK:
                str = "DARK";
                break;
            default:
                break;
        }
        return str;
    }

    public static string GetGenderName(int gender)
    {
        return gender == 0 ? UEGlobal.GetString("GENDER_MALE") : UEGlobal.GetString("GENDER_FEMALE");
    }

    

    public static string GetGenderIconName(int gender)
    {
        return gender == 0 ? "appearance_male_btn_down" : "appearance_female_btn_down";
    }

    

    public static int GetProfGenderOpenState(int prof,int gender)
    {
        // Returns roleInfo.open for this profession and gender pair. It returns 0 when the config
        // or the entry is missing, so callers see a missing entry the same way as an entry whose
        // open is 0.
        UELoginRoleConf roleConf = UEXmlConfigMan.GetInstance().GetConfig<UELoginRoleConf>(UEXmlConfigMan.ConfigType.LoginRole);
        if (roleConf == null)
        {
            return 0;
        }
        UELoginRoleConf.CreateRoleInfo roleInfo = roleConf.GetCreateRoleInfo(prof,gender);
        if (roleInfo == null)
        {
            return 0;
        }
        return roleInfo.open;
    }

    public static int GetProfRealBranch(int prof,int branch)
    {
        // Each profession owns two branch slots: branch 1 returns the first slot and branch 2 the
        // second, whatever the variable names say. For example, prof 1 gives BRANCH_WIND for 1 and
        // BRANCH_LIGHT for 2. Both slots stay -1 for prof 0 or an unlisted prof.
        int waterBranch = -1;
        int fireBranch = -1;

        switch (prof)
        {
            case 0:
                break;
            case 1:
                waterBranch = (int)BRANCH.BRANCH_WIND;
                fireBranch = (int)BRANCH.BRANCH_LIGHT;
                break;
            case 2:
                waterBranch = (int)BRANCH.BRANCH_DARK;
                fireBranch = (int)BRANCH.BRANCH_FIRE;
                break;
            case 5:
                waterBranch = (int)BRANCH.BRANCH_WATER;
                fireBranch = (int)BRANCH.BRANCH_WIND;
                break;
            case 3:
                waterBranch = (int)BRANCH.BRANCH_FIRE;
                fireBranch = (int)BRANCH.BRANCH_WATER;
                break;
            case 4:
                waterBranch = (int)BRANCH.BRANCH_LIGHT;
                fireBranch = (int)BRANCH.BRANCH_DARK;
                break;
            case 6:
                waterBranch = (int)BRANCH.BRANCH_WIND;
                fireBranch = (int)BRANCH.BRANCH_FIRE;
                break;
        }

        if (branch == 1)
        {
            return waterBranch;
        }
        if (branch == 2)
        {
            return fireBranch;
        }
        // Any branch value other than 1 or 2 returns -1 for every profession.
        return -1;
    }

    public static float GetMoveActPlaySpeed(float speed, bool fighting)
    {
        // Stays 1.0 when the special ID config is missing.
        float res = 1.0f;

        SPECIAL_ID_CONFIG specailConfig = UEDataUtil.GetSpecialIDConfig();
        if (specailConfig == null)
        {
            return res;
        }

        // The animation rate is the actual speed divided by the configured run speed for the
        // current mode. For example, speed 9 against playerRunSpeed 6 out of combat gives 1.5. The
        // result then goes through UEMathUtil.ClampFloor with 0.5.
        if (fighting)
        {
            res = speed / specailConfig.playerBattleRunSpeed;
        }
        else
        {
            res = speed / specailConfig.playerRunSpeed;
        }
        UEMathUtil.ClampFloor(ref res, 0.5f);
        return res;
    }

    public static bool IsSpecialMapNeedToClearPlatformInfoOnJumpTo(int instanceId)
    {
        // Only chaos maze layer maps qualify; every other instance returns false.
        if (IsChaosMazeMapId(instanceId))
        {
            return true;
        }

        return false;
    }

    public static bool IsHostInSpecialMapForbidShowTaskFinish()
    {
        // Gives the same answer as IsHostInChaosMazeMap.
        if (UEGlobal.GetCurWorld() != null)
        {
            return IsChaosMazeMapId(UEGlobal.GetCurWorld().InstanceID);
        }
        return false;
    }

    public static bool IsDungeonInstanceId(int instanceId)
    {
        return instanceId >= DUNGEON_INSTANCE_ID_BEGIN && instanceId <= DUNGEON_INSTANCE_ID_END;
    }

    public static bool IsHostInInstance()
    {
        if (UEGlobal.GetCurWorld() != null)
        {
            return IsDungeonInstanceId(UEGlobal.GetCurWorld().InstanceID);
        }
        return false;
    }

    public static bool IsHostInChaosMazeMap()
    {
        if (UEGlobal.GetCurWorld() != null)
        {
            return IsChaosMazeMapId(UEGlobal.GetCurWorld().InstanceID);
        }
        return false;
    }

    public static bool IsHostInChaosMazePvPMap()
    {
        if (UEGlobal.GetCurWorld() == null)
        {
            return false;
        }

        int instanceId = UEGlobal.GetCurWorld().InstanceID;
        // Scans every chaos maze layer and matches the current instance against layers of type 0,
        // skipping null layers. A missing config or layer array gives false.
        CHAOSMAZE_CONFIG mazeConfig = UEDataUtil.GetChaosMazeConfig();
        if (null != mazeConfig && null != mazeConfig.Layers)
        {
            for (int i = 0; i < mazeConfig.Layers.Length; ++i)
            {
                CHAOSMAZE_CONFIG.LayerInfo layerConfig = mazeConfig.Layers[i];
                if (null != layerConfig && 0 == layerConfig.type && layerConfig.tid == instanceId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool IsHostInChaosMazePvEMap()
    {
        if (UEGlobal.GetCurWorld() == null)
        {
            return false;
        }

        int instanceId = UEGlobal.GetCurWorld().InstanceID;
        // Same scan as IsHostInChaosMazePvPMap, but it matches layers of type 1.
        CHAOSMAZE_CONFIG mazeConfig = UEDataUtil.GetChaosMazeConfig();
        if (null != mazeConfig && null != mazeConfig.Layers)
        {
            for (int i = 0; i < mazeConfig.Layers.Length; ++i)
            {
                CHAOSMAZE_CONFIG.LayerInfo layerConfig = mazeConfig.Layers[i];
                if (null != layerConfig && 1 == layerConfig.type && layerConfig.tid == instanceId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool IsChaosMazeMapId(int instanceId)
    {
        // Ignores the layer type, so for a given id it is true whenever either the type 0 or the
        // type 1 check would be.
        CHAOSMAZE_CONFIG mazeConfig = UEDataUtil.GetChaosMazeConfig();
        if (null != mazeConfig && null != mazeConfig.Layers)
        {
            for (int i = 0; i < mazeConfig.Layers.Length; ++i)
            {
                CHAOSMAZE_CONFIG.LayerInfo layerConfig = mazeConfig.Layers[i];
                if (null != layerConfig && layerConfig.tid == instanceId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool IsCanOpenWorldMap(bool isShowNotify = true)
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        UEInstance insConf = UEGlobal.GetInsanceConf();

        // Without a world or instance config the check fails with no notify, even when
        // isShowNotify is true.
        if (curWorld == null || insConf == null)
        {
            return false;
        }

        InstanceInfo info = insConf != null ? insConf.GetInstanceInfo(curWorld.InstanceID) : null;

        UEHomeLandMan homeland = UEGlobal.GetHomelandMan();
        // The homeland check runs before the map path check, so inside a home instance the player
        // gets the home-specific message even if that instance has a map path.
        if (homeland != null && homeland.IsInHomeInstance())
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP_HOME"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        // An instance can show the world map only when its InstanceInfo exists and names a
        // non-empty mapPath.
        if (info == null || string.IsNullOrEmpty(info.mapPath))
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        return true;
    }

    public static bool IsHostInPVEInstance()
    {
        // Also true in the dungeon ID range when no UEDungeon is available, because
        // IsHostInPVPInstance returns false in that case.
        return IsHostInInstance() && !IsHostInPVPInstance();
    }

    public static bool IsHostInNewbieInstance()
    {
        // Needs both the dungeon ID range and a current dungeon of type NEWBIE.
        return IsHostInInstance() && UEGlobal.GetDungeon() != null && UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.NEWBIE;
    }

    public static bool IsHostInPVPInstance()
    {
        if (!IsHostInInstance())
        {
            return false;
        }

        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon == null)
        {
            return false;
        }
        // Only these four dungeon types count as PvP; any other type inside the ID range, NEWBIE
        // included, makes IsHostInPVEInstance true.
        if (dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3 ||
            dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE ||
            dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR ||
            dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM)
        {
            return true;
        }
        return false;
    }
    public static bool IsHostInLeagueWarRegion()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        if (world != null)
        {
            // Delegates to the world and is false when there is no current world.
            return world.IsInLeagueWarRegion();
        }
        return false;
    }

    public static string GetHeadIcon(int prof, int gender) 
    {
        // Returns the icon name from the login role config, or an empty string when the config or
        // the entry is missing.
        UELoginRoleConf roleConf = UEXmlConfigMan.GetInstance().GetConfig<UELoginRoleConf>(UEXmlConfigMan.ConfigType.LoginRole);
        if (roleConf != null)
        {
            UELoginRoleConf.CreateRoleInfo roleInfo = roleConf.GetCreateRoleInfo(prof,gender);
            if (roleInfo != null)
            {
                return roleInfo.icon;
            }
        }
        return string.Empty;
    }

    // 获取武器特效父节点名称
    public static string GetProfWeaponEffectParentName(int prof)
    {
        // Only the demon uses CC_Weapon here. HandelWeaponEnhanceData also picks CC_Weapon for the
        // duelist without calling this method.
        if (prof == (int)PROFESSION_TYPE.PT_DEMON)
        {
            return "CC_Weapon";
        }
        return "CC_Base";
    }

    // 更新武器特效
    public static void HandelWeaponEnhanceData(GameObject weaponObj,int prof, Texture effectTex, Texture distortTex, UEWeaponEnhanceConf.SingleWeaponEhance settings, int LV,ref UEEffect effect,ref UEEffect effect2)
    {
        // When the weapon object or the settings are null, nothing changes, including the bound
        // effects.
        if (weaponObj == null || settings == null)
        {
            return;
        }

        // Only the first MeshRenderer found, inactive children included, gets the material change.
        MeshRenderer[] renderers = weaponObj.GetComponentsInChildren<MeshRenderer>(true);
        MeshRenderer renderer = renderers.Length > 0 ? renderers[0] : null;

        //获取武器材质
        if (renderer != null)
        {
            Material mat = renderer.sharedMaterial;
            if (mat != null && mat.shader != null)
            {
                // Only materials whose shader name contains the weapon shader path are edited,
                // because the properties set below belong to that shader. Other shaders are logged
                // and left alone, but the bound effects below are still updated.
                if (mat.shader.name.Contains("UE/Weapon/Weapon") || mat.shader.name.Contains("UE/Weapon/Weapon_cull_off"))
                {
                    // 这里要new出一个新的材质
                    Material newMat = renderer.material;

                    // 如果是武器进阶等级为0级，则重置武器材质显示，否则就设置材质
                    if (LV == 0)
                    {
                        // Reading renderer.material makes Unity give this renderer its own
                        // material copy, so the shared material is not touched. Level 0 clears the
                        // enhancement textures; any other level applies the configured settings.
                        ResetWeaponMaterialData(newMat);
                    }
                    else
                    {
                        SetWeaponMaterialEnhanceData(newMat, settings, effectTex, distortTex);
                    }
                }
                else
                {
                    UELogMan.LogError("weapon shader error! weapon name " + weaponObj.name + " shader is " + mat.shader.name);
                }
            }
            else
            {
                UELogMan.LogError("weapon renderer is null or shader is null!");
            }
        }

        // The profession decides where effects bind. The single-root professions get one effect
        // stored in effect2, and effect is left untouched. The archer gets one effect per bow
        // string root. Any other prof leaves both slots as they are.
        switch (prof)
        {
            case (int)PROFESSION_TYPE.PT_WARRIOR:
            case (int)PROFESSION_TYPE.PT_DEMON:
            case (int)PROFESSION_TYPE.PT_MAGE:
            case (int)PROFESSION_TYPE.PT_DANCER:
            case (int)PROFESSION_TYPE.PT_DUELIST: // 特效只绑定在角色特效节点下
                {
                    // 恶魔和双刀的武器特效根节点有所不同
                    string rootName = "CC_Base";
                    // Demon and duelist bind under CC_Weapon; the other single-root professions
                    // bind under CC_Base.
                    if (prof == (int)PROFESSION_TYPE.PT_DEMON || prof == (int)PROFESSION_TYPE.PT_DUELIST)
                        rootName = "CC_Weapon";

                    Transform effect_root = SyraTixObjectUtil.GetGameObjectTransform(weaponObj, rootName);
                    SetWeaponEffect(effect_root, settings.bindEffectName, ref effect2);
                }
                break;
            case (int)PROFESSION_TYPE.PT_ARCHER: // 特效绑定在两个弓弦上
                {
                    Transform effect_root1 = SyraTixObjectUtil.GetGameObjectTransform(weaponObj, "CC_Base");
                    SetWeaponEffect(effect_root1, settings.bindEffectName, ref effect);

                    // The second archer root is CC_Base001, and both strings use the same
                    // bindEffectName.
                    Transform effect_root2 = SyraTixObjectUtil.GetGameObjectTransform(weaponObj, "CC_Base001");
                    SetWeaponEffect(effect_root2, settings.bindEffectName, ref effect2);
                }
                break;
            default:
                break;
        }

    }

    private static void SetWeaponEffect(Transform effectRoot,string effectPathName,ref UEEffect effect)
    {
        // With no bind root, the existing effect is kept, neither destroyed nor replaced.
        if (effectRoot != null)
        {
            // The previous effect is destroyed before a new one is made, so a replaced effect does
            // not stay loaded. With an empty effectPathName the slot ends up null, which is how an
            // effect is removed.
            if (effect != null)
            {
                effect.Destroy();
                effect = null;
            }

            if (!string.IsNullOrEmpty(effectPathName))
            {
                // The new effect sits under effectRoot, follows its bind point at unit scale and
                // uses the NO_WAITING load type. Its path is the weapon effect prefab folder plus
                // the configured name.
                effect = new UEEffect();
                effect.Parent = effectRoot;
                effect.PathName = "Effect&weapon_shengji&Prefabs&" + effectPathName; // 每个职业的武器特效不同，需读表加载
                effect.LoadType = UEENTITY_LOAD_TYPE.NO_WAITING;
                effect.Visible = true;
                effect.FollowBindPoint = true;
                effect.Scale = Vector3.one;
                effect.Load();
            }
        }
    }

    static void ResetWeaponMaterialData(Material mat)
    {
        if (mat == null)
        {
            return;
        }
        // Only the two textures are cleared; the tint color, distortion floats and weapon tint
        // keep their last values.
        mat.SetTexture("_effectMap", null);
        mat.SetTexture("_NoiseTex", null);
    }

    static void SetWeaponMaterialEnhanceData(Material mat, UEWeaponEnhanceConf.SingleWeaponEhance setting,Texture effectTex, Texture distortTex)
    {
        if (mat == null || setting == null)
        {
            return;
        }
        // Each texture slot gets its own tiling and offset: tilling1 and offset1 for the effect
        // map, tilling2 and offset2 for the noise texture.
        mat.SetTexture("_effectMap", effectTex);
        mat.SetTextureScale("_effectMap", setting.tilling1);
        mat.SetTextureOffset("_effectMap", setting.offset1);
        mat.SetTexture("_NoiseTex", distortTex);
        mat.SetTextureScale("_NoiseTex", setting.tilling2);
        mat.SetTextureOffset("_NoiseTex", setting.offset2);

        // 设置Distort参数
        mat.SetColor("_tintColor", setting.tintColor);
        // strengthX and strengthY feed _ForceX and _ForceY, and speedX and speedY feed _ScrollX
        // and _ScrollY. These names must match the weapon shader's properties.
        mat.SetFloat("_HeatTime", setting.heatTime);
        mat.SetFloat("_ForceX", setting.strengthX);
        mat.SetFloat("_ForceY", setting.strengthY);
        mat.SetFloat("_ScrollX", setting.speedX);
        mat.SetFloat("_ScrollY", setting.speedY);

        // 设置武器染色参数
        mat.SetColor("_weaponTintColor", setting.weaponTintColor);
    }

    public static string GetProfIcon(int prof)
    {
        // Two icon numbers do not follow the prof ids: prof 5 uses Ico_4 and prof 4 uses Ico_5.
        // Prof 0 gives an empty string and any unlisted prof gives null.
        string str = null;
        switch (prof)
        {
            case 0:
                str = string.Empty;
                break;
            case 1:
                str = "Common_Prof_Ico_1";
                break;
            case 2:
                str = "Common_Prof_Ico_2";
                break;
            case 3:
                str = "Common_Prof_Ico_3";
                break;
            case 5:
                str = "Common_Prof_Ico_4";
                break;
            case 4:
                str = "Common_Prof_Ico_5";
                break;
            case 6:
                str = "Common_Prof_Ico_6";
                break;
        }
        return str;
    }

    public static string GetRankSprite(int rank)
    {
        string res = null;
        // Every value other than FIRST, SECOND and THIRD, including out-of-range ones, gets the
        // generic after-third icon.
        if (rank == (int)RANKBANG_RANK.FIRST)
        {
            // 第一名
            res = "common_rank_first_ico";
        }
        else if (rank == (int)RANKBANG_RANK.SECOND)
        {
            // 第二名
            res = "common_rank_second_ico";
        }
        else if (rank == (int)RANKBANG_RANK.THIRD)
        {
            // 第三名
            res = "common_rank_third_ico";
        }
        else
        {
            // 第三名以后
            res = "common_rank_after_ico";
        }
        return res;
    }

    public static bool DoHaveDoubleWeapon(int prof)
    {
        // Demon and duelist are treated as wielding two weapons, the same pair that
        // HandelWeaponEnhanceData binds under CC_Weapon.
        if (prof == (int)PROFESSION_TYPE.PT_DEMON || prof == (int)PROFESSION_TYPE.PT_DUELIST)
        {
            return true;
        }
        return false;
    }

    public static float GetExp(out long curExp, out long needExp)
    {
        // Both outputs stay 0 and the ratio is 0 when the host, config or level table is missing,
        // or when the host level is not a valid index.
        curExp = 0;
        needExp = 0;
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        PLAYER_LEVELEXP_CONFIG levelexpConf = UEDataUtil.GetPlayerLevelExpConfig();

        if (hostPlayer != null && levelexpConf != null && levelexpConf.player_levels != null
             && hostPlayer.Level >= 0 && hostPlayer.Level < levelexpConf.player_levels.Length)
        {
            // The host level indexes player_levels directly, and the ratio is current experience
            // over that level's requirement; for example, 300 of 1200 gives 0.25.
            needExp = levelexpConf.player_levels[hostPlayer.Level].need_exp;
            curExp = hostPlayer.ExtProp.exp;
            return (float)curExp / (float)needExp;
        }

        return 0.0f;
    }

    public static int GetFatigueLevel(int fatigue)
    {
        int level = (int)FATIGUE_LEVEL.REDUCE;
        // A missing config returns REDUCE.
        FATIGUE_CONFIG fatigueConfig = UEDataUtil.GetFatigueConfig();
        if (fatigueConfig == null)
        {
            return level;
        }
        // Walks up from REDUCE while fatigue reaches the current level's fatigue_value, using enum
        // values directly as level_data indices. It stops at the first level whose threshold
        // exceeds fatigue, or at NEVER. For example, with thresholds of 100 at REDUCE and 200 at
        // the next level, fatigue 150 stops one level above REDUCE.
        for (; level < (int)FATIGUE_LEVEL.NEVER && fatigue >= fatigueConfig.level_data[level].fatigue_value; ++level) ;
        return level;
    }

    public static void CheckCanReceiveLeagueWarTask()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null)
        {
            return;
        }

        LEAGUE_ACTIVITY_CONFIG conf = UEDataUtil.GetLeagueActivityConfig();
        // The dialog opens only when the league activity config exists and the host task manager
        // reports freewar_buff_task_id as manually receivable; that task id is then added to the
        // dialog.
        if (conf != null && hostTask.CheckCanReceiveTaskMannually((uint)conf.freewar_buff_task_id, false, true))
        {
            DlgNewTaskNotify newTaskNotify = UEGlobal.GetUIMan().OpenDialog<DlgNewTaskNotify>(false);
            if (newTaskNotify != null)
            {
                newTaskNotify.AddNewTask((uint)conf.freewar_buff_task_id);
            }
        }

    }
}
