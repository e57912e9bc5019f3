// Plain stand-in for the CommonLogger library (outside code): not the real thing, just a small
// thread-safe file logger writing "<folder>/<name>_yyyyMMdd.log" under the working folder.
using System;
using System.IO;

namespace CommonLogger
{
    public enum Level { DEBUG, INFO, WARN, ERROR }

    public class Logger
    {
        public static readonly Logger Instance = new Logger();
        static readonly object Sync = new object();
        string _folder = "LOG", _name = "ValroZo";
        Level _level = Level.DEBUG;

        public void IniLogger(Level level, string folder, string name)
        {
            lock (Sync) { _level = level; _folder = folder; _name = name; }
        }

        public static void INFO(string module, string method, string message, string extra = "")
        {
            if (Instance._level > Level.INFO) return;
            try
            {
                lock (Sync)
                {
                    Directory.CreateDirectory(Instance._folder);
                    var now = DateTime.Now;
                    File.AppendAllText(Path.Combine(Instance._folder, Instance._name + "_" + now.ToString("yyyyMMdd") + ".log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2} {3} {4}{5}", now, module, method, message, extra, Environment.NewLine));
                }
            }
            catch { } // a logging failure must never stop the app
        }
    }
}
