/*
 * Turns a website object back into its RaceLib type T by calling the database's GetCreateObject
 * with the same ID. Convert is virtual, so derived types can do more.
 */
using RaceLib;

namespace FPVWebsite
{
    public class ConvertableBaseObject<T> : BaseObject where T : RaceLib.BaseObject, new()
    {
        public ConvertableBaseObject()
        {

        }

        public ConvertableBaseObject(T obj) : base(obj)
        {

        }

        public virtual T Convert(IDatabase database)
        {
            return database.GetCreateObject<T>(this.ID);
        }
    }
}
