using System;
using System.Linq;
using RaceLib;

namespace FPVWebsite
{
    public class Race : ConvertableBaseObject<RaceLib.Race>
    {
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public int RoundNumber { get; set; }

        public int RaceNumber { get; set; }

        public PilotChannel[] PilotChannels { get; set; }

        public Lap[] Laps { get; set; }

        public Detection[] Detections { get; set; }

        public bool Valid {  get; set; }

        public Race()
        {

        }

        /// <summary>
        /// Copies laps, detections and pilot channels into new arrays of the same length, in source
        /// order.
        /// </summary>
        public Race(RaceLib.Race race): base(race)
        {
            this.Valid = race.Valid;
            this.Start = race.Start;
            this.End = race.End;
            this.RoundNumber = race.RoundNumber;            
            this.RaceNumber = race.RaceNumber;
            this.Laps = new Lap[race.Laps.Count];
            this.Detections = new Detection[race.Detections.Count];
            for(int i = 0; i < race.Laps.Count; i++)
            {
                var lap = race.Laps[i];
                // Each lap is built with its parent race as well as the lap itself.
                this.Laps[i] = new Lap(lap, race);
            }
            for(int i = 0; i < race.Detections.Count; i++)
            {
                var detection = race.Detections[i];
                this.Detections[i] = new Detection(detection);
            }
            var count = race.PilotChannels.Count;
            this.PilotChannels = new PilotChannel[count];
            for (int i = 0; i < count; i++)
            {
                this.PilotChannels[i] = new(race.PilotChannels[i].Pilot, race.PilotChannels[i].Channel);
            }
        }

        /// <summary>
        /// Converts wwebsite version of the Race object back to the real lib version, 
        /// adding it to the database and the round provided.
        /// </summary>
        /// <param name="round">Round to place the converted race into.</param>
        /// <param name="database">Database object that contains the reference data for this dataset.</param>
        /// <param name="eventManager">Event manager that contains the reference data for this dataset.</param>
        /// <returns>Same race object originally parssed into this method with reference data injected. Note other parent object paramters will have to be injected as required.</returns>
        public RaceLib.Race Convert(RaceLib.Round round, IDatabase database, RaceLib.EventManager eventManager)
        {
            // The race comes from the race manager by this ID, so repeated conversion updates that
            // race.
            var race = eventManager.RaceManager.GetCreateRace(this.ID);
            race.Start = this.Start;
            race.End = this.End; 
            race.RaceNumber = this.RaceNumber;
            race.Round = round;
            // A null PilotChannels leaves the race's existing channels untouched.
            if (this.PilotChannels != null)
            {
                foreach (var pc in this.PilotChannels)
                {
                    // Matching by pilot ID lets a repeated conversion update the pilot's entry
                    // instead of adding a duplicate.
                    var npc = race.PilotChannels.FirstOrDefault(a => a.Pilot != null && a.Pilot.ID == pc.PilotID);
                    if(npc == null)
                    {
                        npc = new RaceLib.PilotChannel();
                        npc.Pilot = database.GetCreateObject<RaceLib.Pilot>(pc.PilotID);
                        race.PilotChannels.Add(npc);
                    }
                    // The channel is found by band and number among all database channels; with no
                    // match it stays null.
                    npc.Channel = database.All<RaceLib.Channel>().FirstOrDefault(c => c.Band == pc.Band && c.Number == pc.Channel);
                    // Only saved once both pilot and channel are set. Otherwise the entry stays on
                    // the race but is not upserted.
                    if (npc.Channel != null && npc.Pilot != null)
                    {
                        database.Upsert<RaceLib.PilotChannel>(npc);
                    }
                }
            }            
            return race;
        }
    }
}
