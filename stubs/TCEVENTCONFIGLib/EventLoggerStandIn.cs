// A plain stand-in for the event logger of the PLC runtime, written for this program. The event
// logger is a device this machine does not have; activating a configuration here copies the file
// to a fixed place in the user's profile, where the logger would have read it.

using System;
using System.IO;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// Receives the configuration that EvtCfgParser.ActivateConfiguration hands over.
    /// </summary>
    public static class EventLoggerStandIn
    {
        /// <summary>
        /// The file that holds the active configuration:
        /// ~/.tceventlogger/ActiveConfiguration.xml.
        /// </summary>
        public static string ActiveConfigurationFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tceventlogger", "ActiveConfiguration.xml");
            }
        }

        /// <summary>
        /// Makes the configuration file the active one by copying it to ActiveConfigurationFile.
        /// </summary>
        public static void Activate(string file)
        {
            string target = ActiveConfigurationFile;
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }
}
