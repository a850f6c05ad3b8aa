// Stand-in for the game's server: LiteNetLib on 127.0.0.1, replies computed from the request and a small in-memory state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using LiteNetLib;
using LiteNetLib.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RALNEREX.UnityNetwork;

namespace GameServerStandIn
{
    /// <summary>
    /// The game server stand-in. Start(port) listens on 127.0.0.1 (port 0 picks a free one, see Port),
    /// Stop() ends it. Packets as SGUNet sends and reads them: 1001 request/reply, 1002 push, 1003
    /// one-way message, 1200-1202 chat; unconnected pings 0 and 100.
    /// </summary>
    public partial class GameServer : INetEventListener
    {
        /// <summary>The key SGUNet.ConnectNetworkClient connects with.</summary>
        public const string ConnectionKey = "YOUR_CONNECTION_KEY";

        private readonly object gate = new object();
        private NetManager net;
        private Thread loop;
        private volatile bool running;
        private readonly Dictionary<string, PlayerState> players = new Dictionary<string, PlayerState>();
        private readonly Dictionary<int, string> peerPlayer = new Dictionary<int, string>();
        private readonly Dictionary<string, NetPeer> playerPeer = new Dictionary<string, NetPeer>();
        private readonly PFLogChatCollection globalChat = new PFLogChatCollection();
        private readonly Configs cfg = new Configs();

        public int Port => net != null ? net.LocalPort : 0;

        public void Start(int port)
        {
            net = new NetManager(this) { UnconnectedMessagesEnabled = true, DisconnectTimeout = 10000, AutoRecycle = true };
            if (!net.Start(IPAddress.Loopback, IPAddress.IPv6Loopback, port))
                throw new InvalidOperationException("GameServer could not listen on 127.0.0.1:" + port);
            running = true;
            loop = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
            loop.Start();
            Console.WriteLine("[GameServer] listening on 127.0.0.1:" + Port);
        }

        public void Stop()
        {
            running = false;
            loop?.Join();
            net?.Stop();
            net = null;
        }

        /// <summary>The state of a player (from their PlayFab record on first use), to look at or set up in tests.</summary>
        public PlayerState Player(string playFabId)
        {
            lock (gate) return GetPlayer(playFabId);
        }

        /// <summary>Drops the player's connection without telling the client, which then sees a timeout.</summary>
        public void Drop(string playFabId)
        {
            lock (gate)
            {
                if (playerPeer.TryGetValue(playFabId, out NetPeer peer)) net.DisconnectPeerForce(peer);
            }
        }

        /// <summary>Sends a server push (packet 1002) to a connected player.</summary>
        public void Push(string playFabId, MessageFromServerType type, SGUBaseMessageFromServer msg)
        {
            lock (gate) PushLocked(playFabId, type, msg);
        }

        private void Loop()
        {
            DateTime lastTick = DateTime.UtcNow;
            while (running)
            {
                lock (gate)
                {
                    net.PollEvents();
                    double dt = (DateTime.UtcNow - lastTick).TotalSeconds;
                    // A new day (UTC): every connected player gets the daily reset.
                    if (DateTime.UtcNow.Date != lastTick.Date)
                        foreach (string id in playerPeer.Keys.ToList()) PushLocked(id, MessageFromServerType.DAILY_RESET, new MS_DailyReset());
                    lastTick = DateTime.UtcNow;
                    TickBattles(dt);
                }
                Thread.Sleep(5);
            }
        }

        private PlayerState GetPlayer(string playFabId)
        {
            if (!players.TryGetValue(playFabId, out PlayerState p))
            {
                p = PlayerState.FromPlayFab(playFabId);
                players[playFabId] = p;
            }
            return p;
        }

        // ---- LiteNetLib listener ----

        public void OnConnectionRequest(ConnectionRequest request)
        {
            request.AcceptIfKey(ConnectionKey);
        }

        public void OnPeerConnected(NetPeer peer) { }

        public void OnPeerDisconnected(NetPeer peer, DisconnectInfo disconnectInfo)
        {
            if (peerPlayer.TryGetValue(peer.Id, out string id))
            {
                peerPlayer.Remove(peer.Id);
                if (playerPeer.TryGetValue(id, out NetPeer p) && p == peer) playerPeer.Remove(id);
                battles.Remove(id);
            }
        }

        public void OnNetworkError(IPEndPoint endPoint, SocketError socketError)
        {
            Console.WriteLine("[GameServer] socket error " + socketError);
        }

        public void OnNetworkLatencyUpdate(NetPeer peer, int latency) { }

