/*
 * Every public play call funnels into the private PlaySound, which defaults to full volume, no
 * loop and no delay. The first play of a name adds an AudioSource to this object and keeps it in
 * sources, and later plays of that name reuse that source. ReplaceSceneClips swaps the clip set
 * that is searched first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays clips by name, each through its own AudioSource on this object, so a sound can be stopped by
/// its name. Clips are looked up among the scene's clips first, then the manager's own.
/// </summary>
public class GameAudioManager : Manager<GameAudioManager>
{
    public bool SoundsEnabled = true;
    public AudioClip[] Clips;

    private AudioClip[] sceneClips;
    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    public void PlaySound(string name)
    {
        PlaySound(name, 1f, false, 0f);
    }
    public void PlaySound(string name, float volume)
    {
        PlaySound(name, volume, false, 0f);
    }
    public void PlaySound(string name, bool loop)
    {
        PlaySound(name, 1f, loop, 0f);
    }
    public void PlaySoundDelayed(string name, float delay)
    {
        PlaySound(name, 1f, false, delay);
    }
    public void StopSound(string name)
    {
        // A name that was never played has no source, so stopping it does nothing.
        AudioSource source;
        if (sources.TryGetValue(name, out source))
            source.Stop();
    }
    public void ReplaceSceneClips(AudioClip[] clips)
    {
        sceneClips = clips;
    }

    private void PlaySound(string name, float volume, bool loop, float delay)
    {
        // With sounds disabled the call returns before any lookup, so no source is created for the
        // name.
        if (!SoundsEnabled)
            return;
        AudioClip clip = FindClip(sceneClips, name) ?? FindClip(Clips, name);
        if (clip == null)
            return;

        AudioSource source;
        // Sources are keyed by name, so playing a name again restarts the same source and cuts off
        // its previous play; two sounds overlap only when their names differ.
        if (!sources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            sources.Add(name, source);
        }
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.PlayDelayed(delay);
    }

    private static AudioClip FindClip(AudioClip[] clips, string name)
    {
        if (clips == null)
            return null;
        // Null entries are skipped, and the first clip whose name matches exactly wins.
        return Array.Find(clips, clip => clip != null && clip.name == name);
    }
}
