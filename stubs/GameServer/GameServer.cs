// Stands in for the game's server: a plain loopback server that answers the game's requests (soccer.req in
// length-framed soccer.envelope frames, see ServerConnection) from the players, countries, contributors, event
// and awards of its data file, kept in memory, and serves avatar pictures over HTTP (a blank PNG for a known
// user id or "default", 404 otherwise).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using soccer;

namespace Stubs
{
    public class ServerData
    {
        public List<Player> players = new List<Player>();
        public List<Country> countries = new List<Country>();
        public SpecialEvent special_event = new SpecialEvent();
        public Dictionary<string, Award> awards = new Dictionary<string, Award>();
        public Dictionary<string, int> pom_bags = new Dictionary<string, int>();

        public class Player
        {
            public string id, user_name, display_name, country_code, realm;
            public int level, xp, hard_currency, soft_currency, attempts, matches_played, matches_won, last_match_score;
            public ulong winnings;
            public List<string> friends = new List<string>();
            public List<Product> products = new List<Product>(), cups = new List<Product>();
            public List<Equipped> equipped_items = new List<Equipped>();
        }
        public class Product { public int id, quantity; }
        public class Equipped { public int slot_id; public string equipped_items; }
        public class Country { public string country_code; public uint rank; public ulong winnings; public List<Contributor> top_contributors = new List<Contributor>(); }
        public class Contributor { public string user_id; public ulong winnings; }
        public class SpecialEvent { public string scoreboard_id; public int ticket_product_id, free_entries, secs_to_next_update; }
        public class Award { public string type; public ulong amount; }
    }

    public sealed class GameServer : IDisposable
    {
        private static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>The data the server answers from; tests may change it before asking.</summary>
        public ServerData Data { get; }
        public int Port { get; }
        /// <summary>The avatar address for the game's settings (http://127.0.0.1:port/avatars).</summary>
        public string AvatarAddress { get; }
        /// <summary>Every envelope sent, in order, as it went on the wire.</summary>
        public ConcurrentQueue<envelope> Sent { get; } = new ConcurrentQueue<envelope>();

