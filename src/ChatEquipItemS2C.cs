/*
 * Reads the matching reply in the same layout: cmd_id, then the equip section when the bit with
 * value 1 is set and the skin id when the bit with value 2 is set, in that order.
 */
using GNET.Common;

public class ChatEquipItemS2C
{
	public enum ItemType
	{
		CHAT_EQUIP_ITEM = 1,
		CHAT_SKIN_ID
	}
	public struct chat_equip_item
	{
		public int type;
		public int expire_date;
		public uint state;
		public ushort content_length;
		public byte[] content;
	}
	public struct chat_skin_id
	{
		public int skin_id;
	}
	public short cmd_id;
	public ChatEquipItemS2C.chat_equip_item theEquip = default(ChatEquipItemS2C.chat_equip_item);
	public ChatEquipItemS2C.chat_skin_id theChatSkinID = default(ChatEquipItemS2C.chat_skin_id);
	/// <summary>
	/// Fields of a section whose bit is clear are not reset, so they keep what an earlier call
	/// read.
	/// </summary>
	public void Unmarshal(OctetsStreamLE os)
	{
		this.cmd_id = os.unmarshal_short();
		if ((this.cmd_id & 1) != 0)
		{
			this.theEquip.type = os.unmarshal_int();
			this.theEquip.expire_date = os.unmarshal_int();
			this.theEquip.state = os.unmarshal_uint();
			this.theEquip.content_length = os.unmarshal_ushort();
			// content_length is unsigned 16-bit, so content holds 0 to 65535 bytes, read one at a
			// time; a length of 0 gives an empty array, not null.
			this.theEquip.content = new byte[(int)this.theEquip.content_length];
			for (int i = 0; i < this.theEquip.content.Length; i++)
			{
				this.theEquip.content[i] = os.unmarshal_byte();
			}
		}
		if ((this.cmd_id & 2) != 0)
		{
			this.theChatSkinID.skin_id = os.unmarshal_int();
		}
	}
}
