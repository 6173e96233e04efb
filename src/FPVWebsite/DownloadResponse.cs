/*
 * Generic holder for an array of items of a single type, in a settable property.
 */
namespace FPVWebsite
{
    public class DownloadResponse<T>
    {
        public T[] Items { get; set; }
    }
}
