/*
 * Builds and runs the single UI root: a UIRoot object with five child cameras, each bound to its
 * own layer, culling mask and depth. It also holds a CloseParent and a HideParent for parked
 * dialogs, and two screen anchor widgets. The Instance getter creates and initialises the root on
 * first use when none is in the scene, and CreateDlgPanel parents new dialog objects under it.
 * When a dialog is shown, ChangeLayerOnShowDlg first restacks its UIPanel depths inside its
 * UIDepthType band, then may move it or other shown dialogs to top layers, and finally
 * SetShowCamera switches cameras on or off from the layers in use. Hiding and closing reparent a
 * dialog and toggle its refresh, and UIAnchor targets are resized lazily once UI global data has
 * loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using BelraVex;

/// <summary>
/// UI Scene Root
/// </summary>
public class DlgRoot : MonoBehaviour
{
    #region UI Constants

    /// <summary>
    /// Reference resolution. Their ratio, UI_STANDARD_WH_RATIO (about 1.778), is what UIAdapter
    /// compares the screen's width/height ratio against when it decides whether to scale by height.
    /// </summary>
    public const int UI_STANDARD_WIDTH = 1280;
    public const int UI_STANDARD_HEIGHT = 720;

    /// <summary>
    /// The ui standard width x height ratio.
    /// </summary>
    public const float UI_STANDARD_WH_RATIO = (float)UI_STANDARD_WIDTH / UI_STANDARD_HEIGHT;

    #endregion

    #region UI Variables

    /// <summary>
    /// Backing field for Instance. It is set on first access, either to a DlgRoot found in the
    /// scene or to a newly created one.
    /// </summary>
    static DlgRoot msInstance;

    /// <summary>
    /// Cameras in UI root, ordered by depth.
    /// 前面的相机先渲染，后面的相机后渲染
    /// </summary>
    public Camera Camera2D;
    public Camera Camera3DViewport;
    public Camera Camera3D;
    public Camera Camera2DTop;
    public Camera Camera3DTop;
    /// <summary>
    /// Filled by Init in the order GetCameraByLayer indexes it: DlgCamLayer value n maps to element
    /// n-1, so value 1 is Camera3D and value 5 is Camera2DTop. It stays null until Init runs.
    /// </summary>
    Camera[] mUICameras;

    /// <summary>
    /// The parent of dlg panel.
    /// </summary>
    GameObject mUIParent;

    /// <summary>
    /// The parent of dlg which will be destored.
    /// </summary>
    GameObject mCloseParent;
    /// <summary>
    /// Local offset of CloseParent under the root. Dialogs that SetDlgDestory reparents there sit
    /// at this point instead of at the root's origin.
    /// </summary>
    public readonly Vector3 CLOSE_PARENT_POS = new Vector3(0f, 10000f, 0f);

    /// <summary>
    /// The parent of dlg which is hide.
    /// </summary>
    GameObject mHideParent;
    /// <summary>
    /// Local offset of HideParent under the root. SetDlgHide places hidden dialogs here.
    /// </summary>
    public readonly Vector3 HIDE_PARENT_POS = new Vector3(0f, 10000f, 0f);

    UIWidget mAnchorWidget;
    /// <summary>
    /// Containers handed to UIAnchor components by SetUIAnchorTarget. The horizontal widget spans
    /// the safe width and the full screen height; the vertical widget spans the full width and the
    /// safe height.
    /// </summary>
    UIWidget mHorizontalAnchorWidget, mVerticalAnchorWidget;

    /// <summary>
    /// True while the anchor widgets still need a resize. InitAnchorWidgets sets it, and
    /// UpdateAnchorWidgetSize clears it only after UI global data has loaded, so the resize is
    /// retried on each SetUIAnchorTarget call until then.
    /// </summary>
    bool isNeedToUpdate = true;

    #endregion

    /// <summary>
    /// Local position that Reset3DViewCam gives Camera3DViewport, both during Init and on any later
    /// reset.
    /// </summary>
    public readonly Vector3 CAMERA_3D_VIEWPORT_LOCAL_POS = new Vector3(1024, 1024, -512);

    /// <summary>
    /// Shared local position that Init gives both Camera3D and Camera3DTop.
    /// </summary>
    public readonly Vector3 CAMERA_3D_LOCAL_POS = new Vector3(0, 0, -668);

    #region UI Instance

    /// <summary>
    /// Singleton Instance of DlgRoot.
    /// </summary>
    public static DlgRoot Instance
    {
        get
        {
            // An existing DlgRoot found in the scene is returned as is, without calling Init. Only
            // an instance created here is initialised and kept across scene loads by
            // DontDestroyOnLoad.
            if (null == msInstance)
            {
                msInstance = FindObjectOfType(typeof(DlgRoot)) as DlgRoot;
                if (null == msInstance)
                {
                    msInstance = CretateInstance();
                    msInstance.Init();
                    DontDestroyOnLoad(msInstance.gameObject);
                }
            }
            return msInstance;
        }
    }

    /// <summary>
    /// Creates the ui camera.
    /// </summary>
    /// <returns>The ui camera.</returns>
    /// <param name="dlgRoot">Dlg root.</param>
    /// <param name="name">Name.</param>
    /// <param name="is2D">是否是2D</param>
    /// <param name="withUICamera">是否添加UICamera组件</param>
    public static Camera CreateUICamera(DlgRoot dlgRoot, string name, bool is2D, bool withUICamera)
    {
        Camera newCam = null;
        GameObject camObj = UEMonoTools.NewGameObject(name);
        newCam = camObj.AddComponent<Camera>();
        // Clearing depth only lets each camera draw over the output of lower-depth cameras instead
        // of wiping it. SetUICamera applies the same flag again.
        newCam.clearFlags = CameraClearFlags.Depth;
        newCam.rect = new Rect(0, 0, 1, 1);
        UEMonoTools.SetChildIdentity(dlgRoot.gameObject, camObj, true);
        if (is2D)
        {
            // Orthographic size 1 frames a view two units tall. The negative near plane lets
            // objects slightly behind the camera still render.
            newCam.orthographic = true;
            newCam.orthographicSize = 1f;
            newCam.nearClipPlane = -10;
            newCam.farClipPlane = 10;
        }
        else
        {
            newCam.orthographic = false;
            newCam.fieldOfView = 60;
            newCam.nearClipPlane = 0.03f;
            newCam.farClipPlane = 100;
        }
        newCam.useOcclusionCulling = false;
        newCam.allowHDR = false;
        // Only cameras given a UICamera receive NGUI input events. CretateInstance leaves
        // Camera3DViewport without one.
        if (withUICamera)
        {
            UICamera tUICam = camObj.AddComponent<UICamera>();
            tUICam.autoHideCursor = false;
        }
        return newCam;
    }

    /// <summary>
    /// 创建Root.
    /// </summary>
    /// <returns>The create root.</returns>
    public static DlgRoot CreateRoot()
    {
        // Add the UI_Root object
        GameObject rootObj = UEMonoTools.NewGameObject("DlgRoot");

        // Set the layer for the object (2D UI layer)
        rootObj.layer = 16;

        // Centralize the root object given our tile setup
        rootObj.transform.position = new Vector3(0, 1000, 0);

        // Create the UI Root and UI Panel script
        UIRoot root = rootObj.AddComponent<UIRoot>();

        // Is this a mobile system? If so, then the root should fit by screen size vs. pixel size.
        root.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;

        // Make the content fit the screen by default
        root.manualHeight = 768;
        root.minimumHeight = 320;
        root.maximumHeight = 1536;
        // Only the root object and its UIRoot settings are made here. CretateInstance adds the
        // cameras and the UIPanel, and Instance then calls Init.
        return rootObj.AddComponent<DlgRoot>();
    }

    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static DlgRoot CretateInstance()
    {
        // The cameras must exist before Init, which uses them for layers, depths and the anchor
        // widgets.
        DlgRoot dlgRoot = DlgRoot.CreateRoot();
        dlgRoot.Camera2D = CreateUICamera(dlgRoot, "Camera_2D", true, true);
        dlgRoot.Camera2DTop = CreateUICamera(dlgRoot, "Camera_2D_Top", true, true);
        dlgRoot.Camera3DViewport = CreateUICamera(dlgRoot, "Camera_3D_Viewport", false, false);
        dlgRoot.Camera3D = CreateUICamera(dlgRoot, "Camera_3D", false, true);
        dlgRoot.Camera3DTop = CreateUICamera(dlgRoot, "Camera_3D_Top", false, true);

        // GetOrAddComponent keeps any UIPanel already on the root rather than adding a second one.
        UEMonoTools.GetOrAddComponent<UIPanel>(dlgRoot.gameObject);
        if (dlgRoot.Camera2DTop != null)
        {
            dlgRoot.Camera2DTop.rect = new Rect(0.0001f, 0f, 1f, 1f);
        }

        return dlgRoot;
    }

    #endregion

    /// <summary>
    /// This method needs be called manully.
    /// </summary>
    public void Init()
    {
        //Init Camera
        SetUICamera(Camera2D, DlgCamLayer.UI_2D);
        SetUICamera(Camera2DTop, DlgCamLayer.UI_2D_Top);
        SetUICamera(Camera3D, DlgCamLayer.UI_3D);
        SetUICamera(Camera3DTop, DlgCamLayer.UI_3D_Top);

        // Reset3DViewCam also calls SetUICamera for the viewport camera, so all five cameras
        // receive their mask and depth here.
        Reset3DViewCam();

        if (Camera3D != null)
        {
            Camera3D.transform.localPosition = CAMERA_3D_LOCAL_POS;
        }
        if (Camera3DTop != null)
        {
            Camera3DTop.transform.localPosition = CAMERA_3D_LOCAL_POS;
        }

        // The order matters: GetCameraByLayer reads element (int)layer - 1, so this array must
        // follow the DlgCamLayer numbering.
        mUICameras = new Camera[] { Camera3D, Camera2D, Camera3DViewport, Camera3DTop, Camera2DTop };
        // CreateDlgPanel, SetDlgDestory and SetDlgHide parent active dialogs under this object.
        mUIParent = gameObject;

        //Init Parent CloseParent
        if (mCloseParent == null)
        {
            // The null checks let repeated Init calls reuse the existing holders instead of adding
            // more.
            mCloseParent = UEMonoTools.NewGameObject("CloseParent");
            UEMonoTools.SetChildIdentity(mUIParent, mCloseParent, true);
            mCloseParent.transform.localPosition = CLOSE_PARENT_POS;
        }

        //Init Parent HideParent
        if (mHideParent == null)
        {
            mHideParent = UEMonoTools.NewGameObject("HideParent");
            UEMonoTools.SetChildIdentity(mUIParent, mHideParent, true);
            mHideParent.transform.localPosition = HIDE_PARENT_POS;
        }

        // Runs last because the anchor widgets are parented to Camera2D and read UIRoot.list for
        // the pixel adjustment.
        InitAnchorWidgets();
    }

    internal void InitAnchorWidgets()
    {
        // Each widget is created only once. If Camera2D is null the result is null, and the next
        // call tries again.
        if (mHorizontalAnchorWidget == null)
        {
            mHorizontalAnchorWidget = InitAnchorWidget(true);
        }
        if (mVerticalAnchorWidget == null)
        {
            mVerticalAnchorWidget = InitAnchorWidget(false);
        }

        // Forces the next SetUIAnchorTarget call to resize both widgets once global data has
        // loaded.
        isNeedToUpdate = true;
    }

    private void InitAnchorWidget()
    {
        if (mAnchorWidget == null && Camera2D != null)
        {
            GameObject go = NGUITools.AddChild(Camera2D.gameObject);
            go.name = "Widget_AnchorTarget";
            mAnchorWidget = Camera2D.gameObject.AddComponent<UIWidget>();
            mAnchorWidget.pivot = UIWidget.Pivot.Center;

            float pixelSizeAdjustment = UIRoot.list[0].GetPixelSizeAdjustment(Screen.height);
            mAnchorWidget.width = Mathf.RoundToInt(UEUITools.GetScreenSafeWidth() * pixelSizeAdjustment);
            mAnchorWidget.height = Mathf.RoundToInt(UEUITools.GetScreenSafeHeight() * pixelSizeAdjustment);

            UIAnchor anchor = go.AddComponent<UIAnchor>();
            anchor.uiCamera = Camera2D;
            anchor.Adapt_Type = UIAnchor.AdaptType.Screen;
            anchor.side = UIAnchor.Side.Center;
            anchor.runOnlyOnce = true;

            isNeedToUpdate = true;
        }
    }

    private UIWidget InitAnchorWidget(bool isHorizontal)
    {
        UIWidget widget = null;
        if (Camera2D != null)
        {
            GameObject go = NGUITools.AddChild(Camera2D.gameObject);
            go.name = isHorizontal ? "Widget_AnchorTarget_H" : "Widget_AnchorTarget_V";

            widget = go.AddComponent<UIWidget>();
            // With a Top pivot and a run-once UIAnchor on the Top side of Camera2D, the widget is
            // placed once against the top of the screen. SetAnchorWidgetSize supplies its size.
            widget.pivot = UIWidget.Pivot.Top;
            SetAnchorWidgetSize(widget, isHorizontal);

            UIAnchor anchor = go.AddComponent<UIAnchor>();
            anchor.uiCamera = Camera2D;
            anchor.Adapt_Type = UIAnchor.AdaptType.Screen;
            anchor.side = UIAnchor.Side.Top;
            anchor.runOnlyOnce = true;
        }
        return widget;
    }

    internal void ResetAnchorWidgetSize()
    {
        SetAnchorWidgetSize(mHorizontalAnchorWidget, true);
        SetAnchorWidgetSize(mVerticalAnchorWidget, false);
    }

    private void SetAnchorWidgetSize(UIWidget anchorWidget, bool isHorizontal)
    {
        if (anchorWidget == null)
        {
            return;
        }
        // UIRoot.list[0] must exist. Its pixel-size adjustment converts screen pixels into root
        // units: with an adjustment of 0.5 and a safe width of 1800 pixels, the horizontal widget
        // is 900 units wide.
        float pixelSizeAdjustment = UIRoot.list[0].GetPixelSizeAdjustment(Screen.height);
        // Each widget is limited to the safe area on one axis only. Horizontal uses the safe width
        // and the full height; vertical uses the full width and the safe height.
        if (isHorizontal)
        {
            anchorWidget.width = Mathf.RoundToInt(UEUITools.GetScreenSafeWidth() * pixelSizeAdjustment);
            anchorWidget.height = Mathf.RoundToInt(Screen.height * pixelSizeAdjustment);
        }
        else
        {
            anchorWidget.width = Mathf.RoundToInt(Screen.width * pixelSizeAdjustment);
            anchorWidget.height = Mathf.RoundToInt(UEUITools.GetScreenSafeHeight() * pixelSizeAdjustment);
        }
    }

    void UpdateAnchorWidgetSize()
    {
        // Does nothing until UIDataMan exists and reports its global data as loaded. The flag
        // stays set until then.
        if (isNeedToUpdate)
        {
            UIDataMan rUIDataMan = UEGlobal.GetUIDataMan();
            if (rUIDataMan != null && rUIDataMan.IsGlobalDataLoaded)
            {
                ResetAnchorWidgetSize();
                isNeedToUpdate = false;
            }
        }
    }

    public Camera GetCameraByLayer(DlgCamLayer layer)
    {
        // For example, DlgCamLayer value 3 gives index 2, which is Camera3DViewport. Values below
        // 1 or past the array length, and any call before Init, return null.
        int index = (int)layer - 1;
        if (mUICameras != null && index >= 0 && index < mUICameras.Length)
        {
            return mUICameras[index];
        }
        return null;
    }

    /// <summary>
    /// 重置3D的View Camera
    /// </summary>
    /// <remarks>
    /// 置于Z轴坐标轴1024处
    /// </remarks>
    public void Reset3DViewCam()
    {
        if (Camera3DViewport != null)
        {
            // Restores the position, the rotation and a 60-degree perspective, then reapplies the
            // viewport layer mask and depth. This undoes changes made to the camera after Init.
            Camera3DViewport.transform.localPosition = CAMERA_3D_VIEWPORT_LOCAL_POS;
            Camera3DViewport.transform.localRotation = Quaternion.identity;
            Camera3DViewport.orthographic = false;
            Camera3DViewport.fieldOfView = 60;

            SetUICamera(Camera3DViewport, DlgCamLayer.UI_3D_Viewport);
        }
    }

    /// <summary>
    /// Gives Camera2D and Camera3D solid background colours and ShowScreenInEditor. It then
    /// switches off the cameras that GetCameraByLayer returns for UI_2D, UI_3D_Viewport, UI_2D_Top
    /// and UI_3D_Top.
    /// </summary>
    public void SetTestCamera()
    {
        if (Camera2D != null)
        {
            Camera2D.clearFlags = CameraClearFlags.SolidColor;
            Camera2D.backgroundColor = new Color32(53, 107, 9, 255);
            UEMonoTools.GetOrAddComponent<ShowScreenInEditor>(Camera2D.gameObject);
        }

        if (Camera3D != null)
        {
            Camera3D.clearFlags = CameraClearFlags.SolidColor;
            Camera3D.backgroundColor = new Color32(35, 97, 118, 255);
            UEMonoTools.GetOrAddComponent<ShowScreenInEditor>(Camera3D.gameObject);
        }

        EnableCamera(DlgCamLayer.UI_2D, false);
        EnableCamera(DlgCamLayer.UI_3D_Viewport, false);
        EnableCamera(DlgCamLayer.UI_2D_Top, false);
        EnableCamera(DlgCamLayer.UI_3D_Top, false);
    }

    /// <summary>
    /// Sets the ui camera depth.
    /// </summary>
    /// <param name="camera">Camera.</param>
    /// <param name="depth">Depth.</param>
    void SetUICamera(Camera camera, DlgCamLayer depth)
    {
        if (camera == null)
        {
            return;
        }

        // Depth is taken straight from the DlgCamLayer value, so higher values render later and
        // draw on top. The culling mask limits the camera to that layer's objects.
        camera.clearFlags = CameraClearFlags.Depth;
        camera.cullingMask = GetLayerMaskByCamLayer(depth);
        camera.depth = (float)depth;

        UICamera tUICam = camera.GetComponent<UICamera>();
        if (tUICam != null)
        {
            // Event receivers are limited to the single layer from GetLayerByCamLayer, so each
            // UICamera only hits objects on its own layer.
            tUICam.eventType = UICamera.EventType.UI_3D;
            tUICam.eventReceiverMask = 1 << GetLayerByCamLayer(depth);
        }
    }

    public Camera[] GetUICameras()
    {
        return mUICameras;
    }

    public LayerMask GetUILayerMask()
    {
        return 2031616;
    }

    /// <summary>
    /// 创建一个DlgPanel
    /// </summary>
    /// <param name="uiPrefab">UI prefab.</param>
    public static GameObject CreateDlgPanel(GameObject uiPrefab)
    {
        if (uiPrefab == null)
        {
            return null;
        }

        // Reading Instance may create the root. The clone is reset to the root's origin with unit
        // scale, so the prefab's own transform does not offset it. A null prefab returns null.
        GameObject goDlgPanel = UEMonoTools.Instantiate(uiPrefab) as GameObject;
        goDlgPanel.transform.parent = Instance.mUIParent.transform;
        goDlgPanel.transform.localPosition = Vector3.zero;
        goDlgPanel.transform.localRotation = Quaternion.identity;
        goDlgPanel.transform.localScale = Vector3.one;
        return goDlgPanel;
    }

    /// <summary>
    /// 设置UIPanel的深度
    /// </summary>
    /// <param name="dlgPanel">Dlg panel.</param>
    /// <param name="depthType">Depth type.</param>
    void SetUIDepth(DlgPanel dlgPanel, UIDepthType depthType)
    {
        if (dlgPanel == null)
        {
            return;
        }

        // Depths are restacked in three steps. The dialog's child panels become offsets from the
        // parent panel, the parent moves just above the highest depth other shown dialogs use in
        // the same UIDepthType band, and the offsets are added back.
        UIPanel parentPanel = dlgPanel.Panel;

        if (parentPanel == null)
        {
            UELogMan.LogError("parentPanel == null, " + dlgPanel.name, LoggerFile.LF_DEFAULT);
            return;
        }
        // 将所有的panel在默认depth基础上减去自己的depth值，然后再加到当前depth基础上
        // 暂时只支持共同一个父depth的处理，没有对子depth进行处理
        List<UIPanel> allPanels = dlgPanel.GetUIPanels();
        if (allPanels != null)
        {
            for (int i = 0; i < allPanels.Count; i++)
            {
                if (allPanels[i] != null && allPanels[i] != parentPanel)
                {
                    // For example, with the parent at 10, a child at 12 becomes offset 2, while a
                    // child at 8 becomes -2 and is then raised to 1, so no child ends up level
                    // with or under its parent.
                    allPanels[i].depth -= parentPanel.depth;
                    //在同一深度里，如果parentPanel的depth比自己小，需要加一，否则会显示错乱
                    if (allPanels[i].depth <= 0)
                    {
                        allPanels[i].depth = 1;
                    }
                }
            }
        }

        int maxDepth, minDepth;
        // Passing dlgPanel leaves the dialog itself out, so its own old depths cannot raise
        // maxDepth.
        GetEdgeDepth(dlgPanel, depthType, out maxDepth, out minDepth);
        //当我们从depth编辑器中看时，是从Size到0从下往上看的；而我们默认它是从上到下的depth值是变小的，
        //所以我们需要查看maxDepth时，要使用minDepth；查看minDepth时，要使用maxDepth；
        //GetEdgeDepth只有在没有layer挡板时才返回正确值
        int finalMinDepth = 0;
        UIDepthType nextDepthType = GetNextDepthType(depthType);
        // Say this band starts at 100 and the next one at 200. With maxDepth 150 the parent goes
        // to 151, but with maxDepth 199 it stays at 199 so it never enters the next band. The last
        // band, whose next type is itself, has no ceiling.
        if (nextDepthType != depthType)
        {
            //比nextDepth大时则不参与计算了
            if (maxDepth + 1 < (int)nextDepthType)
            {
                finalMinDepth = maxDepth + 1;
            }
            else
            {
                //minDepth 会比maxDepth更小
                finalMinDepth = maxDepth;
            }
        }
        else
        {
            finalMinDepth = maxDepth + 1;
        }
        parentPanel.depth = finalMinDepth;

        if (allPanels != null && allPanels.Count > 0)
        {
            for (int i = 0; i < allPanels.Count; i++)
            {
                if (allPanels[i] != null && allPanels[i] != parentPanel)
                {
                    // Children end at the parent's depth plus their offset. Continuing the
                    // example, parent 151 with offset 2 gives 153.
                    allPanels[i].depth += parentPanel.depth;
                }
            }
        }
    }

    /// <summary>
    /// 根据UI深度获取上下边界深度
    /// </summary>
    /// <param name="curDepth">Current depth.</param>
    /// <param name="maxDepth">Max depth.</param>
    /// <param name="minDepth">Minimum depth.</param>
    void GetEdgeDepth(DlgPanel butPanel, UIDepthType curDepth, out int maxDepth, out int minDepth)
    {
        // Both bounds start at the band's own value. With no other shown dialog in the band,
        // maxDepth stays there and SetUIDepth places the parent one above it.
        maxDepth = (int)curDepth;
        minDepth = (int)curDepth;
        List<DlgPanel> allPanels = UIManager.Instance.GetAllShownPanels();

        if (allPanels != null && allPanels.Count > 0)
        {
            DlgPanel tDlgPanel = null;
            for (int i = 0; i < allPanels.Count; i++)
            {
                tDlgPanel = allPanels[i];
                // Only dialogs with the same PanelDepth count, and butPanel, the dialog being
                // placed, is skipped.
                if (tDlgPanel == null
                    || tDlgPanel.PanelDepth != curDepth
                    || tDlgPanel == butPanel)
                {
                    continue;
                }

                List<UIPanel> allUIPanels = tDlgPanel.GetUIPanels();
                if (allUIPanels != null)
                {
                    for (int j = 0; j < allUIPanels.Count; j++)
                    {
                        UIPanel curPanel = allUIPanels[j];
                        if (curPanel != null)
                        {
                            // Panels whose depth lies outside this band's range are ignored, so
                            // they cannot push the bounds outside it.
                            if (!IsInCurrentDepth(curPanel.depth, curDepth))
                            {
                                continue;
                            }
                            if (curPanel.depth > maxDepth)
                            {
                                maxDepth = curPanel.depth;
                            }
                            if (curPanel.depth < minDepth)
                            {
                                minDepth = curPanel.depth;
                            }
                        }
                    }
                }
                else
                {
                    UELogMan.LogError("GetEdgeDepth Error, allPanels == null", LoggerFile.LF_DEFAULT);
                }
            }
        }
    }

    bool IsInCurrentDepth(int panelDepth, UIDepthType curDepthType)
    {
        UIDepthType nextDepthType = GetNextDepthType(curDepthType);
        if (nextDepthType != curDepthType)
        {
            // The range is half-open: a band starting at 100 with the next at 200 accepts 100
            // through 199. The last band has only a lower bound.
            return panelDepth >= (int)curDepthType && panelDepth < (int)nextDepthType;
        }
        return panelDepth >= (int)curDepthType;
    }

    UIDepthType GetNextDepthType(UIDepthType curDepth)
    {
        // Steps through the bands in stacking order from BottomLast up to Toppest. Toppest and any
        // unlisted value return Toppest, which callers read as having no band above.
        if (curDepth == UIDepthType.BottomLast)
        {
            return UIDepthType.Bottom3;
        }
        else if (curDepth == UIDepthType.Bottom3)
        {
            return UIDepthType.Bottom2;
        }
        else if (curDepth == UIDepthType.Bottom2)
        {
            return UIDepthType.Bottom1;
        }
        else if (curDepth == UIDepthType.Bottom1)
        {
            return UIDepthType.Bottom;
        }
        else if (curDepth == UIDepthType.Bottom)
        {
            return UIDepthType.Default;
        }
        else if (curDepth == UIDepthType.Default)
        {
            return UIDepthType.Top;
        }
        else if (curDepth == UIDepthType.Top)
        {
            return UIDepthType.Top1;
        }
        else if (curDepth == UIDepthType.Top1)
        {
            return UIDepthType.Top2;
        }
        else if (curDepth == UIDepthType.Top2)
        {
            return UIDepthType.Top3;
        }
        else if (curDepth == UIDepthType.Top3)
        {
            return UIDepthType.Toppest;
        }
        else if (curDepth == UIDepthType.Toppest)
        {
            return UIDepthType.Toppest;
        }
        else
        {
            return UIDepthType.Toppest;
        }
    }

    public static void SetViewByCamera(GameObject ui, DlgCamLayer cameraDepth)
    {
        // The object's layer is kept when it already falls inside the camera's culling mask.
        // Otherwise NGUITools.SetLayer moves it to the camera's own layer. The camera is enabled
        // in both cases.
        if (!IsLayerInCamLayer(ui.layer, cameraDepth))
        {
            // 设置layer为对应stage为不显示或显示
            NGUITools.SetLayer(ui.gameObject, DlgRoot.GetLayerByCamLayer(cameraDepth));
        }
        DlgRoot.Instance.EnableCamera(cameraDepth, true);
    }

    public static int GetLayerByCamLayer(DlgCamLayer cameraDepth)
    {
        // Returns -1 for any value not listed.
        int layerValue = -1;
        switch (cameraDepth)
        {
            case DlgCamLayer.UI_2D:
                layerValue = 16;
                break;
            case DlgCamLayer.UI_3D:
                layerValue = 17;
                break;
            case DlgCamLayer.UI_3D_Viewport:
                layerValue = 18;
                break;
            case DlgCamLayer.UI_2D_Top:
                layerValue = 19;
                break;
            case DlgCamLayer.UI_3D_Top:
                layerValue = 20;
                break;
        }
        return layerValue;
    }

    public static int GetLayerMaskByCamLayer(DlgCamLayer cameraDepth)
    {
        // These are the culling masks used by SetUICamera and IsLayerInCamLayer. An unlisted value
        // yields -1, which has every bit set.
        int layerValue = -1;
        switch (cameraDepth)
        {
            case DlgCamLayer.UI_2D:
                layerValue = 65536;
                break;
            case DlgCamLayer.UI_3D:
                layerValue = 131072;
                break;
            case DlgCamLayer.UI_3D_Viewport:
                layerValue = 270849;
                break;
            case DlgCamLayer.UI_2D_Top:
                layerValue = 524288;
                break;
            case DlgCamLayer.UI_3D_Top:
                layerValue = 1048576;
                break;
        }
        return layerValue;
    }

    public static bool IsLayerInCamLayer(int objLayer, DlgCamLayer cameraDepth)
    {
        // Tests the object's layer bit against the mask. With an unlisted DlgCamLayer, the -1 mask
        // makes every layer match.
        return ((1 << objLayer) & GetLayerMaskByCamLayer(cameraDepth)) != 0;
    }

    public void ChangeLayerOnShowDlg(DlgPanel panel)
    {
        // Depth placement runs first for every dialog. Bottom dialogs stop right after it, so they
        // get no layer change and no camera switching.
        SetUIDepth(panel, panel.PanelDepth);

        if (panel.PanelDepth == UIDepthType.Bottom)
        {
            return;
        }

        bool isExist3DViewportOnTop = UIManager.Instance.ContainsLayerBut(DlgCamLayer.UI_3D_Viewport, panel);
        bool isNew3D = panel.ContainsLayer(DlgCamLayer.UI_3D);
        bool isNew3DViewport = panel.ContainsLayer(DlgCamLayer.UI_3D_Viewport);
        //显示3D顶层窗口，我们会让所有刚刚打开的Default窗口使用2D Top层
        if (isNew3D || isNew3DViewport)
        {
            // A new dialog that uses UI_3D but not the viewport changes no layers here. When
            // another viewport dialog is already shown, a new viewport dialog only logs an error.
            // Otherwise it pushes Top and higher dialogs to top layers and returns Default dialogs
            // on top layers to normal layers.
            if (isNew3DViewport)
            {
                //判断已有窗口中是否有3DViewport层，如果有则null处理，因为不支持多个3DViewport窗口存在
                if (isExist3DViewportOnTop)
                {
                    UELogMan.LogError("Show multi 3DViewportDlg at the same time is not allowed !", LoggerFile.LF_DEFAULT);
                }
                else
                {
                    List<DlgPanel> higherPanels = UIManager.Instance.GetHigherShowPanelsByDepth(UIDepthType.Top);
                    //把Top层及比Top层更顶层的窗口使用2D Top层
                    if (higherPanels != null && higherPanels.Count > 0)
                    {
                        for (int i = 0; i < higherPanels.Count; i++)
                        {
                            if (higherPanels[i] != null)
                            {
                                higherPanels[i].SetTopLayer(true);
                            }
                        }
                    }
                    //把所有Default层的使用顶层的窗口使用默认层
                    List<DlgPanel> normalTopDlgs = GetNormalTopDlgs();
                    if (normalTopDlgs != null && normalTopDlgs.Count > 0)
                    {
                        UELogMan.LogError(
                            "UI layer warning : too complicated situation, please add some reject config in UIRejectConf.xml to solve any layer error!",
                            LoggerFile.LF_DEFAULT);
                        for (int i = 0; i < normalTopDlgs.Count; i++)
                        {
                            if (normalTopDlgs[i] != null)
                            {
                                normalTopDlgs[i].SetTopLayer(false);
                            }
                        }
                    }
                }
            }
        }
        //显示非3D顶层窗口
        else
        {
            //统一处理，如果之前窗口挡住了其他3D窗口，这些3D窗口须使用2D Top防止，使用3D层可能会引起3D窗口看不清问题
            if (isExist3DViewportOnTop)
            {
                // While a viewport dialog is shown, the new non-3D dialog is moved to the
                // UI_2D_Top layer before the checks below, which may set its top layer again.
                panel.SetLayer(DlgCamLayer.UI_2D_Top);
            }

            //使用顶层层级时
            if ((int)panel.PanelDepth > 0)
            {
                //存在顶层窗口时挤出去
                if (ExistAnyTop())
                {
                    panel.SetTopLayer(true);
                }
            }
            //使用Normal层时，只会存在唯一的Normal层窗口
            else
            {
                if (ExistNormalTop())
                {
                    panel.SetTopLayer(true);
                }
            }
        }
        //根据已打开窗口中是否存在3D窗口以隐藏/显示EDCamera
        SetShowCamera(null, panel);
    }

    bool ExistNormalTop()
    {
        return ExistTopPanel(UIManager.Instance.GetShowPanelsByDepth(UIDepthType.Default));
    }

    List<DlgPanel> GetNormalTopDlgs()
    {
        // Collects the shown Default dialogs whose layer is UI_2D_Top or UI_3D_Top. It returns an
        // empty list, not null, when there are none.
        List<DlgPanel> normalTopDlgs = new List<DlgPanel>();
        List<DlgPanel> normalDlgs = UIManager.Instance.GetShowPanelsByDepth(UIDepthType.Default);
        if (normalDlgs != null && normalDlgs.Count > 0)
        {
            for (int i = 0; i < normalDlgs.Count; i++)
            {
                if (normalDlgs[i] != null)
                {
                    if (normalDlgs[i].GetLayer() == DlgCamLayer.UI_2D_Top
                        || normalDlgs[i].GetLayer() == DlgCamLayer.UI_3D_Top)
                    {
                        normalTopDlgs.Add(normalDlgs[i]);
                    }
                }
            }
        }
        return normalTopDlgs;
    }

    /// <summary>
    /// 判断是否存在顶层窗口
    /// </summary>
    /// <returns><c>true</c>, if top panel was existed, <c>false</c> otherwise.</returns>
    /// <param name="panels">Panels.</param>
    bool ExistTopPanel(List<DlgPanel> panels)
    {
        // Stops at the first dialog on UI_2D_Top or UI_3D_Top. A null or empty list gives false.
        if (panels != null && panels.Count > 0)
        {
            for (int i = 0; i < panels.Count; i++)
            {
                if (panels[i] != null)
                {
                    if (panels[i].GetLayer() == DlgCamLayer.UI_2D_Top
                        || panels[i].GetLayer() == DlgCamLayer.UI_3D_Top)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断是否存在顶层窗口
    /// </summary>
    /// <returns><c>true</c>, if top panel was existed, <c>false</c> otherwise.</returns>
    bool ExistAnyTop()
    {
        List<DlgPanel> allPanels = UIManager.Instance.GetAllShownPanels();

        return ExistTopPanel(allPanels);
    }


    /// <summary>
    /// Passing the hidden dialog as butPanel leaves its layers out of the count, so cameras that
    /// only it needed are switched off.
    /// </summary>
    public void ChangeLayerOnHideDlg(DlgPanel panel)
    {
        //根据已打开窗口中是否存在3D窗口以隐藏/显示EDCamera
        SetShowCamera(panel, null);
    }

    public void SetShowCamera(DlgPanel butPanel, DlgPanel includePanel)
    {
        // The layers in use are those of shown dialogs other than butPanel, plus those of
        // includePanel. One call therefore serves both showing (include the new dialog) and hiding
        // (exclude the old one).
        bool show2D = UIManager.Instance.ContainsLayerBut(DlgCamLayer.UI_2D, butPanel);
        bool show3D = UIManager.Instance.ContainsLayerBut(DlgCamLayer.UI_3D, butPanel);
        bool show3DViwePort = UIManager.Instance.ContainsLayerBut(DlgCamLayer.UI_3D_Viewport, butPanel);
        bool show2DTop = UIManager.Instance.ContainsLayerBut(DlgCamLayer.UI_2D_Top, butPanel);
        bool show3DTop = UIManager.Instance.ContainsLayerBut(DlgCamLayer.UI_3D_Top, butPanel);
        if (includePanel != null)
        {
            show2D |= includePanel.ContainsLayer(DlgCamLayer.UI_2D);
            show3D |= includePanel.ContainsLayer(DlgCamLayer.UI_3D);
            show3DViwePort |= includePanel.ContainsLayer(DlgCamLayer.UI_3D_Viewport);
            show2DTop |= includePanel.ContainsLayer(DlgCamLayer.UI_2D_Top);
            show3DTop |= includePanel.ContainsLayer(DlgCamLayer.UI_3D_Top);
        }

        // Camera2D is not toggled here. Only the 3D, viewport and two top cameras follow the
        // layers in use.
        EnableCamera(DlgCamLayer.UI_3D, show3D);
        EnableCamera(DlgCamLayer.UI_3D_Viewport, show3DViwePort);
        EnableCamera(DlgCamLayer.UI_2D_Top, show2DTop);
        EnableCamera(DlgCamLayer.UI_3D_Top, show3DTop);
    }

    /// <summary>
    /// Enables the ed camera.
    /// </summary>
    /// <param name="enableCam">Enable cam.</param>
    private void EnableCamera(DlgCamLayer layer, bool isEanble)
    {
        Camera tCamera = GetCameraByLayer(layer);
        if (tCamera != null)
        {
            // Toggles the camera's whole GameObject, which also stops its UICamera and any
            // UIViewport on it. A layer with no camera, or a call before Init, does nothing.
            tCamera.gameObject.SetActive(isEanble);
        }
    }

    public void Set3DCameraViewPort(Transform topLeft, Transform bottomRight)
    {
        // UIViewport fits Camera3DViewport's rect between the screen positions of topLeft and
        // bottomRight as seen by Camera2D.
        UIViewport tEDViewPort = UEMonoTools.GetOrAddComponent<UIViewport>(Camera3DViewport.gameObject);
        if (tEDViewPort != null)
        {
            //这里传入的uiCamera必须为NGUI创建的2D相机，因为我们算法中传入了世界坐标系的偏移量
            tEDViewPort.sourceCamera = Camera2D;
            tEDViewPort.topLeft = topLeft;
            tEDViewPort.bottomRight = bottomRight;
        }
    }

    public void SetDlgDestory(DlgPanel dlgPanel, bool isDestory)
    {
        // Does nothing when the dialog is null or Init has not yet created CloseParent.
        if (dlgPanel != null && mCloseParent != null)
        {
            // Closing parks the dialog at the origin under CloseParent, and restoring puts it back
            // at the root's origin. The dialog is deactivated and reactivated only when
            // IsDisableIfDontClose is set. SetRefresh receives the opposite of isDestory.
            if (isDestory)
            {
                dlgPanel.transform.parent = mCloseParent.transform;
                dlgPanel.transform.localPosition = Vector3.zero;
                if (dlgPanel.IsDisableIfDontClose)
                {
                    dlgPanel.gameObject.SetActive(false);
                }
            }
            else
            {
                dlgPanel.transform.parent = mUIParent.transform;
                dlgPanel.transform.localPosition = Vector3.zero;
                if (dlgPanel.IsDisableIfDontClose)
                {
                    dlgPanel.gameObject.SetActive(true);
                }
            }
            dlgPanel.SetRefresh(!isDestory);
        }
    }

    public void SetDlgHide(DlgPanel dlgPanel, bool isHide)
    {
        if (dlgPanel != null && mHideParent != null)
        {
            // Uses the same reparenting as SetDlgDestory, but under HideParent and without
            // deactivating the dialog.
            if (isHide)
            {
                dlgPanel.transform.parent = mHideParent.transform;
                dlgPanel.transform.localPosition = Vector3.zero;
            }
            else
            {
                dlgPanel.transform.parent = mUIParent.transform;
                dlgPanel.transform.localPosition = Vector3.zero;
            }
            dlgPanel.SetRefresh(!isHide);
        }
    }

    public void SetUIAnchorTarget(UIAnchor uiAnchor)
    {
        // Resizes the widgets first if a resize is still pending, so the container has current
        // dimensions when it is assigned.
        UpdateAnchorWidgetSize();

        if (uiAnchor != null && mHorizontalAnchorWidget != null && mVerticalAnchorWidget != null)
        {
            // Bottom anchors use the vertical widget (safe height, full width); every other side
            // uses the horizontal one (safe width, full height). Nothing changes while either
            // widget is missing.
            if (uiAnchor.side == UIAnchor.Side.Bottom)
            {
                uiAnchor.container = mVerticalAnchorWidget.gameObject;
            }
            else
            {
                uiAnchor.container = mHorizontalAnchorWidget.gameObject;
            }
        }
    }
}
