/*
 * Builds a request tagged "Releases" that carries this machine's name and a pilot count supplied
 * by the caller.
 */
using System;

namespace FPVWebsite
{
    public class ReleaseRequest : FPVTracksideRequest
    {
        public string MachineName { get; set; }

        public int Pilots { get; set; }

        public ReleaseRequest(int pilots) : base("Releases")
        {
            this.MachineName = Environment.MachineName;
            this.Pilots = pilots;
        }
    }
}
