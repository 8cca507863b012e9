/*
 * Holds a color, a 1024x768 default screen size, two corner points and a UI camera.
 */
using UnityEngine;

//背景编辑器中显示界面的,方便适配界面

public class ShowScreenInEditor : MonoBehaviour {

	public Color _screenColor = Color.black;
	public Vector2 _ScreenSize = new Vector2 (1024, 768);

	private Vector3 _minPointScreen;
	private Vector3 _maxPointScreen;

	private Camera _uiCamera;

}
