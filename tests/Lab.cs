using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using WundtsLab.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WundtsLab.Tests
{
    /// <summary>Runs the program as a person would, through the host's scene and commands.</summary>
    public static class Lab
    {
        /// <summary>The database lives under the user's documents: every test run gets its own HOME.</summary>
        [ModuleInitializer]
        internal static void Home()
        {
            // A new GUID per run gives each run its own HOME, so runs never share a database.
            string home = Path.Combine(Path.GetTempPath(), "wundtslab-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents")); // the documents folder must exist to be found
            // This is set in a module initializer, which runs before any test, so everything that
            // reads HOME sees the temporary one.
            Environment.SetEnvironmentVariable("HOME", home);
            // Every service call goes to the closed port, so no test reaches a network.
            Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER", Offline);
            UnityEngine.Debug.quiet = true;
        }

        /// <summary>No services: a closed loopback port refuses at once.</summary>
        public const string Offline = "http://127.0.0.1:9";

        /// <summary>
        /// Set only by Start, which Menu and Open call; every other helper reads it, so each test
        /// must begin with one of those.
        /// </summary>
        public static Shell Shell { get; private set; }

        /// <summary>The program's start: Login.</summary>
        public static List<string> Start()
        {
            Scene.Build();
            // The shell's own output is discarded: tests see only what Changes and Execute return.
            Shell = new Shell(TextWriter.Null);
            // One engine step lets the scene start before its changes are collected.
            Engine.Step();
            return Shell.Changes();
        }

        /// <summary>Behind the licence: the scene with the main menu opened directly.</summary>
        public static List<string> Menu()
        {
            Start();
            Scene.OpenMainMenu();
            Engine.Step();
            return Shell.Changes();
        }

        /// <summary>Runs the commands and returns everything they showed.</summary>
        public static List<string> Run(params string[] commands)
        {
            // Commands run in order and their lines are joined into one list, so an assertion
            // can't tell which command showed a line.
            return commands.SelectMany(c => Shell.Execute(c)).ToList();
        }

        public static T Live<T>() where T : MonoBehaviour { return (T)Shell.Find(typeof(T).Name); }

        /// <summary>An experiment as a person starts it: its card from the main menu, then `startTest`.</summary>
        public static T Open<T>(string card) where T : MonoBehaviour
        {
            Menu();
            // Both clicks are needed in this order: the card opens TestInfo, whose startTest
            // launches the experiment.
            Run("click MainMenu." + card, "click TestInfo.startTest");
            return Live<T>();
        }

        /// <summary>A field of a script, private ones included (what the experiment drew, to answer it).</summary>
        public static object Get(object script, string field)
        {
            // GetField returns null for an unknown name, so a misspelt field throws
            // NullReferenceException here; private fields of a base class are not found.
            return script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(script);
        }

        /// <summary>That field's value as text (the answer an experiment expects, what it drew).</summary>
        public static string FieldText(object script, string field) { return Get(script, field)?.ToString(); }

        /// <summary>What the screen shows now for the object at that path ("" where it is not listed: as the scene built it).</summary>
        public static string Shown(string path) { return Shell.Screen().SingleOrDefault(p => p.Key == path).Value ?? ""; }

        /// <summary>The results table's rows as shown: the cells joined by " | ", and whether the row is red.</summary>
        public static List<(string cells, bool red)> Rows()
        {
            // A row is a screen entry starting "[fila"; its cells begin two characters after the
            // first ']', past the bracket and a space. For example "[fila roja] 1 | SI" gives ("1
            // | SI", true).
            return Shell.Screen().Where(p => p.Value.StartsWith("[fila"))
                .Select(p => (p.Value.Substring(p.Value.IndexOf(']') + 2), p.Value.StartsWith("[fila roja]"))).ToList();
        }
    }
}
