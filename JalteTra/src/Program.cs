using System;
using System.Linq;
using System.Windows.Forms;
using JalteTra.Properties;

namespace JalteTra
{
    /// <summary>
    /// With no arguments the window opens; with arguments the log is analysed from the command
    /// line and the process exits with 0 on success or 1 on error.
    /// </summary>
    static class Program
    {
        [STAThread]
        internal static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Application.EnableVisualStyles();
                Application.Run(new Form2());
                return 0;
            }

            Options options = new Options();
            if (!options.ParseCommandLine(args))
            {
                Console.Error.Write(options.GetError());
                return 1;
            }
            if (options.IsOutputMidFile)
            {
                LicenseLog licenseLog = new LicenseLog();
                LogFileParser parser = new LogFileParser();
                if (!parser.Parse(options.LogPath, ref licenseLog))
                {
                    Console.Error.WriteLine(Resources.ErrorReadingLog, parser.ErrorMessage);
                    return 1;
                }
                // The reports cover the whole log: from its first day to the day of LogLastTime.
                Parameters parameters = new Parameters();
                parameters.LogPath = options.LogPath;
                parameters.OutputFolderPath = options.OutputDirPath;
                parameters.StartDay = licenseLog.ChangeLicenseList.Select(entry => entry.Time)
                    .Concat(licenseLog.DeniedList.Select(entry => entry.Time))
                    .DefaultIfEmpty(licenseLog.LogLastTime).Min().Date;
                parameters.EndDay = licenseLog.LogLastTime.Date;
                if (!licenseLog.OutputIntermediateFile(options.OutputDirPath, options.IntermediateFileName) || !licenseLog.OutputLog(parameters))
                {
                    Console.Error.WriteLine(Resources.ErrorOutputLog, licenseLog.ErrorMessage);
                    return 1;
                }
            }
            return 0;
        }
    }
}
