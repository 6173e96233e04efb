/*
 * Website copy of a lap. The ID, number and length come from the lap, and RaceID comes from the
 * race passed in with it.
 */
using System;

namespace FPVWebsite
{
    public class Lap : BaseObject
    {
        public Guid RaceID { get; set; }

        public int Number { get; set; }

        public TimeSpan Length { get; set; }

        public Lap()
        {

        }

        public Lap(RaceLib.Lap lap, RaceLib.Race race) : base(lap)
        {
            this.RaceID = race.ID;
            this.Number = lap.Number;
            this.Length = lap.Length;
        }
    }
}
