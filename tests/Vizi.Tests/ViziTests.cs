/*
 * Starts a Vizi on a free loopback port and sends it space-separated text as UDP datagrams. Each
 * packet is re-sent until the receive thread has stored it in UDPPacket, and then one Update frame
 * runs. The tests then check the stub's static Screen, QualitySettings and Application state, or
 * each object's material and transform. Settings builds a 93-field packet with mode "1" and a
 * setting code. Stimulus builds a 93-field packet with mode "0" and nine 9-field patch groups.
 * Tests that check static state set it first.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// One class, so that the tests that read or write Screen, QualitySettings and Application do not
// run in parallel with any other that calls Start.
public class ViziTests
{
    /// <summary>
    /// PatchCodes[k-1] is the code sent for patch k, and PatchTextures[k-1] is the texture name
    /// expected for it, so "41" gives CircleBlack.
    /// </summary>
    static readonly string[] PatchCodes = { "41", "52", "1", "2", "3", "11", "17", "23", "33" };
    static readonly string[] PatchTextures = { "CircleBlack", "PatchOcclusionSoft", "Empty", "Black", "Grey", "Circles", "NaturalisticFive", "Bar33c", "Sine33c" };

    /// <summary>A Vizi filled as the player fills it, started on a free port of its own.</summary>
    static Vizi Started()
    {
        Vizi vizi = Player.Create();
        // Port 0 makes the system pick a free port, and disposing the probe releases that port
        // before Start binds it.
        using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            vizi.UDPPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        vizi.Start();
        return vizi;
    }

    static void Send(Vizi vizi, string text)
    {
        using (UdpClient sender = new UdpClient())
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            sender.Send(bytes, bytes.Length, "127.0.0.1", vizi.UDPPort);
        }
    }

    /// <summary>Sends the packet until the receive thread has stored it (the thread may not have
    /// bound its socket yet), then runs one frame.</summary>
    static void Apply(Vizi vizi, string[] fields)
    {
        string text = string.Join(" ", fields);
        // Up to 50 tries, each waiting up to 100 ms, allow about five seconds before the Assert
        // below fails.
        for (int tries = 0; tries < 50 && vizi.UDPPacket != text; tries++)
        {
            Send(vizi, text);
            SpinWait.SpinUntil(() => vizi.UDPPacket == text, 100);
        }
        Assert.Equal(text, vizi.UDPPacket);
        Player.Call(vizi, "Update");
    }

    static string[] Settings(string setting)
    {
        // All other fields are "0", and field 0 set to "1" marks a settings packet.
        string[] fields = new string[93];
        Array.Fill(fields, "0");
        fields[0] = "1";
        fields[1] = setting;
        fields[12] = "1920.9";
        fields[21] = "1080";
        return fields;
    }

    /// <summary>A full stimulus packet: patch k (1 to 9) has z k, size 30k, x 5k, y 10k, angle k,
    /// jitter 90k and 9k, and scale 10k.</summary>
    static string[] Stimulus()
    {
        // Field 2 is the background texture code and field 7 the occlusion code, as the
        // unknown-code test below shows by changing them.
        string[] fields = { "0", "0", "13", "30", "90", "180", "2", "52", "0", "4", "8", "10" };
        Array.Resize(ref fields, 93);
        for (int k = 1; k <= 9; k++)
            new[] { PatchCodes[k - 1], $"{k}", $"{30 * k}", $"{5 * k}", $"{10 * k}", $"{k}", $"{90 * k}", $"{9 * k}", $"{10 * k}" }.CopyTo(fields, 3 + 9 * k);
        return fields;
    }

    static void Near(float x, float y, float z, Vector3 actual)
    {
        // A tolerance of 0.001 absorbs float rounding in the computed layout.
        Assert.Equal(x, actual.x, 0.001f);
        Assert.Equal(y, actual.y, 0.001f);
        Assert.Equal(z, actual.z, 0.001f);
    }

    static GameObject Find(Vizi vizi, string name)
    {
        return (GameObject)typeof(Vizi).GetField(name).GetValue(vizi);
    }

    static Material Material(Vizi vizi, string name)
    {
        return Find(vizi, name).GetComponent<Renderer>().material;
    }

    [Fact]
    public void ReceivedDatagramBecomesThePacketAndThePlayerRunsInBackground()
    {
        // Cleared first, so the True below can only come from Start or the frame.
        Application.runInBackground = false;
        Vizi vizi = Started();

        Apply(vizi, new[] { "any text" });

        Assert.True(Application.runInBackground);
    }

    [Theory]
    [InlineData("1", FullScreenMode.FullScreenWindow, FullScreenMode.Windowed, 2, 640, 480)]
    [InlineData("2", FullScreenMode.Windowed, FullScreenMode.FullScreenWindow, 2, 640, 480)]
    [InlineData("3", FullScreenMode.FullScreenWindow, FullScreenMode.FullScreenWindow, 0, 640, 480)]
    [InlineData("4", FullScreenMode.FullScreenWindow, FullScreenMode.FullScreenWindow, 1, 640, 480)]
    [InlineData("5", FullScreenMode.FullScreenWindow, FullScreenMode.FullScreenWindow, 2, 1920, 1080)]
    [InlineData("6", FullScreenMode.Windowed, FullScreenMode.Windowed, 2, 2048, 1152)]
    [InlineData("7", FullScreenMode.FullScreenWindow, FullScreenMode.FullScreenWindow, 2, 1680, 1200)]
    [InlineData("2.5", FullScreenMode.Windowed, FullScreenMode.Windowed, 2, 640, 480)]
    public void SettingCodeChangesTheDisplay(string setting, FullScreenMode before, FullScreenMode mode, int vSyncCount, int width, int height)
    {
        // The state starts at 640 x 480 with vSyncCount 2, so every row shows only what the code
        // changed. Codes "1" and "2" each switch the mode to the other one, and "2.5" changes
        // nothing.
        Screen.SetResolution(640, 480, before == FullScreenMode.FullScreenWindow);
        QualitySettings.vSyncCount = 2;
        Vizi vizi = Started();

        Apply(vizi, Settings(setting));

        Assert.Equal(mode, Screen.fullScreenMode);
        Assert.Equal(vSyncCount, QualitySettings.vSyncCount);
        Assert.Equal(width, Screen.width);
        Assert.Equal(height, Screen.height);
    }

    [Fact]
    public void StimulusPacketLaysOutTheFrame()
    {
        Vizi vizi = Started();

        Apply(vizi, Stimulus());

        Material background = Material(vizi, "Background");
        Assert.Equal("NaturalisticOne", background.mainTexture.name);
        Assert.Equal(0.25f, background.mainTextureOffset.x, 0.001f);
        Assert.Equal(0.5f, background.mainTextureOffset.y, 0.001f);
        Assert.Equal(5f, background.mainTextureScale.x);
        Assert.Equal(5f, background.mainTextureScale.y);
        // The stub keeps raw Euler angles, so -90 stays -90 here.
        Near(120, 0, -90, Find(vizi, "Background").transform.rotation.eulerAngles);
        Assert.Equal("OcclusionSoft", Material(vizi, "Occlusion").mainTexture.name);
        Near(-10, 1, 2, Find(vizi, "Occlusion").transform.position);
        Near(8, 0, 8, Find(vizi, "Occlusion").transform.localScale);
        for (int k = 1; k <= 9; k++)
        {
            Material patch = Material(vizi, "Patch" + k);
            Transform transform = Find(vizi, "Patch" + k).transform;
            Assert.Equal(PatchTextures[k - 1], patch.mainTexture.name);
            Assert.Equal(0.25f * k, patch.mainTextureOffset.x, 0.001f);
            Assert.Equal(0.025f * k, patch.mainTextureOffset.y, 0.001f);
            Assert.Equal(k, patch.mainTextureScale.x, 0.001f);
            Assert.Equal(k, patch.mainTextureScale.y, 0.001f);
            Near(-k, k, 2 * k, transform.position);
            Near(90 + k, 0, -90, transform.rotation.eulerAngles);
            Near(1.008f * k, 0, 1.008f * k, transform.localScale);
        }
    }

    [Fact]
    public void QuitEndsTheReceiveThreadAndFreesThePortWithNoFurtherDatagram()
    {
        Vizi vizi = Started();
        Apply(vizi, new[] { "before" });

        Player.Call(vizi, "OnApplicationQuit");

        // The private ReceiveUDP field holds the receive thread.
        Thread receiver = (Thread)typeof(Vizi).GetField("ReceiveUDP", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(vizi);
        Assert.True(receiver.Join(5000));
        // Binding the same port throws if the socket is still held, which fails the test.
        new UdpClient(vizi.UDPPort).Dispose();
    }

    [Theory]
    [InlineData(92, "0")]
    [InlineData(93, "2")]
    public void ShortPacketOrUnknownModeChangesNothing(int count, string mode)
    {
        Vizi vizi = Started();
        Apply(vizi, Stimulus());
        string scene = Player.Scene(vizi);

        // Applied as settings or as a stimulus frame, these fields would change the scene.
        string[] fields = Settings("6");
        // Fields 2 through 92 become "3", and the slice below keeps the first 92 of them (a short
        // packet with mode "0") or all 93 (unknown mode "2").
        Array.Fill(fields, "3", 2, 91);
        fields[0] = mode;
        Apply(vizi, fields[..count]);

        Assert.Equal(scene, Player.Scene(vizi));
    }

    [Fact]
    public void UnknownCodesKeepTexturesAndUnparsableFieldsReadAsZero()
    {
        Vizi vizi = Started();
        Apply(vizi, Stimulus());

        string[] fields = Stimulus();
        // Codes 41 for the background, 2 for the occlusion and 5 for patch 1 are unknown there, so
        // each texture stays as it was.
        fields[2] = "41";
        fields[7] = "2";
        fields[12] = "5";
        // Field 15 is patch 1's x field, and the unparsable "five" reads as 0, moving its y
        // position from 1 to 0.
        fields[15] = "five";
        // Field 17 is patch 1's angle, so 20 gives rotation x 90 + 20 = 110.
        fields[17] = "20";
        Apply(vizi, fields);

        Assert.Equal("NaturalisticOne", Material(vizi, "Background").mainTexture.name);
        Assert.Equal("OcclusionSoft", Material(vizi, "Occlusion").mainTexture.name);
        Assert.Equal("CircleBlack", Material(vizi, "Patch1").mainTexture.name);
        Near(-1, 0, 2, Find(vizi, "Patch1").transform.position);
        Near(110, 0, -90, Find(vizi, "Patch1").transform.rotation.eulerAngles);
    }
}
