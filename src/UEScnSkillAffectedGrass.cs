/*
 * Caches the object's shared mesh in Awake and its shared material in Start, and hands them out
 * through GetMesh and the GetMaterial override.
 */
using UnityEngine;

public class UEScnSkillAffectedGrass : UEScnSkillAffectedObjBase
{


    private Mesh _ownMesh;
    private Material _sharedMaterial;
   
    void Awake()
    {
        _ownMesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
    }
  
    public override void Start()
    {
        _sharedMaterial = GetComponent<Renderer>().sharedMaterial;
        // Because this is the shared material, resetting _power here reaches every renderer that
        // uses it.
        _sharedMaterial.SetFloat("_power", 0);
    }

    public override void OnDestroy()
    {
    }
 
    public Mesh GetMesh()
    {
        return _ownMesh;
    }

    public override Material GetMaterial()
    {
        return _sharedMaterial;
    }
}
