using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameAudioManager : Manager<GameAudioManager>
{
    public bool SoundsEnabled;
    public void PlaySound(string name)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
    public void PlaySound(string name, float volume)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
    public void PlaySound(string name, bool loop)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
    public void PlaySoundDelayed(string name, float delay)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
    public void StopSound(string name)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
    public void ReplaceSceneClips(AudioClip[] clips)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
}
