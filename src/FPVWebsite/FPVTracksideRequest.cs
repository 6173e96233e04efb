/*
 * Request that carries only a name, set by the constructor and settable afterwards.
 */
namespace FPVWebsite
{
    public class FPVTracksideRequest
    {
        public string Name { get; set; }

        public FPVTracksideRequest(string name)
        {
            this.Name = name;
        }
    }
}
