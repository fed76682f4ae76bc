using UnityEngine;

/// <summary>
/// Plays the game's sounds by name, from the clips in Resources.
/// </summary>
public static class SoundPlayer
{
    public static void PlaySound(string name)
    {
        AudioClip clip = Resources.Load(name) as AudioClip;
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
    }
}
