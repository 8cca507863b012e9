/// <summary>
/// UI camera layers. The value is the camera's render depth and, minus one, its index in
/// DlgRoot's camera array (Camera3D, Camera2D, Camera3DViewport, Camera3DTop, Camera2DTop).
/// </summary>
public enum DlgCamLayer
{
    UI_3D = 1,
    UI_2D = 2,
    UI_3D_Viewport = 3,
    UI_3D_Top = 4,
    UI_2D_Top = 5,
}
