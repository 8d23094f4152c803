/*
 * Reads and writes saved settings, such as a window's position and size, as values of one registry
 * key under the current user, named by the string given to the constructor. The constructor opens
 * the key, creating it when writable is true; if opening fails the object stays closed, and every
 * getter and setter then returns false without throwing. Window rectangles are stored as four
 * DWORDs and, when read back, moved onto a visible monitor by MultiMonitor. Dispose closes the
 * key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace FennoDex
{
    class LastData : IDisposable
    {
        static string KeyHeight = "Height";
        static string KeyWidth = "Width";
        static string KeyX = "X";
        static string KeyY = "Y";
        /// <summary>
        /// Null when the key could not be opened, and after a Name change or Dispose; IsOpen tests
        /// this.
        /// </summary>
        private RegistryKey key;
        private string name;
        private bool disposedValue;

        internal LastData(string name, bool writable = false)
        {
            this.Name = name;
            this.Open(writable);
        }

        private static string GetSubkeyPath(string name)
        {
            // The name becomes a subkey below a fixed application path; a null name makes
            // Path.Combine throw, which Open catches, leaving the object closed.
            return Path.Combine(@"Software\Ixvidex\FennoDex", name);
        }

        private string GetSubkeyPath()
        {
            return GetSubkeyPath(name);
        }

        private bool Open(bool writable)
        {
            try
            {
                if (writable)
                {
                    // CreateSubKey opens for writing and creates a missing key; OpenSubKey opens
                    // read-only and gives null for a missing key, which also leaves IsOpen false.
                    this.key = Registry.CurrentUser.CreateSubKey(this.GetSubkeyPath());
                }
                else
                {
                    this.key = Registry.CurrentUser.OpenSubKey(this.GetSubkeyPath());
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        internal string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Changing the name closes the open key without reopening it, so IsOpen is false
                // afterwards.
                if (null != this.key)
                {
                    this.key.Dispose();
                    this.key = null;
                }
                name = value;
            }
        }

        internal bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(Name);
            }
        }

        internal bool IsOpen
        {
            get
            {
                return null != key;
            }
        }

        private bool GetValue<T>(string name, out T value)
            where T : class
        {
            value = null;
            if (!this.IsOpen)
            {
                return false;
            }

            var raw = this.key.GetValue(name);
            if (null == raw)
            {
                return false;
            }

            // A value of another registry type fails the cast and is treated as absent.
            value = raw as T;
            return (null != value);
        }

        internal bool GetString(string name, out string value)
        {
            return this.GetValue(name, out value);
        }

        internal bool GetStringList(string name, out string[] value)
        {
            return this.GetValue(name, out value);
        }

        /// <summary>
        /// Values other than DWORD go through Convert.ToUInt32; one that won't convert, such as a
        /// negative number or non-numeric text, returns false with value 0.
        /// </summary>
        internal bool GetUInt(string name, out uint value)
        {
            value = 0;
            if (!this.IsOpen)
            {
                return false;
            }

            var raw = this.key.GetValue(name);
            if (null == raw)
            {
                return false;
            }

            try
            {
                // DWORD values come back as int; a negative one, such as a position left of the
                // primary monitor, keeps its bits, as GetPosition casts it back to int.
                value = raw is int ? unchecked((uint)(int)raw) : Convert.ToUInt32(raw);
            }
            catch
            {
                return false;
            }

            return true;
        }

        internal bool GetSize(out Size size)
        {
            uint width;
            uint height;
            if (this.GetUInt(LastData.KeyWidth, out width) &&
                this.GetUInt(LastData.KeyHeight, out height))
            {
                // Both values must be present; a missing one gives Size.Empty and false.
                size = new Size((int)width, (int)height);
                return true;
            }

            size = Size.Empty;
            return false;
        }

        internal bool GetPosition(out Point pos)
        {
            uint x;
            uint y;
            if (this.GetUInt(LastData.KeyX, out x) &&
                this.GetUInt(LastData.KeyY, out y))
            {
                // Casting back to int undoes the bit-for-bit cast in GetUInt, e.g. -100 read as
                // 4294967196 returns to -100.
                pos = new Point((int)x, (int)y);
                return true;
            }

            pos = Point.Empty;
            return false;
        }

        /// <summary>
        /// Position and size must both be present; the rectangle is then moved into a monitor's
        /// working area, and flag 1 selects the strict level, so a window even 1 px past an edge is
        /// moved.
        /// </summary>
        internal bool GetWindowRectangle(out Rectangle rect)
        {
            Point pos;
            Size size;
            if (this.GetPosition(out pos) && this.GetSize(out size))
            {
                rect = new Rectangle(pos, size);
                // SingleScreen  対策
                MultiMonitor.DenkiUIM_AdjustRectMM(ref rect, 1u);
                return true;
            }

            rect = Rectangle.Empty;
            return false;
        }

        private bool SetValue(string name, Object value, RegistryValueKind kind)
        {
            // A closed key or null value is refused before touching the registry; a write error
            // comes back as false.
            if (!this.IsOpen || null == value)
            {
                return false;
            }

            try
            {
                this.key.SetValue(name, value, kind);
            }
            catch
            {
                return false;
            }

            return true;
        }

        internal bool SetMultiString(string name, Object value)
        {
            return this.SetValue(name, value, RegistryValueKind.MultiString);
        }

        internal bool SetString(string name, Object value)
        {
            return this.SetValue(name, value, RegistryValueKind.String);
        }

        internal bool SetDWord(string name, Object value)
        {
            return this.SetValue(name, value, RegistryValueKind.DWord);
        }

        internal bool SetWindowRectangle(Rectangle rect)
        {
            // Written in the order X, Y, Width, Height; && stops at the first failed write,
            // leaving the later values as they were.
            return this.SetDWord(LastData.KeyX, rect.Left) &&
                this.SetDWord(LastData.KeyY, rect.Top) &&
                this.SetDWord(LastData.KeyWidth, rect.Width) &&
                this.SetDWord(LastData.KeyHeight, rect.Height);
        }


        /// <summary>
        /// Deletes every value whose name starts with the prefix, ignoring case; a closed key or
        /// empty prefix returns false. Names are collected first, then deleted, and a failed delete
        /// returns false at once, leaving the rest.
        /// </summary>
        internal bool RemoveValues(string nameStartWith)
        {
            if (!this.IsOpen ||
                string.IsNullOrEmpty(nameStartWith))
            {
                return false;
            }

            List<string> targetNames = new List<string>();
            foreach (var name in this.key.GetValueNames())
            {
                if (name.StartsWith(nameStartWith, StringComparison.InvariantCultureIgnoreCase))
                {
                    targetNames.Add(name);
                }
            }

            foreach (var name in targetNames)
            {
                try
                {
                    // Passing false means a value already gone doesn't throw.
                    this.key.DeleteValue(name, false);
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Closes the key at most once; disposedValue guards repeated calls from Dispose and the
        /// finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (null != this.key)
                {
                    this.key.Dispose();
                    this.key = null;
                }
                this.disposedValue = true;
            }
        }

        ~LastData()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The key is already closed, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }
    }
}
