/*
 * Flattens a pilot-channel pairing into the pilot's ID plus the channel's band and number. Unlike
 * the other website types, it has no ID of its own.
 */
using System;
using RaceLib;

namespace FPVWebsite
{
    public class PilotChannel
    {
        public Guid PilotID { get; set; }

        public Band Band { get; set; }

        public int Channel { get; set; }

        public PilotChannel()
        {

        }

        public PilotChannel(Pilot pilot, RaceLib.Channel channel)
        {
            this.PilotID = pilot.ID;
            this.Band = channel.Band;
            this.Channel = channel.Number;
        }
    }
}
