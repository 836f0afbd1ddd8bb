using System.Collections.Generic;

namespace TORTEZA.PrinoVex.Recovery.OutlookFile.OutlookFileEngine
{
    /// <summary>
    /// A mail profile and the storage file paths found for it.
    /// </summary>
    public class Profile
    {
        public string ProfileName;
        public List<string> PSTFiles = new List<string>();
    }
}
