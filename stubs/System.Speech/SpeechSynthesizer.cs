// Stand-in for the speech engine of the system (System.Speech.Synthesis): Mono has no
// System.Speech, and this machine has no voices installed, so the synthesizer reports none.
// Only the members that Sprache uses are here.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        public CultureInfo Culture { get; private set; }
    }

    public class InstalledVoice
    {
        public VoiceInfo VoiceInfo { get; private set; }
    }

    public sealed class SpeechSynthesizer
    {
        readonly List<InstalledVoice> voices = new List<InstalledVoice>();

        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            return voices.AsReadOnly();
        }
    }
}