        public void OnNetworkReceiveUnconnected(IPEndPoint remoteEndPoint, NetPacketReader reader, UnconnectedMessageType messageType)
        {
            if (reader.AvailableBytes == 0) return;
            byte cmd = reader.GetByte();
            if (cmd == 0)
            {
                net.SendUnconnectedMessage(new byte[] { 0 }, remoteEndPoint);
            }
            else if (cmd == 100)
            {
                // The client names its connection by the id this server gave it (NetPeer.RemoteId there).
                int peerId = reader.AvailableBytes >= 4 ? reader.GetInt() : -1;
                bool auth = peerPlayer.ContainsKey(peerId);
                net.SendUnconnectedMessage(new byte[] { 100, (byte)(auth ? 1 : 0) }, remoteEndPoint);
            }
        }

        public void OnNetworkReceive(NetPeer peer, NetPacketReader reader, byte channelNumber, DeliveryMethod deliveryMethod)
        {
            try
            {
                short cmd = reader.GetShort();
                if (cmd == 1001)
                {
                    RequestType type = (RequestType)reader.GetInt();
                    string pfId = reader.GetString();
                    object[] body = ReadBody(reader);
                    OnRequest(peer, type, pfId, body);
                }
                else if (cmd == 1003)
                {
                    MessageToServer type = (MessageToServer)reader.GetInt();
                    object[] body = ReadBody(reader);
                    if (peerPlayer.TryGetValue(peer.Id, out string id)) OnMessage(GetPlayer(id), type, body);
                }
                else if (cmd >= 1200 && cmd <= 1202 && peerPlayer.TryGetValue(peer.Id, out string sender))
                {
                    OnChat(GetPlayer(sender), cmd, reader.GetString());
                }
                SaveProgress();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[GameServer] bad packet: " + ex);
            }
        }

        private static object[] ReadBody(NetDataReader reader)
        {
            return reader.AvailableBytes > 0 ? SerializeData.FromBinary<object[]>(reader.GetBytesWithLength()) : new object[0];
        }

        /// <summary>A request or message object with its public fields set from the body, in the order the client packed them.</summary>
        private static T Fill<T>(object[] body)
        {
            T o = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
            for (int i = 0; i < fields.Length && i < body.Length; i++) fields[i].SetValue(o, body[i]);
            return o;
        }

        private void OnRequest(NetPeer peer, RequestType type, string pfId, object[] body)
        {
            NetDataWriter w = new NetDataWriter();
            ErrorCode e;
            if (type == RequestType.AUTH_CONNECTION || type == RequestType.AUTH_RETRY)
                e = Auth(peer, type, body);
            else if (!peerPlayer.TryGetValue(peer.Id, out string id) || id != pfId)
                e = ErrorCode.AUTHEN_FAILED;
            else
            {
                GetPlayer(id).TakePlayFabName();
                e = Handle(GetPlayer(id), type, body, w);
            }

            NetDataWriter o = new NetDataWriter();
            o.Put((short)1001);
            o.Put((int)type);
            o.Put((int)e);
            if (e == ErrorCode.OK) o.Put(w.Data, 0, w.Length);
            peer.Send(o, DeliveryMethod.ReliableOrdered);
            if (e == ErrorCode.OK) AfterReply?.Invoke();
            AfterReply = null;
        }

        /// <summary>Pushes a handler queues to go out after its reply.</summary>
        private Action AfterReply;

        private ErrorCode Auth(NetPeer peer, RequestType type, object[] body)
        {
            string pfId, ticket;
            if (type == RequestType.AUTH_CONNECTION)
            {
                AuthTicketRequest r = Fill<AuthTicketRequest>(body);
                pfId = r.playFabId; ticket = r.authTicket;
            }
            else
            {
                AuthRetryRequest r = Fill<AuthRetryRequest>(body);
                pfId = r.playFabId; ticket = r.authTicket;
            }
            if (string.IsNullOrEmpty(pfId) || string.IsNullOrEmpty(ticket)) return ErrorCode.AUTHEN_FAILED;
            PlayerState p = GetPlayer(pfId);
            // A retry resumes an earlier session, so it must show the ticket that session was opened with.
            if (type == RequestType.AUTH_RETRY && p.Ticket != ticket) return ErrorCode.AUTHEN_FAILED;
            p.Ticket = ticket;
            if (playerPeer.TryGetValue(pfId, out NetPeer old) && old != peer && old.ConnectionState == ConnectionState.Connected)
            {
                peerPlayer.Remove(old.Id);
                old.Disconnect(new byte[] { (byte)NetworkErrorCode.LoggedSameAccount });
            }
            peerPlayer[peer.Id] = pfId;
            playerPeer[pfId] = peer;
            if (type == RequestType.AUTH_CONNECTION)
                AfterReply = () => { PushLocked(pfId, MessageFromServerType.UPDATE_LOG_CHAT, new MS_UpdateLogChat { globalLogChat = globalChat, privateLogChat = p.PrivateLog }); PushNewOffers(p); };
            return ErrorCode.OK;
        }

