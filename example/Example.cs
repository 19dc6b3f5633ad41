#:project ../src
#:property PublishAot=false
// The host's part: a ship, the plugin added as the loader does, and two departures.
using UnityEngine;
using WochenendeAbflug;

var ship = new GameObject("Ship").AddComponent<StartOfRound>();
ship.speakerAudioSource = new GameObject("ShipSpeaker").AddComponent<AudioSource>();
new GameObject("Loader").AddComponent<Plugin>();
ship.ShipLeave();
ship.ShipLeave();
