#:package xunit.v3@3.2.2
#:project ../src
#:property PublishAot=false
// The plugin's two jobs, as the loader and Harmony join them. Each Awake patches again: lines repeat.
using System;
using System.IO;
using UnityEngine;
using WochenendeAbflug;
using Xunit;

public class PluginTests : IDisposable {
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new();

    // The stand-ins print what is played and logged.
    public PluginTests() => Console.SetOut(printed);

    /// <summary>
    /// Puts the original writer back so that later tests don't print into this test's StringWriter.
    /// </summary>
    public void Dispose() => Console.SetOut(console);

    static void LoadPlugin() => new GameObject("Loader").AddComponent<Plugin>();

    [Fact]
    public void DeparturesPlayAtTheSpeakerElseAtTheElevator() {
        var ship = new GameObject("Ship").AddComponent<StartOfRound>();
        ship.speakerAudioSource = new GameObject("Speaker").AddComponent<AudioSource>();
        LoadPlugin();
        ship.ShipLeave();
        // With no speaker, the test expects the second departure to play at the elevator.
        ship.speakerAudioSource = null;
        ship.elevatorTransform = new GameObject("Elevator").transform;
        ship.ShipLeave();
        Assert.Contains("Playing Wochenende, Saufen at Speaker, spatial 1, 6-40 m", printed.ToString());
        Assert.Contains("Playing Wochenende, Saufen at Elevator", printed.ToString());
    }

    [Fact]
    public void ErrorPathsAreLogged() {
        var song = Path.Combine(AppContext.BaseDirectory, "Audio", "Wochenende.mp3");
        // With the song moved away, the first load can't read it; the text file then makes
        // decoding fail.
        File.Move(song, song + ".kept");
        try {
            LoadPlugin();
            File.WriteAllText(song, "not audio");
            LoadPlugin();
        } finally {
            // Overwrite is needed because the text file now sits at the song's path.
            File.Move(song + ".kept", song, true);
        }
        new GameObject("Ship").AddComponent<StartOfRound>().ShipLeave();
        Assert.Contains($"[Error] Could not load {song}: ", printed.ToString());
        Assert.Contains($"[Error] Unity could not decode {song}", printed.ToString());
        Assert.Contains("[Warning] No ship speaker", printed.ToString());
    }
}
