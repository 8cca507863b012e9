/*
 * Keeps a static set of shadow receivers and builds one combined mesh from the receivers whose
 * renderer bounds meet a given box. Receivers add and remove themselves, and each real change sets
 * isShadowReceiverChanged. GetShadowReceiverMesh clears that flag, so callers can poll it to know
 * when to rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class UEShadowReceiverMan : MonoBehaviour 
{
    /// <summary>
    /// Works as a set: only the keys matter, and every value is 0.
    /// </summary>
    private static Dictionary<UEShadowReceiver, int> _ShadowReceivers = new Dictionary<UEShadowReceiver, int>();

    public static bool      isShadowReceiverChanged = false;   

    public static void AddReceiver(UEShadowReceiver receiver)
    {
        if (!_ShadowReceivers.ContainsKey(receiver))
        {
            _ShadowReceivers.Add(receiver, 0);
            isShadowReceiverChanged = true;
        }
    }

    public static void RemoveReceiver(UEShadowReceiver receiver)
    {
        if ( _ShadowReceivers.ContainsKey(receiver) )
        {
            _ShadowReceivers.Remove(receiver);
            isShadowReceiverChanged = true;
        }
    }

    /// <summary>
    /// One result list is shared by all queries, so each call replaces what the last call returned.
    /// </summary>
    private static List<UEShadowReceiver> result = new List<UEShadowReceiver>();
    public static List<UEShadowReceiver> GetShadowReceiverMesh( Bounds region )
    {
        result.Clear();
        Dictionary<UEShadowReceiver, int>.Enumerator itor = _ShadowReceivers.GetEnumerator();
        while ( itor.MoveNext() )
        {
            UEShadowReceiver receiver = itor.Current.Key;
            if ( receiver != null )
            {
                if ( receiver.IsInRegion(region) )
                {
                    result.Add(receiver);
                }
            }
            else
            {
                // Null entries are logged and left out of the result.
                BelraVex.UELogMan.LogError("shadow receiver is null!", BelraVex.LoggerFile.LF_DEFAULT);
            }
        }

        isShadowReceiverChanged = false;
        return result;
    }

    public static void CreateMeshForShadow( Vector3 pos, Vector3 size, Vector3 dir, Mesh receiverMesh )
    {
        List<CombineInstance>   meshCombine = new List<CombineInstance>();

        // Bounds takes a centre and a full size; for example, a size of (4,2,4) reaches 2 units to
        // each side of pos on X and Z.
        List<UEShadowReceiver > meshes = GetShadowReceiverMesh( new Bounds( pos, size) );
        if ( meshes!=null )
        {
            Vector3 centerPos = dir;
            Quaternion xRotFor3ds;
            xRotFor3ds = new Quaternion();
            xRotFor3ds.eulerAngles = new Vector3(-90,0,0);
            Matrix4x4 mat;
            mat = new Matrix4x4();
            mat.SetTRS( new Vector3(0,0,0), xRotFor3ds, new Vector3(1,1,1) );

            for ( int i = 0; i<meshes.Count; ++i )
            {
                UEShadowReceiver receiver = meshes[i];
                CombineInstance combItem;
                combItem = new CombineInstance();
                Mesh combMesh = receiver.GetMesh();
                // Receivers with no mesh are skipped and add nothing.
                if ( combMesh == null )
                {
                    continue;
                }

                combItem.mesh = combMesh;
                if ( receiver.isSkinRender() )
                {
                    // Placed on the right, this -90 degree X rotation acts in the receiver's local
                    // space before its world transform, and only for skinned receivers.
                    combItem.transform = receiver.transform.localToWorldMatrix * mat;
                }
                else
                {
                    combItem.transform = receiver.transform.localToWorldMatrix;
                }

                meshCombine.Add(combItem);
            }
        }


        // A given mesh is cleared and refilled in place; when it is null, a new mesh is created
        // and kept across scene loads.
        if ( receiverMesh != null )
        {
            receiverMesh.Clear();
        }
        else
        {
            receiverMesh = new Mesh();
            DontDestroyOnLoad(receiverMesh);
        }

        // Merges every part into one submesh and applies each transform, so the vertices end up in
        // world space.
        receiverMesh.CombineMeshes(meshCombine.ToArray(), true, true);
    }
}
