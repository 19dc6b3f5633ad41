// Stands in for the Unity engine: no scenes, frames or sound; Play prints what would sound, and
// coroutines and requests finish at once.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using NLayer;

namespace UnityEngine {
    public class Object {
        public string name;

        // True while it exists, as in the engine.
        public static implicit operator bool(Object obj) => obj is not null;
    }

    public class Component : Object {
        public Transform transform;
    }

    public class Transform : Component {
        public Transform parent;

        public void SetParent(Transform parent, bool worldPositionStays) => this.parent = parent;
    }

    public class GameObject(string name) {
        public Transform transform = new() { name = name };

        // Calls the new component's Awake, as the engine does.
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { transform = transform };
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class MonoBehaviour : Component {
        public void StartCoroutine(IEnumerator routine) {
            while (routine.MoveNext()) { }
        }
    }

    public class AudioClip : Object { }

    public enum AudioRolloffMode { Linear }

    public enum AudioType { MPEG }

    public class AsyncOperation { }

    public class AudioSource : Component {
        public bool playOnAwake, loop;
        public float spatialBlend, dopplerLevel, minDistance, maxDistance;
        public AudioRolloffMode rolloffMode;
        public AudioClip clip;

        // Nothing is heard, so no source is left playing.
        public bool isPlaying => false;

        public void Play() => Console.WriteLine($"Playing {clip.name} at {transform.parent.name}, spatial {spatialBlend}, {minDistance}-{maxDistance} m");
    }
}

namespace UnityEngine.Networking {
    public static class UnityWebRequestMultimedia {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => new(new Uri(uri).LocalPath);
    }

    public class UnityWebRequest(string path) : IDisposable {
        public enum Result { Success, ConnectionError }

        internal byte[] data;
        public Result result;
        public string error;

        public AsyncOperation SendWebRequest() {
            try {
                data = File.ReadAllBytes(path);
            } catch (IOException e) {
                (result, error) = (Result.ConnectionError, e.Message);
            }
            return new();
        }

        public void Dispose() { }
    }

    public static class DownloadHandlerAudioClip {
        // No clip for bytes that aren't MPEG audio.
        public static AudioClip GetContent(UnityWebRequest request) {
            try {
                using var mpeg = new MpegFile(new MemoryStream(request.data));
                return new();
            } catch (InvalidDataException) {
                return null;
            }
        }
    }
}
