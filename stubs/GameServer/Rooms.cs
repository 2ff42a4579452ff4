// Game server stand-in: login, the match rooms and the fight relay. It keeps what the clients
// send and hands it on; it decides none of the game: the frames only carry the players' commands.
using System.Collections.Generic;
using System.IO;
using com.lormenia.game.protobuf.cmd;
using com.lormenia.game.protobuf.data;
using ProtoBuf;

namespace GameServer
{
    public class Room
    {
        public string id;
        public int capacity;
        public bool matching = true;
        public readonly List<pbRoomInfo> members = new List<pbRoomInfo>();
        public readonly HashSet<int> loaded = new HashSet<int>();
        public bool fighting;
        public bool timeline;
        public bool paused;
        public int frame;
        public readonly List<pbFightCmd> pending = new List<pbFightCmd>();
        public readonly List<pbFightRound> rounds = new List<pbFightRound>();
    }

    public class Rooms
    {
        private readonly Server m_server;
        /// <summary>
        /// The live connection of each logged-in player; a new login of the same player takes over,
        /// and the older connection is told that it logged in elsewhere.
        /// </summary>
        private readonly Dictionary<int, Session> m_players = new Dictionary<int, Session>();
        /// <summary>
        /// Rooms still taking players, by room id.
        /// </summary>
        private readonly Dictionary<string, Room> m_matching = new Dictionary<string, Room>();
        private readonly Dictionary<int, Room> m_roomOf = new Dictionary<int, Room>();
        private readonly List<Room> m_fights = new List<Room>();

        public Rooms(Server server)
        {
            m_server = server;
        }

        private static T Read<T>(CmdData cmd)
        {
            using (MemoryStream stream = new MemoryStream(cmd.data ?? new byte[0]))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }

        private void SendTo(int playerId, int code, object payload)
        {
            Session session;
            if (m_players.TryGetValue(playerId, out session))
            {
                session.Send(code, payload);
            }
        }

        private void SendAll(Room room, int code, object payload)
        {
            foreach (pbRoomInfo member in room.members)
            {
                SendTo(member.player_id, code, payload);
            }
        }

        public void Handle(Session session, CmdData cmd)
        {
            int player = session.playerId;
            Room room;
            m_roomOf.TryGetValue(player, out room);
            switch (cmd.cmd)
            {
                case Codes.LOGINMESSAGE:
                    session.playerId = Read<pbLoginRequest>(cmd).player_id;
                    Session older;
                    // Id 0 is a client that has not sent its form yet, not a player.
                    if (session.playerId != 0 && m_players.TryGetValue(session.playerId, out older) && older != session)
                    {
                        older.Send(Codes.RELOGINELSEWHERE, null);
                    }
                    m_players[session.playerId] = session;
                    session.Send(Codes.LOGINMESSAGE, new pbLoginRespond());
                    break;
                case Codes.ENTERFIGHTROOMMATCH:
                    Enter(player, room, Read<pbFightReady>(cmd));
                    break;
                case Codes.QUITFIGHTROOMMATCH:
                    if (room != null && room.matching)
                    {
                        Leave(player, room);
                    }
                    pbId32 quit = new pbId32();
                    quit.id = player;
                    session.Send(Codes.QUITFIGHTROOMMATCH, quit);
                    break;
                case Codes.ENFORCESTARTFIGHTROOM:
                    if (room != null && room.matching)
                    {
                        SendAll(room, Codes.ENFORCESTARTFIGHTROOM, null);
                        StartLoading(room);
                    }
                    break;
                case Codes.PLAYERHASFINISHLOADING:
                    if (room != null && !room.matching)
                    {
                        room.loaded.Add(player);
                        if (room.fighting)
                        {
                            // Back after a reconnect: the others are long done.
                            session.Send(Codes.ALLPLAYERSHASFINISHLOADING, null);
                        }
                        else if (room.loaded.Count == room.members.Count)
                        {
                            room.fighting = true;
                            SendAll(room, Codes.ALLPLAYERSHASFINISHLOADING, null);
                        }
                    }
                    break;
                case Codes.STARTSERVERTIMELINE:
                    if (room != null && room.fighting)
                    {
                        room.timeline = true;
                        session.Send(Codes.STARTSERVERTIMELINE, null);
                    }
                    break;
                case Codes.PLAYERLOGICFRAME:
                    if (room != null && room.fighting)
                    {
                        room.pending.Add(Read<pbFightCmd>(cmd));
                    }
                    break;
                case Codes.GETALLFIGHTROUNDLIST:
                    if (room != null)
                    {
                        int from = Read<pbId32>(cmd).id;
                        pbFightRoundList list = new pbFightRoundList();
                        list.rounds.AddRange(room.rounds.FindAll(r => r.frame >= from));
                        session.Send(Codes.GETALLFIGHTROUNDLIST, list);
                    }
                    break;
                case Codes.GAMEEND:
                    pbFightOverAck ack = new pbFightOverAck();
                    ack.winner = Read<pbFightOverReq>(cmd).winner;
                    session.Send(Codes.GAMEEND, ack);
                    if (room != null)
                    {
                        // The player leaves; the others still get their rounds until they send
                        // their own game end, and the room goes with its last player.
                        Leave(player, room);
                    }
                    break;
                case Codes.PLAYERHEARTBEAT:
                    session.Send(Codes.PLAYERHEARTBEAT, null);
                    break;
                case Codes.PAUSE:
                    if (room != null)
                    {
                        room.paused = true;
                        SendAll(room, Codes.PAUSE, null);
                    }
                    break;
            }
        }

