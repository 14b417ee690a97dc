// Stand-in for the Unity engine: AudioSource and AudioClip (silent; only the playing state and time are kept).
namespace UnityEngine;

public sealed class AudioClip : Object
{
    private AudioClip() { }

    public float length { get; private set; }
    public int samples { get; private set; }
    public int channels { get; private set; }
    public int frequency { get; private set; }

    /// <summary>
    /// The stream flag is ignored and no samples are stored, unlike Unity, whose clip holds sample
    /// data; only the sizes and the length derived from them are kept.
    /// </summary>
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
    {
        return new AudioClip
        {
            name = name,
            samples = lengthSamples,
            channels = channels,
            frequency = frequency,
            length = frequency > 0 ? (float)lengthSamples / frequency : 0f,
        };
    }
}

public sealed class AudioSource : Behaviour, IEngineTick
{
    [NotCopied] private bool playing;
    [NotCopied] private bool paused;
    [NotCopied] private float delay;
    [NotCopied] private float oneShotRemaining;

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public float pitch { get; set; } = 1f;
    public bool mute { get; set; }
    public bool loop { get; set; }
    public bool playOnAwake { get; set; } = true;
    public float minDistance { get; set; } = 1f;
    public float maxDistance { get; set; } = 500f;
    public float time { get; set; }

    public bool isPlaying => (playing && !paused) || oneShotRemaining > 0f;

    public void Play() => PlayDelayed(0f);

    public void PlayDelayed(float delay)
    {
        if (!isActiveAndEnabled)
        {
            Debug.LogWarning("Can not play a disabled audio source");
            return;
        }
        if (clip == null) return;
        playing = true;
        paused = false;
        time = 0f;
        this.delay = delay;
    }

    public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
    {
        if (isActiveAndEnabled && clip != null) oneShotRemaining = Mathf.Max(oneShotRemaining, clip.length);
    }

    public void Stop()
    {
        playing = false;
        paused = false;
        time = 0f;
        oneShotRemaining = 0f;
    }

    public void Pause() => paused = playing;

    public void UnPause() => paused = false;

    internal override void OnEngineEnable()
    {
        if (playOnAwake && clip != null) Play();
    }

    internal override void OnEngineDisable() => Stop();

    void IEngineTick.Tick(float deltaTime)
    {
        if (!isActiveAndEnabled) return;
        if (oneShotRemaining > 0f) oneShotRemaining -= deltaTime;
        if (!playing || paused || clip == null) return;
        if (delay > 0f)
        {
            delay -= deltaTime;
            return;
        }
        // Pitch is taken as an absolute value, so a negative pitch still moves time forward here,
        // while Unity plays the clip backward.
        time += deltaTime * Mathf.Abs(pitch);
        if (time >= clip.length)
        {
            if (loop && clip.length > 0f) time = Mathf.Repeat(time, clip.length);
            else
            {
                playing = false;
                time = 0f;
            }
        }
    }
}
