/*
 * Mirrors a race round for the website and rebuilds it. The constructor copies the round's
 * settings, reduces the point and time summaries to booleans, and wraps each supplied race.
 * Convert and ConvertRound go the other way: each fetches or creates the round by ID and reapplies
 * the settings. Summaries come back as fresh default objects, so their original contents are lost,
 * and Order and Races are not written back.
 */
using System.Linq;
using System.Collections.Generic;
using RaceLib;

namespace FPVWebsite
{
    public class Round : ConvertableBaseObject<RaceLib.Round>
    {
        public int RoundNumber { get; set; }

        public EventTypes EventType { get; set; }

        public RaceLib.Round.RoundTypes RoundType { get; set; }

        public int Order { get; set; }

        public bool SumPointsAfterRound { get; set; }

        public bool TimePointsAfterRound { get; set; }

        public bool LapCountAfterRound { get; set; }

        public Race[] Races { get; set; }

        public Round()
        {

        }

        public Round(RaceLib.Round round, IEnumerable<RaceLib.Race> races): base(round)
        {
            this.ID = round.ID;
            this.RoundNumber = round.RoundNumber;
            this.EventType = round.EventType;
            this.RoundType = round.RoundType;
            this.SumPointsAfterRound = round.PointSummary != null;
            this.TimePointsAfterRound = round.TimeSummary != null;
            this.LapCountAfterRound = round.LapCountAfterRound;
            this.Order = round.Order;
            // Races come from the caller rather than from the round, so the caller decides which
            // races are included.
            this.Races = races.Select(r => new Race(r)).ToArray();
        }

        public override RaceLib.Round Convert(IDatabase database)
        {
            var round = database.GetCreateObject<RaceLib.Round>(this.ID);
            round.RoundNumber = RoundNumber;
            round.EventType = EventType;
            round.RoundType = RoundType;
            round.PointSummary = SumPointsAfterRound ? new PointSummary() : null;
            round.TimeSummary = TimePointsAfterRound ? new TimeSummary() : null;
            round.LapCountAfterRound = LapCountAfterRound;
            return round;
        }

        public RaceLib.Round ConvertRound(IDatabase database, EventManager eventManager)
        {
            // Unlike Convert, this method gets the round through the event manager's round manager
            // and passes it the database.
            var round = eventManager.RoundManager.GetCreateRound(database, ID);
            round.RoundNumber = RoundNumber;
            round.EventType = EventType;
            round.RoundType = RoundType;
            round.PointSummary = SumPointsAfterRound ? new PointSummary() : null;
            round.TimeSummary = TimePointsAfterRound ? new TimeSummary() : null;
            round.LapCountAfterRound = LapCountAfterRound;
            return round;
        }
    }
}
