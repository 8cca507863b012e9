using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using System.Security.Cryptography;
using BelraVex;
using YunvaDirFlow;

namespace GNET
{
    public class UEProxyServer : MonoBehaviour
    {
        // 当前proxyAddress
        public static string proxyAddress;
        // 当前proxyPort
        public static int proxyPort;
        // yunva
        private static Callback<object> onFlowState;
        private static Callback<object> onStopSer;
        private static Callback<object> onStartSer;

		/// <summary>
		/// Returns false on any failure. clientSocket can then still refer to a socket that was
		/// created or connected.
		/// </summary>
		public static bool TryProxyConnect(string dstAddress, int dstPort, out TcpClient clientSocket)
		{
			proxyAddress = DirFlowData.AgentIP;
			proxyPort = DirFlowData.AGENT_SOCKS_PORT;
			bool isTryConnectionSuccess = true;
			clientSocket = null;
			try
			{
				IPEndPoint proxyEndPoint = new IPEndPoint(IPAddress.Parse(proxyAddress), proxyPort);
				clientSocket = new TcpClient();
				// Timeouts are in milliseconds, so each send or receive gives up after 10 seconds.
				clientSocket.Client.ReceiveTimeout = 10000;
				clientSocket.Client.SendTimeout = 10000;
				clientSocket.Client.Connect(proxyEndPoint);
				Shake_hands(clientSocket.Client);
				// Only the first resolved IPv4 address is used. The request below always declares it as
				// an IPv4 address.
				IPEndPoint dstProxyEndPoint = new IPEndPoint(Array.Find(Dns.GetHostEntry(dstAddress).AddressList, a => a.AddressFamily == AddressFamily.InterNetwork), dstPort);
				Protocol_Request(clientSocket.Client, dstProxyEndPoint);
                UELogMan.LogError("UEProxyServer::代理服务器Socket连接成功");
			}
			catch (Exception e)
			{
				isTryConnectionSuccess = false;
                UELogMan.LogError(e.Message);
                UELogMan.LogError(string.Format("UEProxyServer::代理服务器Socket连接失败：{0}", e.Message));
			}
			return isTryConnectionSuccess;
		}

		private static void Shake_hands(Socket socket)
		{
			// 和代理服务器建立连接  
			// 步骤① 首先客户端发送给服务器的内容：（byte[] IVER, byte NMETHODS, byte[] METHODS）

			// SOCKS的版本（目前是V5）
			// NMETHODS 表示在后面的METHODS中有多少种代理方法。
			// 其中  IVER = 0x05,NMETHODS = 0x01,METHODS = 0x00 
			socket.Send(new byte[] { 0x05, 0x01, 0x00 });

			// 步骤② 接收代理服务器的返回消息 ，其情况有以下表所示：
			// 没有验证 VER= 0X05，METHOD= 0x00  完成记位：VER = 0x05,METHOD = 0x00
			// 需要验证 VER= 0X05，METHOD= 0x02  完成记位：VER = 0x05,METHOD = 0x02,STATUS = 0x00（成功）
			byte[] response = Receive(socket);

			// Byte 1 of the reply is the method the proxy chose. Only 0x00 (no authentication) is
			// accepted.
			switch (response[1])
			{
				case 0:
                    UELogMan.LogError("握手通过");
					break;
				case 2:
					throw new Exception("需要验证的代理服务器");
				default:
					throw new Exception("握手时异常");
			}
		}

		/// <summary>
		/// A single Receive can return fewer than 10 bytes. Any bytes not received stay zero in the
		/// returned buffer.
		/// </summary>
		private static byte[] Receive(Socket socket)
		{
			// Ten bytes covers both the 2-byte method reply and a CONNECT reply with an IPv4 bound
			// address.
			byte[] socks = new byte[10];
			socket.Receive(socks);
			return socks;
		}

		private static void Protocol_Request(Socket socket, IPEndPoint destIp)
		{
			//请求包

			//VER 版本号，socks5的值为0x05
			//CMD 0x01表示CONNECT请求
			//RSV 保留字段，值为0x00
			//ATYP 目的地址类型，DST.ADDR的数据格式0x01表示IPv4地址，DST.ADDR为4个字节       
			//DST.ADDR 一个IPv4地址
			//DST.PORT 网络字节序表示的端口

			//请求 VER= 0X05，CMD= 0x01表示CONNECT请求，RSV = 0x00，ATYP = 0x01(IPv4)， DST.ADDR为4个字节，DST.PORT 网络字节序表示的端口

			byte[] data = new byte[10];

			data[0] = 0x05;    //Version Number of SOCKS: SOCKS5
			data[1] = 0x01;    //Establish a TCP/IP Stream connection
			data[2] = 0x00;    // An Reserved field, neglectable.
			// Ten bytes in total: 4 header bytes, 4 address bytes and 2 port bytes.
			data[3] = 0x01;  // IPv4

			//目的地址,4字节长度
			Array.Copy(destIp.Address.GetAddressBytes(), 0, data, 4, 4);

			//目标端口,2字节长度
			Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(destIp.Port)), 2, data, 8, 2);

			// HostToNetworkOrder on an int gives 4 big-endian bytes, and bytes 2–3 hold the 16-bit
			// port. For example, port 8080 gives 00 00 1F 90, and 1F 90 is copied.
			socket.Send(data);

			//和代理服务器建立连接,VER = 0x05,CMD = 0x01,RSV = 0x00 , ATYP = 0x01,本机IP:PORT,访问IP:PORT
			byte[] response = Receive(socket);

			// Byte 1 of the reply is REP. Any value other than 0x00 means the proxy refused the
			// CONNECT.
			if (response[1] == 0)
			{
                UELogMan.LogError("协议请求通过！");
			}
			else
			{
				throw new Exception("协议请求不通过");
			}
		}

        /// <summary>
        /// These listeners only log the SDK's flow state and its service start/stop results. Their
        /// registration does not depend on the init call above succeeding.
        /// </summary>
        void Awake()
        {
            try
            {
                AndroidJavaClass MainChatUnityActivityCsharp = (AndroidJavaClass)SDKMan.GetInstance().GetJavaObject();
                MainChatUnityActivityCsharp.CallStatic("YvDirFlowInitWithAppId", "YOUR_YUNVA_APP_ID", "SDKMan");
            }
            catch (Exception e)
            {
                UELogMan.LogError(e.Message);
            }

            YvEventListenerManager.AddListener(YvListenerEven.onYvDirFlowStatus, (obj) =>
            {
                string data = "流量状态：" + obj.ToString();
                UELogMan.LogError("流量状态:" + data);
            });

            YvEventListenerManager.AddListener(YvListenerEven.onYvDidStopServiceResp, (obj) =>
            {
                string result = "结束代理：" + obj.ToString();
                UELogMan.LogError(result);
            });

            YvEventListenerManager.AddListener(YvListenerEven.onYvDidStartServiceResp, (obj) =>
            {
                string result = "开启代理：" + obj.ToString();
                UELogMan.LogError(result);
            });


        }
        
    }
}
