/*
 * Passes its clips to GameAudioManager on Awake, then removes this component; with no clips or no
 * manager it stays idle.
 */
using UnityEngine;

public class SceneAudioClips : MonoBehaviour
{
    public AudioClip[] SceneClips;

    void Awake ()
    {
        if (SceneClips == null || SceneClips.Length == 0) return;
        if (GameAudioManager.Instance == null) return;

        GameAudioManager.Instance.ReplaceSceneClips(SceneClips);
        DestroyImmediate(this);
    }
}
