/*
 * Website copy of a race detection that keeps the time and validity and reduces the pilot to its
 * ID. The source detection therefore needs a non-null Pilot.
 */
using System;

namespace FPVWebsite
{
    public class Detection : BaseObject
    {
        public DateTime Time { get; set; }

        public Guid PilotID { get; set; }

        public bool Valid { get; set; }

        public Detection()
        {

        }

        public Detection(RaceLib.Detection detection) : base(detection)
        {
            this.Time = detection.Time;
            this.PilotID = detection.Pilot.ID;
            this.Valid = detection.Valid;
        }
    }
}
