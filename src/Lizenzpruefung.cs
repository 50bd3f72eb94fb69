namespace Railway
{
    /// <summary>
    /// Stand-in for the licence check. There is no key and no licence service here, so it always
    /// refuses: no code registers the copy, and Settings.Default.Demo stays true.
    /// </summary>
    static class Lizenzpruefung
    {
        public static bool pruefe(string ziffern, string name)
        {
            return false;
        }
    }
}
