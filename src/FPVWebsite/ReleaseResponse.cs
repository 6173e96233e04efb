/*
 * A download response whose payload is typed as Release objects.
 */
namespace FPVWebsite
{
    public class ReleaseResponse : DownloadResponse<Release>
    {
    }
}
