/*
 * Keeps this object registered with UEShadowReceiverMan while it is active, and answers the
 * manager's queries about renderer bounds, visibility, skinning and the mesh to combine. It
 * registers on Start and OnEnable and unregisters on OnDisable and OnDestroy; the manager ignores
 * duplicate adds.
 */
using UnityEngine;
public class UEShadowReceiver : MonoBehaviour 
{
    public Mesh     _mesh;

    private Renderer       _meshRenderer;

    void Awake()
    {
        // Falls back to the first renderer in the children; without any renderer, every query
        // returns false.
        _meshRenderer = GetComponent<Renderer>();
        if ( _meshRenderer == null )
        {
            _meshRenderer = GetComponentInChildren<Renderer>();
        }
    }
    
    void Start()
    {
        AddReceiver();
    }

	public void Reset()
	{
		RemoveReceiver();
		AddReceiver();
	}

    public bool IsRendererVisible()
    {
        if ( _meshRenderer!=null )
        {
            return _meshRenderer.isVisible;
        }
        return false;
    }

    public bool IsInRegion( Bounds region )
    {
        if ( _meshRenderer != null )
        {
            return _meshRenderer.bounds.Intersects(region);
        }
        return false;
    }

    public bool isSkinRender()
    {
        SkinnedMeshRenderer skinnedMeshRender = _meshRenderer as SkinnedMeshRenderer;
        if ( skinnedMeshRender!=null )
        {
            return true;
        }
        return false;
    }

    public Mesh GetMesh()
    {
        return _mesh;
    }

    void OnEnable()
    {
        AddReceiver();
    }
    
    void OnDisable()
    {
        RemoveReceiver();
    }

    void OnDestroy()
    {
        RemoveReceiver();
    }

    private void AddReceiver()
    {
        UEShadowReceiverMan.AddReceiver( this );
    }

    private void RemoveReceiver()
    {
        UEShadowReceiverMan.RemoveReceiver( this );
    }
}
