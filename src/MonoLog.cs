/*
 * A component for debugging the object lifecycle. It logs the owning GameObject's name and the
 * callback being run, at error level, through UELogMan with the default logger file. Only Awake,
 * Start, OnEnable, OnDisable, OnDestroy and OnMouseDown log anything. Every other Unity message
 * handler is declared with an empty body.
 */
using BelraVex;
using UnityEngine;

/// <summary>
/// 用于调试mono生命周期用
/// </summary>
public class MonoLog : MonoBehaviour
{
	#region 开生命周期
	/// <summary>
	/// The entry format is "name--&gt;Method". LogError is used so these lines show at error level.
	/// </summary>
	private void ShowDebug(string methodName)
	{
		LoggerFile lf = LoggerFile.LF_DEFAULT;
		UELogMan.LogError(this.gameObject.name + "-->" + methodName, lf);
	}
	
	/// <summary>
	/// On a fresh object the log shows Awake, then OnEnable, then Start. On destruction, OnDisable
	/// comes before OnDestroy.
	/// </summary>
	void Awake()
	{
		this.ShowDebug("Awake");
	}
	
	void Start()
	{
		this.ShowDebug("Start");
	}
	
	/// <summary>
	/// Unity still calls declared messages such as Update, FixedUpdate and LateUpdate every frame
	/// or physics step. These empty bodies therefore add a small per-frame call cost.
	/// </summary>
	void Update()
	{
	}
	
	void FixedUpdate()
	{
	}
	
	void LateUpdate()
	{
	}
	
	void OnAnimatorIK(int layerIndex)
	{
	}
	
	void OnAnimatorMove()
	{
	}
	
	void OnApplicationFocus( bool focus)
	{
	}
	
	void OnApplicationPause( bool pause)
	{
	}
	
	void OnApplicationQuit()
	{
	}
	
	void OnAudioFilterRead( float[]  data,int channels)
	{
	}
	
	void OnBecameInvisible()
	{
	}
	
	void OnBecameVisible()
	{
	}
	
	void OnCollisionEnter( Collision collision)
	{
	}
	
	void OnCollisionExit( Collision collision)
	{
	}
	
	void OnCollisionStay( Collision collisionInfo)
	{
	}
	
	void OnConnectedToServer()
	{
	}
	
	void OnControllerColliderHit( ControllerColliderHit hit)
	{
	}
	
	void OnDestroy()
	{
		this.ShowDebug("OnDestroy");
	}
	
	void OnDisable()
	{
		this.ShowDebug("OnDisable");
	}
	
	void OnDisconnectedFromServer( NetworkDisconnection  info)
	{
	}
	
	void OnDrawGizmos()
	{
	}
	
	void OnDrawGizmosSelected()
	{
	}
	
	void OnEnable()
	{
		this.ShowDebug("OnEnable");
	}
	
	void OnFailedToConnect( NetworkConnectionError  error)
	{
	}
	
	void OnFailedToConnectToMasterServer( NetworkConnectionError  info)
	{
	}
	
	void OnGUI()
	{
	}
	
	void OnJointBreak( float  breakForce)
	{
	}
	
	void OnMasterServerEvent( MasterServerEvent  msEvent)
	{
	}
	
	/// <summary>
	/// OnMouseDown fires only when the object also has a collider that can be clicked.
	/// </summary>
	void OnMouseDown()
	{	
		this.ShowDebug("OnMouseDown");
	}
	
	void OnMouseDrag()
	{
	}
	
	void OnMouseEnter()
	{
	}
	
	void OnMouseExit()
	{
	}
	
	void OnMouseOver()
	{
	}
	
	void OnMouseUp()
	{
	}
	
	void OnMouseUpAsButton()
	{
	}
	
	void OnNetworkInstantiate( NetworkMessageInfo info)
	{
	}
	
	void OnParticleCollision( GameObject other)
	{
	}
	
	void OnPlayerConnected( NetworkPlayer player)
	{
	}
	
	void OnPlayerDisconnected( NetworkPlayer  player)
	{
	}
	
	void OnPostRender()
	{
	}
	
	void OnPreCull()
	{
	}
	
	void OnPreRender()
	{
	}
	
	void OnRenderImage( RenderTexture  source,RenderTexture  destination)
	{
	}
	
	void OnRenderObject()
	{
	}
	
	void OnSerializeNetworkView( BitStream  stream, NetworkMessageInfo  info)
	{
	}
	
	void OnServerInitialized()
	{
	}

	void OnTriggerEnter( Collider other)
	{
	}
	
	void OnTriggerExit( Collider other)
	{
	}
	
	void OnTriggerStay( Collider other)
	{
	}
	
	void OnWillRenderObject()
	{
	}
	
	void Reset()
	{
	}
	#endregion
}
