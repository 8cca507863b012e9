/*
 * Turns chat-related server protocols into chat lines, NPC speech, friend chat history and UI
 * notices. RegisterPrtclChat binds each handler to a protocol code. ChatMessage and WorldChat both
 * go through HandleChatMsg, which first lets HandleSpecialChatSrc consume system broadcasts whose
 * source id is 0 through 15. It then sends NPC senders to ShowNPCChat and player senders to
 * AddChatMessage, with any attached item or chat skin decoded by GenerateIvtrInfoFromOctets. For
 * friend messages, NotifyNewMessage either requests the new messages for an open conversation or
 * records an unread marker; GetNewMessage_Re and GetMessage_Re then store the messages and rebuild
 * the friend chat view.
 */
using UnityEngine;
using ProtoTable;

using EditItemType = UEEditItemType;


//chat protocols handlers
public class UEPrtclChat
{
	/// <summary>
	/// Both public-chat handlers work the same way: return 1 when there is no session, otherwise
	/// cast and pass the fields on. ChatMessage carries no sender name, so null is passed and the
	/// name can only come from the player cache.
	/// </summary>
	private static int On_Protocol_ChatMessage(GNET.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		GNET.ChatMessage chatMessage = (GNET.ChatMessage)protocol;
		int retcode = UEPrtclChat.HandleChatMsg(chatMessage.msg, chatMessage.channel, chatMessage.src_roleid, chatMessage.emotion, chatMessage.data, chatMessage.src_vip, null);
		return retcode;
	}

	/// <summary>
	/// WorldChat carries the sender's name, which HandleChatMsg uses only when the player cache has
	/// no name for roleid.
	/// </summary>
	private static int On_Protocol_WorldChat(GNET.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		GNET.WorldChat worldChat = (GNET.WorldChat)protocol;
		int retcode = UEPrtclChat.HandleChatMsg(worldChat.msg, worldChat.channel, worldChat.roleid, worldChat.emotion, worldChat.data, worldChat.src_vip, worldChat.name);
		return retcode;
	}

	/// <summary>
	/// Decodes the optional attachment of a chat message. cmd_id is a bit set: bit value 1 means an
	/// equipment item follows, and bit value 2 means a chat skin id follows. For example, cmd_id 3
	/// yields both, while cmd_id 2 yields a null item plus a skin id. Empty or unconvertible octets
	/// give a null item and skin 0.
	/// </summary>
	private static UEIvtrItem GenerateIvtrInfoFromOctets(GNET.Common.Octets octets, out int chatSkinID)
	{
		GNET.Common.OctetsStreamLE octetsStreamLE = UEDataUtil.ConvertOctetsToLE(octets);
		// An out parameter must be assigned before the early return; 0 is what callers receive
		// when there is no skin.
		chatSkinID = 0;
		if (octetsStreamLE == null || octets.size() <= 0)
		{
			return null;
		}
		ChatEquipItemS2C chatEquipItemS2C = new ChatEquipItemS2C();
		chatEquipItemS2C.Unmarshal(octetsStreamLE);
		UEIvtrItem result = null;
		if ((chatEquipItemS2C.cmd_id & 1) != 0)
		{
			// The item is created with count 1 and no raw content; SetItemInfo applies the content
			// afterwards, and UpdateInfoMD5 runs only after both content and bind state are set.
			result = UEIvtrItem.CreateItem((uint)chatEquipItemS2C.theEquip.type, (uint)chatEquipItemS2C.theEquip.expire_date, 1, null);
			if (result != null)
			{
				result.SetItemInfo(chatEquipItemS2C.theEquip.content);
				result.BindState = chatEquipItemS2C.theEquip.state;
				result.UpdateInfoMD5();
			}
		}
		if ((chatEquipItemS2C.cmd_id & 2) != 0)
		{
			chatSkinID = chatEquipItemS2C.theChatSkinID.skin_id;
		}
		return result;
	}

	//受到的聊天服务器显示
	private static int HandleChatMsg(GNET.Common.Octets msgOct, byte channel, long src_roleid, byte emotion, GNET.Common.Octets data, byte vip, GNET.Common.Octets nameOct)
	{
		// Returns 0 when the message was shown or consumed. Returns 2 when a player sender's name
		// is unknown: a brief-info request is sent and this call shows nothing.
		// HandleSpecialChatSrc returns true on every path once the id lies in 0..15, so such ids
		// stop here.
		if (UEPrtclChat.HandleSpecialChatSrc(msgOct, channel, src_roleid, emotion, data))
		{
			return 0;
		}
		// Decoding as text happens only after the special check, because several special payloads
		// in msgOct are binary field streams rather than strings.
		string message = UEDataUtil.UnmarshalString(msgOct);
		if (src_roleid == 0L)
		{
			message = UEPrtclChat.ReplaceKeyAndParams(message);
			UEGlobal.AddChatMessage(message, (UENetDef.ChatChannel)channel, src_roleid, null, 0, emotion, null, -1L, vip, -1);
			return 0;
		}
		// Role ids that are neither NPC nor player ids fall through, show nothing and return 0.
		if (UENetDef.IsNPCID(src_roleid))
		{
			UEPrtclChat.ShowNPCChat(message, src_roleid, (UENetDef.ChatChannel)channel);
		}
		else if (UENetDef.IsPlayerID(src_roleid))
		{
			string senderName = UEGlobal.GetPlayerName(src_roleid, false);
			// The cache is tried first, then the name that came with the protocol. ChatMessage
			// passes null here, so for it only the cache applies.
			if (string.IsNullOrEmpty(senderName) && nameOct != null && nameOct.size() > 0)
			{
				senderName = UEDataUtil.UnmarshalString(nameOct);
			}
			if (string.IsNullOrEmpty(senderName))
			{
				UEGlobal.GetSession().RequestPlayerBriefInfo(src_roleid);
				return 2;
			}
			int chatSkinID;
			// Attachments are decoded only for player messages; the item and skin travel with the
			// chat line.
			UEIvtrItem item = UEPrtclChat.GenerateIvtrInfoFromOctets(data, out chatSkinID);
			UEGlobal.AddChatMessage(message, (UENetDef.ChatChannel)channel, src_roleid, senderName, 0, emotion, item, -1L, vip, chatSkinID);
		}
		return 0;
	}

