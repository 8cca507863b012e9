using System;
using GNET.Common;
using Xunit;

public class GsCmdTests
{
    // The server-side form of a command goes through the receive path's own steps: the code read
    // first, CreateS2CCmd, then UnMarshal from the rewound stream.
    private static UEGSCmd Receive(OctetsStreamLE data)
    {
        data.position(0);
        ushort id = data.unmarshal_ushort();
        UEGSCmd cmd = UEGSCmd.CreateS2CCmd(id);
        if (cmd != null)
        {
            data.position(0);
            cmd.UnMarshal(data);
        }
        return cmd;
    }

    [Fact]
    public void ServerCommandIsReadBackAndDispatched()
    {
        UEGSS2CPlayerDied sent = new UEGSS2CPlayerDied { idPlayer = 0x1234567890L, idKiller = 42 };
        UEGSS2CPlayerDied got = Assert.IsType<UEGSS2CPlayerDied>(Receive(sent.Marshal()));
        Assert.Equal(sent.idCmd, got.idCmd);
        Assert.Equal(sent.idPlayer, got.idPlayer);
        Assert.Equal(sent.idKiller, got.idKiller);

        // The scene PK mask goes to its first-commit handler, which reports it handled.
        UEGSS2CScenePKMask mask = new UEGSS2CScenePKMask { pk_mask = 3, owner_league_id = 7 };
        UEGSCmdHandler handler = new UEGSCmdHandler();
        Assert.Equal((int)UEGSCmdRet.ERR_SUCCESS, handler.ProcessCmd(Receive(mask.Marshal())));
    }

    [Fact]
    public void UnknownAndTruncatedCommandsAreDropped()
    {
        // An unknown code builds no command, so the receive path drops it.
        OctetsStreamLE unknown = new OctetsStreamLE();
        unknown.marshal((ushort)999);
        Assert.Null(Receive(unknown));

        // A command cut short throws while reading; the receive path catches it and drops it.
        OctetsStreamLE cut = new OctetsStreamLE();
        cut.marshal((ushort)22);
        cut.marshal(5L);
        Assert.ThrowsAny<Exception>(() => Receive(cut));
    }
}
