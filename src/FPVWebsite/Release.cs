/*
 * Holds one published release (per-platform installer file lists, a version, notes and a disabled
 * flag) and extracts four-part version numbers from the Windows installer names.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FPVWebsite
{
    public class Release
    {
        public PlatformInstallers Installers { get; set; }
        public Version Version { get; set; }
        public string[] Notes { get; set; }
        public bool Disabled { get; set; }

        public IEnumerable<Version> FileVersions
        {
            get
            {
                Regex regx = new Regex("([0-9]+\\.[0-9]+\\.[0-9]+\\.[0-9]+)");
                if (Installers == null)
                    yield break;
                foreach(var file in Installers.Windows)
                {
                    if(regx.IsMatch(file))
                    {
                        var v = Version.Parse(regx.Match(file).Value);
                        yield return v;
                    }
                }
            }
        }
    }

    public class PlatformInstallers
    {
        public string[] Windows { get; set; }
        public string[] Mac { get; set; }
    }
}
