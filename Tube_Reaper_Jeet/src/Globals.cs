/*
 * Holds program-wide name constants and one static Main reference shared across the program.
 */
using System;

namespace Tube_Reaper_Jeet
{
    public class Globals
    {
        public const String COMPANY_NAME = "valtevia";
        public const String APP_NAME = "TrafficJeet";
        public const String APP_UPDATER = "AppUpdater.exe";
        /// <summary>
        /// Stays null until some code assigns it, since static fields start at default.
        /// </summary>
        public static Main Main;
    }
}
