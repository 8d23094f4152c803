using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FennoDex
{
    /// <summary>
    /// ユーザーのプロパティ ファイル (カンマ区切り、1 行目は見出し行) の内容
    /// </summary>
    internal class NWUserPropertyManager
    {
        private Dictionary<string, string[]> properties = new Dictionary<string, string[]>();

        /// <summary>
        /// プロパティの見出し (見出し行の 2 列目以降)
        /// </summary>
        internal List<string> Headers { get; private set; } = new List<string>();

        /// <summary>
        /// Returns the properties of the name, or null. A full user@PC name that is not in the
        /// file is looked up again by its user part.
        /// </summary>
        internal string[] GetUserProperty(string name, NWFilter.FilterType type)
        {
            string[] values;
            if (properties.TryGetValue(name, out values))
                return values;
            if (type == NWFilter.FilterType.Full && properties.TryGetValue(new User(name).UserName, out values))
                return values;
            return null;
        }

        /// <summary>
        /// Reads the file, written in the system's code page as NWCSV writes. Returns false and
        /// keeps the previous contents when the header has no name column and at least one
        /// property; errors reading the file are thrown.
        /// </summary>
        internal bool Reload(string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.Default);
            if (lines.Length < 1)
                return false;
            string[] header = SplitLine(lines[0]);
            if (header.Length < 2 || header[0].Length == 0)
                return false;

            Dictionary<string, string[]> map = new Dictionary<string, string[]>(StringComparer.InvariantCultureIgnoreCase);
            foreach (string line in lines.Skip(1))
            {
                string[] fields = SplitLine(line);
                if (fields[0].Length > 0)
                    map[fields[0]] = fields.Skip(1).ToArray();
            }
            Headers = header.Skip(1).ToList();
            properties = map;
            return true;
        }

        private static string[] SplitLine(string line)
        {
            return line.Split(',').Select(field => field.Trim().Trim('"')).ToArray();
        }
    }
}
