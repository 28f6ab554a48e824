/*
 * Reads switches from the process command line, where a switch is any argument that starts with
 * "/" or "-". A one-value switch takes the argument right after it as its value.
 */
using System;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class CommandLine
    {
        public static Boolean IsCommandLineSwitchEnabled(String cmdSwitch)
        {
            foreach (String s in Environment.GetCommandLineArgs())
            {
                String arg = s;

                if (arg.StartsWith("/") || arg.StartsWith("-"))
                {
                    // Strips one prefix character and lowercases the rest, so cmdSwitch must be
                    // passed in lowercase without a prefix: "/Debug" matches "debug".
                    arg = arg.Substring(1).ToLower();
                    if (arg == cmdSwitch)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static String GetOneValueCommandLineSwitch(String cmdSwitch)
        {
            String[] args = Environment.GetCommandLineArgs();

            for (int i = 0; i < args.Length; i++)
            {
                String arg = args[i];
                if (arg.StartsWith("/") || arg.StartsWith("-"))
                {
                    arg = arg.Substring(1).ToLower();
                    // A switch that is the last argument has no value and is skipped, but the loop
                    // goes on, so a later repeat of the switch can still supply one.
                    if (arg == cmdSwitch && i + 1 != args.Length)
                    {
                        return args[i + 1];
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns true if value is defined, false if not.
        /// </summary>
        public static bool IsOneValueCommandLineSwitchDefined(String cmdSwitch)
        {
            // An explicit empty value, as in -x "", also counts as not defined.
            return GetOneValueCommandLineSwitch(cmdSwitch) != String.Empty;
        }
    }
}
