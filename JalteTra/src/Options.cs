/*
 * Reads the command line into the input log path, the output folder and the intermediate file
 * name, and reports which required values are missing. Each recognised switch makes the next
 * argument its value, and IsValid requires both paths.
 */
using System.Text;

namespace JalteTra
{
    /// <summary>コマンドライン引数の処理</summary>
    class Options
    {
        /// <summary>入力ログファイルパス</summary>
        internal string LogPath;
        /// <summary>集計結果出力先フォルダパス</summary>
        internal string OutputDirPath;
        /// <summary>パース途中経過ファイル名</summary>
        internal string IntermediateFileName = "IntermediateAnalyze.log";

        /// <summary>正常なオプションか？</summary>
        internal bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(LogPath) && !string.IsNullOrEmpty(OutputDirPath);
            }
        }
        /// <summary>パース途中経過ファイル出力モードか？</summary>
        internal bool IsOutputMidFile
        {
            // Intermediate output is on exactly when the options are valid.
            get { return IsValid; }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        /// <returns>エラーメッセージ</returns>
        internal string GetError()
        {
            // Each missing required value adds its own message line; with both values set the
            // result is empty.
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(LogPath))
            {
                sb.AppendFormat("{0}\n", Properties.Resources.ErrorNoInput);
            }
            if (string.IsNullOrEmpty(OutputDirPath))
            {
                sb.AppendFormat("{0}\n", Properties.Resources.ErrorNoOutDir);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Strips one pair of surrounding double quotes; a lone quote character is left as it is.
        /// </summary>
        private static string Unquote(string path)
        {
            if (path.Length >= 2 && path[0] == '"' && path[path.Length - 1] == '"')
            {
                return path.Substring(1, path.Length - 2);
            }
            return path;
        }
        enum Mode { None = 0, Input, OutDir, IntermediateFile }

        // コマンドラインの解析。
        internal bool ParseCommandLine(string[] args)
        {
            // With no arguments this returns true although no path is set, so IsValid stays false.
            if (args == null || args.Length < 1)
            {
                return true;
            }
            Mode mode = Mode.None;
            // A value argument is taken after its switch even if it begins with / or -. An unknown
            // switch or stray argument is ignored, a repeated switch keeps its last value, and a
            // switch at the end with no value changes nothing.
            foreach (string arg in args)
            {
                switch (mode)
                {
                    case Mode.None: // オプションモードの決定。
                        mode = getMode(arg);
                        break;
                    case Mode.Input: // Inputの次の引数はログファイルパス
                        LogPath = Unquote(arg);
                        mode = Mode.None;
                        break;
                    case Mode.OutDir: // Outputの次の引数は集計結果出力先フォルダパス
                        OutputDirPath = Unquote(arg);
                        mode = Mode.None;
                        break;
                    case Mode.IntermediateFile: // Intermediateの次の引数はパース途中経過ファイル名
                        IntermediateFileName = Unquote(arg);
                        mode = Mode.None;
                        break;
                }
            }
            return IsValid;
        }
        /// <summary>
        /// Accepts a / or - prefix and matches outdir, input or intFile ignoring case; anything
        /// else gives None.
        /// </summary>
        private Mode getMode(string arg)
        {
            Mode mode = Mode.None;
            if (arg.Length > 0)
            {
                if (arg[0] == '/' || arg[0] == '-')
                {
                    string option = arg.Substring(1);
                    if (string.Compare(option, "outdir", true) == 0)
                    {
                        mode = Mode.OutDir;
                    }
                    else if (string.Compare(option, "input", true) == 0)
                    {
                        mode = Mode.Input;
                    }
                    else if (string.Compare(option, "intFile", true) == 0)
                    {
                        mode = Mode.IntermediateFile;
                    }
                }
            }
            return mode;
        }
    }
}
