/*
 * Holds the log and output paths and the inclusive day range the reports read.
 */
using System;

namespace JalteTra
{
    class Parameters
    {
        internal string LogPath { get; set; }
        internal string OutputFolderPath { get; set; }
        internal DateTime StartDay { get; set; }
        internal DateTime EndDay { get; set; }
    }
}
