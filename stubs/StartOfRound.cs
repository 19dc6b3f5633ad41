// Stands in for the game's round controller.
using System.Runtime.CompilerServices;
using UnityEngine;

public class StartOfRound : MonoBehaviour {
    public AudioSource speakerAudioSource;
    public Transform elevatorTransform;

    // Never inlined, so that no call skips the Harmony patch.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShipLeave() { }
}
