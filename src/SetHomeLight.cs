/*
 * Each frame, copies two lights' positions and one light's forward direction into global shader
 * vectors, which any shader can read by name, and logs the values as errors.
 */
using UnityEngine;
using BelraVex;

public class SetHomeLight : MonoBehaviour {
	
	public GameObject Light_DiaoDeng ;
	public GameObject Light_BiLu;
	public GameObject FangXiangGuang;
	// Update is called once per frame
	void Update () {
		Shader.SetGlobalVector("_LightPostion0", Light_DiaoDeng.transform.position);
		Shader.SetGlobalVector("_LightPostion1", Light_BiLu.transform.position);
		Shader.SetGlobalVector("_DirLight", FangXiangGuang.transform.forward);
		UELogMan.LogError("灯光位置参数 发给帮主: " + Light_DiaoDeng.transform.position);
		UELogMan.LogError("壁炉位置参数 发给帮主: " + Light_BiLu.transform.position);
		// This logs Euler angles, not the forward vector given to shaders.
		UELogMan.LogError("方向光方向参数 发给帮主: " + FangXiangGuang.transform.eulerAngles);
	}
}
