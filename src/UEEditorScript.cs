/*
 * Holds two int selection values; its Start does nothing.
 */
using UnityEngine;

public class UEEditorScript : MonoBehaviour
{
    public int mScenePaintSelect = 0;
    public int mOldSelect = 0;
    /// <summary>
    /// 当该脚本被启动的的时候调用
    /// </summary>
    private void Start()
    {
    }
}