        private void PushLocked(string playFabId, MessageFromServerType type, SGUBaseMessageFromServer msg)
        {
            if (!playerPeer.TryGetValue(playFabId, out NetPeer peer)) return;
            NetDataWriter w = new NetDataWriter();
            w.Put((short)1002);
            w.Put((int)type);
            FieldInfo[] fields = msg.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            if (fields.Length > 0) w.PutBytesWithLength(SerializeData.ToBinary(fields.Select(f => f.GetValue(msg)).ToArray()));
            peer.Send(w, DeliveryMethod.ReliableOrdered);
        }

        private void Send(string playFabId, short cmd, string json)
        {
            if (!playerPeer.TryGetValue(playFabId, out NetPeer peer)) return;
            NetDataWriter w = new NetDataWriter();
            w.Put(cmd);
            w.Put(json);
            peer.Send(w, DeliveryMethod.ReliableOrdered);
        }

        // ---- chat: 1200 public, 1201 private, 1202 clan; the server stamps sender and time ----

        private void OnChat(PlayerState p, short cmd, string json)
        {
            string now = DateTime.UtcNow.ToString("o");
            JObject msg = JObject.Parse(json);
            if (cmd == 1200)
            {
                JObject c = (JObject)msg["content"] ?? new JObject();
                c["s"] = p.PlayFabId; c["t"] = now;
                msg["content"] = c;
                globalChat.logs.Add(c.ToObject<PFLogChatInfo>());
                foreach (string id in playerPeer.Keys.ToList()) Send(id, cmd, msg.ToString(Formatting.None));
            }
            else if (cmd == 1201)
            {
                msg["sender"] = p.PlayFabId;
                SGUPrivateMessage m = msg.ToObject<SGUPrivateMessage>();
                p.PrivateLog.Add(m);
                if (m.receiver != null && m.receiver != p.PlayFabId) GetPlayer(m.receiver).PrivateLog.Add(m);
                Send(m.receiver ?? "", cmd, msg.ToString(Formatting.None));
                Send(p.PlayFabId, cmd, msg.ToString(Formatting.None));
            }
            else if (p.ClanId != null && clans.TryGetValue(p.ClanId, out Clan clan))
            {
                JObject c = (JObject)msg["content"] ?? new JObject();
                c["s"] = p.PlayFabId; c["n"] = p.Nickname; c["t"] = now;
                c["mt"] = clan.Members.TryGetValue(p.PlayFabId, out PFMemberInfoDetail member) ? member.mt : 0;
                msg["senderId"] = p.PlayFabId;
                msg["content"] = c;
                clan.Chat.Add(c.ToObject<ClanChatInfo>());
                foreach (string id in clan.Members.Keys) Send(id, cmd, msg.ToString(Formatting.None));
            }
        }

        // ---- config tables (the same JSON the client loads from Resources/Configs) ----

        public class Configs
        {
            private readonly Dictionary<string, JArray> tables = new Dictionary<string, JArray>();

            public JArray Table(string name)
            {
                if (tables.TryGetValue(name, out JArray t)) return t;
                string dir = Environment.GetEnvironmentVariable("GAME_CONFIG_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Configs");
                string path = new[] { "Share", "ClientOnly" }.Select(d => Path.Combine(dir, d, name + ".json")).FirstOrDefault(File.Exists);
                t = path != null ? JArray.Parse(File.ReadAllText(path)) : new JArray();
                tables[name] = t;
                return t;
            }

            public JObject Find(string table, string field, object value)
            {
                return Table(table).OfType<JObject>().FirstOrDefault(r => r[field] != null && r[field].ToString() == value.ToString());
            }

            public JObject First(string table)
            {
                return Table(table).OfType<JObject>().FirstOrDefault() ?? new JObject();
            }
        }

        private static int I(JToken t, string field, int dflt = 0)
        {
            JToken v = t?[field];
            return v == null || v.Type == JTokenType.Null ? dflt : (int)Math.Round((double)v);
        }
    }
}
