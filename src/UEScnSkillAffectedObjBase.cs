/*
 * A Unity component base whose lifecycle, event and material hooks are empty virtual methods.
 * GetMaterial returns null by default.
 */
using UnityEngine;

public class UEScnSkillAffectedObjBase : MonoBehaviour
{

    // Use this for initialization
    public virtual void Start()
    {

    }

    public virtual void OnEvent(BelraVex.UEScnSkillAffectedObjParam param)
    {

    }

    public virtual void OnDestroy()
    {

    }

    public virtual Material GetMaterial()
    {
        return null;
    }
}