        private void Enter(int player, Room old, pbFightReady ready)
        {
            if (old != null)
            {
                Leave(player, old);
            }
            Room room;
            if (!m_matching.TryGetValue(ready.room_id, out room))
            {
                room = new Room();
                room.id = ready.room_id;
                room.capacity = ready.user_count;
                m_matching[room.id] = room;
            }
            pbRoomInfo info = new pbRoomInfo();
            info.player_id = player;
            info.user_data = ready.unit;
            room.members.Add(info);
            m_roomOf[player] = room;

            pbId32 total = new pbId32();
            total.id = room.capacity;
            SendTo(player, Codes.ENTERFIGHTROOMMATCH, total);
            pbRoomInfoChange init = new pbRoomInfoChange();
            init.update_list.AddRange(room.members);
            SendTo(player, Codes.FIGHTROOMDATAINIT, init);
            pbRoomInfoChange change = new pbRoomInfoChange();
            change.update_list.Add(info);
            foreach (pbRoomInfo member in room.members)
            {
                if (member.player_id != player)
                {
                    SendTo(member.player_id, Codes.FIGHTROOMDATACHANGE, change);
                }
            }
            if (room.members.Count >= room.capacity)
            {
                StartLoading(room);
            }
        }

        private void Leave(int player, Room room)
        {
            pbRoomInfo info = room.members.Find(m => m.player_id == player);
            room.members.Remove(info);
            room.loaded.Remove(player);
            m_roomOf.Remove(player);
            if (room.matching)
            {
                pbRoomInfoChange change = new pbRoomInfoChange();
                change.delete_list.Add(info);
                SendAll(room, Codes.FIGHTROOMDATACHANGE, change);
            }
            if (room.members.Count == 0)
            {
                if (room.matching)
                {
                    m_matching.Remove(room.id);
                }
                m_fights.Remove(room);
            }
        }

        private void StartLoading(Room room)
        {
            room.matching = false;
            m_matching.Remove(room.id);
            m_fights.Add(room);
            pbKcpFightInfo loading = new pbKcpFightInfo();
            loading.fight_info = new pbFightInfo();
            loading.fight_info.players.AddRange(room.members);
            SendAll(room, Codes.ENTERFIGHTROOMLOADING, loading);
        }

        /// <summary>
        /// One server frame: each running room sends the commands it got since the last frame as
        /// one round, and keeps it for GETALLFIGHTROUNDLIST.
        /// </summary>
        public void Tick()
        {
            foreach (Room room in m_fights)
            {
                if (!room.timeline || room.paused)
                {
                    continue;
                }
                pbFightRound round = new pbFightRound();
                round.frame = ++room.frame;
                foreach (pbFightCmd cmd in room.pending)
                {
                    cmd.frame = round.frame;
                    round.cmds.Add(cmd);
                }
                room.pending.Clear();
                room.rounds.Add(round);
                SendAll(room, Codes.ALLPLAYERLOGICFRAMES, round);
            }
        }

        /// <summary>
        /// A lost connection leaves a room that is still matching; in a fight the player's place
        /// waits for the same player's next login.
        /// </summary>
        public void Closed(Session session)
        {
            Session current;
            if (!m_players.TryGetValue(session.playerId, out current) || current != session)
            {
                return;
            }
            m_players.Remove(session.playerId);
            Room room;
            if (m_roomOf.TryGetValue(session.playerId, out room) && room.matching)
            {
                Leave(session.playerId, room);
            }
        }
    }
}
