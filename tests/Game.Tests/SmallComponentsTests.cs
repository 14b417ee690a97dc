/*
 * Tests standalone game components outside any scene. Each test resets the engine host and creates
 * its objects with Spawn, the way a scene load would. It then advances frames or simulated seconds
 * with RunFrame and RunFor. Results are read off Unity components, audio sources, the log writer
 * or files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SmallComponentsTests
{
    // Builds an object as a scene would: inactive, the component added and set up, then activated.
    private static T Spawn<T>(string name, Action<T> setUp = null, params Type[] others) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (Type t in others) go.AddComponent(t);
        T component = go.AddComponent<T>();
        setUp?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>
    /// One second of mono audio at 44100 Hz; the 1.5 s and 0.4 s waits below depend on this length.
    /// </summary>
    private static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    [Fact]
    public void RenderComponentsApplyTheirColourAndOrder()
    {
        EngineHost.Reset();
        var textColor = Spawn<TextColor>("Label", c => c.textColor = Color.red, typeof(Text));
        var meshColor = Spawn<MeshColor>("Mesh", c => c._Color = Color.green, typeof(MeshRenderer));
        var sorting = Spawn<MeshSortingOrder>("Sorted", c => c.SortingOrder = 7, typeof(MeshRenderer));
        // One frame lets each component apply its values.
        EngineHost.RunFrame();

        Text text = textColor.GetComponent<Text>();
        Assert.Equal(Color.red, text.color);
        // These changes are made after the first frame. The text colour is put back to red, the
        // mesh colour reaches the property block, and the sorting order keeps the value it had at
        // start.
        text.color = Color.blue;
        meshColor._Color = Color.blue;
        sorting.SortingOrder = 9;
        EngineHost.RunFrame();
        Assert.Equal(Color.red, text.color);

        var block = new MaterialPropertyBlock();
        meshColor.GetComponent<MeshRenderer>().GetPropertyBlock(block);
        // The tint is set through a MaterialPropertyBlock, so it is read from the renderer's
        // block, not from its material.
        Assert.Equal(Color.blue, block.GetColor("_TintColor"));

        Assert.Equal(7, sorting.GetComponent<MeshRenderer>().sortingOrder);
    }

    [Fact]
    public void SceneClipsReachTheAudioManagerWhichPlaysThemByName()
    {
        EngineHost.Reset();
        var audio = Spawn<GameAudioManager>("Managers");
        var scene = Spawn<SceneAudioClips>("SceneAudio", c => c.SceneClips = new[] { Clip("click"), Clip("menu_career_fireworks") });
        // Once the component has handed its clips to the manager, it is gone from the object on
        // activation; SceneClipsStayWithoutClipsOrAudioManager shows the cases where it stays.
        Assert.Null(scene.gameObject.GetComponent<SceneAudioClips>());

        audio.PlaySound("click");
        // The true argument keeps this clip playing past 1.5 s, while the one-second click has
        // ended by then.
        audio.PlaySound("menu_career_fireworks", true);
        // An unknown name adds no source, so only two sources exist afterwards.
        audio.PlaySound("not_a_clip");
        AudioSource[] sources = audio.gameObject.GetComponentsInChildren<AudioSource>();
        Assert.Equal(new[] { "click", "menu_career_fireworks" }, Array.ConvertAll(sources, s => s.clip.name));
        Assert.All(sources, s => Assert.True(s.isPlaying));

        EngineHost.RunFor(1.5f);
        Assert.False(sources[0].isPlaying);
        Assert.True(sources[1].isPlaying);
        audio.StopSound("menu_career_fireworks");
        Assert.False(sources[1].isPlaying);

        // The click is delayed by 0.5 s: at 0.4 s its source time is still 0, and at 0.8 s it has
        // advanced.
        audio.PlaySoundDelayed("click", 0.5f);
        // This overload sets the source's volume to 0.4.
        audio.PlaySound("menu_career_fireworks", 0.4f);
        Assert.Equal(0.4f, sources[1].volume);
        EngineHost.RunFor(0.4f);
        Assert.Equal(0f, sources[0].time);
        EngineHost.RunFor(0.4f);
        Assert.True(sources[0].time > 0f);

        audio.StopSound("menu_career_fireworks");
        // With sounds disabled, PlaySound leaves the stopped source idle.
        audio.SoundsEnabled = false;
        audio.PlaySound("menu_career_fireworks");
        Assert.False(sources[1].isPlaying);
    }

    [Fact]
    public void SceneClipsStayWithoutClipsOrAudioManager()
    {
        EngineHost.Reset();
        // It is spawned before any GameAudioManager exists, so its clips have nowhere to go and
        // the component stays.
        var alone = Spawn<SceneAudioClips>("SceneAudio", c => c.SceneClips = new[] { Clip("click") });
        var audio = Spawn<GameAudioManager>("Managers");
        // With no clips this component stays too, and the manager ends up with no source for
        // click.
        var empty = Spawn<SceneAudioClips>("EmptySceneAudio");
        Assert.NotNull(alone.gameObject.GetComponent<SceneAudioClips>());
        Assert.NotNull(empty.gameObject.GetComponent<SceneAudioClips>());
        audio.PlaySound("click");
        Assert.Empty(audio.gameObject.GetComponentsInChildren<AudioSource>());
    }

    [Fact]
    public void WorldAmbientSoundPlaysNearTheCameraAndMutesWhenOffOrPaused()
    {
        EngineHost.Reset();
        var clock = Spawn<TimeManager>("Managers");
        var audio = Spawn<GameAudioManager>("Audio");
        // The sound tracks the MainCamera-tagged object. It starts at the origin, 15 units from
        // the source, which is inside maxDistance 20.
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        var ambient = Spawn<WorldAmbientSound>("Waterfall", c =>
        {
            var source = c.GetComponent<AudioSource>();
            source.clip = Clip("waterfall");
            source.loop = true;
            source.playOnAwake = false;
            source.maxDistance = 20f;
        }, typeof(AudioSource));
        ambient.transform.position = new Vector3(0f, 0f, 15f);
        AudioSource sound = ambient.GetComponent<AudioSource>();

        EngineHost.RunFrame();
        Assert.True(sound.isPlaying);
        Assert.False(sound.mute);

        // At z = -10 the distance is 25, past maxDistance 20, so the sound has stopped within 0.2
        // s.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        EngineHost.RunFor(0.2f);
        Assert.False(sound.isPlaying);

        audio.SoundsEnabled = false;
        EngineHost.RunFrame();
        Assert.True(sound.mute);
        audio.SoundsEnabled = true;
        // Pausing the master source freezes TimeManager time and deltaTime. The sound stays muted
        // and does not resume until the source is unpaused, even though the camera is back in
        // range.
        clock.MasterSource.IsPaused = true;
        float pausedAt = TimeManager.time;
        camera.transform.position = Vector3.zero;
        EngineHost.RunFor(0.5f);
        Assert.True(sound.mute);
        Assert.Equal(pausedAt, clock.MasterSource.TotalTime);
        Assert.Equal(0f, TimeManager.deltaTime);
        Assert.False(sound.isPlaying);

        clock.MasterSource.IsPaused = false;
        EngineHost.RunFor(0.2f);
        Assert.False(sound.mute);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void WaitingDownloadPopupShowsProgressAndClosesASecondAfterCompletion()
    {
        EngineHost.Reset();
        Spawn<LocalizationManager>("Managers");
        var bar = Spawn<UIBar>("Bar", b => b.fillImage = b.gameObject.AddComponent<Image>());
        var label = Spawn<Text>("DownloadingText");
        var percent = Spawn<Text>("ProgressText");
        var popup = Spawn<UIWaitingDownloadPopup>("WaitingDownloadPopup", p =>
        {
            // The popup's fields are private, so reflection wires in the texts and the bar that a
            // scene would assign.
            foreach (var (field, value) in new (string, object)[] { ("DownloadingText", label), ("DownloadingProgressText", percent), ("DownloadingBar", bar) })
                typeof(UIWaitingDownloadPopup).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p, value);
        });
        UIWaitingDownloadPopup.DownloadProgress = 42.3f;
        EngineHost.RunFrame();
        Assert.Equal(LocalizationManager.Instance.GetLocaleString("menu_updating") + " ...", label.text);
        // 42.3 shows as 43% and a fill of 0.43, so the shown progress is rounded up.
        Assert.Equal("43%", percent.text);
        Assert.Equal(0.43f, bar.fillImage.fillAmount, 3);

        UIWaitingDownloadPopup.DownloadProgress = 100f;
        // Running this twice checks that the one-second close timer starts over on each
        // activation.
        for (int showing = 0; showing < 2; showing++)
        {
            popup.gameObject.SetActive(true);
            EngineHost.RunFor(0.9f);
            Assert.Equal(LocalizationManager.Instance.GetLocaleString("tutorial_completed"), percent.text);
            Assert.True(popup.gameObject.activeSelf);
            EngineHost.RunFor(0.2f);
            Assert.False(popup.gameObject.activeSelf);
        }

        // With no network reachability, the popup closes itself on its first frame.
        Application.internetReachability = NetworkReachability.NotReachable;
        popup.gameObject.SetActive(true);
        EngineHost.RunFrame();
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void SlotLeverFollowsTheScaledDragAndSnapsOnRelease()
    {
        EngineHost.Reset();
        Spawn<TimeManager>("Managers");
        var lever = Spawn<UISlotLever>("Lever", c =>
        {
            c.leverAnim = c.GetComponent<UnityEngine.Animation>();
            c.leverAnim.clip = new AnimationClip { name = "LeverPull" };
        }, typeof(UnityEngine.Animation));
        AnimationState state = lever.leverAnim["LeverPull"];

        // On the 1920-pixel screen a 100-pixel pull is a full pull, shown as such while dragging.
        lever.OnBeginDrag(new PointerEventData { position = new Vector2(0f, 600f) });
        lever.OnDrag(new PointerEventData { position = new Vector2(0f, 500f) });
        EngineHost.RunFor(0.5f);
        Assert.True(state.normalizedTime > 0.9f);
        lever.OnEndDrag(new PointerEventData { position = new Vector2(0f, 500f) });
        EngineHost.RunFor(0.5f);
        Assert.Equal(1f, state.normalizedTime);

        // Half a pull springs back.
        lever.OnBeginDrag(new PointerEventData { position = new Vector2(0f, 600f) });
        // A 50-pixel pull is half of the 100-pixel full pull. The animation settles at 0.5 while
        // held and returns to 0 on release.
        lever.OnDrag(new PointerEventData { position = new Vector2(0f, 550f) });
        EngineHost.RunFor(1f);
        Assert.Equal(0.5f, state.normalizedTime, 2);
        lever.OnEndDrag(new PointerEventData { position = new Vector2(0f, 550f) });
        EngineHost.RunFor(1f);
        Assert.Equal(0f, state.normalizedTime);
    }

    [Fact]
    public void LoggyPrintsRegisteredOwnersAndWritesKeyedFiles()
    {
        EngineHost.Reset();
        // The engine log writer and persistentDataPath are global; the finally block restores both
        // and deletes the temporary folder.
        TextWriter console = EngineHost.LogWriter;
        string persistent = Application.persistentDataPath;
        var log = new StringWriter();
        string folder = Path.Combine(Path.GetTempPath(), "loggy-" + Guid.NewGuid().ToString("N"));
        try
        {
            EngineHost.LogWriter = log;
            Application.persistentDataPath = folder;
            var loggy = Spawn<Loggy>("Loggy", c => c.availableOwners = new List<Loggy.LogOwner>
            {
                new Loggy.LogOwner { owner = Loggy.Owners.Pellegrino, prefix = "[P]", prefixColor = Color.red },
            });

            loggy.Info(Loggy.Owners.Default, "hello");
            loggy.Warning(Loggy.Owners.Pellegrino, "careful");
            loggy.Error(Loggy.Owners.Pellegrino, "broken", loggy);
            // Messages for an owner missing from availableOwners print nothing, and registering
            // such an owner only logs an error.
            loggy.Error(Loggy.Owners.Piana, "unheard");
            loggy.RegisterOwner(Loggy.Owners.Mori);
            // Each printed line is the owner's colour-tagged prefix followed by the message,
            // coloured by level: grey for info, yellow for warning, red for error.
            Assert.Equal(new[]
            {
                "<color=#FFFFFF>Loggy default: </color><color=grey>hello</color>",
                "<color=#FF0000>[P] </color><color=yellow>careful</color>",
                "<color=#FF0000>[P] </color><color=red>broken</color>",
                "Error: Loggy - owner Mori is not defined in Loggy component",
            }, log.ToString().TrimEnd().Split(Environment.NewLine));

            // Lines with no key, or with the key default, go to LoggyFile.txt, and AddFileToLog
            // maps net to NetLog.txt. A key that was never added writes nothing and logs an error.
            loggy.LogToFile("first");
            loggy.LogToFile("default", "second");
            loggy.AddFileToLog("net", "NetLog");
            loggy.LogToFile("net", "third");
            loggy.LogToFile("nope", "lost");
            string[] lines = File.ReadAllLines(Path.Combine(folder, "LoggyFile.txt"));
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" - first", lines[0]);
            Assert.EndsWith(" - second", lines[1]);
            Assert.EndsWith(" - third", File.ReadAllText(Path.Combine(folder, "NetLog.txt")).TrimEnd());
            Assert.EndsWith("Error: Loggy - file nope doesn't exists", log.ToString().TrimEnd());
        }
        finally
        {
            EngineHost.LogWriter = console;
            Application.persistentDataPath = persistent;
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void PromoTriggerFiresPastItsRandomThreshold()
    {
        EngineHost.Reset();
        // Seeding with 42 twice makes the constructor draw the same Random.Range(2, 6) value as
        // threshold, so the test knows on which visit the trigger fires.
        UnityEngine.Random.InitState(42);
        int threshold = UnityEngine.Random.Range(2, 6);
        UnityEngine.Random.InitState(42);
        var promo = new PromoTriggerPoint("starter_pack", "Shop", 2, 5, 100);

        // While disabled, a matching visit does not fire.
        promo.SetEnabled(false);
        Assert.False(promo.OnTrigger("Shop"));
        promo.SetEnabled(true);
        for (int visit = 1; visit < threshold; visit++)
        {
            Assert.False(promo.OnTrigger("Shop"));
            // Visits to another page do not count toward the threshold, since Shop still fires
            // exactly at threshold.
            Assert.False(promo.OnTrigger("Career"));
        }
        Assert.True(promo.OnTrigger("Shop"));
        // Once it has fired, the trigger does not fire again on the next visit.
        Assert.False(promo.OnTrigger("Shop"));
    }

    [Fact]
    public void GameDataLoadsAndBackgroundCameraIsFoundAsManager()
    {
        EngineHost.Reset();
        GameData.Load();
        Assert.True(GameData.Loaded);
        var camera = Spawn<UIBackgroundCamera>("UIBackgroundCamera");
        // Manager<T>.Get returns the spawned camera component itself.
        Assert.Same(camera, Manager<UIBackgroundCamera>.Get());
    }
}
