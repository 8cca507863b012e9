/*
 * Keeps one registered prototype Command per integer type and builds commands from it: Register
 * stores the prototype, Create returns a Clone of it, and Decode reads a type number from bytes,
 * creates the matching command and lets it unmarshal its own body. Encode writes the layout that
 * Decode expects.
 */
using System.Collections.Generic;
using GNET.Common;
using GNET.Common.Util;

namespace GNET
{
	public abstract class Command : Marshal
	{
		public int type;

		public Command(int t) { type = t; }
		/// <summary>
		/// Static and shared by every caller; Dictionary.Add throws on a duplicate type, so each
		/// type can be registered only once.
		/// </summary>
		private static readonly Dictionary<int, Command> map = new Dictionary<int, Command>();	// Command 映射表
		/// <summary>
		/// 注册一个Command指令
		/// </summary>
		/// <param name="t">指令类别</param>
		/// <param name="p">Command对象</param>
		public static void Register(int t, Command p) { map.Add(t, p); }
		/// <summary>
		/// 根据对应的Command类别返回对应的Command对象
		/// </summary>
		/// <param name="type">Command类别</param>
		/// <returns>与类别对应的Command处理器</returns>
		public static Command GetStub(int type)
		{
			Command m;
			return map.TryGetValue(type, out m) ? m : null;
		}
		/// <summary>
		/// 根据对应的Command类别返回一个对应的Command对象拷贝
		/// </summary>
		/// <param name="type">Command类别</param>
		/// <returns>Command对象拷贝</returns>
		public static Command Create(int type)
		{
			Command h = GetStub(type);
			return h == null ? null : (Command)h.Clone();
		}
		public abstract object Clone();

		public abstract OctetsStream marshal(OctetsStream os);
		public abstract OctetsStream unmarshal(OctetsStream os);
		public virtual int getCommandType() { return type; }
		/// <summary>
		/// The body is marshaled into its own stream first and then written as one Octets value
		/// after the compact type, which is exactly what Decode reads back into cmd.
		/// </summary>
		internal void Encode(OctetsStream os) { os.compact_uint32((uint)type).marshal((Octets)new OctetsStream().marshal((Marshal)this)); }
		/// <summary>
		/// 把Command编码成字节流
		/// </summary>
		/// <returns>编码后对应的字节流</returns>
		public Octets Encode() { OctetsStream os = new OctetsStream(); Encode(os); return os; }
		public static Command Decode(Octets content)
		{
			Command p = null;
			int type = 0;
			OctetsStream os = new OctetsStream(content);
			OctetsStream cmd = new OctetsStream();
			// A MarshalException from either the header or the body's unmarshal rolls back, logs
			// the type read so far (0 if none was read) and returns null; an unknown type also
			// yields null.
			try
			{
				os.Begin();
				type = (int)os.uncompact_uint32();
				os.unmarshal((Octets)cmd);
				os.Commit();
				if ((p = Create(type)) != null)
					p.unmarshal(cmd);
				else
					BelraVex.UELogMan.LogError(string.Format("Command type {0} not found", type), BelraVex.LoggerFile.LF_DEFAULT);
			}
			catch (MarshalException)
			{
				os.Rollback();
				BelraVex.UELogMan.LogError(string.Format("Command decode error, type {0}", type), BelraVex.LoggerFile.LF_DEFAULT);
				p = null;
			}
			return p;
		}
	}
}
