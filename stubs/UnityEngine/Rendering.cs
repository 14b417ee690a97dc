// Stand-in for the Unity engine: renderers, materials, textures, sprites, camera, canvas and particle systems (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Imitates Unity rendering types as data holders: a renderer copies a private property block in
/// and out, a material keeps its named colors in its own block, and a particle system counts ticked
/// time to decide whether it is still playing.
/// </summary>
public class Renderer : Component
{
    [NotCopied] private MaterialPropertyBlock block = new MaterialPropertyBlock();

    public bool enabled { get; set; } = true;
    public int sortingOrder { get; set; }
    public string sortingLayerName { get; set; } = "Default";
    public Material sharedMaterial { get; set; }

    /// <summary>
    /// Returns the shared material itself, whereas Unity's renderer.material makes and assigns a
    /// per-renderer copy on first access.
    /// </summary>
    public Material material { get => sharedMaterial; set => sharedMaterial = value; }

    public void SetPropertyBlock(MaterialPropertyBlock properties)
    {
        block.Clear();
        properties?.CopyTo(block);
    }

    public void GetPropertyBlock(MaterialPropertyBlock dest)
    {
        dest.Clear();
        block.CopyTo(dest);
    }

    internal override void AfterClone(Component original)
    {
        ((Renderer)original).block.CopyTo(block);
    }
}

public class MeshRenderer : Renderer { }

public sealed class MaterialPropertyBlock
{
    private readonly Dictionary<int, object> values = new Dictionary<int, object>();

    public bool isEmpty => values.Count == 0;

    public void Clear() => values.Clear();
    public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
    public void SetColor(int nameID, Color value) => values[nameID] = value;
    public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
    public Color GetColor(int nameID) => values.TryGetValue(nameID, out object v) && v is Color c ? c : default(Color);
    public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
    public void SetFloat(int nameID, float value) => values[nameID] = value;
    public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
    public float GetFloat(int nameID) => values.TryGetValue(nameID, out object v) && v is float f ? f : 0f;

    internal void CopyTo(MaterialPropertyBlock dest)
    {
        foreach (KeyValuePair<int, object> pair in values) dest.values[pair.Key] = pair.Value;
    }
}

public sealed class Shader : Object
{
    private Shader() { }

    public static int PropertyToID(string name) => Animator.StringToHash(name);

    /// <summary>
    /// Always makes a new shader with the given name, whereas Unity returns null for a shader it
    /// cannot find.
    /// </summary>
    public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object
{
    private readonly MaterialPropertyBlock properties = new MaterialPropertyBlock();

    public Material(Shader shader)
    {
        this.shader = shader;
        name = shader != null ? shader.name : "";
    }

    public Shader shader { get; set; }

    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

    public void SetColor(string name, Color value) => properties.SetColor(name, value);
    public Color GetColor(string name) => properties.GetColor(name);
}

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// Decodes nothing: any non-empty array returns true, and only a PNG header updates width and
    /// height, whereas Unity decodes the image and returns false for data it cannot load.
    /// </summary>
    public bool LoadImage(byte[] data, bool markNonReadable = false)
    {
        if (data == null || data.Length == 0) return false;
        if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
        {
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
        }
        return true;
    }

    /// <summary>
    /// Empty here, whereas Unity uploads changed pixels to the GPU.
    /// </summary>
    public void Apply() { }
}

public sealed class Sprite : Object
{
    private Sprite() { }

    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public Vector2 pivot { get; private set; }
    public float pixelsPerUnit { get; private set; }

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
}

public sealed class Camera : Behaviour
{
    public static Camera main
    {
        get
        {
            foreach (Object o in EngineHost.LiveObjects(typeof(Camera), false))
            {
                Camera c = (Camera)o;
                if (c.enabled && c.CompareTag("MainCamera")) return c;
            }
            return null;
        }
    }

    public float orthographicSize { get; set; } = 5f;
    public float fieldOfView { get; set; } = 60f;
}

public sealed class Canvas : Behaviour
{
    public int sortingOrder { get; set; }
    public bool overrideSorting { get; set; }
    public string sortingLayerName { get; set; } = "Default";
}

public sealed class CanvasGroup : Behaviour
{
    public float alpha { get; set; } = 1f;
    public bool interactable { get; set; } = true;
    public bool blocksRaycasts { get; set; } = true;
    public bool ignoreParentGroups { get; set; }
}

public sealed class ParticleSystem : Component, IEngineTick
{
    private float durationField = 5f;
    private bool loopField = true;
    private MinMaxGradient startColorField = new MinMaxGradient(Color.white);
    [NotCopied] private bool playing;
    [NotCopied] private float time;

    public bool isPlaying => playing;

    public MainModule main => new MainModule(this);

    public void Play(bool withChildren = true) => ForEach(withChildren, ps =>
    {
        if (!ps.playing) ps.time = 0f;
        ps.playing = true;
    });

    public void Stop(bool withChildren = true) => ForEach(withChildren, ps => ps.playing = false);

    /// <summary>
    /// Empty here, whereas Unity removes all live particles.
    /// </summary>
    public void Clear(bool withChildren = true) { }

    private void ForEach(bool withChildren, Action<ParticleSystem> action)
    {
        if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) action(ps);
        else action(this);
    }

    void IEngineTick.Tick(float deltaTime)
    {
        if (!playing || gameObject == null || !gameObject.activeInHierarchy) return;
        time += deltaTime;
        if (time < durationField) return;
        if (loopField && durationField > 0f) time = Mathf.Repeat(time, durationField);
        else playing = false;
    }

    public struct MainModule
    {
        private readonly ParticleSystem system;

        internal MainModule(ParticleSystem system) => this.system = system;

        public float duration { get => system.durationField; set => system.durationField = value; }

        public bool loop { get => system.loopField; set => system.loopField = value; }

        public MinMaxGradient startColor { get => system.startColorField; set => system.startColorField = value; }
    }

    public struct MinMaxGradient
    {
        public MinMaxGradient(Color color) : this() => this.color = color;

        public MinMaxGradient(Gradient gradient) : this() => this.gradient = gradient;

        public Color color { get; set; }
        public Gradient gradient { get; set; }

        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
    }
}
