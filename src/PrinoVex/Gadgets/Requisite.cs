/*
 * Holds ten independent boolean flags, one per named component or condition; a default instance
 * has every flag false.
 */
namespace PrinoVex.Gadgets
{
    public struct Requisite
    {
        public bool LotusNotes;
        public bool Outlook;
        public bool Redemption;
        public bool Novell;
        public bool NLSXBE;
        public bool OutlookConfigured;
        public bool AccessToFileSystem;
        public bool FrameWork35;
        public bool Office;
        public bool OfficeUpgrade;
    }
}
