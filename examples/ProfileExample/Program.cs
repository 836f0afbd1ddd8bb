using System;
using TORTEZA.PrinoVex.Recovery.OutlookFile.OutlookFileEngine;

namespace ProfileExample
{
    /// <summary>
    /// Prints the current user's mail profiles with their storage files, and, given a key path
    /// under HKEY_CURRENT_USER, the location that PSTlocation reads from it.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ProfileReader objReader = new ProfileReader();
            Profile[] objProfiles = objReader.ReadRegisteryForOutlookProfiles();
            if (objProfiles == null)
            {
                Console.WriteLine("No mail profile found.");
            }
            else
            {
                foreach (Profile objProfile in objProfiles)
                {
                    Console.WriteLine("Profile: " + objProfile.ProfileName);
                    foreach (string strPSTFile in objProfile.PSTFiles)
                    {
                        Console.WriteLine("  " + strPSTFile);
                    }
                }
            }
            if (args.Length > 0)
            {
                Console.WriteLine("PSTlocation(" + args[0] + "): " + objReader.PSTlocation(args[0]));
            }
        }
    }
}
