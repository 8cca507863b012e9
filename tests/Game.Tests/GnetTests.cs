/*
 * Tests of the GNET link layer: a loopback server and client trade login protocols through paired
 * encrypting and compressing securities, the compressing security is checked on split delivery and
 * a wrong key, and frame decoding is checked on partial and malformed input. Each networked test
 * builds a LinkManager per side, starts listening with Protocol.Server, connects with
 * Protocol.Client or a raw TcpClient, then calls PollIO.Init and blocks on the managers'
 * collections, which the poll thread fills as sessions open, close and receive. Tests that decode
 * frames register the login protocols first.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using GNET;
using GNET.Common;
using GNET.Common.Security;
using GNET.Common.Util;
using GNET.IO;
using GNET.Rpcdata;
using Xunit;

public class GnetTests
{
    // A manager that records what the poll thread reports, keyed as the link keys both ways.
    private class LinkManager : Manager
    {
        /// <summary>
        /// Filled from the poll thread's callbacks; the test thread reads them through Take, which
        /// blocks until an entry arrives.
        /// </summary>
        public readonly BlockingCollection<Session> Added = new BlockingCollection<Session>();
        public readonly BlockingCollection<Session> Deleted = new BlockingCollection<Session>();
        public readonly BlockingCollection<Protocol> Received = new BlockingCollection<Protocol>();
        private readonly string mIn;
        private readonly string mOut;
        private readonly Octets mInKey;
        private readonly Octets mOutKey;

        public LinkManager(string inSec, Octets inKey, string outSec, Octets outKey)
        {
            HostName = "127.0.0.1";
            mIn = inSec; mInKey = inKey; mOut = outSec; mOutKey = outKey;
        }

        /// <summary>
        /// Each side sets its input and output security as the session is added, so both are in
        /// place before any frame is read or written.
        /// </summary>
        protected override void OnAddSession(Session session)
        {
            // A null input security name (the malformed-frame test) leaves the session with no
            // security set.
            if (mIn != null)
            {
                SetISecurity(session, mIn, mInKey);
                SetOSecurity(session, mOut, mOutKey);
            }
            Added.Add(session);
        }

        protected override void OnDelSession(Session session) { Deleted.Add(session); }
        protected override void OnAbortSession(Session session) { }
        public override void OnRecvProtocol(Session session, Protocol protocol) { Received.Add(protocol); }
        public override string Identification() { return "test"; }
    }

    private static T Take<T>(BlockingCollection<T> c)
    {
        T t;
        // Waits at most five seconds, so a lost message fails the test with "timed out" instead of
        // hanging it.
        Assert.True(c.TryTake(out t, 5000), "timed out");
        return t;
    }

    private static void RegisterLoginProtocols()
    {
        Protocol.Register(Challenge.PROTOCOL_TYPE, new Challenge());
        Protocol.Register(Response.PROTOCOL_TYPE, new Response());
        Protocol.Register(RoleList_Re.PROTOCOL_TYPE, new RoleList_Re());
    }

    [Fact]
    public void ProtocolsCrossLoopbackLinkEncryptedAndCompressed()
    {
        RegisterLoginProtocols();
        Octets toClient = new Octets("key-to-client");
        Octets toServer = new Octets("key-to-server");
        // The keys mirror the client's: server-to-client traffic is compressed and encrypted with
        // toClient and undone by the client's decompressor with toClient, while client-to-server
        // traffic uses toServer on both ends.
        LinkManager server = new LinkManager("ARCFOURSECURITY", toServer, "COMPRESSARCFOURSECURITY", toClient);
        AcceptIO acceptor = Protocol.Server(server);
        LinkManager client = new LinkManager("DECOMPRESSARCFOURSECURITY", toClient, "ARCFOURSECURITY", toServer);
        // The client connects to whatever port the acceptor bound.
        client.Port = (ushort)acceptor.LocalPort;
        ActiveIO io = Protocol.Client(client);
        Assert.True(io.IsNetSessionValid());
        PollIO.Init();
        Session cs = Take(client.Added);
        Session ss = Take(server.Added);

        RoleList_Re re = new RoleList_Re();
        re.result = 0;
        re.handle = -1;
        re.accountid = new Octets("player");
        re.roleinfo.id = 1234567890123L;
        re.roleinfo.name = Octets.wrap("Hero", "UNICODE");
        re.roleinfo.posx = 1.5f;
        re.roleinfo.forbid.Add(new RoleForbid());
        // Larger than one socket read, so the frame arrives in pieces.
        byte[] config = new byte[40000];
        new System.Random(7).NextBytes(config);
        re.roleinfo.game_config = new Octets(config);
        // This direction goes through the compressing output and the client's decompressing input.
        Assert.True(server.Send(ss, re));
        RoleList_Re got = (RoleList_Re)Take(client.Received);
        Assert.Equal(1234567890123L, got.roleinfo.id);
        Assert.Equal("Hero", got.roleinfo.name.getString("UNICODE"));
        Assert.Equal(1.5f, got.roleinfo.posx);
        Assert.Equal(-1, got.handle);
        Assert.Single(got.roleinfo.forbid);
        Assert.Equal(re.accountid.getBytes(), got.accountid.getBytes());
        Assert.Equal(re.roleinfo.game_config.getBytes(), got.roleinfo.game_config.getBytes());

        Response rsp = new Response();
        rsp.accountname = new Octets("player");
        rsp.response = new Octets(new byte[] { 1, 2, 3, 250 });
        // This direction is encrypted only; the byte 250 checks that values above 127 survive.
        Assert.True(client.Send(cs, rsp));
        Response back = (Response)Take(server.Received);
        Assert.Equal(rsp.response.getBytes(), back.response.getBytes());
        Assert.Equal("player", back.accountname.getString());

        client.CloseSession(cs);
        // A session closed through CloseSession is flagged as closed manually; the server's side
        // is only checked for being removed.
        Assert.True(Take(client.Deleted).isCloseManually);
        Take(server.Deleted);
        acceptor.Stop();
    }

    [Fact]
    public void CompressorAndDecompressorRoundTripInAnyChunks()
    {
        Octets key = new Octets("session key");
        Security comp = Security.Create("COMPRESSARCFOURSECURITY");
        Security decomp = Security.Create("DECOMPRESSARCFOURSECURITY");
        comp.SetParameter(key);
        decomp.SetParameter(key);
        // 3000 repeated bytes plus "tail" make 3004 bytes that compress well.
        byte[] text = Encoding.ASCII.GetBytes(new string('a', 3000) + "tail");
        Octets wire = new Octets();
        wire.insert(0, comp.Update(new Octets(text)));
        wire.insert(wire.size(), comp.Update(new Octets(text)));
        // The wire carries two copies of the text yet is shorter than one copy, so the compressor
        // shrank the stream.
        Assert.True(wire.size() < text.Length);

        // Delivered split at an arbitrary point, as a socket may split it.
        Octets plain = new Octets();
        // The first 7 bytes and the remaining wire.size() - 7 bytes are fed as two separate
        // updates.
        Octets first = new Octets(wire.buffer, 0, 7);
        Octets rest = new Octets(wire.buffer, 7, wire.size() - 7);
        plain.insert(0, decomp.Update(first));
        plain.insert(plain.size(), decomp.Update(rest));
        // Both copies come back whole: 2 × 3004 = 6008 bytes, ending in "tail".
        Assert.Equal(2 * text.Length, plain.size());
        Assert.Equal("tail", Encoding.ASCII.GetString(plain.buffer, plain.size() - 4, 4));

        // The wrong key does not give the text back.
        Security other = Security.Create("DECOMPRESSARCFOURSECURITY");
        other.SetParameter(new Octets("another key"));
        // With the wrong key the decompressor either throws MarshalException or yields output of
        // another length; either result counts as not the same.
        bool same;
        try
        {
            Octets o = other.Update(new Octets(wire));
            same = o.size() == plain.size();
        }
        catch (MarshalException)
        {
            same = false;
        }
        Assert.False(same);
    }

    [Fact]
    public void PartialFrameWaitsAndMalformedFrameThrows()
    {
        RegisterLoginProtocols();
        Challenge c = new Challenge();
        c.nonce = new Octets(new byte[] { 9, 8, 7 });
        Octets frame = c.Encode();

        // The frame minus its last byte.
        OctetsStream partial = new OctetsStream(new Octets(frame.buffer, 0, frame.size() - 1));
        Assert.Null(Protocol.Decode(partial));
        // An incomplete frame decodes to null and leaves the position at 0, so the same bytes can
        // be read again once the rest arrives.
        Assert.Equal(0, partial.position());

        // Type 1, body of 2 bytes whose nonce length claims 5.
        OctetsStream bad = new OctetsStream(new Octets(new byte[] { 1, 2, 5, 0 }));
        Assert.Throws<MarshalException>(() => Protocol.Decode(bad));
    }

    [Fact]
    public void MalformedFrameClosesTheSession()
    {
        RegisterLoginProtocols();
        LinkManager server = new LinkManager(null, null, null, null);
        AcceptIO acceptor = Protocol.Server(server);
        PollIO.Init();
        using (TcpClient raw = new TcpClient("127.0.0.1", acceptor.LocalPort))
        {
            Take(server.Added);
            // The bad frame is sent unencrypted, since the server's sessions have no security set.
            raw.GetStream().Write(new byte[] { 1, 2, 5, 0 }, 0, 4);
            Session closed = Take(server.Deleted);
            // The session was closed by the link itself after the decode failure, not through
            // CloseSession.
            Assert.False(closed.isCloseManually);
        }
        acceptor.Stop();
    }
}