	/// <summary>
	/// Reads the role id as a system-message type. Each case converts either msgOct or data to a
	/// little-endian stream and reads the fields in exact wire order, so reordering any read shifts
	/// every later field. An empty or unconvertible payload returns true, which drops the message
	/// instead of showing it as plain text.
	/// </summary>
	private static bool HandleSpecialChatSrc(GNET.Common.Octets msgOct, byte channel, long src_roleid, byte emotion, GNET.Common.Octets data)
	{
		// Any id outside 0..15, such as 16, returns false so that HandleChatMsg treats it as an
		// ordinary role id.
		if (src_roleid < 0L || src_roleid >= 16L)
		{
			return false;
		}
		CHAT_SRC_TYPE ct_SRC_TYPE = (CHAT_SRC_TYPE)src_roleid;
		switch (ct_SRC_TYPE)
		{
		case CHAT_SRC_TYPE.MSG_RENAME:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE == null || data.size() <= 0)
			{
				return true;
			}
			// Payload order is the role id, a short, then a length-prefixed name. The decoded name
			// is stored in the player info cache for that role.
			long roleId = octetsStreamLE.unmarshal_long();
			short num2 = octetsStreamLE.unmarshal_short();
			GNET.Common.Octets octets = new GNET.Common.Octets(octetsStreamLE.unmarshal_bytes());
			string name = UEDataUtil.UnmarshalString(octets);
			if (UEGlobal.GetPlayerInfoCache() != null)
			{
				UEGlobal.GetPlayerInfoCache().CachePlayerName(roleId, name, true);
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_GM_BROADCAST:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE2 = UEDataUtil.ConvertOctetsToLE(msgOct);
			if (octetsStreamLE2 == null || msgOct.size() <= 0)
			{
				return true;
			}
			// The stream only checks that msgOct can be converted; the text itself is decoded
			// straight from msgOct and posted to WORLD with sender -1.
			string message = UEDataUtil.UnmarshalString(msgOct);
			UEGlobal.AddChatMessage(message, UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
			break;
		}
		case CHAT_SRC_TYPE.MSG_LUCKY_DRAW:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE3 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE3 == null || data.size() <= 0)
			{
				return true;
			}
			// Payload order is the text template id, the prize id, the result type, and then, for
			// Equip or Servant only, the winner's name. The template gets {0} as the winner and
			// {1} as the prize text. Other result types read nothing more and post nothing.
			int textId = octetsStreamLE3.unmarshal_int();
			uint prizeId = (uint)octetsStreamLE3.unmarshal_int();
			UELottery.ResultType resultType = (UELottery.ResultType)octetsStreamLE3.unmarshal_int();
			UEIvtrItem item = null;
			if (resultType == UELottery.ResultType.Equip || resultType == UELottery.ResultType.Servant)
			{
				string name2 = octetsStreamLE3.unmarshal_String("Unicode");
				string uiText = UEGlobal.GetDataMan().GetTextByID((uint)textId);
				string prizeText = null;
				if (resultType == UELottery.ResultType.Equip)
				{
					// An Equip prize carries an expiry, a ushort length and then that many raw
					// content bytes. For example, a length of 3 reads exactly three more bytes.
					uint expire_date = octetsStreamLE3.unmarshal_uint();
					ushort contentLength = octetsStreamLE3.unmarshal_ushort();
					byte[] itemContent = new byte[(int)contentLength];
					for (int i = 0; i < itemContent.Length; i++)
					{
						itemContent[i] = octetsStreamLE3.unmarshal_byte();
					}
					item = UEIvtrItem.CreateItem(prizeId, expire_date, 1, itemContent);
					UELinkIvtrItem uelinkIvtrItem = UELinkIvtrItem.CreateLinkItem(item);
					prizeText = ((uelinkIvtrItem == null) ? string.Empty : uelinkIvtrItem.GetText());
				}
				else if (resultType == UELottery.ResultType.Servant)
				{
					DATA_TYPE dataType;
					DATA_BASE data2 = UEGlobal.GetDataMan().GetData(prizeId, ID_SPACE.ID_SPACE_CONFIG, out dataType);
					if (dataType == DATA_TYPE.DT_SERVANT_CONFIG)
					{
						// The host's own servant entry is preferred, and a fresh item is built
						// from prizeId otherwise. If the config is not a servant config, prizeText
						// stays null, and string.Format renders it as empty.
						UEHostServant.ServantItem servantItem = (UEGlobal.GetHostServant() == null) ? null : UEGlobal.GetHostServant().GetServantItem(prizeId);
						if (servantItem == null)
						{
							servantItem = UEHostServant.ServantItem.CreateServantItem(prizeId);
						}
						if (servantItem != null)
						{
							prizeText = servantItem.GetName();
						}
					}
				}
				// When the lottery dialog is open and the winner is the host, the line is queued
				// in ResultChatInfos instead of going to chat. If no lottery object exists, the
				// line is dropped.
				bool showInChat = true;
				DlgLottery dialog = UEGlobal.GetUIMan().GetDialog<DlgLottery>();
				if (dialog != null && dialog.IsShow())
				{
					string hostName = UEGlobal.GetHostPlayerName();
					if (hostName.Equals(name2))
					{
						showInChat = false;
					}
				}
				string chatLine = string.Format(uiText, name2, prizeText);
				if (showInChat)
				{
					UEGlobal.AddChatMessage(chatLine, UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, item, -1L, 0, -1);
				}
				else if (UEGlobal.GetLottery() != null)
				{
					UELottery.LotteryResultChatInfo lotteryResultChatInfo = new UELottery.LotteryResultChatInfo();
					lotteryResultChatInfo.Msg = chatLine;
					lotteryResultChatInfo.Item = item;
					UEGlobal.GetLottery().ResultChatInfos.Add(lotteryResultChatInfo);
				}
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_TASK:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE4 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE4 == null || data.size() <= 0)
			{
				return true;
			}
			// Fields are read in order. The decoded string is put in front of the task
			// description. The channel comes from the last payload byte rather than from the
			// protocol's channel.
			long num6 = octetsStreamLE4.unmarshal_long();
			GNET.Common.Octets octets2 = octetsStreamLE4.unmarshal_Octets();
			string arg = UEDataUtil.UnmarshalString(octets2);
			uint num7 = octetsStreamLE4.unmarshal_uint();
			int taskId = octetsStreamLE4.unmarshal_int();
			byte b = octetsStreamLE4.unmarshal_byte();
			UETaskMan taskMan = UEGlobal.GetTaskMan();
			string message2 = arg + taskMan.GetTaskDesStringByID((uint)taskId, 0u);
			UEGlobal.AddChatMessage(message2, (UENetDef.ChatChannel)b, -1L, null, 0, 0, null, -1L, 0, -1);
			break;
		}
		case CHAT_SRC_TYPE.MSG_LEAGUE_MEMBER_DEATH:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE5 = UEDataUtil.ConvertOctetsToLE(msgOct);
			if (octetsStreamLE5 == null || msgOct.size() <= 0)
			{
				return true;
			}
			// Reads the line id, instance id, coordinates, caste byte and member name. The
			// coordinates become a clickable link, and the template gets {0} caste, {1} name, {2}
			// line and {3} link.
			int lineId = octetsStreamLE5.unmarshal_int();
			int instanceId = octetsStreamLE5.unmarshal_int();
			Vector3 coordinates = default(Vector3);
			coordinates.x = octetsStreamLE5.unmarshal_float();
			coordinates.y = octetsStreamLE5.unmarshal_float();
			coordinates.z = octetsStreamLE5.unmarshal_float();
			byte casteId = octetsStreamLE5.unmarshal_byte();
			string casteName = UELeagueUtils.GetCasteName((int)casteId);
			string memberName = octetsStreamLE5.unmarshal_String("Unicode");
			UELinkCoordBase uelinkCoordBase = UELinkCoordBase.CreateLinkItem(EditItemType.AnnounceCoord, coordinates, instanceId, lineId);
			string message3 = string.Format(UEGlobal.GetString("CHAT_LEAGUE_DEATH_MSG"), new object[]
			{
				casteName,
				memberName,
				lineId,
				uelinkCoordBase.GetText()
			});
			UEGlobal.AddChatMessage(message3, UENetDef.ChatChannel.LEAGUE, -1L, null, 0, 0, null, -1L, 0, -1);
			break;
		}
		case CHAT_SRC_TYPE.MSG_RECEIVE_FLOWER:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE6 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE6 == null || data.size() <= 0)
			{
				return true;
			}
			string arg2 = octetsStreamLE6.unmarshal_String("Unicode");
			string arg3 = octetsStreamLE6.unmarshal_String("Unicode");
			int flowerCount = octetsStreamLE6.unmarshal_int();
			string message4 = string.Format(UEGlobal.GetString("CHAT_SEND_FLOWER_BROADCAST"), arg2, arg3, flowerCount);
			UEGlobal.AddChatMessage(message4, UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
			// The effect dialog opens only when the count is strictly greater than the configured
			// send_flowers[2]. An equal count gets only the broadcast line.
			if (flowerCount > UEDataUtil.GetSpecialIDConfig().send_flowers[2])
			{
				DlgFlowerReceive dialog2 = UEGlobal.GetUIMan().OpenDialog<DlgFlowerReceive>(false);
				if (dialog2 != null)
				{
					dialog2.ShowTip(false);
					dialog2.PlayEffect(flowerCount);
				}
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_INSTANCE_OPEN_REQ:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE7 = UEDataUtil.ConvertOctetsToLE(msgOct);
			if (octetsStreamLE7 == null || octetsStreamLE7.size() <= 0)
			{
				return true;
			}
			// This case adds nothing to chat; the decoded error and instance ids go to the host
			// player's team dungeon error handling.
			GNET.NET_ERROR errorcode = (GNET.NET_ERROR)octetsStreamLE7.unmarshal_int();
			long instanceKey = octetsStreamLE7.unmarshal_long();
			int zoneId = octetsStreamLE7.unmarshal_int();
			int instanceId = octetsStreamLE7.unmarshal_int();
			if (UEGlobal.GetHostPlayer() != null)
			{
				UEGlobal.GetHostPlayer().HandleTeamDungeonError(errorcode, instanceKey, zoneId, instanceId);
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_TEAM_LOOT:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE8 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE8 == null || octetsStreamLE8.size() <= 0)
			{
				return true;
			}
			// Reads the looter, a count, the item template id, the expiry, a reserved field and
			// length-prefixed content. If the host is the looter, the template without a name is
			// used; otherwise the looter's name is included. The built item is attached to the
			// TEAM line.
			long looterId = octetsStreamLE8.unmarshal_long();
			int num13 = octetsStreamLE8.unmarshal_int();
			uint itemTid = octetsStreamLE8.unmarshal_uint();
			uint expire_date2 = octetsStreamLE8.unmarshal_uint();
			uint reserved = octetsStreamLE8.unmarshal_uint();
			ushort contentLength = octetsStreamLE8.unmarshal_ushort();
			byte[] itemContent = new byte[(int)contentLength];
			for (int j = 0; j < itemContent.Length; j++)
			{
				itemContent[j] = octetsStreamLE8.unmarshal_byte();
			}
			UEIvtrItem item2 = UEIvtrItem.CreateItem(itemTid, expire_date2, 1, itemContent);
			UELinkIvtrItem uelinkIvtrItem2 = UELinkIvtrItem.CreateLinkItem(item2);
			string itemLinkText = (uelinkIvtrItem2 == null) ? string.Empty : uelinkIvtrItem2.GetText();
			string message5 = null;
			if (looterId == UEGlobal.GetHostPlayerID())
			{
				message5 = string.Format(UEGlobal.GetString("CHAT_SELF_MEMBER_LOOT"), num13, itemLinkText);
			}
			else
			{
				message5 = string.Format(UEGlobal.GetString("CHAT_TEAM_MEMBER_LOOT"), UEGlobal.GetPlayerName(looterId, true), num13, itemLinkText);
			}
			UEGlobal.AddChatMessage(message5, UENetDef.ChatChannel.TEAM, -1L, null, 0, 0, item2, -1L, 0, -1);
			break;
		}
		case CHAT_SRC_TYPE.MSG_LEAGUE_BOSS_ACTIVITY_START:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE9 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE9 == null || octetsStreamLE9.size() <= 0)
			{
				return true;
			}
			string arg5 = octetsStreamLE9.unmarshal_String("Unicode");
			string arg6 = octetsStreamLE9.unmarshal_String("Unicode");
			byte casteId2 = octetsStreamLE9.unmarshal_byte();
			int lineId = octetsStreamLE9.unmarshal_int();
			int instanceId = (int)octetsStreamLE9.unmarshal_uint();
			Vector3 coordinates2 = default(Vector3);
			coordinates2.x = octetsStreamLE9.unmarshal_float();
			coordinates2.y = octetsStreamLE9.unmarshal_float();
			coordinates2.z = octetsStreamLE9.unmarshal_float();
			uint key = octetsStreamLE9.unmarshal_uint();
			string bossName = string.Empty;
			DATA_TYPE dataType2;
			// The boss name comes from the monster config keyed by the last field; when no config
			// is found it stays empty.
			MONSTER_CONFIG monster_CONFIG = UEGlobal.GetDataMan().GetData(key, ID_SPACE.ID_SPACE_CONFIG, out dataType2) as MONSTER_CONFIG;
			if (monster_CONFIG != null)
			{
				bossName = monster_CONFIG.name;
			}
			string casteName2 = UELeagueUtils.GetCasteName((int)casteId2);
			UELinkCoordBase uelinkCoordBase2 = UELinkCoordBase.CreateLinkItem(EditItemType.AnnounceCoord, coordinates2, instanceId, lineId);
			string message6 = string.Format(UEGlobal.GetString("CHAT_LEAGUE_BOSS_START"), new object[]
			{
				arg5,
				casteName2,
				arg6,
				uelinkCoordBase2.GetText(),
				bossName
			});
			UEGlobal.AddChatMessage(message6, UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
			break;
		}
		case CHAT_SRC_TYPE.MSG_LEAGUE_HELP_SACRIFICE:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE10 = UEDataUtil.ConvertOctetsToLE(msgOct);
			if (octetsStreamLE10 == null || msgOct.size() <= 0)
			{
				return true;
			}
			// Builds a sacrifice help entry and caches the sender's name for roleId. The LEAGUE
			// line is posted only when both the sacrifice config and its item exist. The host
			// notification depends only on whether roleId is the host.
			long roleId = octetsStreamLE10.unmarshal_long();
			int altarId = octetsStreamLE10.unmarshal_int();
			int sacrificeId = octetsStreamLE10.unmarshal_int();
			long num19 = octetsStreamLE10.unmarshal_long();
			string playerName = octetsStreamLE10.unmarshal_String("Unicode");
			int altarToken = octetsStreamLE10.unmarshal_int();
			UESacrificeHelp uesacrificeHelp = UEEditItemBase.CreateItem(EditItemType.Sacrifice) as UESacrificeHelp;
			uesacrificeHelp.RoleId = roleId;
			if (UEGlobal.GetPlayerInfoCache() != null)
			{
				UEGlobal.GetPlayerInfoCache().CachePlayerName(roleId, playerName, true);
			}
			uesacrificeHelp.SacrificeId = sacrificeId;
			uesacrificeHelp.AltarId = altarId;
			uesacrificeHelp.AltarToken = altarToken;
			if (UEGlobal.GetDataMan() != null)
			{
				DATA_TYPE dataType3;
				SACRIFICE_CONFIG sacrifice_CONFIG = UEGlobal.GetDataMan().GetData((uint)sacrificeId, ID_SPACE.ID_SPACE_CONFIG, out dataType3) as SACRIFICE_CONFIG;
				if (sacrifice_CONFIG != null)
				{
					UEIvtrItem uEIvtrItem = UEIvtrItem.CreateItem((uint)sacrifice_CONFIG.info.ItemId, 0u, sacrifice_CONFIG.info.ItemCount, null);
					if (uEIvtrItem != null)
					{
						uesacrificeHelp.Name = string.Format(UEGlobal.GetString("SACRIFICE_RELEASE_HELP"), playerName, sacrifice_CONFIG.info.ItemCount, uEIvtrItem.Name);
						uesacrificeHelp.CreateContent();
						UEGlobal.AddChatMessage(uesacrificeHelp.GetText(), UENetDef.ChatChannel.LEAGUE, -1L, null, 0, 0, null, -1L, 0, -1);
					}
				}
			}
			if (roleId == UEGlobal.GetHostPlayerID())
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("SACRIFICE_RELEASE_HELP_OK"), DlgTipMan.MessageType.ERROR, false);
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_LEAGUE_HELP_SACRIFICE_RE:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE11 = UEDataUtil.ConvertOctetsToLE(msgOct);
			if (octetsStreamLE11 == null || msgOct.size() <= 0)
			{
				return true;
			}
			// The sacrifice id and the two strings feed the message. The line is posted only when
			// the item name is non-empty and the configured count is positive.
			long num20 = octetsStreamLE11.unmarshal_long();
			int num21 = octetsStreamLE11.unmarshal_int();
			int sid = octetsStreamLE11.unmarshal_int();
			long num22 = octetsStreamLE11.unmarshal_long();
			string arg8 = octetsStreamLE11.unmarshal_String("Unicode");
			string arg9 = octetsStreamLE11.unmarshal_String("Unicode");
			UESacrificeMan sacrificeMan = UEGlobal.GetSacrificeMan();
			DATA_TYPE dataType4;
			SACRIFICE_CONFIG sacrifice_CONFIG2 = UEGlobal.GetDataMan().GetData((uint)sid, ID_SPACE.ID_SPACE_CONFIG, out dataType4) as SACRIFICE_CONFIG;
			if (sacrifice_CONFIG2 != null)
			{
				string itemName = UEDataUtil.GetItemName((uint)sacrifice_CONFIG2.info.ItemId);
				int itemCount = sacrifice_CONFIG2.info.ItemCount;
				if (!string.IsNullOrEmpty(itemName) && itemCount > 0)
				{
					UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("SACRIFICE_RE_IN_LEAGUE_CHANNEL"), new object[]
					{
						arg8,
						arg9,
						itemName,
						itemCount
					}), UENetDef.ChatChannel.LEAGUE, -1L, null, 0, 0, null, -1L, 0, -1);
				}
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_HOME_NEW_WORLD_OPEN:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE12 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE12 == null || data.size() <= 0)
			{
				return true;
			}
			// The line is posted only when the link item is created. instanceName stays null, and
			// so formats as empty, when the instance configuration or its entry is missing.
			int instanceId = octetsStreamLE12.unmarshal_int();
			string instanceName = null;
			UEHomeNewWorldOpenMsg uehomeNewWorldOpenMsg = UEHomeNewWorldOpenMsg.CreateLinkItem(UEEditItemType.HomeNewWorld, instanceId);
			if (uehomeNewWorldOpenMsg != null)
			{
				UEInstance insanceConf = UEGlobal.GetInsanceConf();
				if (insanceConf != null)
				{
					InstanceInfo instanceInfo = insanceConf.GetInstanceInfo(instanceId);
					if (instanceInfo != null)
					{
						instanceName = instanceInfo.Name;
					}
				}
				UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("HOME_NEWWOLRD_BROAD"), instanceName, uehomeNewWorldOpenMsg.GetText()), UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_HOME_BUY_HOUSE:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE13 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE13 == null || data.size() <= 0)
			{
				return true;
			}
			// Reads the buyer name, an object id, the instance id and the home id. The house name
			// text comes from the home config and stays null, so it formats empty, when that
			// config is missing.
			string playerName2 = octetsStreamLE13.unmarshal_String("Unicode");
			int hostObjId = octetsStreamLE13.unmarshal_int();
			int instanceId2 = octetsStreamLE13.unmarshal_int();
			int homeId = octetsStreamLE13.unmarshal_int();
			string instanceName = null;
			UEInstance insanceConf2 = UEGlobal.GetInsanceConf();
			if (insanceConf2 != null)
			{
				InstanceInfo instanceInfo2 = insanceConf2.GetInstanceInfo(instanceId2);
				if (instanceInfo2 != null)
				{
					instanceName = instanceInfo2.Name;
				}
			}
			UEHomeHouseBuyMsg uehomeHouseBuyMsg = UEHomeHouseBuyMsg.CreateLinkItem(UEEditItemType.HomeHouseBuy, instanceId2, homeId);
			if (uehomeHouseBuyMsg != null)
			{
				string str = null;
				DATA_TYPE dataType5;
				HOME_CONFIG home_CONFIG = UEGlobal.GetDataMan().GetData((uint)homeId, ID_SPACE.ID_SPACE_CONFIG, out dataType5) as HOME_CONFIG;
				if (home_CONFIG != null)
				{
					str = UEGlobal.GetDataMan().GetTextByID((uint)home_CONFIG.house_id_name);
				}
				UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("HOME_HOUSEBUY_BROAD"), new object[]
				{
					playerName2,
					hostObjId,
					instanceName,
					str,
					uehomeHouseBuyMsg.GetText()
				}), UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
			}
			break;
		}
		case CHAT_SRC_TYPE.MSG_HOME_INDOOR_UPDATE:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE14 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE14 == null || data.size() <= 0)
			{
				return true;
			}
			int hostObjId2 = octetsStreamLE14.unmarshal_int();
			int secretId = octetsStreamLE14.unmarshal_int();
			int indoorId = octetsStreamLE14.unmarshal_int();
			string playerName = octetsStreamLE14.unmarshal_String("Unicode");
			string homeTypeName = null;
			// The home type label uses the key "HOME_TYPE_" plus home_type, so home_type 2 looks
			// up "HOME_TYPE_2". The line is posted even without a link item, with empty link text.
			UEIndoorUpdateMsg ueindoorUpdateMsg = UEIndoorUpdateMsg.CreateLinkItem(UEEditItemType.IndoorUpdate, hostObjId2, secretId, indoorId);
			if (ueindoorUpdateMsg != null)
			{
				DATA_TYPE dataType6;
				INDOOR_CONFIG indoor_CONFIG = UEGlobal.GetDataMan().GetData((uint)indoorId, ID_SPACE.ID_SPACE_CONFIG, out dataType6) as INDOOR_CONFIG;
				if (indoor_CONFIG != null)
				{
					homeTypeName = UEGlobal.GetString("HOME_TYPE_" + indoor_CONFIG.home_type);
				}
				else
				{
					homeTypeName = string.Empty;
				}
			}
			UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("HOME_INDOOR_UPDATE_BROAD"), playerName, homeTypeName, (ueindoorUpdateMsg == null) ? string.Empty : ueindoorUpdateMsg.GetText()), UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
			break;
		}
		case CHAT_SRC_TYPE.MSG_SERVANT_EQUIP_UPGRADE:
		{
			GNET.Common.OctetsStreamLE octetsStreamLE15 = UEDataUtil.ConvertOctetsToLE(data);
			if (octetsStreamLE15 == null || data.size() <= 0)
			{
				return true;
			}
			string playerName = octetsStreamLE15.unmarshal_String("Unicode");
			uint equipTid = octetsStreamLE15.unmarshal_uint();
			// Every byte left after the name and template id is treated as equipment content. A
			// template id of 0 skips item creation, leaving empty link text and reinforce level 0.
			byte[] equipContent = new byte[octetsStreamLE15.remain()];
			for (int k = 0; k < equipContent.Length; k++)
			{
				equipContent[k] = octetsStreamLE15.unmarshal_byte();
			}
			UEIvtrServantEquip uEIvtrServantEquip = null;
			string equipLinkText = string.Empty;
			if (equipTid > 0u)
			{
				uEIvtrServantEquip = (UEIvtrItem.CreateItem(equipTid, 0u, 1, equipContent) as UEIvtrServantEquip);
				UELinkIvtrItem uelinkIvtrItem3 = UELinkIvtrItem.CreateLinkItem(uEIvtrServantEquip);
				equipLinkText = ((uelinkIvtrItem3 != null) ? uelinkIvtrItem3.GetText() : string.Empty);
			}
			UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("CHAT_UPGRADE_SERVANT_EQUIP_BROADCAST"), playerName, equipLinkText, (uEIvtrServantEquip != null) ? uEIvtrServantEquip.ReinforceLv : 0), UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, uEIvtrServantEquip, -1L, 0, -1);
			break;
		}
		default:
		{
			// Types in 0..15 without their own case are shown as WORLD text after key
			// substitution, and an error naming the type is logged.
			GNET.Common.OctetsStreamLE octetsStreamLE16 = UEDataUtil.ConvertOctetsToLE(msgOct);
			if (octetsStreamLE16 == null || msgOct.size() <= 0)
			{
				return true;
			}
			string message = UEDataUtil.UnmarshalString(msgOct);
			message = UEPrtclChat.ReplaceKeyAndParams(message);
			UEGlobal.AddChatMessage(message, UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
			BelraVex.UELogMan.LogError("Unhandle Special Chat Src, type == " + ct_SRC_TYPE, BelraVex.LoggerFile.LF_DEFAULT);
			break;
		}
		}
		return true;
	}

	private static bool IsChatShowBubble(ref string str)
	{
		bool isBubble = str.StartsWith("@bubble");
		if (isBubble)
		{
			str = str.Substring(7);
		}
		return isBubble;
	}

	private static bool IsChatReferToTextID(string str, ref int id)
	{
		bool isTextRef = str.StartsWith("@");
		if (isTextRef)
		{
			str = str.Substring(1);
			if (!int.TryParse(str, out id))
			{
				id = -1;
			}
		}
		return isTextRef;
	}

	/// <summary>
	/// "$dialog42,Hi there" gives id 42 and dialogMsg "Hi there". The text is split at the first
	/// comma only, so later commas stay in dialogMsg. Without a comma, dialogMsg keeps the caller's
	/// value.
	/// </summary>
	public static bool IsChatReferToTalkID(string str, ref int id, ref string dialogMsg)
	{
		bool isDialogRef = str.StartsWith("$dialog");
		if (isDialogRef)
		{
			str = str.Substring(7);
			int commaIndex = str.IndexOfAny(new char[]
			{
				','
			}, 0);
			string s = string.Empty;
			if (commaIndex >= 0)
			{
				s = str.Substring(0, commaIndex);
				dialogMsg = str.Substring(commaIndex + 1);
			}
			else
			{
				s = str;
			}
			if (!int.TryParse(s, out id))
			{
				id = -1;
			}
		}
		return isDialogRef;
	}

	public static void ShowNPCChat(string msg, long roleId, UENetDef.ChatChannel channel)
	{
		msg = UEPrtclChat.ReplaceKeyAndParams(msg);
		bool showBubble = UEPrtclChat.IsChatShowBubble(ref msg);
		int id = -1;
		int textId = -1;
		string chatText = "original";
		bool isDialogRef = false;
		string dialogMsg = string.Empty;
		if (UEPrtclChat.IsChatReferToTextID(msg, ref textId))
		{
			chatText = UEGlobal.GetDataMan().GetTalkTextByID((uint)textId);
			isDialogRef = UEPrtclChat.IsChatReferToTalkID(chatText, ref id, ref dialogMsg);
		}
		else
		{
			isDialogRef = UEPrtclChat.IsChatReferToTalkID(msg, ref id, ref dialogMsg);
			if (!isDialogRef)
			{
				// Only raw messages go through ParseText; talk text loaded by text id is used as
				// stored.
				chatText = UIUtility.ParseText(msg);
			}
		}
		if (isDialogRef)
		{
			UEDialogMan dialogMan = UEGlobal.GetDialogMan();
			// A dialog reference opens the talk and is not added to chat or shown as a bubble.
			dialogMan.ShowTalk((uint)id, UETalkType.NONE, dialogMsg);
		}
		else
		{
			// A bubble appears only when one was requested and the NPC object is found; the chat
			// line is added either way.
			if (showBubble)
			{
				UEObject obj = UEGlobal.GetObj(roleId, 0u);
				if (obj != null)
				{
					obj.PopInfo(chatText, -1);
				}
			}
			UEGlobal.AddChatMessage(chatText, channel, -1L, null, 0, 0, null, -1L, 0, -1);
		}
	}

	/// <summary>
	/// Only the first key mark is handled. Text before it is kept, and the rest is split on the
	/// param mark with empty pieces dropped; the first piece is the key and the remaining pieces
	/// are format arguments. Writing the marks as K and P, "HiKgreetPAnnP3" becomes "Hi" plus
	/// GetLuaTableString("greet") formatted with "Ann" and "3".
	/// </summary>
	public static string ReplaceKeyAndParams(string msg)
	{
		try
		{
			if (UEGlobal.GetClientSpecialConf() != null)
			{
				string luaTableKeyMark = UEGlobal.GetClientSpecialConf().LuaTableKeyMark;
				string luaTableParamMark = UEGlobal.GetClientSpecialConf().LuaTableParamMark;
				int keyMarkIndex = msg.IndexOf(luaTableKeyMark);
				if (keyMarkIndex >= 0)
				{
					string prefix = msg.Substring(0, keyMarkIndex);
					string keyAndParams = msg.Substring(keyMarkIndex + luaTableKeyMark.Length);
					// Because empty pieces are removed, "KgreetPPAnn" gives only "Ann" as {0};
					// argument positions are set by the non-empty pieces.
					string[] pieces = keyAndParams.Split(new string[]
					{
						luaTableParamMark
					}, System.StringSplitOptions.RemoveEmptyEntries);
					if (pieces != null && pieces.Length > 0)
					{
						string key = pieces[0];
						string str = UEGlobal.GetLuaTableString(key);
						bool hasParams = pieces.Length > 1;
						if (hasParams)
						{
							object[] formatArgs = new object[pieces.Length - 1];
							for (int i = 0; i < formatArgs.Length; i++)
							{
								formatArgs[i] = pieces[i + 1];
							}
							str = string.Format(str, formatArgs);
						}
						return prefix + str;
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			// Any exception, such as a template using more placeholders than were supplied, is
			// logged, and the unmodified message is returned.
			BelraVex.UELogMan.LogError(msg + " ReplaceKeyAndParams Error !\n" + ex.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
		}
		return msg;
	}

	//交谈纪录
	private static int On_Protocol_GetMessage_Re(GNET.Protocol protocol)
	{
		// Loads a full conversation history. On an error code, the error is reported and nothing
		// changes.
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		GNET.GetMessage_Re getMessage_Re = (GNET.GetMessage_Re)protocol;
		GNET.NET_ERROR errorcode = (GNET.NET_ERROR)getMessage_Re.retcode;
		if (errorcode != GNET.NET_ERROR.RET_SUCCESS)//返回值非正常输出错误调试信息
		{
			UEGlobal.NotifyNetError(errorcode, false);
			return 0;
		}
		if (getMessage_Re.messages != null && UEGlobal.GetChatMan() != null)//如有交谈纪录并且聊天数据库存在
		{
			// The friend's stored messages are cleared first so that reloading the history does
			// not duplicate them. The view is rebuilt once, after the loop.
			UEGlobal.GetChatMan().ClearFriendMsg(getMessage_Re.opposite_roleid);
			for (int i = 0; i < getMessage_Re.messages.Count; i++)
			{
				GNET.Rpcdata.MessageInfo messageInfo = getMessage_Re.messages[i] as GNET.Rpcdata.MessageInfo;
				if (messageInfo != null)
				{
					string msg = UEDataUtil.UnmarshalString(messageInfo.msg);
					int skinID;
					UEIvtrItem item = UEPrtclChat.GenerateIvtrInfoFromOctets(messageInfo.data, out skinID);
					// Passes true as the fourth argument, where AddChatMessageData passes false
					// for live and new messages.
					UEGlobal.AddFriendChatMessage(msg, (MsgOrientation)messageInfo.orientation, messageInfo.roleid, true, messageInfo.emotion, item, messageInfo.timestamp, messageInfo.src_vip, skinID);
				}
			}
			UEGlobal.GetChatMan().RebuildFriendChatContent(getMessage_Re.opposite_roleid);//交谈记录
		}
		return 0;
	}

	private static int On_Protocol_GetNewMessage_Re(GNET.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		// Each new message is stored, and then the sender's new-message state is reset with a
		// one-entry vector that carries only the role id.
		GNET.GetNewMessage_Re getNewMessage_Re = (GNET.GetNewMessage_Re)protocol;
		GNET.NET_ERROR errorcode = (GNET.NET_ERROR)getNewMessage_Re.retcode;
		if (errorcode != GNET.NET_ERROR.RET_SUCCESS)
		{
			UEGlobal.NotifyNetError(errorcode, false);
			return 0;
		}
		if (getNewMessage_Re.messages != null)
		{
			for (int i = 0; i < getNewMessage_Re.messages.Count; i++)
			{
				GNET.Rpcdata.MessageInfo messageInfo = getNewMessage_Re.messages[i] as GNET.Rpcdata.MessageInfo;
				if (messageInfo != null)
				{
					UEPrtclChat.AddChatMessageData(messageInfo.msg, messageInfo.data, messageInfo.roleid, (MsgOrientation)messageInfo.orientation, messageInfo.emotion, messageInfo.timestamp, messageInfo.src_vip);
					UEFriendMan friendMan = UEGlobal.GetFriendMan();
					if (friendMan != null)
					{
						GNET.Rpcdata.MessageInfo messageInfo2 = new GNET.Rpcdata.MessageInfo();
						messageInfo2.msg = null;
						messageInfo2.roleid = messageInfo.roleid;
						GNET.Common.RpcDataVector<GNET.Rpcdata.MessageInfo> rpcDataVector = new GNET.Common.RpcDataVector<GNET.Rpcdata.MessageInfo>();
						rpcDataVector.Add(messageInfo2);
						friendMan.ResetFriendsNewMsgs(rpcDataVector);
					}
				}
			}
			UEGlobal.GetChatMan().RebuildFriendChatContent(getNewMessage_Re.opposite_roleid);
		}
		return 0;
	}

	/// <summary>
	/// Shared by the new-message and private-chat handlers: decodes the text and the attachment,
	/// then stores the message and returns the resulting ChatMsg.
	/// </summary>
	private static ChatMsg AddChatMessageData(GNET.Common.Octets msg, GNET.Common.Octets data, long friendRoleId, MsgOrientation orientation, byte emotion, long time = -1L, int vip = 0)
	{
		string msg2 = UEDataUtil.UnmarshalString(msg);
		int skinID;
		UEIvtrItem item = UEPrtclChat.GenerateIvtrInfoFromOctets(data, out skinID);
		return UEGlobal.AddFriendChatMessage(msg2, orientation, friendRoleId, false, emotion, item, time, vip, skinID);
	}

	private static int On_Protocol_NotifyNewMessage(GNET.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		// If the conversation with that friend is open, its new messages are fetched at once.
		// Otherwise an unread marker is saved, and mail and friend data are refreshed when the
		// friend chat dialog exists. Without a chat manager, nothing happens.
		GNET.NotifyNewMessage notifyNewMessage = (GNET.NotifyNewMessage)protocol;
		UEChatMan chatMan = UEGlobal.GetChatMan();
		if (chatMan != null)
		{
			if (chatMan.IsChattingWithFriend(notifyNewMessage.opposite_roleid))
			{
				UEC2SDlv.GetNewMessage(notifyNewMessage.opposite_roleid);
			}
			else
			{
				chatMan.AddSavedFriendNewMsg(notifyNewMessage.opposite_roleid);
				DlgChatFriend dialog = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
				if (dialog != null)
				{
					UEC2SDlv.GetMailAndFriendData();
				}
			}
		}
		return 0;
	}

	private static int On_Protocol_PrivateChat(GNET.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		GNET.PrivateChat privateChat = (GNET.PrivateChat)protocol;
		UEFriendMan friendMan = UEGlobal.GetFriendMan();
		if (friendMan != null)
		{
			// The message is stored first. If the stored entry has no player name, it is filled
			// from the name sent with the protocol.
			ChatMsg chatMsg = UEPrtclChat.AddChatMessageData(privateChat.msg, privateChat.data, privateChat.src_roleid, MsgOrientation.IN, privateChat.emotion, -1L, (int)privateChat.src_vip);
			if (chatMsg != null && string.IsNullOrEmpty(chatMsg.playerName))
			{
				chatMsg.playerID = privateChat.src_roleid;
				chatMsg.playerName = UEDataUtil.UnmarshalString(privateChat.src_name);
			}
			UEChatMan chatMan = UEGlobal.GetChatMan();
			if (chatMan != null)
			{
				// An open conversation is rebuilt and the friend moves into the recent list.
				// Otherwise only the decoded text is cached as a new message.
				if (chatMan.IsChattingWithFriend(privateChat.src_roleid))
				{
					friendMan.AddRecentlyChatFriend(privateChat.src_roleid);
					chatMan.RebuildFriendChatContent(privateChat.src_roleid);
				}
				else
				{
					chatMan.AddCachedNewMsg(privateChat.src_roleid, UEDataUtil.UnmarshalString(privateChat.msg));
				}
			}
		}
		return 0;
	}

	private static int On_Protocol_WorldChatReport_Re(GNET.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		// On success, the blacklist is requested again and a confirmation notice is shown. On
		// failure, only the error is reported.
		GNET.WorldChatReport_Re worldChatReport_Re = (GNET.WorldChatReport_Re)protocol;
		GNET.NET_ERROR errorcode = (GNET.NET_ERROR)worldChatReport_Re.retcode;
		if (errorcode != GNET.NET_ERROR.RET_SUCCESS)
		{
			UEGlobal.NotifyNetError(errorcode, false);
			return 0;
		}
		UEC2SDlv.GetBlackList();
		UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_REPORT_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
		return 0;
	}

	private static int On_Protocol_PublicChat_Re(GNET.Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		if (session == null)
		{
			return 1;
		}
		// Only failures are surfaced; a successful public chat reply does nothing.
		GNET.PublicChat_Re publicChat_Re = (GNET.PublicChat_Re)protocol;
		GNET.NET_ERROR errorcode = (GNET.NET_ERROR)publicChat_Re.retcode;
		if (errorcode != GNET.NET_ERROR.RET_SUCCESS)
		{
			UEGlobal.NotifyNetError(errorcode, false);
		}
		return 0;
	}

	/// <summary>
	/// Registers each handler under its protocol code with stub argument 2. A null handler
	/// registers nothing.
	/// </summary>
	public static void RegisterPrtclChat(GNET.ProtocolHandler handler)
	{
		if (handler == null)
		{
			return;
		}
		handler.RegisterHandler(113, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_ChatMessage), 2));
		handler.RegisterHandler(112, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_WorldChat), 2));
		handler.RegisterHandler(436, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_GetMessage_Re), 2));
		handler.RegisterHandler(438, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_GetNewMessage_Re), 2));
		handler.RegisterHandler(439, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_NotifyNewMessage), 2));
		handler.RegisterHandler(111, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_PrivateChat), 2));
		handler.RegisterHandler(119, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_WorldChatReport_Re), 2));
		handler.RegisterHandler(117, new GNET.HandlerStub(new GNET.PrtclHandler(UEPrtclChat.On_Protocol_PublicChat_Re), 2));
	}
}
