using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with the example's own typed commands.
static class Play
{
    static readonly int port;

    static Play()
    {
        Scenes.Register();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    // As a fresh run would: no pin flags left over from a test that stopped mid-throw.
    public static void Load(int scene)
    {
        foreach (FieldInfo flag in typeof(onebowling).GetFields(BindingFlags.Public | BindingFlags.Static)) flag.SetValue(null, false);
        Engine.Load(scene);
        Engine.Sounds.Clear();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.True(Program.Do(command), command);
    }

    public static string Screen { get { return string.Join(" | ", Engine.Drawn); } }
    public static onebowling Game { get { return Engine.Active<onebowling>().Single(); } }
    public static string Cells(int count) { return string.Join(" ", Game.scores.Take(count).Select(cell => cell.text)); }

    // Runs with the Exchange stand-in listening where http_proxy points.
    public static void WithServer(Action body)
    {
        var server = new ExchangeServer(port);
        server.Start();
        try { body(); }
        finally { server.Stop(); }
    }

    // From the game's start to the lane, the first ball chosen.
    public static void ToLane()
    {
        PlayerPrefs.SetString("saveplayername", "Ann");
        Load(4);
        Do("wait 3.1", "press o");
    }

    // Sets the speed and throws; hits lists the pins that the ball can't reach but falls anyway.
    // Ends when the score camera shows the throw's score.
    public static void Throw(params int[] hits)
    {
        Do("press y", "press o");
        foreach (int pin in hits) typeof(onebowling).GetField("isPin" + pin + "Hit").SetValue(null, true);
        for (int i = 0; i < 40 && Game.mainCam.transform.position.x != Game.scoreCam.position.x; i++) Do("wait 0.5");
    }

    // Twenty straight throws: six pins then none in each frame.
    public static void WholeGame()
    {
        ToLane();
        Throw();
        for (int i = 1; i < 20; i++)
        {
            Do("press a");
            Throw();
        }
    }

    public static string Post(string url, string token)
    {
        var form = new WWWForm();
        form.AddField("token", token);
        var www = new WWW(url, form);
        return www.error ?? System.Text.Encoding.ASCII.GetString(www.bytes);
    }
}
