using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Root of the engine layer: one instance (Root) owns the resource manager, the scene, the
    /// camera, the sound and effect managers; the start drives them each frame (Update,
    /// LateUpdate) and the game reaches them through the static members.
    /// </summary>
    public class BelraVexRoot
    {
        static UERealTime msRealTime = new UERealTime();

        public static BelraVexRoot Root { get; private set; }

        /// <summary>
        /// The resource manager; ResMgr is the same object seen from the game side.
        /// </summary>
        public static UEResourceMan ResMgrImp { get; private set; }

        public static UEResourceMan ResMgr
        {
            get { return ResMgrImp; }
        }

        /// <summary>
        /// The engine scene; Scene is the same object seen from the game side.
        /// </summary>
        public static UEScene SceneImp { get; private set; }

        public static UEScene Scene
        {
            get { return SceneImp; }
        }

        public static UECamera UECamera { get; private set; }

        public static UEAudioMan SoundMan { get; private set; }

        public static UEEffectMan EffectMan { get; private set; }

        public static UEAttackActionMan UEAttackActionMan { get; private set; }

        public static UERealTime RealTime
        {
            get { return msRealTime; }
        }

        /// <summary>
        /// Where downloaded bundles, settings and logs live.
        /// </summary>
        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        public static bool IsEditor
        {
            get { return Application.isEditor; }
        }

        /// <summary>
        /// Resources come from asset bundles unless the platform setting selects the Resources
        /// folder (the editor mode).
        /// </summary>
        public static bool LoadFromBundle
        {
            get { return UEPlatform.Platform.CurResLoadType == RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE; }
        }

        /// <summary>
        /// Creates the root and the engine's managers (once): the resource manager first, which
        /// the start needs for the configs and the interface, then the scene, effects, attack
        /// actions, sound and camera. Outside bundle mode the resource manager serves assets from
        /// the Resources folder, uncompressed.
        /// </summary>
        public static BelraVexRoot Init()
        {
            if (Root != null)
            {
                return Root;
            }
            Root = new BelraVexRoot();
            ResMgrImp = new UEResourceMan();
            ResMgrImp.Start();
            if (!LoadFromBundle)
            {
                ResMgrImp.CompressedLoad = false;
            }
            ResMgrImp.SetLoadingLevel(RESOURCE_LOADING_LEVEL.NORMAL);

            SceneImp = new UEScene();
            EffectMan = new UEEffectMan();
            UEAttackActionMan = new UEAttackActionMan();
            SoundMan = new UEAudioMan();
            UECamera = new UECamera();
            return Root;
        }

        /// <summary>
        /// Per-frame work of the engine layer.
        /// </summary>
        public static void Update()
        {
            msRealTime.Tick();
            if (ResMgrImp != null)
            {
                ResMgrImp.Update();
            }
            if (SceneImp != null)
            {
                SceneImp.Update();
            }
            if (EffectMan != null)
            {
                EffectMan.Update();
            }
            if (UEAttackActionMan != null)
            {
                UEAttackActionMan.Update();
            }
            if (SoundMan != null)
            {
                SoundMan.Update();
            }
        }

        /// <summary>
        /// Per-frame work after every Update.
        /// </summary>
        public static void LateUpdate()
        {
            if (SceneImp != null)
            {
                SceneImp.LateUpdate();
            }
        }

        /// <summary>
        /// Releases everything Init created.
        /// </summary>
        public static void Release()
        {
            if (EffectMan != null)
            {
                EffectMan.Release();
                EffectMan = null;
            }
            if (SoundMan != null)
            {
                SoundMan.Destroy();
                SoundMan = null;
            }
            if (UECamera != null)
            {
                UECamera.Destroy();
                UECamera = null;
            }
            SceneImp = null;
            UEAttackActionMan = null;
            if (ResMgrImp != null)
            {
                ResMgrImp.Release();
                ResMgrImp = null;
            }
            Root = null;
        }

        /// <summary>
        /// Frees assets nobody uses. With force, the scene's assets go too (ResMgr leaves the
        /// scene without skipping), then the engine drops unused objects and the runtime collects.
        /// </summary>
        public void CleaningUpMemory(bool force)
        {
            if (ResMgrImp != null && force)
            {
                ResMgrImp.OnLeaveScene(false);
            }
            UEAsset.UnLoadUnUsedAssets();
            GC.Collect();
        }
    }
}
