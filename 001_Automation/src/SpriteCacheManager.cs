/*
 * Caches sprites downloaded from URLs, keyed by URL with a revision, and keeps at most
 * MaxTemporarySprites of the temporary category. A cache miss starts one background HTTP fetch per
 * URL and attaches the caller's callbacks to it. The fetch puts its bytes on a thread-safe queue,
 * and Update turns them into sprites on the main thread, stores them and calls the callbacks.
 * Callers asking for the same URL while a fetch runs share that fetch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteCacheManager : Manager<SpriteCacheManager>
{
    public const string TEMPORARY_CATEGORY = "temporary_category";
    public const string PERMANENT_CATEGORY = "permanent_category";

    /// <summary>How many sprites of the temporary category stay cached; the oldest goes first.</summary>
    public const int MaxTemporarySprites = 64;

    /// <summary>
    /// A single static HttpClient is shared by every fetch.
    /// </summary>
    private static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient();

    private class CachedSprite
    {
        public Sprite sprite;
        public int revision;
    }

    private class Download
    {
        public string url;
        public string category;
        public int revision;
        public byte[] data;
        public List<System.Action<Sprite, string>> onReceived = new List<System.Action<Sprite, string>>();
        public List<System.Action<string>> onFailed = new List<System.Action<string>>();
    }

    private readonly Dictionary<string, CachedSprite> cache = new Dictionary<string, CachedSprite>();
    private readonly List<string> temporaryUrls = new List<string>();
    private readonly Dictionary<string, Download> downloads = new Dictionary<string, Download>();
    // Downloads that ended on the HTTP thread wait here for Update (data null when it failed).
    private readonly System.Collections.Concurrent.ConcurrentQueue<Download> finished = new System.Collections.Concurrent.ConcurrentQueue<Download>();

    /// <summary>
    /// Returns the cached sprite of the url at this revision or newer at once, after calling onReceived(sprite, url)
    /// with it. Otherwise returns null, downloads it and calls onReceived(sprite, url) or onFailed(url) in a later Update.
    /// </summary>
    public Sprite GetSpriteFromCache(string url, string category, int revision, System.Action<Sprite, string> onReceived, System.Action<string> onFailed)
    {
        CachedSprite cached;
        // A cached sprite older than the requested revision counts as a miss; for example, one
        // cached at revision 2 and requested at 3 is fetched again.
        if (cache.TryGetValue(url, out cached) && cached.revision >= revision)
        {
            if (onReceived != null)
                onReceived(cached.sprite, url);
            return cached.sprite;
        }

        Download download;
        // A fetch already running for the URL is reused and keeps its first category and revision;
        // later callers only add their callbacks.
        if (!downloads.TryGetValue(url, out download))
        {
            download = new Download { url = url, category = category, revision = revision };
            downloads[url] = download;
            // The fetch runs off the main thread, so it only fills data and enqueues, and Unity
            // objects are created later in Update.
            System.Threading.Tasks.Task.Run(() => Fetch(download));
        }
        if (onReceived != null)
            download.onReceived.Add(onReceived);
        if (onFailed != null)
            download.onFailed.Add(onFailed);
        return null;
    }

    private async System.Threading.Tasks.Task Fetch(Download download)
    {
        try
        {
            using (System.Net.Http.HttpResponseMessage response = await http.GetAsync(download.url).ConfigureAwait(false))
            {
                // A non-success status leaves data null.
                if (response.IsSuccessStatusCode)
                    download.data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
        }
        catch (Exception e) when (e is System.Net.Http.HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
        {
            // A network error or timeout also leaves data null, which Update reports as a failure.
            download.data = null;
        }
        finished.Enqueue(download);
    }

    private void Update()
    {
        Download download;
        while (finished.TryDequeue(out download))
        {
            // Removing the URL first lets the next request for it start a new fetch.
            downloads.Remove(download.url);
            Texture2D texture = new Texture2D(1, 1);
            // Bytes that LoadImage cannot decode take the same failure path as a failed download.
            if (download.data == null || !texture.LoadImage(download.data))
            {
                Debug.LogWarning("SpriteCacheManager: cannot get " + download.url);
                foreach (System.Action<string> onFailed in download.onFailed)
                    onFailed(download.url);
                continue;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            Store(download, sprite);
            foreach (System.Action<Sprite, string> onReceived in download.onReceived)
                onReceived(sprite, download.url);
        }
    }

    private void Store(Download download, Sprite sprite)
    {
        // Removing the URL before re-adding it keeps each URL once in age order. A refreshed
        // temporary sprite therefore counts as newest, and a URL stored again as non-temporary
        // leaves the eviction list.
        temporaryUrls.Remove(download.url);
        cache[download.url] = new CachedSprite { sprite = sprite, revision = download.revision };
        if (download.category != TEMPORARY_CATEGORY)
            return;
        temporaryUrls.Add(download.url);
        // Over the limit, the oldest temporary URL is evicted; for example, storing a 65th
        // temporary sprite drops the first.
        if (temporaryUrls.Count > MaxTemporarySprites)
        {
            cache.Remove(temporaryUrls[0]);
            temporaryUrls.RemoveAt(0);
        }
    }
}
