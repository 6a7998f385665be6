using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Bootstrap;
using HarmonyLib;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is one fresh run of the host: the plug-in's static state as the process starts, no patches
// left from another run, a new BepInEx folder, and standard output captured.
public abstract class HostTest : IDisposable
{
    private static readonly (FieldInfo field, object value)[] Initial = typeof(ZalleVan.ZalleVan)
        .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(field => !field.IsInitOnly && !field.IsLiteral)
        .Select(field => (field, field.GetValue(null)))
        .ToArray();

    private readonly StringWriter output = new StringWriter();

    private readonly TextWriter console = Console.Out;

    protected readonly string Root = Directory.CreateTempSubdirectory("security-test").FullName;

    protected HostTest()
    {
        new Harmony("tests").UnpatchAll();
        foreach ((FieldInfo field, object value) in Initial)
        {
            field.SetValue(null, value is List<string> list ? new List<string>(list) : value);
        }

        ZalleVan.ZalleVan.ClientFoundDLLs.Clear();
        Chainloader.PluginInfos.Clear();
        Application.QuitCalled = false;
        typeof(GUI).GetField("shown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Console.SetOut(output);
    }

    protected string Output => output.ToString();

    protected string File(string name) => Path.Combine(Root, name);

    protected void Server() => Host.Start(true, Root);

    protected void Client() => Host.Start(false, Root);

    // Runs frames until the periodic checks have run once.
    protected void RunChecks()
    {
        for (int frame = 0; frame < 1001; frame++)
        {
            Host.Frame();
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Root, true);
    }
}
