/*
 * Holds the game's audio sources and plays them with a random pitch. PlaySound sets the pitch to a
 * value between lowPitchRange and highPitchRange, 0.75 to 1.25 by default, before playing, and
 * that pitch stays on the source until the next call changes it.
 */
using UnityEngine;

public class SfxManager : MonoBehaviour
{
    public float volumeValue;
    public float lowPitchRange = .75f;
    public float highPitchRange = 1.25f;
    public AudioSource bump;
    public AudioSource bump2;
    public AudioSource bump3;
    public AudioSource coin;
    public AudioSource coin2;
    public AudioSource explode;
    public AudioSource hit;
    public AudioSource staradd;
    public AudioSource wrongStar;
    public AudioSource stop;
    public AudioSource ui;
    public AudioSource ui2;
    public AudioSource wrongitem;
    public AudioSource menuIN;
    public AudioSource menuOUT;
    public AudioSource request;
    public AudioSource start_game;
    public AudioSource music_lvl1;
    public AudioSource music_lvl2;
    public AudioSource music_lvl3;
    public AudioSource music_lvl4;
    public AudioSource atmosphere;

    public void PlaySound(AudioSource sound)
    {
        sound.pitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
        sound.Play();
    }
}
