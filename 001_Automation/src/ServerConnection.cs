/*
 * Keeps one TCP connection to the game server named in the settings and exchanges protobuf req
 * messages over it, each framed as a 4-byte big-endian length and an envelope that may carry the
 * req GZip-compressed. Awake must run before Connect, since it loads the host, port, user name and
 * avatar settings. Connect starts a background thread that decodes frames into a concurrent queue.
 * Update, on the main thread, drains that queue each frame, logs error replies and routes every
 * other reply by type to the managers and open pages that take it. Bot chat enters the same queue,
 * so it is delivered like a server message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ServerConnection : Manager<ServerConnection>
{
    public PlayerEndGameStatus CurrentEndGameStatus = new PlayerEndGameStatus();
    public string guestPrefix;

    /// <summary>A req whose serialized size passes this many bytes travels GZip-compressed.</summary>
    public const int CompressionThreshold = 512;

    // Read from the settings (Resources/settings) on Awake.
    public string serverHost;
    public int serverPort;
    public string avatarAddress;
    private string userName;
    /// <summary>
    /// Keyed by AvatarUrlSizeTier member names; each value is a boxed number that GetTextureSize
    /// reads.
    /// </summary>
    private Dictionary<string, object> avatarSizes;

    /// <summary>Chat notifications received, including the bot's, on the main thread.</summary>
    public event Action<soccer.chat_message_notification> OnChatMessageReceived;

    private System.Net.Sockets.TcpClient client;
    private System.IO.Stream stream;
    /// <summary>
    /// Send holds this lock for a whole frame, so two frames written at the same time cannot
    /// interleave their bytes on the stream.
    /// </summary>
    private readonly object sendLock = new object();
    // Replies read on the background thread wait here until Update hands them out; null marks a closed connection.
    private readonly System.Collections.Concurrent.ConcurrentQueue<soccer.req> replies = new System.Collections.Concurrent.ConcurrentQueue<soccer.req>();

    private new void Awake()
    {
        base.Awake();
        // Resources/settings must hold every key read below: a missing key throws
        // KeyNotFoundException, and a value of another type throws InvalidCastException.
        Dictionary<string, object> settings = (Dictionary<string, object>)ConfigurationManager.ParseJson(Resources.Load<TextAsset>("settings").text);
        serverHost = (string)settings["server_host"];
        // The parsed number arrives as a boxed double, so it is unboxed as double and then
        // truncated; unboxing it straight to int would throw InvalidCastException.
        serverPort = (int)(double)settings["server_port"];
        avatarAddress = (string)settings["avatar_address"];
        avatarSizes = (Dictionary<string, object>)settings["avatar_sizes"];
        guestPrefix = (string)settings["guest_prefix"];
        userName = (string)settings["user_name"];
    }

    /// <summary>Connects to the server of the settings and logs in (create_session).</summary>
    public void Connect()
    {
        // Player data is marked not ready before reconnecting; the create_session reply is later
        // handed to PlayerData.OnSessionCreated in Deliver.
        PlayerData.Instance.dataPlayerReady = false;
        // Drops any earlier connection. Its reader thread then ends, and because its client no
        // longer equals the field, it queues no closed marker.
        Close();
        try
        {
            client = new System.Net.Sockets.TcpClient();
            // TcpClient.Connect blocks the calling thread until the connection is made or fails.
            client.Connect(serverHost, serverPort);
            stream = client.GetStream();
        }
        catch (System.Net.Sockets.SocketException e)
        {
            Debug.LogError("ServerConnection: cannot connect to " + serverHost + ":" + serverPort + ": " + e.Message);
            Close();
            return;
        }
        // The reader gets its own copies, so a later Connect that replaces the fields does not
        // redirect it, and ReadReplies can compare its client with the field to tell whether it
        // still owns the live connection.
        System.Net.Sockets.TcpClient readClient = client;
        System.IO.Stream readStream = stream;
        // A background thread does not keep the process alive when the game quits.
        new System.Threading.Thread(() => ReadReplies(readClient, readStream)) { IsBackground = true, Name = "ServerConnection" }.Start();

        soccer.create_session session = new soccer.create_session();
        session.realm = soccer.create_session.realm_enum.email;
        session.user_name = userName;
        // The reader is already running, so the reply to this login is queued like any other.
        Send(new soccer.req { type = soccer.req.req_type.create_session, create_session = session });
    }

    private void Close()
    {
        if (client != null)
            client.Close();
        client = null;
        stream = null;
    }

    /// <summary>
    /// Runs on the reader thread and touches only the queue. It loops until ReadFrame returns null
    /// at the end of the stream, or until an I/O, disposal or protobuf error ends it.
    /// </summary>
    private void ReadReplies(System.Net.Sockets.TcpClient readClient, System.IO.Stream readStream)
    {
        try
        {
            soccer.req reply;
            while ((reply = ReadFrame(readStream)) != null)
                replies.Enqueue(reply);
        }
        catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is ProtoBuf.ProtoException)
        {
            // A broken connection ends like a closed one.
        }
        // Only the live connection reports its end; one closed by Connect or Close is not reported.
        if (readClient == client)
            replies.Enqueue(null);
    }

    private void Send(soccer.req request)
    {
        lock (sendLock)
        {
            // stream is null before Connect, after a failed connect and after Close; the request
            // is then dropped with a warning rather than kept for later.
            if (stream == null)
            {
                Debug.LogWarning("ServerConnection: not connected, " + request.type + " not sent");
                return;
            }
            try
            {
                // A write failure only logs and drops the request; nothing here closes the
                // connection.
                WriteFrame(stream, request);
            }
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException)
            {
                Debug.LogWarning("ServerConnection: " + request.type + " not sent: " + e.Message);
            }
        }
    }

    /// <summary>Writes a req as a 4-byte big-endian length and a serialized envelope, compressed above the threshold.</summary>
    public static void WriteFrame(System.IO.Stream output, soccer.req request)
    {
        // The req is serialized once up front so its size can pick the envelope form.
        System.IO.MemoryStream plain = new System.IO.MemoryStream();
        ProtoBuf.Serializer.Serialize(plain, request);
        soccer.envelope envelope = new soccer.envelope();
        // The comparison is strict: a 512-byte req travels plain, and a 513-byte one is
        // compressed.
        if (plain.Length > CompressionThreshold)
        {
            System.IO.MemoryStream packed = new System.IO.MemoryStream();
            // Disposing the GZipStream writes its final block and closes packed.
            // MemoryStream.ToArray still works on a closed stream, so the array below holds the
            // complete compressed data.
            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(packed, System.IO.Compression.CompressionMode.Compress))
                plain.WriteTo(gzip);
            envelope.compression_type = soccer.envelope.compression_type_enum.compressed;
            envelope.compressed_data = packed.ToArray();
            // ReadFrame sizes its buffer from this value and requires the decompressed data to
            // fill it.
            envelope.uncompressed_size = (int)plain.Length;
        }
        else
        {
            envelope.compression_type = soccer.envelope.compression_type_enum.uncompressed;
            envelope.uncompressed_data = request;
        }
        System.IO.MemoryStream frame = new System.IO.MemoryStream();
        // Setting Position to 4 on the empty stream leaves four zero bytes ahead of the envelope.
        // They are replaced by the length below.
        frame.Position = 4;
        ProtoBuf.Serializer.Serialize(frame, envelope);
        // The length excludes the header. For example, a 300-byte envelope makes frame.Length 304,
        // so length is 300 and the header bytes are 00 00 01 2C.
        int length = (int)frame.Length - 4;
        byte[] bytes = frame.ToArray();
        bytes[0] = (byte)(length >> 24);
        bytes[1] = (byte)(length >> 16);
        bytes[2] = (byte)(length >> 8);
        bytes[3] = (byte)length;
        output.Write(bytes, 0, bytes.Length);
        output.Flush();
    }

    /// <summary>Reads one frame written by WriteFrame and returns its req; null when the stream ends.</summary>
    public static soccer.req ReadFrame(System.IO.Stream input)
    {
        byte[] header = new byte[4];
        // A stream that ends before a whole header or body has arrived returns null, so a
        // truncated frame is treated as the end of the connection.
        if (!ReadFully(input, header))
            return null;
        // The four header bytes are joined most significant first, the reverse of the shifts in
        // WriteFrame.
        byte[] body = new byte[(header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3]];
        if (!ReadFully(input, body))
            return null;
        soccer.envelope envelope = ProtoBuf.Serializer.Deserialize<soccer.envelope>(new System.IO.MemoryStream(body));
        if (envelope.compression_type == soccer.envelope.compression_type_enum.uncompressed)
            return envelope.uncompressed_data ?? new soccer.req();
        byte[] plain = new byte[envelope.uncompressed_size];
        using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(envelope.compressed_data), System.IO.Compression.CompressionMode.Decompress))
        {
            // A short GZip stream throws IOException, which ReadReplies treats as a broken
            // connection. Any bytes past uncompressed_size are ignored.
            if (!ReadFully(gzip, plain))
                throw new System.IO.IOException("compressed req shorter than its uncompressed_size");
        }
        return ProtoBuf.Serializer.Deserialize<soccer.req>(new System.IO.MemoryStream(plain));
    }

    /// <summary>
    /// Stream.Read may return fewer bytes than asked, so this loops until the buffer is full. It
    /// returns false as soon as a read returns 0. A zero-length buffer succeeds at once.
    /// </summary>
    private static bool ReadFully(System.IO.Stream input, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = input.Read(buffer, read, buffer.Length - read);
            if (n <= 0)
                return false;
            read += n;
        }
        return true;
    }

    private void Update()
    {
        // Every reply queued so far is handled in arrival order on the main thread. A reply with a
        // non-empty error is only logged and is never delivered.
        soccer.req reply;
        while (replies.TryDequeue(out reply))
        {
            // null is the marker queued by the reader of the live connection when that connection
            // ends.
            if (reply == null)
            {
                Debug.LogWarning("ServerConnection: the server closed the connection");
                Close();
            }
            else if (!string.IsNullOrEmpty(reply.error))
                Debug.LogError("ServerConnection: " + reply.type + " refused: " + reply.error);
            else
                Deliver(reply);
        }
    }

    // Hands a reply to its receivers, each on its live instance; a receiver that is not live is skipped.
    private void Deliver(soccer.req reply)
    {
        // Each Manager lookup may return null when that manager is absent, so each use is checked.
        // PlayerData.Instance is used without a check.
        WclManager wcl = Manager<WclManager>.Get();
        switch (reply.type)
        {
            case soccer.req.req_type.create_session:
                if (Manager<SpecialEventsManager>.Get() != null)
                    Manager<SpecialEventsManager>.Get().freeTicketAvailable = reply.free_ticket_available;
                PlayerData.Instance.OnSessionCreated(reply.create_session);
                if (Manager<PlayWithFriendsManager>.Get() != null)
                    Manager<PlayWithFriendsManager>.Get().Friends = reply.create_session.friends;
                break;
            case soccer.req.req_type.user_data:
                OtherUserDataStorage storage = Manager<OtherUserDataStorage>.Get();
                if (storage != null)
                    storage.OnUserDataReceived(reply.user_data);
                // FindObjectOfType returns an active panel in the loaded scenes, or null when none
                // is open.
                UIUserDataPanel panel = UnityEngine.Object.FindObjectOfType<UIUserDataPanel>();
                if (panel != null)
                    panel.OnDataReceived(reply.user_data);
                break;
            case soccer.req.req_type.seasonal_leaderboard:
                // The leaderboard result, when present, is handed over before the leaderboard
                // response.
                if (wcl != null && reply.seasonal_leaderboard_result != null)
                    wcl.OnLeaderboardsEnded(reply.seasonal_leaderboard_result);
                if (wcl != null)
                    wcl.OnLeaderboardReceived(reply.seasonal_leaderboard_response);
                break;
            case soccer.req.req_type.seasonal_leaderboard_country:
                if (wcl != null)
                    wcl.OnCountryLeaderboardReceived(reply.seasonal_leaderboard_country_result);
                break;
            case soccer.req.req_type.special_event_entry:
                SpecialEventsManager events = Manager<SpecialEventsManager>.Get();
                if (events != null)
                    events.OnEntryResponse(reply.attempt_count, reply.free_ticket_available);
                break;
            case soccer.req.req_type.special_event_award:
                // The award reply carries its reward in seasonal_leaderboard_result.
                if (wcl != null)
                    wcl.OnRewardReceived(reply.seasonal_leaderboard_result);
                UIWCEndRewardPage rewardPage = UnityEngine.Object.FindObjectOfType<UIWCEndRewardPage>();
                if (rewardPage != null)
                    rewardPage.OnRewardResponse(reply.seasonal_leaderboard_result);
                break;
            case soccer.req.req_type.pom_bag:
                // The products are stored before the picker page is told, so the page reads the
                // new data.
                PlayerData.Instance.SetProducts(reply.products);
                UIRewardPickerPage pickerPage = UnityEngine.Object.FindObjectOfType<UIRewardPickerPage>();
                if (pickerPage != null)
                    pickerPage.OnBagDataResponse();
                break;
            case soccer.req.req_type.chat_message:
                if (OnChatMessageReceived != null)
                    OnChatMessageReceived(reply.chat_message_notification);
                break;
        }
    }

    /// <summary>Hands a bot's chat message to the game as a received chat notification, without the network.</summary>
    public void OnBotChat(soccer.chat_message_notification chatMessage)
    {
        // Can be called from any thread, since the queue is concurrent. The message is delivered
        // on the next Update, after any replies already queued.
        replies.Enqueue(new soccer.req { type = soccer.req.req_type.chat_message, chat_message_notification = chatMessage });
    }

    /// <summary>Asks for a user's profile; fullProfile adds the cups and equipped items.</summary>
    public void GetOpponentInfo(string userId, bool fullProfile)
    {
        GetOpponentInfo(userId, null, fullProfile);
    }

    /// <summary>Asks for the profile shown behind a fake avatar; the reply carries the avatar's id.</summary>
    public void GetOpponentInfo(string userId, string fakeAvatarId, bool fullProfile)
    {
        // fakeAvatarId is null when it is asked for through the shorter overload.
        Send(new soccer.req { type = soccer.req.req_type.user_data, user_id = userId, fake_avatar_id = fakeAvatarId, full_profile = fullProfile });
    }

    public string GetAvatarUrl(string userId, out int revision, ServerConnection.AvatarUrlSizeTier sizeTier = AvatarUrlSizeTier.Default)
    {
        // The server keeps one picture a user and hands out no revisions: every picture is the first.
        revision = 0;
        // A null userId becomes an empty name. The id is escaped, so "a b" becomes "a%20b.png".
        // The size is read from avatar_sizes for the tier.
        return avatarAddress + "/" + Uri.EscapeDataString(userId ?? "") + ".png?size=" + GetTextureSize(sizeTier);
    }

    public string GetDefaultAvatarUrl()
    {
        return avatarAddress + "/default.png?size=" + GetTextureSize(AvatarUrlSizeTier.Default);
    }

    public int GetTextureSize(ServerConnection.AvatarUrlSizeTier sizeTier)
    {
        // The tier's member name, such as "Small", is the key, so avatar_sizes needs an entry for
        // every tier requested; otherwise this throws KeyNotFoundException.
        return (int)(double)avatarSizes[sizeTier.ToString()];
    }

    public void SendPOMBagRequest(string pomId, List<int> selectedItemsIds)
    {
        soccer.req request = new soccer.req { type = soccer.req.req_type.pom_bag, pom_id = pomId };
        // A null list throws ArgumentNullException here, before anything is sent.
        request.product_ids.AddRange(selectedItemsIds);
        Send(request);
    }

    public void SpecialEventEntryRequest()
    {
        // Sent without waiting; the reply arrives through the special_event_entry case of Deliver.
        Send(new soccer.req { type = soccer.req.req_type.special_event_entry });
    }

    public void SpecialEventAwardRequest()
    {
        Send(new soccer.req { type = soccer.req.req_type.special_event_award });
    }

    public void SeasonalLeaderboardRequest()
    {
        Send(new soccer.req { type = soccer.req.req_type.seasonal_leaderboard });
    }

    public void SeasonalLeaderboardTopContributorsRequest(string countryCode)
    {
        Send(new soccer.req { type = soccer.req.req_type.seasonal_leaderboard_country, country_code = countryCode });
    }

    public enum EndGameStatus
    {
        None,
        Winner,
        Loser
    }

    /// <summary>
    /// Member names are looked up as keys in the avatar_sizes setting, so renaming a member changes
    /// which key is read.
    /// </summary>
    public enum AvatarUrlSizeTier
    {
        Default,
        Small,
        Large
    }
}
