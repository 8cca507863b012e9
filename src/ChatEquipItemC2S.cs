/*
 * Writes a chat item request: cmd_id, then optional sections chosen by its low two bits, the equip
 * slot for value 1 and the skin id for value 2.
 */
using GNET.Common;

public class ChatEquipItemC2S
{
	public enum ItemType
	{
		CHAT_EQUIP_ITEM = 1,
		CHAT_SKIN_ID
	}
	public struct chat_equip_item
	{
		public byte where;
		public short index;
	}
	public struct chat_skin_id
	{
		public int skin_id;
	}
	public short cmd_id;
	public ChatEquipItemC2S.chat_equip_item theEquip = default(ChatEquipItemC2S.chat_equip_item);
	public ChatEquipItemC2S.chat_skin_id theChatSkinID = default(ChatEquipItemC2S.chat_skin_id);
	public OctetsStreamLE Marshal(OctetsStreamLE os)
	{
		os.marshal(this.cmd_id);
		// Each bit is tested on its own, so cmd_id 3 writes both sections with the equip one
		// first, and 0 writes only cmd_id.
		if ((this.cmd_id & 1) != 0)
		{
			os.marshal(this.theEquip.where);
			os.marshal(this.theEquip.index);
		}
		if ((this.cmd_id & 2) != 0)
		{
			os.marshal(this.theChatSkinID.skin_id);
		}
		return os;
	}
}
