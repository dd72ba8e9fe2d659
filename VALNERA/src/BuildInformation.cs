using System;

namespace VALNERA
{
    public class BuildInformation
    {
        public const string COMPANY = "SOLRAZO Corporation";
        public const string COPYRIGHT = "Copyright © 2007-2017 SOLRAZO Corporation";

        public const string MAJOR_VERSION = "1";
        public const string MINOR_VERSION = "0";
        public const string BUILD = "1";
        public const string REVISION = "14";

        public const string FULL_VERSION = "1.0.1.14";
        /// <summary>
        /// Joined at compile time, so BUILD "1" and REVISION "14" give "1.14".
        /// </summary>
        public const string BUILD_REVISION = BUILD + "." + REVISION;


        public Version Version
        {
            // Each part is parsed with int.Parse, so a non-numeric part would throw
            // FormatException here.
            get { return new Version(int.Parse(MAJOR_VERSION), int.Parse(MINOR_VERSION), int.Parse(BUILD), int.Parse(REVISION)); }
        }
    }
}
