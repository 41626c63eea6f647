using System.IO;

namespace TelbeRia
{
    /// <summary>
    /// Configuration and texts that the dialogs share.
    /// </summary>
    public static class Globals
    {
        // The updater is started in the game's folder.
        public static string CONFIGURATION_gameDirectory = Directory.GetCurrentDirectory();
        public static string CONFIGURATION_originalMaster = "ef2master.activision.com";
        public static string CONFIGURATION_communityMaster = "lobby.gamelist.example";

        public static string LANGUAGE_workingDotDotDot = "Working...";
        public static string LANGUAGE_dialogMessage_file = "File ";
        public static string LANGUAGE_dialogMessage_wasNotFoundIn = " was not found in ";
        public static string LANGUAGE_dialogMessage_folderNotFound_title = "Not found";
    }
}
