// Part of the game-server stand-in: the accounts and their roles, kept in <state folder>/state.json.
// Only the fields the answers need.
using System.Collections.Generic;

namespace GameServer
{
    class Store
    {
        public int NextUin = 100001, NextRoleId = 10001, ChatNo;
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public List<Chat> World = new List<Chat>();
    }

    class Account
    {
        public string Id, Password, Sid;
        public int Uin;
        public long Key;
        public Role Role;
    }

    class Chat
    {
        public int No, RoleId, Level, Time;
        public string Name, Text;
    }

    class Role
    {
        public int Id, Exp, Day, Wins, HiddenUntil, NextMail = 1;
        public string Name;
        public Dictionary<int, int> Items = new Dictionary<int, int>();
        public Dictionary<int, Hero> Heroes = new Dictionary<int, Hero>();
        public Energy[] Energy = { new Energy(), new Energy(), new Energy() };
        public Dictionary<int, Fuben> Fubens = new Dictionary<int, Fuben>();
        public Dictionary<int, int> HiddenPasses = new Dictionary<int, int>();
        public Battle Battle;
        public List<Mail> Mails = new List<Mail>();
        public List<int> Guides = new List<int>();
        // task counters by kind: all-time (achievements) and today's (daily tasks); claimed task ids
        public Dictionary<int, int> Done = new Dictionary<int, int>(), DoneToday = new Dictionary<int, int>();
        public List<int> Claimed = new List<int>(), ClaimedToday = new List<int>();
        public int SignMonth;
        public bool SignFreeUsed;
        public List<int> Signed = new List<int>(), Chests = new List<int>();
        public Dictionary<int, Pub> Pubs = new Dictionary<int, Pub>();
        public int[] BoxFree = { 0, 0, 0 }, BoxNext = { 0, 0, 0 };
        public Dictionary<int, Shop> Shops = new Dictionary<int, Shop>();
        public int ArenaRank, ArenaBest, ArenaAttacks, ArenaBuys, ArenaCdUntil;
        public List<int> ArenaTeam = new List<int>(), ArenaOffer = new List<int>();
        public List<ArenaLog> ArenaLogs = new List<ArenaLog>();
        public Dictionary<int, Mine> Mines = new Dictionary<int, Mine>();
        public int MineSearches;
        public Target MineTarget;
        public List<MineLog> MineLogs = new List<MineLog>();
        public int ExpBarrier, ExpResets, ExpKey;
        // by hero type: {hit points, energy}
        public Dictionary<int, int[]> ExpHps = new Dictionary<int, int[]>();
        public List<Dictionary<int, int[]>> ExpOppHps = new List<Dictionary<int, int[]>>();
    }

    class Hero
    {
        public int Type, Star, Stage, Exp;
        public List<bool> Equip = new List<bool>();
        public List<int> Skills = new List<int>();
        public List<Rune> Runes = new List<Rune>();
    }

    class Rune
    {
        public int Index, Level, Exp;
        public bool On;
    }

    class Energy
    {
        public int Count, Stamp, Buys;
    }

    class Fuben
    {
        public int Result, Passes, Resets;
    }

    class Battle
    {
        public int Fuben, Key, Opponent, Rank;
        public List<int> Heroes = new List<int>();
        public List<int[]> Prizes = new List<int[]>();
    }

    class Mail
    {
        public int No, Time, Status;
        public string Head, Text, Sender;
        public List<int[]> Items = new List<int[]>();
    }

    class Pub
    {
        public int End, Count;
        public List<int> Heroes = new List<int>();
    }

    class Shop
    {
        public int Refresh;
        public List<int> Bought = new List<int>();
    }

    class ArenaLog
    {
        public int RoleId, Level, Rank, OppRank, Time;
        public string Name;
        public bool Win, Attacker;
    }

    class Mine
    {
        public int Type, TimeType, End, Count, Effect;
        public List<int> Heroes = new List<int>();
    }

    class Target
    {
        public int RoleId, MineId, Count, Type;
        public bool Robbing;
    }

    class MineLog
    {
        public int RoleId, Time, Gold, ExpItems;
        public string Name;
        public bool Fetched;
    }
}
