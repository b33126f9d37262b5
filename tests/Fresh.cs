using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs a test body in a load context of its own, with new copies of the game, the stand-ins, the
/// start and these tests, so that no static state of one game reaches another. The body is a lambda
/// that captures nothing; it gets its own PlayerPrefs file, or the one given.
/// </summary>
static class Fresh
{
    class Context : AssemblyLoadContext
    {
        public Context() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            return new[] { "Game", "Stubs", "Host", "Tests" }.Contains(name.Name)
                ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"))
                : null;
        }
    }

    /// <summary>The time-service stand-in, started once; the game reaches it through http_proxy.</summary>
    static readonly Lazy<Process> timeServer = new Lazy<Process>(() =>
    {
        var server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "TimeServer.dll"))
        {
            RedirectStandardOutput = true
        });
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.StandardOutput.ReadLine());
        AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        return server;
    });

    public static void Run(Action body, string prefsFile = null)
    {
        _ = timeServer.Value;
        var context = new Context();
        context.LoadFromAssemblyName(new AssemblyName("Stubs")).GetType("UnityEngine.PlayerPrefs")
            .GetField("path", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, prefsFile ?? Path.GetTempFileName());
        var type = context.LoadFromAssemblyName(new AssemblyName("Tests")).GetType(body.Method.DeclaringType.FullName);
        var method = type.GetMethod(body.Method.Name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type, true), null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }
}

/// <summary>Plays the game through the start, as a player types; used inside Fresh.Run.</summary>
static class Game
{
    /// <summary>Typed commands; an Action among them runs between two commands.</summary>
    class Script : TextReader
    {
        readonly object[] items;
        int next;

        public Script(object[] items)
        {
            this.items = items;
        }

        public override string ReadLine()
        {
            for (; next < items.Length; next++)
                if (items[next] is Action action)
                    action();
                else
                    return (string)items[next++];
            return null;
        }
    }

    /// <summary>The log before the first command, then what each command printed.</summary>
    public static string[] Play(params object[] commands)
    {
        var output = new StringWriter();
        Program.Run(new Script(commands), output, PlayerPrefs.path);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString().Split("> ");
    }

    /// <summary>The screen line of the object at that path, or null.</summary>
    public static string Line(string screen, string path)
    {
        return screen.Split('\n').LastOrDefault(l => l.StartsWith(path + " ("));
    }

    public static string Shown(string screen, string path, string what = "text")
    {
        return Regex.Match(Line(screen, path), what + @"=(\S*)").Groups[1].Value;
    }
}
