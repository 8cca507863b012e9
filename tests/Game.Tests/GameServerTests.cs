using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using GameServer;
using GNET;
using GNET.Common;
using GNET.Common.Security;
using GNET.IO;
using GNET.Rpcdata;
using Xunit;

// The client classes of the login (GLinkClient, UESession, UEPrtclLogin) are not in the Game build
// yet, so the client's half is played with the GNET core's pieces, keyed as GLinkClient keys.
public class GameServerTests
{
    private class Client : Manager
    {
        public readonly BlockingCollection<Protocol> Received = new BlockingCollection<Protocol>();
        public Session Link;

        public Client(int port)
        {
            HostName = "127.0.0.1";
            Port = (ushort)port;
        }

        protected override void OnAddSession(Session session) { Link = session; }
        protected override void OnDelSession(Session session) { }
        protected override void OnAbortSession(Session session) { }
        public override void OnRecvProtocol(Session session, Protocol protocol) { Received.Add(protocol); }
        public override string Identification() { return "client"; }

        public T Take<T>() where T : Protocol
        {
            Protocol p;
            Assert.True(Received.TryTake(out p, 5000), "timed out waiting for " + typeof(T).Name);
            return Assert.IsType<T>(p);
        }

        public void Key(string inSec, Octets inKey, string outSec, Octets outKey)
        {
            if (inSec != null)
                SetISecurity(Link, inSec, inKey);
            SetOSecurity(Link, outSec, outKey);
        }
    }

    private static Octets Hmac(Octets key, Octets data)
    {
        HMAC_MD5Hash h = new HMAC_MD5Hash();
        h.SetParameter(key);
        h.Update(new Octets(data));
        return h.Final(new Octets());
    }

    private static Client Connect(LinkServer server, out Challenge challenge)
    {
        foreach (Protocol p in new Protocol[] { new Challenge(), new KeyExchange(), new OnlineAnnounce(), new RoleList_Re(),
            new CreateRole_Re(), new SelectRole_Re(), new ErrorInfo(), new LineData() })
            Protocol.Register(p.getProtocolType(), p);
        Client client = new Client(server.Start());
        Protocol.Client(client);
        PollIO.Init();
        challenge = client.Take<Challenge>();
        return client;
    }

    // the login answer as GLinkClient.SetupResponse makes it
    private static Response Answer(string name, string password, Octets nonce)
    {
        MD5Hash md5 = new MD5Hash();
        md5.Update(new Octets(name));
        md5.Update(new Octets(password));
        Response r = new Response();
        r.accountname = new Octets(name);
        r.response = Hmac(md5.Final(new Octets()), nonce);
        return r;
    }

    [Fact]
    public void LoginCreateAndSelectRoleOverTheKeyedLink()
    {
        LinkServer server = new LinkServer(0, new Dictionary<string, string> { { "tester", "secret" } });
        Challenge challenge;
        Client client = Connect(server, out challenge);
        try
        {
            Assert.True(challenge.version <= 1);
            Response answer = Answer("tester", "secret", challenge.nonce);
            client.Send(client.Link, answer);

            // RC4 out with the server's nonce, decompress in with ours
            KeyExchange k = client.Take<KeyExchange>();
            Octets outKey = Hmac(answer.response, k.nonce);
            KeyExchange mine = new KeyExchange();
            mine.nonce.resize(16);
            new GNET.Common.Security.Random().Update(mine.nonce);
            client.Key("DECOMPRESSARCFOURSECURITY", Hmac(answer.response, mine.nonce), "ARCFOURSECURITY", outKey);
            client.Send(client.Link, mine);
            Assert.Equal("tester", client.Take<OnlineAnnounce>().accountid.getString());

            RoleList list = new RoleList();
            list.handle = -1;
            client.Send(client.Link, list);
            Assert.Equal(-1, client.Take<RoleList_Re>().handle);

            CreateRole create = new CreateRole();
            create.roleinfo.name = new Octets("Hero");
            create.roleinfo.prof = 2;
            client.Send(client.Link, create);
            CreateRole_Re created = client.Take<CreateRole_Re>();
            Assert.Equal(0, created.result);
            Assert.Equal("Hero", created.roleinfo.name.getString());

            // one role a reply, then the end
            client.Send(client.Link, list);
            RoleList_Re first = client.Take<RoleList_Re>();
            Assert.Equal(0, first.handle);
            Assert.Equal(created.roleid, first.roleinfo.id);
            list.handle = first.handle;
            client.Send(client.Link, list);
            Assert.Equal(-1, client.Take<RoleList_Re>().handle);

            SelectRole select = new SelectRole();
            select.roleid = created.roleid;
            client.Send(client.Link, select);
            SelectRole_Re selected = client.Take<SelectRole_Re>();
            Assert.Equal(0, selected.result);
            Assert.Equal(LinkServer.START_WORLD, selected.world_tid);

            // entering the world is answered by SelfInfo, read back as the client's receive path does
            EnterWorld enter = new EnterWorld();
            enter.roleid = created.roleid;
            client.Send(client.Link, enter);
            OctetsStreamLE cmd = client.Take<LineData>().command_data;
            cmd.position(0);
            UEGSCmd self = UEGSCmd.CreateS2CCmd(cmd.unmarshal_ushort());
            cmd.position(0);
            self.UnMarshal(cmd);
            Assert.Equal(created.roleid, Assert.IsType<UEGSS2CSelfInfo>(self).cid);
        }
        finally
        {
            client.CloseSession(client.Link);
            server.Stop();
        }
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        LinkServer server = new LinkServer(0, new Dictionary<string, string> { { "tester", "secret" } });
        Challenge challenge;
        Client client = Connect(server, out challenge);
        try
        {
            client.Send(client.Link, Answer("tester", "guess", challenge.nonce));
            Assert.Equal((int)NET_ERROR.NETERR_FAIL, client.Take<ErrorInfo>().errcode);
        }
        finally
        {
            client.CloseSession(client.Link);
            server.Stop();
        }
    }
}
