/*
 * Holds a reference to an AudioMixer, assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class audio : MonoBehaviour
{
    public AudioMixer audioMixer;
}
