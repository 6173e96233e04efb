/*
 * Website base type holding only a Guid ID, copied from a RaceLib object or left Guid.Empty.
 */
using System;

namespace FPVWebsite
{
    public class BaseObject
    {
        public Guid ID { get; set; }

        public BaseObject()
        {

        }

        public BaseObject(RaceLib.BaseObject obj)
        {
            this.ID = obj.ID;
        }
    }
}
