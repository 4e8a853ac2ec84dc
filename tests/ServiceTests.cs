/* Socket frames, HTTP and resources, the pay bridge, level progress, the level background. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServiceTests : TestBase
{
    [Fact]
    public void SocketSplitsLengthPrefixedFramesAndSends()
    {
        // Port 0 lets the system pick a free loopback port, which is read back from LocalEndpoint
        // for the socket to connect to.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        ManagerSocket socket = Add<ManagerSocket>(new GameObject("Socket"));
        socket.host = IPAddress.Loopback.ToString();
        socket.port = ((IPEndPoint)server.LocalEndpoint).Port;
        // One frame lets the socket component start and connect, so that AcceptTcpClient has a
        // client to accept.
        Frames(1);
        using (TcpClient peer = server.AcceptTcpClient())
        {
            NetworkStream stream = peer.GetStream();
            // dataList is private, so it is read by reflection; the socket puts each complete
            // frame's payload into this list.
            List<byte[]> frames = (List<byte[]>)typeof(ManagerSocket).GetField("dataList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(socket);
            // Each frame starts with a two-byte little-endian length that counts the two length
            // bytes too: 5,0 gives the three bytes AA BB CC, and 4,0 opens a second frame of which
            // only 0x11 has arrived.
            stream.Write(new byte[] { 5, 0, 0xAA, 0xBB, 0xCC, 4, 0, 0x11 }, 0, 8);
            Until(() => frames.Count == 1);
            // The extra pump checks that the half-received second frame is not delivered early;
            // only one frame is in the list.
            Pump();
            Assert.Single(frames);
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xCC }, frames[0]);

            // 0x22 completes the second frame as 11 22.
            stream.Write(new byte[] { 0x22, 1, 0 }, 0, 3);
            Until(() => frames.Count == 2);
            Assert.Equal(new byte[] { 0x11, 0x22 }, frames[1]);

            stream.Write(new byte[] { 1, 0 }, 0, 2);
            Pump();
            stream.Write(new byte[] { 3, 0, 0x33 }, 0, 3);
            // After the further bytes written in pieces, the third delivered frame is the single
            // byte 0x33.
            Until(() => frames.Count == 3);
            Assert.Equal(new byte[] { 0x33 }, frames[2]);

            // Send writes the bytes exactly as given, with no length prefix, as the three-byte
            // read shows.
            socket.Send(new byte[] { 1, 2, 3 });
            byte[] got = new byte[3];
            Assert.Equal(3, stream.Read(got, 0, 3));
            Assert.Equal(new byte[] { 1, 2, 3 }, got);
        }
        server.Stop();
    }

    /// <summary>
    /// Sleeps 100 ms so that bytes written on the real socket can reach the other end before a
    /// frame handles them.
    /// </summary>
    private static void Pump()
    {
        System.Threading.Thread.Sleep(100);
        Frames(1);
    }

    /// <summary>
    /// Calls in this class with one argument use this version, which sleeps between frames; after
    /// at most 100 pumps (about ten seconds) it asserts, so a stalled socket fails the test instead
    /// of hanging it.
    /// </summary>
    private static void Until(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++)
        {
            Pump();
        }
        Assert.True(done());
    }

    [Fact]
    public void HttpAndResourcesReadAFileByUrlAndShareOneWwwPerUrl()
    {
        string file = Path.Combine(Path.GetTempPath(), "program-http-test.txt");
        File.WriteAllText(file, "hello");
        UIPanelManager host = Add<UIPanelManager>(new GameObject("Host"));
        string text = null;
        byte[] bytes = null;
        WWW first = null;
        WWW second = null;
        host.StartCoroutine(ManagerHttp.GetText("file://" + file, t => text = t));
        host.StartCoroutine(ManagerHttp.GetBytes(file, b => bytes = b));
        host.StartCoroutine(ManagerResource.GetInstance().LoadWWW("file://" + file, w => first = w));
        // A second LoadWWW for the same URL is expected to hand back the very same WWW object,
        // checked with Assert.Same.
        host.StartCoroutine(ManagerResource.GetInstance().LoadWWW("file://" + file, w => second = w));
        Until(() => text != null && bytes != null && second != null);
        Assert.Equal("hello", text);
        Assert.Equal(5, bytes.Length);
        Assert.Same(first, second);

        TextAsset table = null;
        // No frames run between LoadRes and the check, so the callback has already run; for a
        // missing resource it passes null.
        ManagerResource.GetInstance().LoadRes<TextAsset>("Config/TemplateShop", t => table = t);
        Assert.StartsWith("id", table.text);
        ManagerResource.GetInstance().LoadRes<TextAsset>("Config/Missing", t => table = t);
        Assert.Null(table);
    }

    [Fact]
    public void PayBridgeOrdersOnlyAfterInitAndHandsTheAnswerOn()
    {
        List<string> answers = new List<string>();
        PayAPI pay = PayAPI.Instance;
        pay.onCallBack = answers.Add;
        // An Order before Init produces no answer.
        pay.Order("1", "6");
        Assert.Empty(answers);

        pay.Init();
        // Init runs twice here, and afterwards one Order gives exactly one answer, "0".
        pay.Init();
        pay.Order("1", "6");
        Assert.Equal(new[] { "0" }, answers);
        Assert.NotNull(GameObject.Find("Main"));
    }

    [Fact]
    public void ActiveLevelOnlyRisesAndPassingTheActiveLevelUnlocksTheNextUpTo39()
    {
        LevelManager levels = Levels();
        // SelSmallLevel is the level just passed; passing level 0 raises ActiveLevel from 0 to 1.
        levels.SelSmallLevel = 0;
        levels.PassLevel();
        Assert.Equal(1, levels.ActiveLevel);
        // Setting a lower ActiveLevel is ignored, so 0 leaves it at 1.
        levels.ActiveLevel = 0;
        Assert.Equal(1, levels.ActiveLevel);

        levels.ActiveLevel = 5;
        // Passing level 3 while 5 is active changes nothing, because only passing the active level
        // unlocks the next one.
        levels.SelSmallLevel = 3;
        levels.PassLevel();
        Assert.Equal(5, levels.ActiveLevel);

        // At level 39 the next would be 40, yet ActiveLevel stays at 39.
        levels.ActiveLevel = 39;
        levels.SelSmallLevel = 39;
        levels.PassLevel();
        Assert.Equal(39, levels.ActiveLevel);
    }

    [Fact]
    public void BackgroundTakesOneMaterialPerTenLevels()
    {
        // Level 23, with one material for each ten levels, gives index 23 / 10 = 2.
        Levels().SelSmallLevel = 23;
        Renderer far = Add<MeshRenderer>(new GameObject("Far"));
        ManagerBackGroundMaterial background = Add<ManagerBackGroundMaterial>(new GameObject("Background"));
        background.materials = new Material[3];
        for (int i = 0; i < 3; i++)
        {
            background.materials[i] = new Material(Shader.Find("Diffuse"));
        }
        // One frame lets the background component put its material on the Far renderer.
        Frames(1);
        Assert.Same(background.materials[2], far.material);

        // 39 / 10 = 3 would be past the three materials, but index 2 is still expected; 9 / 10 = 0
        // picks the first.
        LevelManager.Instance.SelSmallLevel = 39;
        background.ChangeMaterial();
        Assert.Same(background.materials[2], far.material);
        LevelManager.Instance.SelSmallLevel = 9;
        background.ChangeMaterial();
        Assert.Same(background.materials[0], far.material);
    }
}
