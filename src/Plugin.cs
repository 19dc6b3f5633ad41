/*
 * Plays a bundled MP3 as 3D sound at the ship whenever StartOfRound.ShipLeave finishes. Awake
 * patches that method and starts loading the clip, and the patch's postfix calls OnDeparture,
 * which places a lazily created AudioSource on the ship. Loading and departure can finish in
 * either order, so both end by calling PlayWhenReady, which plays only once both the clip and the
 * source exist.
 */
using System;
using System.Collections;
using System.IO;
using BepInEx;
using HarmonyLib;
using UnityEngine;
using UnityEngine.Networking;

namespace WochenendeAbflug {
    [BepInPlugin(Id, "Wochenende Abflug", "1.0.1")]
    public sealed class Plugin : BaseUnityPlugin {
        internal const string Id = "local.wochenendeabflug";
        AudioClip departureClip;
        AudioSource departureSource;

        internal static Plugin Instance { get; private set; }

        void Awake() {
            // Set before patching so the postfix never sees a null Instance.
            Instance = this;
            new Harmony(Id).PatchAll(typeof(DeparturePatch));
            StartCoroutine(LoadAudio());
        }

        internal void OnDeparture(StartOfRound round) {
            var parent = round.speakerAudioSource ? round.speakerAudioSource.transform : round.elevatorTransform;
            if (!parent) {
                Logger.LogWarning("No ship speaker or ship transform found for departure audio.");
                return;
            }
            // Created on the first departure and reused after that; later departures only reparent
            // it.
            if (!departureSource) {
                departureSource = new GameObject("WochenendeAbflug").AddComponent<AudioSource>();
                departureSource.playOnAwake = false;
                departureSource.loop = false;
                // Fully 3D: full volume within 6 units, fading linearly to silence at 40.
                departureSource.spatialBlend = 1f;
                departureSource.dopplerLevel = 0f;
                departureSource.rolloffMode = AudioRolloffMode.Linear;
                departureSource.minDistance = 6f;
                departureSource.maxDistance = 40f;
            }
            // Passing false keeps the source's local position, so it sits at the parent's origin.
            departureSource.transform.SetParent(parent, false);
            PlayWhenReady();
        }

        void PlayWhenReady() {
            // Skipping while a clip is playing keeps a repeat departure from restarting the song.
            if (departureClip && departureSource && !departureSource.isPlaying) {
                departureSource.clip = departureClip;
                departureSource.Play();
            }
        }

        IEnumerator LoadAudio() {
            var path = Path.Combine(Path.GetDirectoryName(Info.Location), "Audio", "Wochenende.mp3");
            // The local path is turned into a file URI because UnityWebRequest takes URLs.
            using var request = UnityWebRequestMultimedia.GetAudioClip(new Uri(path).AbsoluteUri, AudioType.MPEG);
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success) {
                Logger.LogError($"Could not load {path}: {request.error}");
                yield break;
            }
            departureClip = DownloadHandlerAudioClip.GetContent(request);
            if (!departureClip) {
                Logger.LogError($"Unity could not decode {path}");
                yield break;
            }
            departureClip.name = "Wochenende, Saufen";
            // Covers a departure that happened before loading finished.
            PlayWhenReady();
        }
    }

    [HarmonyPatch(typeof(StartOfRound), nameof(StartOfRound.ShipLeave))]
    static class DeparturePatch {
        /// <summary>
        /// Runs after ShipLeave returns.
        /// </summary>
        static void Postfix(StartOfRound __instance) {
            Plugin.Instance.OnDeparture(__instance);
        }
    }
}