        private readonly TcpListener listener;
        private readonly HttpListener http;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>Starts on loopback; port 0 takes free ports. The data file defaults to data.json beside the server.</summary>
        public GameServer(string dataPath = null, int port = 0, int avatarPort = 0)
        {
            string path = dataPath ?? Path.Combine(AppContext.BaseDirectory, "data.json");
            Data = JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), json);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            for (int attempt = 0; ; attempt++)
            {
                int httpPort = avatarPort;
                if (httpPort == 0)
                {
                    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                http = new HttpListener();
                http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
                try
                {
                    http.Start();
                    AvatarAddress = "http://127.0.0.1:" + httpPort + "/avatars";
                    break;
                }
                catch (HttpListenerException) when (avatarPort == 0 && attempt < 5)
                {
                    // The probed port was taken in between; try another.
                }
            }
            new Thread(AcceptClients) { IsBackground = true, Name = "GameServer" }.Start();
            new Thread(ServeAvatars) { IsBackground = true, Name = "GameServer avatars" }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            http.Close();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
            }
        }

        private void AcceptClients()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // Stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            ServerData.Player session = null;
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    req request;
                    while ((request = ServerConnection.ReadFrame(stream)) != null)
                    {
                        req reply;
                        lock (Data)
                            reply = Answer(request, ref session);
                        MemoryStream frame = new MemoryStream();
                        ServerConnection.WriteFrame(frame, reply);
                        Sent.Enqueue(ProtoBuf.Serializer.Deserialize<envelope>(new MemoryStream(frame.ToArray(), 4, (int)frame.Length - 4)));
                        frame.WriteTo(stream);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The game went away or the server stopped.
            }
        }

        private req Answer(req request, ref ServerData.Player session)
        {
            req reply = new req { type = request.type };
            if (request.type == req.req_type.create_session)
            {
                session = Data.players.FirstOrDefault(p => p.user_name == request.create_session.user_name);
                if (session == null)
                    reply.error = "no player " + request.create_session.user_name;
                else
                    reply.create_session = Session(session);
                reply.free_ticket_available = session != null && session.attempts < Data.special_event.free_entries;
                return reply;
            }
            if (session == null)
            {
                reply.error = "no session";
                return reply;
            }
            ServerData.Player player = session;
            switch (request.type)
            {
                case req.req_type.user_data:
                    string id = string.IsNullOrEmpty(request.fake_avatar_id) ? request.user_id : request.fake_avatar_id;
                    ServerData.Player user = Data.players.FirstOrDefault(p => p.id == id);
                    if (user == null)
                        reply.error = "no user " + id;
                    else
                        reply.user_data = UserData(user, request.full_profile);
                    break;
                case req.req_type.seasonal_leaderboard:
                    reply.seasonal_leaderboard_response = new seasonal_leaderboard_response
                    {
                        seasonal_leaderboard_registration_data = new seasonal_leaderboard_registration_data { seasonal_leaderboard_id = Data.special_event.scoreboard_id },
                        user_leaderboard = Entry(player),
                        secs_to_next_update = Data.special_event.secs_to_next_update,
                    };
                    foreach (ServerData.Country country in Data.countries)
                        reply.seasonal_leaderboard_response.country_leaderboard.Add(new leaderboard_country_entry { country_code = country.country_code, rank = country.rank, winnings = country.winnings });
                    if (Data.awards.ContainsKey(player.id))
                        reply.seasonal_leaderboard_result = new seasonal_leaderboard_result { award = Award(Data.awards[player.id]), user_leaderboard = Entry(player) };
                    break;
                case req.req_type.seasonal_leaderboard_country:
                    reply.seasonal_leaderboard_country_result = new seasonal_leaderboard_country_result { country_code = request.country_code };
                    ServerData.Country asked = Data.countries.FirstOrDefault(c => c.country_code == request.country_code);
                    if (asked != null)
                    {
                        foreach (ServerData.Contributor contributor in asked.top_contributors.OrderByDescending(c => c.winnings))
                            reply.seasonal_leaderboard_country_result.top_contributors.Add(Entry(contributor, asked));
                    }
                    break;
                case req.req_type.special_event_entry:
                    // Entries past the free ones take a ticket.
                    if (player.attempts >= Data.special_event.free_entries)
                    {
                        ServerData.Product ticket = player.products.FirstOrDefault(p => p.id == Data.special_event.ticket_product_id);
                        if (ticket == null || ticket.quantity <= 0)
                        {
                            reply.error = "no ticket";
                            break;
                        }
                        ticket.quantity--;
                    }
                    player.attempts++;
                    reply.attempt_count = player.attempts;
                    reply.free_ticket_available = player.attempts < Data.special_event.free_entries;
                    break;
                case req.req_type.special_event_award:
                    reply.seasonal_leaderboard_result = new seasonal_leaderboard_result { user_leaderboard = Entry(player) };
                    if (Data.awards.ContainsKey(player.id))
                    {
                        ServerData.Award award = Data.awards[player.id];
                        reply.seasonal_leaderboard_result.award = Award(award);
                        if (award.type == "cash")
                            player.hard_currency += (int)award.amount;
                        else
                            player.soft_currency += (int)award.amount;
                        Data.awards.Remove(player.id);
                    }
                    break;
                case req.req_type.pom_bag:
                    int quantity = Data.pom_bags.ContainsKey(request.pom_id ?? "") ? Data.pom_bags[request.pom_id] : Data.pom_bags["default"];
                    foreach (int productId in request.product_ids)
                    {
                        ServerData.Product owned = player.products.FirstOrDefault(p => p.id == productId);
                        if (owned == null)
                            player.products.Add(owned = new ServerData.Product { id = productId });
                        owned.quantity += quantity;
                        reply.products.Add(new product_info { id = owned.id, quantity = owned.quantity });
                    }
                    break;
                default:
                    reply.error = "unknown request " + request.type;
                    break;
            }
            return reply;
        }

        private static create_session Session(ServerData.Player player)
        {
            create_session session = new create_session
            {
                realm = Enum.Parse<create_session.realm_enum>(player.realm),
                user_name = player.user_name, user_id = player.id, display_name = player.display_name, country_code = player.country_code,
                level = player.level, xp = player.xp, hard_currency = player.hard_currency, soft_currency = player.soft_currency,
            };
            foreach (ServerData.Product product in player.products)
                session.products.Add(new product_info { id = product.id, quantity = product.quantity });
            foreach (string friend in player.friends)
                session.friends.Add(new friend_info { user_id = friend });
            session.equipped_items.AddRange(EquippedItems(player));
            return session;
        }

        private static user_data UserData(ServerData.Player player, bool fullProfile)
        {
            user_data data = new user_data
            {
                user_id = player.id, display_name = player.display_name, country_code = player.country_code, level = player.level,
                matches_played = player.matches_played, matches_won = player.matches_won, winnings = player.winnings, last_match_score = player.last_match_score,
            };
            if (fullProfile)
            {
                foreach (ServerData.Product cup in player.cups)
                    data.cups.Add(new product_info { id = cup.id, quantity = cup.quantity });
                data.equipped_items.AddRange(EquippedItems(player));
            }
            return data;
        }

        private static IEnumerable<customization_info> EquippedItems(ServerData.Player player)
        {
            return player.equipped_items.Select(item => new customization_info { slot_id = item.slot_id, equipped_items = item.equipped_items });
        }

        // The player's standing among their country's contributors (just after the listed ones when not among them,
        // 1 when the country is not in the data).
        private leaderboard_entry Entry(ServerData.Player player)
        {
            ServerData.Country country = Data.countries.FirstOrDefault(c => c.country_code == player.country_code);
            ServerData.Contributor own = country == null ? null : country.top_contributors.FirstOrDefault(c => c.user_id == player.id);
            return own != null ? Entry(own, country) : new leaderboard_entry
            {
                user_id = player.id, display_name = player.display_name, country_code = player.country_code, level = player.level,
                rank = (uint)(country == null ? 1 : country.top_contributors.Count + 1),
            };
        }

        private leaderboard_entry Entry(ServerData.Contributor contributor, ServerData.Country country)
        {
            ServerData.Player player = Data.players.FirstOrDefault(p => p.id == contributor.user_id);
            return new leaderboard_entry
            {
                user_id = contributor.user_id,
                display_name = player == null ? contributor.user_id : player.display_name,
                country_code = country.country_code,
                level = player == null ? 1 : player.level,
                rank = (uint)(country.top_contributors.Count(c => c.winnings > contributor.winnings) + 1),
                winnings = contributor.winnings,
            };
        }

        private static leaderboard_award Award(ServerData.Award award)
        {
            return new leaderboard_award
            {
                type = award.type == "cash" ? leaderboard_award.result_type.RESULT_TYPE_CASH : leaderboard_award.result_type.RESULT_TYPE_COINS,
                amount = award.amount,
            };
        }

        private void ServeAvatars()
        {
            while (http.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                string id = path.StartsWith("/avatars/") && path.EndsWith(".png") ? Uri.UnescapeDataString(path.Substring(9, path.Length - 13)) : null;
                bool known;
                lock (Data)
                    known = id == "default" || Data.players.Any(p => p.id == id);
                try
                {
                    if (known)
                    {
                        int size;
                        byte[] png = BlankPng(int.TryParse(context.Request.QueryString["size"], out size) ? size : 128);
                        context.Response.ContentType = "image/png";
                        context.Response.OutputStream.Write(png, 0, png.Length);
                    }
                    else
                        context.Response.StatusCode = 404;
                    context.Response.Close();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    // Stopped while answering.
                    return;
                }
            }
        }

        /// <summary>A blank (black, greyscale) square PNG of the given side.</summary>
        public static byte[] BlankPng(int side)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            MemoryStream header = new MemoryStream();
            header.Write(BigEndian(side));
            header.Write(BigEndian(side));
            header.Write(new byte[] { 8, 0, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            MemoryStream pixels = new MemoryStream();
            using (System.IO.Compression.ZLibStream zlib = new System.IO.Compression.ZLibStream(pixels, System.IO.Compression.CompressionLevel.Optimal))
                zlib.Write(new byte[side * (side + 1)]);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            png.Write(BigEndian(data.Length));
            png.Write(typed);
            png.Write(BigEndian((int)~crc));
        }

        private static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
