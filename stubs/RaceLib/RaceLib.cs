// A small working replacement for FPVTrackside's RaceLib, which can't be had here:
// the race objects, an in-memory database and the event manager, with only the members FPVWebsite calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaceLib
{
    public class BaseObject
    {
        public Guid ID { get; set; } = Guid.NewGuid();
    }

    public class Pilot : BaseObject
    {
    }

    public class Event : BaseObject
    {
    }

    public enum Band
    {
        Fatshark,
        Raceband
    }

    public class Channel : BaseObject
    {
        public Band Band { get; set; }

        public int Number { get; set; }
    }

    public class PilotChannel : BaseObject
    {
        public Pilot Pilot { get; set; }

        public Channel Channel { get; set; }
    }

    public class Lap : BaseObject
    {
        public int Number { get; set; }

        public TimeSpan Length { get; set; }
    }

    public class Detection : BaseObject
    {
        public DateTime Time { get; set; }

        public Pilot Pilot { get; set; }

        public bool Valid { get; set; }
    }

    public class Race : BaseObject
    {
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public int RaceNumber { get; set; }

        public bool Valid { get; set; }

        public Round Round { get; set; }

        public int RoundNumber { get { return Round == null ? 0 : Round.RoundNumber; } }

        public List<Lap> Laps { get; } = new();

        public List<Detection> Detections { get; } = new();

        public List<PilotChannel> PilotChannels { get; } = new();
    }

    public enum EventTypes
    {
        Race,
        TimeTrial
    }

    public class PointSummary
    {
    }

    public class TimeSummary
    {
    }

    public class Round : BaseObject
    {
        public enum RoundTypes
        {
            Round,
            Final
        }

        public int RoundNumber { get; set; }

        public EventTypes EventType { get; set; }

        public RoundTypes RoundType { get; set; }

        public int Order { get; set; }

        public PointSummary PointSummary { get; set; }

        public TimeSummary TimeSummary { get; set; }

        public bool LapCountAfterRound { get; set; }
    }

    public class Result : BaseObject
    {
        public enum ResultTypes
        {
            Race,
            RoundRollOver
        }

        public int Points { get; set; }

        public int Position { get; set; }

        public bool Valid { get; set; }

        public Event Event { get; set; }

        public Pilot Pilot { get; set; }

        public Race Race { get; set; }

        public Round Round { get; set; }

        public ResultTypes ResultType { get; set; }
    }

    public interface IDatabase
    {
        T GetCreateObject<T>(Guid id) where T : BaseObject, new();

        IEnumerable<T> All<T>() where T : BaseObject;

        void Upsert<T>(T obj) where T : BaseObject;
    }

    public class MemoryDatabase : IDatabase
    {
        private Dictionary<Guid, BaseObject> objects = new();

        public T GetCreateObject<T>(Guid id) where T : BaseObject, new()
        {
            if (!objects.TryGetValue(id, out BaseObject obj))
            {
                obj = new T { ID = id };
                objects[id] = obj;
            }
            return (T)obj;
        }

        public IEnumerable<T> All<T>() where T : BaseObject
        {
            return objects.Values.OfType<T>();
        }

        public void Upsert<T>(T obj) where T : BaseObject
        {
            objects[obj.ID] = obj;
        }
    }

    public class EventManager
    {
        public RaceManager RaceManager { get; } = new();

        public RoundManager RoundManager { get; } = new();
    }

    public class RaceManager
    {
        private MemoryDatabase races = new();

        public Race GetCreateRace(Guid id)
        {
            return races.GetCreateObject<Race>(id);
        }
    }

    public class RoundManager
    {
        private MemoryDatabase rounds = new();

        public Round GetCreateRound(IDatabase database, Guid id)
        {
            Round round = rounds.All<Round>().FirstOrDefault(r => r.ID == id) ?? database.GetCreateObject<Round>(id);
            rounds.Upsert(round);
            return round;
        }
    }
}
