/*
 * Flattens a race result into a plain object of scores, flags and IDs for the website, keeping
 * only the IDs of the objects it references.
 */
using System;
using RaceLib;

namespace FPVWebsite
{
    public class Result : BaseObject
    {
        public int Points { get; set; }

        public int Position { get; set; }

        public bool Valid { get; set; }

        public Guid EventId { get; set; }

        public Guid PilotId { get; set; }

        public Guid RaceId { get; set; }

        public Guid RoundId { get; set; }

        public RaceLib.Result.ResultTypes ResultType { get; set; }

        public Result()
        {
            
        }

        public Result(RaceLib.Result result) : base(result)
        {
            this.Points= result.Points;
            this.Position = result.Position;
            this.Valid= result.Valid;
            this.EventId = result.Event.ID;
            this.PilotId = result.Pilot.ID;
            this.ResultType = result.ResultType;
            // Race and Round may be null on the source result, and their IDs then stay Guid.Empty.
            // Event and Pilot are read without checks, so they must be set.
            if (result.Race != null)            
                this.RaceId = result.Race.ID;
            if (result.Round != null)
                this.RoundId = result.Round.ID;
        }
    }
}
