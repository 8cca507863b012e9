/*
 * Carries a ushort command id, writes it to and reads it from an OctetsStreamLE, and turns numeric
 * ids into command objects through two static factory switches. CreateC2SCmd and CreateS2CCmd each
 * take an id, construct a new instance of the class mapped to it, and return it typed as UEGSCmd,
 * or null when the id has no case. The two tables reuse the same numbers for different classes, so
 * the caller, not the id, decides which table applies. Neither factory reads a stream or sets a
 * field; the returned object holds only what its constructor set until the caller fills it, for
 * instance through UnMarshal.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using GNET.Common;

/// <summary>
/// Every class the two factories construct is assigned to a UEGSCmd variable, so it derives from
/// this type. Callers handle the result through this type and reach subclass behaviour only through
/// the virtual Marshal and UnMarshal and the overridable ToString.
/// </summary>
public class UEGSCmd
{
	/// <summary>Why the host gained experience (UEGSS2CReceiveExp.reason).</summary>
	public enum ReceiveExpReason
	{
		/// <summary>
		/// The values start at 2 and skip 3, so the initializers must stay: removing them would
		/// renumber the members from 0 and change every value. A raw 3, or any number other than 2,
		/// 4, 5 or 6, converted to this type names no member, and its ToString gives the number
		/// itself.
		/// </summary>
		KILL_MONSTER = 2,
		TASK_EXP = 4,
		GET_AWARD = 5,
		COMPENSATE = 6,
	}

	/// <summary>
	/// Public and writable. The constructor sets it, and UnMarshal later overwrites it with the
	/// value read from the stream. As a ushort it holds 0 to 65535, so the largest ids the
	/// factories use, 970 and 995, fit without widening.
	/// </summary>
	public ushort idCmd;
	/// <summary>
	/// This is the only constructor and it takes the id, so C# requires every derived class to call
	/// base(...) explicitly. That call runs before the derived constructor body, so idCmd is
	/// already set when the subclass's own initialisation starts.
	/// </summary>
	public UEGSCmd(ushort id) {
		idCmd = id;
	}

	/// <summary>
	/// Puts only idCmd into the stream and returns what os.marshal returns. A subclass's own fields
	/// reach the stream only if that subclass overrides this method. The id written here pairs with
	/// the unmarshal_ushort read in UnMarshal, so changing idCmd's type would change which marshal
	/// overload is chosen and break that pairing.
	/// </summary>
	public virtual OctetsStreamLE Marshal() {
		// A new stream per call means repeated Marshal calls never append to or share earlier
		// output.
		OctetsStreamLE os = new OctetsStreamLE();
		return os.marshal(idCmd);
	}

	/// <summary>
	/// Replaces the constructor's id with the next ushort in os, so after this runs idCmd reflects
	/// the stream rather than the class that was built. An override that does not call
	/// base.UnMarshal leaves idCmd as its constructor set it.
	/// </summary>
	public virtual void UnMarshal(OctetsStreamLE os) {
		idCmd = os.unmarshal_ushort();
	}
	
	/// <summary>
	/// Shows the id only: idCmd 31 gives "CMD:31". The class and its fields do not appear unless a
	/// subclass overrides this again, so the text alone cannot tell the C2S class for an id from
	/// the S2C class for the same number.
	/// </summary>
	public override string ToString() {
		return "CMD:" + idCmd.ToString();
	}

	/// <summary>
	/// Turns an id into a new instance of its mapped class, or null when the id has no case. For
	/// example, 16 gives a UEGSC2SSwapItem and 22 gives null. Callers must test the result before
	/// calling Marshal or UnMarshal on it, because a call through null throws
	/// NullReferenceException.
	/// </summary>
	public static UEGSCmd CreateC2SCmd(ushort idCmd) {
		// Starting at null means the default branch needs no assignment. Any id without a label
		// leaves this value, and it is what gets returned.
		UEGSCmd cmd = null;
		// Case labels are constants matched by value. Their textual order has no effect on which
		// branch runs, and a repeated label would not compile, so each id reaches at most one
		// class in this table.
		switch(idCmd) {
		case 0:
			// Every class here is created with new and no arguments, so each needs an accessible
			// parameterless constructor. Because UEGSCmd offers only the one-argument constructor,
			// each of those constructors passes some id to base.
			cmd = new UEGSC2SLogout();
			// C# does not let a non-empty case fall into the next one. Each branch therefore ends
			// in break, which jumps straight to the return with cmd set.
			break;
		case 1:
			cmd = new UEGSC2SPlayerMove();
			break;
		case 2:
			cmd = new UEGSC2SSelectTarget();
			break;
		case 3:
			cmd = new UEGSC2SUnselect();
			break;
		case 4:
			cmd = new UEGSC2SBackTown();
			break;
		// 12 sits between 4 and 5 in the text. Moving or sorting cases changes nothing; only the
		// label value counts.
		case 12:
			cmd = new UEGSC2STimeCheck();
			break;
		case 5:
			cmd = new UEGSC2SNPCSevHello();
			break;
		case 6:
			cmd = new UEGSC2SNPCSevGetContent();
			break;
		case 7:
			cmd = new UEGSC2SNPCSevServ();
			break;
		case 8:
			cmd = new UEGSC2SGetAllData();
			break;
		case 9:
			cmd = new UEGSC2SCastSkill();
			break;
		// 10 and 11 both build UEDebugCmdSend, the only class named under two ids in this table.
		// Its parameterless constructor cannot learn which of the two ids was asked for, and
		// nothing here sets idCmd.
		case 10:
			cmd = new UEDebugCmdSend();
			break;
		case 11:
			cmd = new UEDebugCmdSend();
			break;
		case 13:
			cmd = new UEGSC2SStopCharge();
			break;	
		case 14:
			cmd = new UEGSC2SQueryObjectInfo();
			break;	
		// Ids of 100 and above are mixed into the lower block throughout: 100 here, 68 before 46,
		// 103 after 37. A new case can go anywhere as long as its value is not already used.
		case 100:
			cmd = new UEGSC2SCureFriendPlayer();
			break;	
		case 15:
			cmd = new UEGSC2SMoveItem();
			break;	
		case 16:
			cmd = new UEGSC2SSwapItem();
			break;	
		case 17:
			cmd = new UEGSC2SMoveMultiItem();
			break;	
		case 18:
			cmd = new UEGSC2SSortInventory();
			break;	
		case 19:
			cmd = new UEGSC2SGetInventoryData();
			break;
		case 20:
			cmd = new UEGSC2SGetItemInfo();
			break;
		case 21:
			cmd = new UEGSC2SGetItemInfoList();
			break;
		// 22 has no label, so CreateC2SCmd(22) ends in default and returns null. Below 243, the
		// complete set of ids without a case is 22, 28, 44, 45, 47, 81, 83 and 93 to 99.
		case 23:
			cmd = new UEGSC2SDestroyItem();
			break;			
		case 29:
			cmd = new UEGSC2SSetInventorySize();
			break;		
		case 30:
			cmd = new UEGSC2SGetElsePlayerEquip();
			break;	
		case 31:
			cmd = new UEGSC2SItemToMoney();
			break;	
		case 32:
			cmd = new UEGSC2SGatherMatter();
			break;	
		case 33:
			cmd = new UEGSC2SGetExtProp();
			break;
		case 34:
			cmd = new UEGSC2SPathMoveSegEnd();
			break;
		case 35:
			cmd = new UEGSC2SPathMoveCheckPoint();
			break;
		case 36:
			cmd = new UEGSC2SPathMoveQTE();
			break;
		case 40:
			cmd = new UEGSC2SCreateInstance();
			break;
		case 41:
			cmd = new UEGSC2SLeaveInstance();
			break;
		case 42:
			cmd = new UEGSC2SQueryInstancePlayer();
			break;
		case 43:
			cmd = new UEGSC2SInstanceCreateAck();
			break;
		case 68:
			cmd = new UEGSC2SPlayerSwitchSkin();
			break;
		case 46:
			cmd = new UEGSC2SWipeout();
			break;
		case 48:
			cmd = new UEGSC2SPayAddVital();
			break;
		case 49:
			cmd = new UEGSC2SGetPlayerEquipDetail();
			break;
		case 50:
			cmd = new UEGSC2SLearnSkill();
			break;
		case 51:
			cmd = new UEGSC2SBatchLearnSkill();
			break;
		case 52:
			cmd = new UEGSC2SActivateRuneSkill();
			break;
		case 53:
			cmd = new UEGSC2SSwitchBrnach();
			break;
		case 54:
			cmd = new UEGSC2SResetInstanceTimes();
			break;
		case 55:
			cmd = new UEGSC2STaskNotify();
			break;
		// 26 is listed after 55, and 27 comes much later near 164, yet both are ordinary entries.
		// Searching the text for the label value is the reliable way to find an id's class.
		case 26:
			cmd = new UEGSC2SReinforce();
			break;
		case 56:
			cmd = new UEGSC2SResurrect();
			break;
		case 57:
			cmd = new UEGSC2SRename();
			break;
		case 37:
			cmd = new UEGSC2STransport();
			break;
		case 103:
			cmd = new UEGSC2SPlayerUnlockServantShape();
			break;
		case 58:
			cmd = new UEGSC2SMailOP();
			break;
		case 59:
			cmd = new UEGSC2SClearFatigue();
			break;
		case 107:
			cmd = new UEGSC2SMountUnlock();
			break;
		case 110:
			cmd = new UEGSC2SMountRide();
			break;
		case 108:
			cmd = new UEGSC2SMountUpgrade();
			break;
		case 109:
			cmd = new UEGSC2SMountBreak();
			break;
		case 106:
			cmd = new UEGSC2SServantUpgrade();
			break;
		case 104:
			cmd = new UEGSC2SSummonServant();
			break;
		case 105:
			cmd = new UEGSC2SSummonLocationUnlock();
			break;
		case 102:
			cmd = new UEGSC2SPlayerFeedServant();
			break;
		case 39:
			cmd = new UEGSC2SLuckyDraw();
			break;
		case 38:
			cmd = new UEGSC2SQueryLuckyDrawData();
			break;
		case 24:
			cmd = new UEGSC2SComposeEquip();
			break;
		case 25:
			cmd = new UEGSC2SDecomposeEquip();
			break;
		case 61:
			cmd = new UEGSC2SGetMidasInfo();
			break;
		case 62:
			cmd = new UEGSC2SPlayerMidas();
			break;
		case 63:
			cmd = new UEGSC2SLeagueOP();
			break;
		case 64:
			cmd = new UEGSC2SBindPlayerInvite();
			break;
		case 65:
			cmd = new UEGSC2SBindPlayerInviteRe();
			break;
		case 66:
			cmd = new UEGSC2SBindPlayerCancel();
			break;
		case 111:
			cmd = new UEGSC2SSetPVPModel();
			break;
		case 112:
			cmd = new UEGSC2SQueryPvpLadderData();
			break;
		case 113:
			cmd = new UEGSC2SQueryPortraitInfo();
			break;
		case 67:
			cmd = new UEGSC2SPlayerUnlockSkin();
			break;
		case 69:
			cmd = new UEGSC2SPlayerUnlockEffectLv();
			break;
		case 70:
			cmd = new UEGSC2SPlayerSwitchEffectLv();
			break;
		case 71:
			cmd = new UEGSC2SFastShopping();
			break;
		case 114:
			cmd = new UEGSC2SEnterPVPLadderCombat();
			break;
		case 115:
			cmd = new UEGSC2SPlayerLeaveOfflineArena();
			break;
		case 116:
			cmd = new UEGSC2SPlayerChargePvpladderCount();
			break;
		case 60:
			cmd = new UEGSC2SAuctionOP();
			break;
		case 117:
			cmd = new UEGSC2SMountTimeLimitActive();
			break;
		case 118:
			cmd = new UEGSC2SWingUnlock();
			break;
		case 119:
			cmd = new UEGSC2SWingTrain();
			break;
		case 120:
			cmd = new UEGSC2SWingUpgrade();
			break;
		case 121:
			cmd = new UEGSC2SPlayerWing();
			break;
		case 122:
			cmd = new UEGSC2SWingTimeLimitActive();
			break;
		case 72:
			cmd = new UEGSC2SAcceptActivityAward();
			break;
		case 123:
			cmd = new UEGSC2SPlayerExchange();
			break;
		case 73:
			cmd = new UEGSC2STitleSelect();
			break;
		case 74:
			cmd = new UEGSC2STitleView();
			break;
		case 75:
			cmd = new UEGSC2SPayArenaTicket();
			break;
		case 124:
			cmd = new UEGSC2SLeagueDinnerDonate();
			break;
		case 76:
			cmd = new UEGSC2SResetArenaRecord();
			break;
		case 77:
			cmd = new UEGSC2SGemInlay();
			break;
		case 78:
			cmd = new UEGSC2SGemUnlay();
			break;
		case 79:
			cmd = new UEGSC2SGemCompose();
			break;
		case 80:
			cmd = new UEGSC2SUseGiftCard();
			break;
		// 970 stands far above the next highest id here, 242. Everything from 243 to 969, and
		// everything above 970, has no case and yields null.
		case 970:
			cmd = new UEGSC2SLeagueRename();
			break;
		case 125:
			cmd = new UEGSC2SRefineEquip();
			break;
		case 126:
			cmd = new UEGSC2SSendFlowers();
			break;
		case 82:
			cmd = new UEGSC2SBuyVipGift();
			break;
		case 127:
			cmd = new UEGSC2SGainCompensateExp();
			break;
		case 128:
			cmd = new UEGSC2SResetPKValue();
			break;
		case 129:
			cmd = new UEGSC2SActiveServantSkill();
			break;
		case 131:
			cmd = new UEGSC2SGETBATTLEINFO();
			break;
		case 133:
			cmd = new UEGSC2SBindItem();
			break;
		case 130:
			cmd = new UEGSC2SGetLeagueKillerTopList();
			break;
		case 84:
			cmd = new UEGSC2SBindSpreadCode();
			break;
		case 85:
			cmd = new UEGSC2SGetSacrificeData();
			break;
		case 86:
			cmd = new UEGSC2SSacrifice();
			break;
		case 87:
			cmd = new UEGSC2SReleaseSacrificeHelpInfo();
			break;
		case 132:
			cmd = new UEGSC2SSwitchBloodSKill();
			break;
		case 134:
			cmd = new UEGSC2SUIOpenEventNotify();
			break;
		case 101:
			cmd = new UEGSC2SQuickGoto();
			break;
		case 135:
			cmd = new UEGSC2SEngaged();
			break;
		case 136:
			cmd = new UEGSC2SSelectWedding();
			break;
		case 137:
			cmd = new UEGSC2SGetMarried();
			break;
		case 138:
			cmd = new UEGSC2SSendInvitation();
			break;
		case 88:
			cmd = new UEGSC2SRefreshRandomStore();
			break;
		case 139:
			cmd = new UEGSC2SGOTOCouple();
			break;
		case 89:
			cmd = new UEGSC2SDuelRequest();
			break;
		case 90:
			cmd = new UEGSC2SDuelReply();
			break;
		case 92:
			cmd = new UEGSC2SRefineServant();
			break;
		case 91:
			cmd = new UEGSC2SOfflineRobot();
			break;
		case 140:
			cmd = new UEGSC2SMountEquip();
			break;
		case 141:
			cmd = new UEGSC2SMountUnloadEquip();
			break;
		case 142:
			cmd = new UEGSC2SMountEquipEmpower();
			break;
		case 143:
			cmd = new UEGSC2SMountEquipUpgrade();
			break;
		case 144:
			cmd = new UEGSC2SGainLeagueSkillItem();
			break;
		case 145:
			cmd = new UEGSC2SGetLeagueSkillItemInfo();
			break;
		case 146:
			cmd = new UEGSC2SGetCampInfo();
			break;
		case 147:
			cmd = new UEGSC2SGetCampWarProgress();
			break;
		case 150:
			cmd = new UEGSC2SGetCampReward();
			break;
		case 148:
			cmd = new UEGSC2SBindRideInvite();
			break;
		case 149:
			cmd = new UEGSC2SBindRideInviteReply();
			break;
		case 151:
			cmd = new UEGSC2SBindRideApply();
			break;
		case 152:
			cmd = new UEGSC2SBindRideApplyReply();
			break;
		case 153:
			cmd = new UEGSC2SBindRideCancle();
			break;
		case 154:
			cmd = new UEGSC2SEnterHome();
			break;
		case 157:
			cmd = new UEGSC2SHomeAuction();
			break;
		case 155:
			cmd = new UEGSC2SBloodArenaPlayerReady();
			break;
		case 156:
			cmd = new UEGSC2SBloodArenaBuffBuy();
			break;
		case 165:
			cmd = new UEGSC2SBloodArenaWipeOut();
			break;
		case 159:
			cmd = new UEGSC2SPayBuyBackActivity();
			break;
		case 167:
			cmd = new UEGSC2SHomeGetHouseInfo();
			break;
		case 168:
			cmd = new UEGSC2SHomeGetAllHouseInfo();
			break;
		case 171:
			cmd = new UEGSC2SCancelHouseBid();
			break;
		case 160:
			cmd = new UEGSC2SClearBuyBackActivity();
			break;
		case 158:
			cmd = new UEGSC2SUpgradeEquip();
			break;
		case 161:
			cmd = new UEGSC2SCastingEquip();
			break;
		case 162:
			cmd = new UEGSC2SConfirmCastingEquip();
			break;
		case 163:
			cmd = new UEGSC2SBuyFurniture();
			break;
		case 164:
			cmd = new UEGSC2SPutFurniture();
			break;
		case 27:
			cmd = new UEGSC2SMergeEquip();
			break;
		case 166:
			cmd = new UEGSC2SClearOpenServerActivity();
			break;
		case 169:
			cmd = new UEGSC2SHomeBeginDecoration();
			break;
		case 170:
			cmd = new UEGSC2SHomeEndDecoration();
			break;
		case 172:
			cmd = new UEGSC2SHomeInventoryQuery();
			break;
		case 173:
			cmd = new UEGSC2SNormalHouseBuy();
			break;
		case 175:
			cmd = new UEGSC2SHomeGetMaid();
			break;
		case 176:
			cmd = new UEGSC2SHomeActiveMaid();
			break;
		case 174:
			cmd = new UEGSC2SHomeReleaseRequest();
			break;
		case 178:
			cmd = new UEGSC2SMainTainMoneyChange();
			break;
		case 177:
			cmd = new UEGSC2SHomeInteraction();
			break;
		case 179:
			cmd = new UEGSC2SHomeInteractionEnd();
			break;
		case 180:
			cmd = new UEGSC2SHomeKickOut();
			break;
		case 181:
			cmd = new UEGSC2SHorcruxUnlock();
			break;
		case 182:
			cmd = new UEGSC2SHorcruxUpgrade();
			break;
		case 183:
			cmd = new UEGSC2SHorcruxBreak();
			break;
		case 184:
			cmd = new UEGSC2SHorcruxActive();
			break;
		case 185:
			cmd = new UEGSC2SHomeIndoorUpdate();
			break;
		case 186:
			cmd = new UEGSC2SHomeLandMarkActive();
			break;
		case 187:
			cmd = new UEGSC2SWipeoutWeekTask();
			break;
		case 188:
			cmd = new UEGSC2SMountEquipSlotCultivate();
			break;
		case 189:
			cmd = new UEGSC2SHomeOwnerGetAllGift();
			break;
		case 192:
			cmd = new UEGSC2SFurnitureUpgrade();
			break;
		case 191:
			cmd = new UEGSC2SBloodPerfusionOperation();
			break;
		case 190:
			cmd = new UEGSC2SWingQuenching();
			break;
		case 193:
			cmd = new UEGSC2SWingQuenchingResultConfirm();
			break;		
		case 194:
			cmd = new UEGSC2SENTERCAMP();
			break;	
		case 196:
			cmd = new UEGSC2SPlayerShare();
			break;
		case 212:
			cmd = new UEGSC2SOpenTower();
			break;
		case 195:
			cmd = new UEGSC2SOpenTowerLayer();
			break;
		case 213:
			cmd = new UEGSC2SBuyTowerChallengeTime();
			break;
		case 198:
			cmd = new UEGSC2SChatSkin();
			break;
		case 199:
			cmd = new UEGSC2SChatSkinUseItem();
			break;
		case 200:
			cmd = new UEGSC2SSendRedPacket();
			break;
		case 201:
			cmd = new UEGSC2SReceiveRedPacket();
			break;
		case 203:
			cmd = new UEGSC2SUseChatSkin();
			break;
		case 197:
			cmd = new UEGSC2SSwitchProf();
			break;
		case 202:
			cmd = new UEGSC2SConvertGem();
			break;
		case 204:
			cmd = new UEGSC2SAwakeInfo();
			break;
		case 205:
			cmd = new UEGSC2SAwakeLucky();
			break;
		case 206:
			cmd = new UEGSC2SAwakeStar();
			break;
		case 207:
			cmd = new UEGSC2SAwakeAdvance();
			break;
		case 208:
			cmd = new UEGSC2SEquipSoulInlay();
			break;
		case 209:
			cmd = new UEGSC2SEquipSoulRemove();
			break;
		case 211:
			cmd = new UEGSC2SEquipSoulDecompose();
			break;
		case 210:
			cmd = new UEGSC2SEquipSoulReinforce();
			break;
		case 217:
			cmd = new UEGSC2SHorcruxLatticeNodeUnlock();
			break;
		case 218:
			cmd = new UEGSC2SHorcruxLatticeUpgradeNode();
			break;
		case 219:
			cmd = new UEGSC2SHorcruxLatticeWashEdge();
			break;
		case 214:
			cmd = new UEGSC2SPlayerPlaying();
			break;
		case 215:
			cmd = new UEGSC2SBuyReturnHonor();
			break;
		case 216:
			cmd = new UEGSC2SChaosMazeEnter();
			break;
		case 220:
			cmd = new UEGSC2SChaosMazeLeave();
			break;
		case 221:
			cmd = new UEGSC2SBindPartner();
			break;
		case 223:
			cmd = new UEGSC2SEquipAdvance();
			break;
		case 222:
			cmd = new UEGSC2SEquipTrain();
			break;
		case 224:
			cmd = new UEGSC2SMilitaryTitleUpgrade();
			break;
		case 225:
			cmd = new UEGSC2SMilitaryTitleAdvance();
			break;
		case 226:
			cmd = new UEGSC2SMilitaryTitleUnlockMedal();
			break;
		case 227:
			cmd = new UEGSC2SMilitaryTitleInlayMedal();
			break;
		case 228:
			cmd = new UEGSC2SMilitaryTitleUnlayMedal();
			break;
		case 229:
			cmd = new UEGSC2SMilitaryMedalUpgrade();
			break;
		case 230:
			cmd = new UEGSC2SMilitaryMedalDecompose();
			break;
		case 231:
			cmd = new UEGSC2SReportClientInfo();
			break;
		case 232:
			cmd = new UEGSC2STaskDiceItem();
			break;
		case 233:
			cmd = new UEGSC2SServantEquipOp();
			break;
		case 234:
			cmd = new UEGSC2SServantEquipDecompose();
			break;
		// Ids 235 to 242 are shuffled here. Together with the cases above, every id from 100 to
		// 242 has a label, so in that range a null result comes only from an id above 242 other
		// than 970.
		case 238:
			cmd = new UEGSC2SApocalypseBuyTicket();
			break;
		case 237:
			cmd = new UEGSC2SApocalypseChooseLayer();
			break;
		case 240:
			cmd = new UEGSC2SApocalypseMovePosition();
			break;
		case 241:
			cmd = new UEGSC2SApocalypseWipeOut();
			break;
		case 235:
			cmd = new UEGSC2SGeneralGrowthOp();
			break;
		case 236:
			cmd = new UEGSC2SApocalypseSpecialBarrierChoose();
			break;
		case 239:
			cmd = new UEGSC2SApocalypseUseTicket();
			break;
		// 242 is the highest id below 970 in this table. Adding a command means one more case with
		// an unused value, plus a class that derives from UEGSCmd and has an accessible
		// parameterless constructor.
		case 242:
			cmd = new UEGSC2SActiveGeneralGrowth();
			break;
		// Every unlisted id lands here with cmd still null. Nothing is thrown or logged, so an
		// unmapped id shows up only as a null result at the caller.
		default:
			break;
		}
		// The object comes back exactly as its constructor left it; nothing here reads a stream or
		// sets a field, idCmd included.
		return cmd;
	}

	/// <summary>
	/// Same shape as CreateC2SCmd, over its own table. The numbers overlap: 0 gives UEGSC2SLogout
	/// there but UEGSS2CPlayerInfo here, and 31 gives UEGSC2SItemToMoney there but
	/// UEGSS2CReceiveExp here. Calling the wrong factory therefore yields an object of a different
	/// class rather than null.
	/// </summary>
	public static UEGSCmd CreateS2CCmd(ushort idCmd) {
		UEGSCmd cmd = null;
		switch(idCmd) {
		case 0:
			cmd = new UEGSS2CPlayerInfo();
			break;
		case 2:
			cmd = new UEGSS2CPlayerInfoList();
			break;
		case 1:
			cmd = new UEGSS2CWorldStatus();
			break;
		case 3:
			cmd = new UEGSS2CSelfInfo();
			break;
		case 4:
			cmd = new UEGSS2CNPCInfoList();
			break;
		case 5:
			cmd = new UEGSS2CMatterInfoList();
			break;
		case 6:
			cmd = new UEGSS2CNPCEnterSlice();
			break;
		case 7:
			cmd = new UEGSS2CPlayerEnterSlice();
			break;
		case 8:
			cmd = new UEGSS2CLeaveSlice();
			break;
		case 9:
			cmd = new UEGSS2CNotifyHostPos();
			break;
		case 10:
			cmd = new UEGSS2CObjectMove();
			break;
		case 11:
			cmd = new UEGSS2CNPCEnterWorld();
			break;
		case 12:
			cmd = new UEGSS2CPlayerEnterWorld();
			break;
		case 13:
			cmd = new UEGSS2CMatterEnterWorld();
			break;
		case 14:
			cmd = new UEGSS2CObjectLeaveWorld();
			break;
		case 15:
			cmd = new UEGSS2CNPCDied();
			break;
		case 16:
			cmd = new UEGSS2CObjectDisappear();
			break;
		case 17:
			cmd = new UEGSS2CObjectStartAttack();
			break;
		case 18:
			cmd = new UEGSS2CHostStopAttack();
			break;
		case 19:
			cmd = new UEGSS2CAggressiveNotify();
			break;
		case 20:
			cmd = new UEGSS2CErrorMessage();
			break;
		case 21:
			cmd = new UEGSS2CPlayerEquipmentHide();
			break;					
		case 22:
			cmd = new UEGSS2CPlayerDied();
			break;	
		case 23:
			cmd = new UEGSS2CHostDied();
			break;		
		case 24:
			cmd = new UEGSS2CPlayerRevive();
			break;	
		case 25:
			cmd = new UEGSS2CMatterPickup();
			break;	
		case 26:
			cmd = new UEGSS2CObjectSneak();
			break;	
		// 78 and 79 sit beside 26 and 27 rather than in numeric place. The ids 62, 66, 68, 69 and
		// 80 to 83 have no label in this table and give null.
		case 78:
			cmd = new UEGSS2CPickupMoney();
			break;
		case 79:
			cmd = new UEGSS2CPickupItem();
			break;
		case 27:
			cmd = new UEGSS2CPlayerInfo0();
			break;
		case 28:
			cmd = new UEGSS2CNPCInfo0();
			break;
		case 29:
			cmd = new UEGSS2COutofSightList();
			break;
		case 30:
			cmd = new UEGSS2CObjectStopMove();
			break;
		// 31 builds UEGSS2CReceiveExp, whose reason the ReceiveExpReason enum above names. A
		// reason of 2 reads as KILL_MONSTER and 6 as COMPENSATE, while 3 matches no member.
		case 31:
			cmd = new UEGSS2CReceiveExp();
			break;
		case 33:
			cmd = new UEGSS2CLevelUp();
			break;
		case 34:
			cmd = new UEGSS2CSelfInfo0();
			break;
		case 35:
			cmd = new UEGSS2CUnselect();
			break;
		case 36:
			cmd = new UEGSS2CSelectTarget();
			break;
		case 37:
			cmd = new UEGSS2COwnExtProp();
			break;
		case 38:
			cmd = new UEGSS2CObjectChangeShape();
			break;
		case 42:
			cmd = new UEGSS2CObjPerformSkill();
			break;
		case 45:
			cmd = new UEGSS2CObjBeAttacked();
			break;
		case 40:
			cmd = new UEGSS2CHostSkillData();
			break;
		case 41:
			cmd = new UEGSS2CHostLearnSkill();
			break;
		case 44:
			cmd = new UEGSS2CStopSkill();
			break;
		case 39:
			cmd = new UEGSS2CServerTimeStamp();
			break;
		case 43:
			cmd = new UEGSS2CInterruptSkill();
			break;
		case 47:
			cmd = new UEGSS2CSkillMoveNotify();
			break;
		case 53:
			cmd = new UEGSS2CCoolDownData();
			break;
		case 54:
			cmd = new UEGSS2CSetCoolDown();
			break;
		case 55:
			cmd = new UEGSS2CSubObjInfoList();
			break;
		case 57:
			cmd = new UEGSS2CSubObjEnterWorld();
			break;
		case 56:
			cmd = new UEGSS2CSubObjEnterSlice();
			break;
		case 48:
			cmd = new UEGSS2CSkillCastError();
			break;
		case 58:
			cmd = new UEGSS2CHostNotifySeal();
			break;
		case 59:
			cmd = new UEGSS2CHostDispelSeal();
			break;
		case 60:
			cmd = new UEGSS2CObjetSealChange();
			break;
		case 61:
			cmd = new UEGSS2CUpdateBuffVisualState();
			break;
		case 63:
			cmd = new UEGSS2CNpcInfoChange();
			break;
		case 64:
			cmd = new UEGSS2CNpcInfoChange2();
			break;
		case 65:
			cmd = new UEGSS2CNpcStrongFactorChange();
			break;
		case 143:
			cmd = new UEGSS2CHostEnterSanctuary();
			break;
		case 144:
			cmd = new UEGSS2CHostLeaveSanctuary();
			break;
		case 200:
			cmd = new UEGSS2CPlayerCureStart();
			break;
		case 201:
			cmd = new UEGSS2CPlayerCureStop();
			break;
		case 205:
			cmd = new UEGSS2CPlayerEnterSpecState();
			break;
		case 67:
			cmd = new UEGSS2CUpdateSelfSpeed();
			break;
		case 206:
			cmd = new UEGSS2CPlayerLeaveSpecState();
			break;
		case 49:
			cmd = new UEGSS2CSubObjTakeEffect();
			break;
		case 70:
			cmd = new UEGSS2CMoveItem();
			break;
		case 77:
			cmd = new UEGSS2CObtainItem();
			break;
		case 71:
			cmd = new UEGSS2CSwapItem();
			break;
		case 72:
			cmd = new UEGSS2CMoveMultiItem();
			break;
		case 74:
			cmd = new UEGSS2CSortInventory();
			break;
		case 73:
			cmd = new UEGSS2CSelfItemInfo();
			break;
		case 75:
			cmd = new UEGSS2CSelfInventoryData();
			break;
		case 76:
			cmd = new UEGSS2CSelfInventoryDetailData();
			break;
		case 86:
			cmd = new UEGSS2CUnlockInventorySlot();
			break;
		case 87:
			cmd = new UEGSS2CPlayerEquipDetail();
			break;
		case 88:
			cmd = new UEGSS2CEquipData();
			break;
		case 89:
			cmd = new UEGSS2CEquipInfoChanged();
			break;
		case 90:
			cmd = new UEGSS2CPlayerChangeInventorySize();
			break;
		case 84:
			cmd = new UEGSS2CSpendMoney();
			break;
		case 85:
			cmd = new UEGSS2CPlayerDropItem();
			break;
		case 91:
			cmd = new UEGSS2CPlayerGatherOpStart();
			break;
		case 92:
			cmd = new UEGSS2CPlayerGatherOpStop();
			break;
		case 93:
			cmd = new UEGSS2CPlayerGatherEnd();
			break;
		case 94:
			cmd = new UEGSS2CMineStatusNotify();
			break;
		case 95:
			cmd = new UEGSS2CDynRegionInfo();
			break;
		case 96:
			cmd = new UEGSS2CDynRegionChgInfo();
			break;
		case 97:
			cmd = new UEGSS2CPlayerPathmoveStart();
			break;
		case 98:
			cmd = new UEGSS2CPlayerPathmoveSegmentEnd();
			break;
		case 99:
			cmd = new UEGSS2CPlayerPathmoveCorrect();
			break;
		case 50:
			cmd = new UEGSS2CObjectBuffNotify();
			break;
		case 51:
			cmd = new UEGSS2CObjectBuffTakeEffect();
			break;
		case 52:
			cmd = new UEGSS2CPlayerExtraSkill();
			break;
		case 202:
			cmd = new UEGSS2CObjectFightBubbleNotify();
			break;
		case 203:
			cmd = new UEGSS2CBossBreakNotify();
			break;
		case 100:
			cmd = new UEGSS2CInstanceCreateResult();
			break;
		case 101:
			cmd = new UEGSS2CInstanceCreateAsk();
			break;
		case 102:
			cmd = new UEGSS2CInstanceCreateNotify();
			break;
		case 103:
			cmd = new UEGSS2CInstanceEnterResult();
			break;
		case 104:
			cmd = new UEGSS2CInstanceLeaveTimeNotify();
			break;
		case 105:
			cmd = new UEGSS2CInstanceAward();
			break;
		case 106:
			cmd = new UEGSS2CInstanceEnterFirstTime();
			break;
		case 107:
			cmd = new UEGSS2CPlayerInstanceInfo();
			break;
		case 108:
			cmd = new UEGSS2CInstanceGrade();
			break;
		case 109:
			cmd = new UEGSS2CPlayerInstanceGradesData();
			break;
		case 110:
			cmd = new UEGSS2CPlayerInstanceTimesData();
			break;
		case 111:
			cmd = new UEGSS2CInstanceWipeoutRe();
			break;
		case 46:
			cmd = new UEGSS2CObjectBeHurt();
			break;
		case 204:
			cmd = new UEGSS2CPlayerQTENotify();
			break;
		case 207:
			cmd = new UEGSS2CPlayerSkinData();
			break;
		case 208:
			cmd = new UEGSS2CPlayerUnlockSkin();
			break;
		case 209:
			cmd = new UEGSS2CPlayerSwitchSkinRe();
			break;
		// 113 and 114 have no label between 112 and 115, so CreateS2CCmd returns null for them.
		case 115:
			cmd = new UEGSS2CTaskList();
			break;
		case 117:
			cmd = new UEGSS2CTaskDeliverExp();
			break;
		case 118:
			cmd = new UEGSS2CDeliverMoney();
			break;
		case 119:
			cmd = new UEGSS2CTaskDeliverReputation();
			break;
		case 116:
			cmd = new UEGSS2CTaskVARData();
			break;
		case 120:
			cmd = new UEGSS2CBatchLearnSkillRe();
			break;
		case 121:
			cmd = new UEGSS2CActivateRuneSkillRe();
			break;
		case 122:
			cmd = new UEGSS2CSwitchBranchRe();
			break;
		case 123:
			cmd = new UEGSS2CBranchData();
			break;
		case 124:
			cmd = new UEGSS2CHostBindCash();
			break;
		case 220:
			cmd = new UEGSS2CGetOwnbindCash();
			break;			
		case 125:
			cmd = new UEGSS2CHostCash();
			break;
		case 112:
			cmd = new UEGSS2CPlayerInTeam();
			break;
		case 127:
			cmd = new UEGSS2CPlayerReinforceResult();
			break;
		case 128:
			cmd = new UEGSS2CPlayerRename();
			break;
		case 126:
			cmd = new UEGSS2CGetHostMoney();
			break;
		case 32:
			cmd = new UEGSS2CHostExp();
			break;
		case 137:
			cmd = new UEGSS2CPlayerAchievementPoint();
			break;
		case 210:
			cmd = new UEGSS2CPlayerChangeServantShape();
			break;
		case 129:
			cmd = new UEGSS2CPlayerFightValue();
			break;
		case 130:
			cmd = new UEGSS2CPlayerBroadFightValue();
			break;
		case 211:
			cmd = new UEGSS2CServantData();
			break;
		case 212:
			cmd = new UEGSS2CServantInfoChange();
			break;
		case 213:
			cmd = new UEGSS2CServantGainExp();
			break;
		case 214:
			cmd = new UEGSS2CServantPayback();
			break;
		case 215:
			cmd = new UEGSS2CServantUnlockSummonLocationRe();
			break;
		case 216:
			cmd = new UEGSS2CServantSummonRe();
			break;
		case 217:
			cmd = new UEGSS2CServantUpgradeRe();
			break;
		case 218:
			cmd = new UEGSS2CServantUnlockShape();
			break;
		case 219:
			cmd = new UEGSS2CRefineServantRe();
			break;
		case 138:
			cmd = new UEGSS2CPlayerReputation();
			break;
		case 139:
			cmd = new UEGSS2CPlayerReputationChange();
			break;
		case 141:
			cmd = new UEGSS2CAccountReputation();
			break;
		case 142:
			cmd = new UEGSS2CAccountReputationChange();
			break;
		case 222:
			cmd = new UEGSS2CVitalInfo();
			break;
		case 225:
			cmd = new UEGSS2CMountInfo();
			break;
		// 258 sits inside the 220s block. The 250s are spread over several places: 251 and 252
		// near 244, 250 and 253 near 160, 255 to 257 further down, and 254 has no case at all.
		// Find an id by its value, not its position.
		case 258:
			cmd = new UEGSS2CMountUnlock();
			break;
		case 226:
			cmd = new UEGSS2CMountUpgrade();
			break;
		case 227:
			cmd = new UEGSS2CMountBreak();
			break;
		case 228:
			cmd = new UEGSS2CMountRide();
			break;
		case 145:
			cmd = new UEGSS2CLuckyDrawData();
			break;
		case 146:
			cmd = new UEGSS2CLuckyDrawResult();
			break;
		case 147:
			cmd = new UEGSS2CEquipCompose();
			break;
		case 148:
			cmd = new UEGSS2CEquipDecompose();
			break;
		case 230:
			cmd = new UEGSS2CMidasInfo();
			break;
		case 231:
			cmd = new UEGSS2CMidasGetMoney();
			break;
		case 223:
			cmd = new UEGSS2CVIPInfo();
			break;
		case 232:
			cmd = new UEGSS2CPlayerBindInvite();
			break;
		case 233:
			cmd = new UEGSS2CPlayerBindInviteRe();
			break;
		case 234:
			cmd = new UEGSS2CPlayerBindStart();
			break;
		case 235:
			cmd = new UEGSS2CPlayerBindStop();
			break;
		case 236:
			cmd = new UEGSS2CPlayerSetForceAttackRe();
			break;
		case 237:
			cmd = new UEGSS2CPlayerInvaderState();
			break;
		case 238:
			cmd = new UEGSS2CPvpLadderChallengeData();
			break;
		case 149:
			cmd = new UEGSS2CHostResurrectInfo();
			break;
		case 239:
			cmd = new UEGSS2CPlayerPortraitInfo();
			break;
		case 150:
			cmd = new UEGSS2CPlayerUnlockEffectLVLRe();
			break;
		case 151:
			cmd = new UEGSS2CPlayerSwitchEffectLVLRe();
			break;
		case 240:
			cmd = new UEGSS2CPvpladderCombatOpen();
			break;
		case 241:
			cmd = new UEGSS2CPvpladderChallengeAward();
			break;
		case 131:
			cmd = new UEGSS2CPK_LEVEL_NOTIFY();
			break;
		case 132:
			cmd = new UEGSS2CPK_VALUE_NOTIFY();
			break;
		case 152:
			cmd = new UEGSS2CENABLE_FREE_PVP_MODE();
			break;
		case 153:
			cmd = new UEGSS2CInstanceEVATimeOut();
			break;
		case 154:
			cmd = new UEGSS2CFastShoppingRE();
			break;
		case 242:
			cmd = new UEGSS2CLeagueInfoNotify();
			break;
		case 156:
			cmd = new UEGSS2CArenaResult();
			break;
		case 155:
			cmd = new UEGSS2CArenaStart();
			break;
		case 157:
			cmd = new UEGSS2CItemToMoney();
			break;
		case 158:
			cmd = new UEGSS2CCameraCtrlStart();
			break;
		case 159:
			cmd = new UEGSS2CTransport_RE();
			break;
		case 244:
			cmd = new UEGSS2CMount_Time_Limit_Active();
			break;
		case 251:
			cmd = new UEGSS2CPlayerExtProp();
			break;
		case 252:
			cmd = new UEGSS2CPlayerInfoForObserve();
			break;
		case 161:
			cmd = new UEGSS2CFatigueInfo();
			break;
		case 245:
			cmd = new UEGSS2CWingInfo();
			break;
		case 246:
			cmd = new UEGSS2CWingTrain_Re();
			break;
		case 247:
			cmd = new UEGSS2CWingUpgrade_Re();
			break;
		case 249:
			cmd = new UEGSS2CWing_Time_Limit_Active();
			break;
		case 248:
			cmd = new UEGSS2CPlayerWing();
			break;
		case 160:
			cmd = new UEGSS2CActivityAwardInfo();
			break;
		case 250:
			cmd = new UEGSS2CLongCoolDown();
			break;
		case 253:
			cmd = new UEGSS2CSetLongCoolDown();
			break;
		case 133:
			cmd = new UEGSS2CTitleList();
			break;
		case 134:
			cmd = new UEGSS2CPlayerAddTitle();
			break;
		case 135:
			cmd = new UEGSS2CPlayerDelTitle();
			break;
		case 136:
			cmd = new UEGSS2CPlayerChangeTitle();
			break;
		case 163:
			cmd = new UEGSS2CLeagueFreeWarInfo();
			break;
		case 164:
			cmd = new UEGSS2CLeagueFreeWarResult();
			break;
		case 167:
			cmd = new UEGSS2CLEAGUE_ACTIVITY_EXP();
			break;
		case 165:
			cmd = new UEGSS2CLEAGUE_FREEWAR_SELF();
			break;
		case 243:
			cmd = new UEGSS2CScenePKMask();
			break;
		case 162:
			cmd = new UEGSS2CArenaInfo();
			break;
		// 329 and 330 are placed among the 160s, far from their numeric neighbours 328 and 331;
		// matching by value makes the position irrelevant.
		case 329:
			cmd = new UEGSS2CWingQuenchRe();
			break;
		case 330:
			cmd = new UEGSS2CWingQuenchResultConfirmRe();
			break;	
		case 168:
			cmd = new UEGSS2CLeagueDinnerInfo();
			break;
		case 166:
			cmd = new UEGSS2CInstanceBattleInfo();
			break;
		case 255:
			cmd = new UEGSS2CGemInlayResult();
			break;
		case 256:
			cmd = new UEGSS2CGemRemoveResult();
			break;
		case 257:
			cmd = new UEGSS2CGemComposeResult();
			break;
		case 169:
			cmd = new UEGSS2CPlayerBeHealed();
			break;
		case 170:
			cmd = new UEGSS2CNotifyHealer();
			break;
		case 171:
			cmd = new UEGSS2CObjectIsInvalid();
			break;
		case 259:
			cmd = new UEGSS2CRefineResult();
			break;
		case 221:
			cmd = new UEGSS2CSceneVarUpdate();
			break;
		case 260:
			cmd = new UEGSS2CReceiveFlowers();
			break;
		case 261:
			cmd = new UEGSS2CCompensateExpInfo();
			break;
		case 172:
			cmd = new UEGSS2CAcceptChargeAwardResult();
			break;
		case 174:
			cmd = new UEGSS2CBattleBriefInfo();
			break;
		case 175:
			cmd = new UEGSS2CBattleStart();
			break;
		case 176:
			cmd = new UEGSS2CBattleResult();
			break;
		case 177:
			cmd = new UEGSS2CLeagueKillerTopList();
			break;
		case 182:
			cmd = new UEGSS2CLeagueBossActivityInfo();
			break;
		case 183:
			cmd = new UEGSS2CLeagueBossActivityResult();
			break;
		case 180:
			cmd = new UEGSS2CChaosWarStart();
			break;
		case 181:
			cmd = new UEGSS2CChaosWarResult();
			break;
		case 178:
			cmd = new UEGSS2CSacrifiteData();
			break;
		case 179:
			cmd = new UEGSS2CSacrifiteRe();
			break;
		case 184:
			cmd = new UEGSS2CChaosWarInfo();
			break;
		case 262:
			cmd = new UEGSS2CSpareBloodSkills();
			break;
		case 185:
			cmd = new UEGSS2CPlayerCruiseStart();
			break;
		case 186:
			cmd = new UEGSS2CPlayerCruisePos();
			break;
		case 187:
			cmd = new UEGSS2CPlayerCruiseEnd();
			break;
		case 188:
			cmd = new UEGSS2CRandomStoreData();
			break;
		case 189:
			cmd = new UEGSS2CArenaKillInfo();
			break;
		case 190:
			cmd = new UEGSS2CBattleKillInfo();
			break;
		case 191:
			cmd = new UEGSS2CDuelRecvRequest();
			break;
		case 192:
			cmd = new UEGSS2CDuelRejectRequest();
			break;
		case 193:
			cmd = new UEGSS2CDuelPrepare();
			break;
		case 194:
			cmd = new UEGSS2CDuelCancel();
			break;
		case 195:
			cmd = new UEGSS2CDuelStart();
			break;
		case 196:
			cmd = new UEGSS2CElseDuelStart();
			break;
		case 197:
			cmd = new UEGSS2CDuelResult();
			break;
		case 198:
			cmd = new UEGSS2CDuelBroadcastInfo();
			break;
		case 263:
			cmd = new UEGSS2CMountEquipResult();
			break;
		case 264:
			cmd = new UEGSS2CMountUnloadEquipResult();
			break;
		case 265:
			cmd = new UEGSS2CMountEquipAllInfo();
			break;
		case 266:
			cmd = new UEGSS2CGainLeagueSkillItemRe();
			break;
		case 267:
			cmd = new UEGSS2CGetLeagueSkillItemInfoRe();
			break;
		case 268:
			cmd = new UEGSS2CMountEquipEmpowerResult();
			break;
		case 269:
			cmd = new UEGSS2CMountEquipUpgradeResult();
			break;
		case 270:
			cmd = new UEGSS2CBROADBECOMECOUPLE();
			break;
		case 271:
			cmd = new UEGSS2CCampWarPrepare();
			break;
		case 272:
			cmd = new UEGSS2CCampWarProgress();
			break;
		case 273:
			cmd = new UEGSS2CCampWarPVPPoint();
			break;
		case 275:
			cmd = new UEGSS2CPlyaerBindRideInvite();
			break;
		case 276:
			cmd = new UEGSS2CPlyaerBindRideInviteReply();
			break;
		case 277:
			cmd = new UEGSS2CPlyaerBindRideJoin();
			break;
		case 278:
			cmd = new UEGSS2CPlyaerBindRideApply();
			break;
		case 279:
			cmd = new UEGSS2CPlyaerBindRideApplyReply();
			break;
		case 281:
			cmd = new UEGSS2CPlyaerBindRideLeave();
			break;
		case 280:
			cmd = new UEGSS2CPlayerInfoChange();
			break;
		case 274:
			cmd = new UEGSS2CServerStageChange();
			break;
		case 282:
			cmd = new UEGSS2COfflineRobot();
			break;
		case 283:
			cmd = new UEGSS2CCampWarSelfInfo();
			break;
		case 284:
			cmd = new UEGSS2CExchangeLimitItemInfo();
			break;
		case 285:
			cmd = new UEGSS2CGainCampRewardItemRe();
			break;
		case 290:
			cmd = new UEGSS2CBloodArenaBuffChoose();
			break;
		case 301:
			cmd = new UEGSS2CBloodArenaPASSDATA();
			break;
		case 302:
			cmd = new UEGSS2CBloodPlayerNotLogin();
			break;
		case 288:
			cmd = new UEGSS2CBloodArenaStart();
			break;
		case 293:
			cmd = new UEGSS2CBloodBuffBuy();
			break;
		case 289:
			cmd = new UEGSS2CBloodArenaResult();
			break;
		case 287:
			cmd = new UEGSS2CBloodArenaBrief_info();
			break;
		case 286:
			cmd = new UEGSS2CBloodArenaKillInfo();
			break;
		case 303:
			cmd = new UEGSS2CHomeGetHouseInfoRE();
			break;
		case 304:
			cmd = new UEGSS2CHomeGetAllHouseInfoRe();
			break;
		case 306:
			cmd = new UEGSS2CHomeCancelBidRe();
			break;
		case 307:
			cmd = new UEGSS2CHostHomeInfoSync();
			break;
		case 308:
			cmd = new UEGSS2CHomeInvertoryQueryRe();
			break;
		case 309:
			cmd = new UEGSS2CHomeNormalHouseBuyRe();
			break;
		case 291:
			cmd = new UEGSS2CSyncHouseInfo();
			break;
		case 292:
			cmd = new UEGSS2CHomeAcutionRe();
			break;
		case 295:
			cmd = new UEGSS2CBuyBackActivityInfo();
			break;
		case 294:
			cmd = new UEGSS2CUpgradeEquipRe();
			break;
		case 296:
			cmd = new UEGSS2CCastingEquipRe();
			break;
		case 297:
			cmd = new UEGSS2CBuyFurnitureRe();
			break;
		case 298:
			cmd = new UEGSS2CPutFurnitureRe();
			break;
		case 299:
			cmd = new UEGSS2CSyncFurnitureInfo();
			break;
		case 300:
			cmd = new UEGSS2CMegreEquipmentResutl();
			break;			
		// 995 is the only id in this table above 382, so 383 to 994, and everything above 995,
		// give null.
		case 995:
			cmd = new UEGSS2CPlayerCompetitionInfo();
			break;
		case 305:
			cmd = new UEGSS2CHomeBeginDecorationRe();
			break;
		case 311:
			cmd = new UEGSS2CHomeGetMaidRe();
			break;
		case 312:
			cmd = new UEGSS2CHomeActiveMaidRe();
			break;
		case 310:
			cmd = new UEGSS2CHomeReleaseRe();
			break;
		case 314:
			cmd = new UEGSS2CHomeMainTainChangeMoneyRe();
			break;
		case 313:
			cmd = new UEGSS2CHomeInteractionRe();
			break;
		case 315:
			cmd = new UEGSS2CHomeInteractionEndRe();
			break;
		case 316:
			cmd = new UEGSS2CHorcruxInfo();
			break;
		case 317:
			cmd = new UEGSS2CHorcruxUnlockRe();
			break;
		case 318:
			cmd = new UEGSS2CHorcruxUpgrade();
			break;
		case 319:
			cmd = new UEGSS2CHorcruxBreak();
			break;
		case 320:
			cmd = new UEGSS2CHorcruxActiveRe();
			break;
		case 321:
			cmd = new UEGSS2CHomeIndoorUpdateRe();
			break;
		case 322:
			cmd = new UEGSS2CHomeLandMarkActiveRe();
			break;
		case 323:
			cmd = new UEGSS2CWIPEOUTTASKINFO();
			break;
		case 324:
			cmd = new UEGSS2CMountEquipSlotCultivateRe();
			break;
		case 325:
			cmd = new UEGSS2CHomeVistorGatherResult();
			break;
		case 326:
			cmd = new UEGSS2CHomeOwnerObtainResult();
			break;
		case 328:
			cmd = new UEGSS2CFurnitureUpgradeRe();
			break;
		case 327:
			cmd = new UEGSS2CBloodPerfusionInfo();
			break;
		case 332:
			cmd = new UEGSS2CBloodPerfusionInfoAll();
			break;
		case 331:
			cmd = new UEGSS2CCampWarCampInfoRe();
			break;
		case 333:
			cmd = new UEGSS2CTowerRe();
			break;
		case 334:
			cmd = new UEGSS2CTowerLayerRe();
			break;
		case 349:
			cmd = new UEGSS2CBuyTowerChallengeTimeRe();
			break;
		case 337:
			cmd = new UEGSS2CSendRedPacket_Re();
			break;
		case 338:
			cmd = new UEGSS2CReceiveRedPacket_Re();
			break;
		case 336:
			cmd = new UEGSS2CChatSkin_RE();
			break;
		case 340:
			cmd = new UEGSS2CUseChatSkin_RE();
			break;
		case 339:
			cmd = new UEGSS2CGemConvert_Re();
			break;
		case 335:
			cmd = new UEGSS2CSwitchProf_Re();
			break;
		case 341:
			cmd = new UEGSS2CAwakeInfo_Re();
			break;
		case 342:
			cmd = new UEGSS2CAwakeLucky_Re();
			break;
		case 343:
			cmd = new UEGSS2CAwakeStar_Re();
			break;
		case 344:
			cmd = new UEGSS2CAwakeAdvance_Re();
			break;
		case 345:
			cmd = new UEGSS2CEquipSoulInlay_Re();
			break;
		case 346:
			cmd = new UEGSS2CEquipSoulRemove_Re();
			break;
		case 347:
			cmd = new UEGSS2CEquipSoulReinforce_Re();
			break;
		case 348:
			cmd = new UEGSS2CEquipSoulDecompose_Re();
			break;
		case 350:
			cmd = new UEGSS2CInstanceItemDrop();
			break;
		case 354:
			cmd = new UEGSS2CPlayerTransformInstInfo();
			break;
		case 355:
			cmd = new UEGSS2CPlayerTransformKillInfo();
			break;
		case 353:
			cmd = new UEGSS2CPlayerTransformInstResult();
			break;
		case 352:
			cmd = new UEGSS2CPlayerTransformInstStart();
			break;
		case 359:
			cmd = new UEGSS2CHorcruxLatticeInfo();
			break;
		case 358:
			cmd = new UEGSS2CHorcruxLattice_Re();
			break;
		case 356:
			cmd = new UEGSS2CReturnHonorInfo();
			break;
		case 357:
			cmd = new UEGSS2CReturnIntegral();
			break;
		case 360:
			cmd = new UEGSS2CReturnStatus();
			break;
		case 362:
			cmd = new UEGSS2CEquipAdvanceRe();
			break;
		case 361:
			cmd = new UEGSS2CEquipTrainRe();
			break;
		case 363:
			cmd = new UEGSS2CGetHostMedalInfo();
			break;
		case 364:
			cmd = new UEGSS2CMilitaryTitleUpgradeRe();
			break;
		case 365:
			cmd = new UEGSS2CMilitaryTitleAdvanceRe();
			break;
		case 366:
			cmd = new UEGSS2CMilitaryTitleUnlockMedalRe();
			break;
		case 367:
			cmd = new UEGSS2CMilitaryTitleChange();
			break;
		case 368:
			cmd = new UEGSS2CMilitaryTitleInlayMedalRe();
			break;
		case 369:
			cmd = new UEGSS2CMilitaryTitleUnlayMedalRe();
			break;
		case 370:
			cmd = new UEGSS2CMilitaryMedalUpgradeRe();
			break;
		case 371:
			cmd = new UEGSS2CMilitaryMedalDecomposeRe();
			break;
		case 372:
			cmd = new UEGSS2CUseItemRe();
			break;
		case 373:
			cmd = new UEGSS2CServantEquipOpRe();
			break;
		case 374:
			cmd = new UEGSS2CServantEquipDecomposeRe();
			break;
		case 375:
			cmd = new UEGSS2CGeneralGrowthOpRe();
			break;
		case 376:
			cmd = new UEGSS2CGeneralGrowthInfo();
			break;
		case 377:
			cmd = new UEGSS2CApocalypseMazeInfo();
			break;
		case 378:
			cmd = new UEGSS2CApocalypseMazeRe();
			break;
		case 379:
			cmd = new UEGSS2CApocalypseMazeDrop();
			break;
		case 380:
			cmd = new UEGSS2CSendDetailFightValue();
			break;
		case 381:
			cmd = new UEGSS2CSelfBaseProp();
			break;
		// 382 is the highest id below 995. A new command for this table needs one more case with
		// an unused value and a class deriving from UEGSCmd with an accessible parameterless
		// constructor. Adding it to CreateC2SCmd instead would make it reachable only through that
		// table, under that table's numbering.
		case 382:
			cmd = new UEGSS2CActiveGeneralGrowthRe();
			break;
		// Unlisted ids leave cmd null with no error, exactly as in CreateC2SCmd.
		default:
			break;
		}

		// Returns a newly built, unfilled object or null. The caller must check for null and then
		// populate the object, for instance through UnMarshal, before its fields hold stream data.
		return cmd;
	}
}
