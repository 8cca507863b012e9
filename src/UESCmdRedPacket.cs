/*
 * Keeps the client's lists of world and league red packets, newest first and capped by the
 * configured display count, along with per-packet data on the sender, amounts and received state.
 * AddRedPacket puts each new packet at the front of the list that matches its type. Lookups,
 * deletion and the unreceived checks scan the world list before the league list. A packet counts
 * as received once a RedPacketReceivedInfo is attached, which records the receivers, the luckiest
 * receiver and the counts.
 */
using System.Collections.Generic;
using System.Linq;

public class RedPacketSingleReceiverInfo
{
	public string mReceiverName;
	public int mReceivedAmount;
};

// 我领走的红包信息
public class RedPacketReceivedInfo
{
	public byte mSenderProf;
	public byte mSenderGender;
	public List<RedPacketSingleReceiverInfo> mReceiverList = new List<RedPacketSingleReceiverInfo>();
	public string mLuckyDogName;
	public int mLuckyDogAmount;
	public int mReceivedNum;
	public int mTotalNum;
};

public class RedPacketInfo
{
	public bool mHasReceived;
	public uint mRedPacketID;
	public long mSenderID;
	public string mSenderName;
	public int mTotalAmout;
	public int mReceivedAmount;
	public RedPacketType mRedPacketType;
	public RedPacketReceivedInfo mReceivedInfo;

    public RedPacketInfo(uint RedPacketID, long SenderID, string SenderName, RedPacketType PacketType, int TotalAmount)
    {
		mHasReceived = false;
		mReceivedAmount = 0;
		mReceivedInfo = null;
        mRedPacketID = RedPacketID;
        mSenderID = SenderID;
        mSenderName = SenderName;
        mRedPacketType = PacketType;
		mTotalAmout = TotalAmount;
    }

	public bool HasReceived()
    {
		return mHasReceived;
    }

	/// <summary>
	/// Attaching receiver info is the only thing that sets the received flag that HasReceived and
	/// the unreceived checks read.
	/// </summary>
	public void AddReceiverInfo(RedPacketReceivedInfo ReceivedInfo)
    {
		mHasReceived = true;
		mReceivedInfo = ReceivedInfo;
    }
}

public class UERedPacketMan
{
	List<RedPacketInfo> mWorldRedPacket;
	List<RedPacketInfo> mLeagueRedPacket;

	public UERedPacketMan()
	{
		mWorldRedPacket = new List<RedPacketInfo>();
		mLeagueRedPacket = new List<RedPacketInfo>();
	}

	/// <summary>
	/// Builds a new list with the packet first and then the old entries; a missing red packet
	/// config drops the packet, and types other than World and League are not stored.
	/// </summary>
	public void AddRedPacket(RedPacketInfo packet)
	{
		List<RedPacketInfo> list = new List<RedPacketInfo>();
		list.Add(packet);

		RED_PACKET_CONFIG config = UEDataUtil.GetRedPacketConfig();
		if(null == config)
		{
			return;
		}

		// With display_num 5, a list of 5 keeps its first 4 behind the new packet, giving 5 again,
		// while a list of 3 keeps all of them, giving 4; with display_num 0 or 1 only the new
		// packet remains.
		int tempSize = config.display_num;

		if(packet.mRedPacketType == RedPacketType.World)
		{
			if(mWorldRedPacket.Count >= tempSize) // 如果数组大小大于等于显示数量，只取前几个，确保数组不会一直增大
			{
				// List<>.Take() 返回的是一个新数组，并不会改变原数组
				list.AddRange(mWorldRedPacket.Take(tempSize - 1));
			}
			else
			{
				list.AddRange(mWorldRedPacket);
			}
			
			// Replacing the field means that lists returned earlier by WorldRedPacket keep their
			// old contents.
			mWorldRedPacket = list;
		}
		else if(packet.mRedPacketType == RedPacketType.League)
		{
			if(mLeagueRedPacket.Count >= tempSize)
			{
				list.AddRange(mLeagueRedPacket.Take(tempSize - 1));
			}
			else
			{
				list.AddRange(mLeagueRedPacket);
			}

			mLeagueRedPacket = list;
		}
	}

	/// <summary>
	/// Empties both lists in place, so previously returned lists are emptied too; always returns
	/// true.
	/// </summary>
	public bool Init()
	{
		mWorldRedPacket.Clear();
		mLeagueRedPacket.Clear();
		return true;
	}

	public void Tick(uint deltaTime)
	{
	}

	public bool HasUnReceivedRedPacket()
	{
		return HasUnReceivedWorldPacket() || HasUnReceivedLeaguePacket();
	}

	public bool HasUnReceivedWorldPacket()
	{
		foreach(RedPacketInfo info in mWorldRedPacket)
		{
			if(!info.HasReceived())
			{
				return true;
			}
		}

		return false;
	}

	public bool HasUnReceivedLeaguePacket()
	{
		foreach(RedPacketInfo info in mLeagueRedPacket)
		{
			if(!info.HasReceived())
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes the first packet with the ID, checking the world list first; returning right after
	/// Remove stops the foreach from continuing over the changed list.
	/// </summary>
	public void DeleteRedPacket(uint packetID)
	{
		foreach(RedPacketInfo info in mWorldRedPacket)
		{
			if(info.mRedPacketID == packetID)
			{
				mWorldRedPacket.Remove(info);
				return;
			}
		}

		foreach(RedPacketInfo info in mLeagueRedPacket)
		{
			if(info.mRedPacketID == packetID)
			{
				mLeagueRedPacket.Remove(info);
				return;
			}
		}
	}

	public RedPacketInfo FindRedPacketByID(uint packetID)
	{
		foreach(RedPacketInfo info in mWorldRedPacket)
		{
			if(info.mRedPacketID == packetID)
			{
				return info;
			}
		}

		foreach(RedPacketInfo info in mLeagueRedPacket)
		{
			if(info.mRedPacketID == packetID)
			{
				return info;
			}
		}

		return null;
	}

	/// <summary>
	/// ERROR means the ID is in neither list.
	/// </summary>
	public RedPacketType GetPacketTypeByID(uint packetID)
	{
		foreach(RedPacketInfo info in mWorldRedPacket)
		{
			if(info.mRedPacketID == packetID)
			{
				return RedPacketType.World;
			}
		}

		foreach(RedPacketInfo info in mLeagueRedPacket)
		{
			if(info.mRedPacketID == packetID)
			{
				return RedPacketType.League;
			}
		}

		return RedPacketType.ERROR;
	}

	/// <summary>
	/// Returns the live list rather than a copy, so callers see removals done in place but not the
	/// replacement made by AddRedPacket.
	/// </summary>
	public List<RedPacketInfo> WorldRedPacket()
	{
		return mWorldRedPacket;
	}

	public List<RedPacketInfo> LeagueRedPacket()
	{
		return mLeagueRedPacket;
	}
}
