/*
 * Starts one check-in server process for the whole test run, points the program's XML config at it
 * and makes sure a test user exists. The static constructor runs on first use of TestEnv, before
 * any test builds a DataService. UseEvent then sets the shared PmSys globals for one event and
 * checkpoint, and WatchMessages closes message boxes so tests don't hang. Call, Field and
 * ServerCount reach private members and read counts from the server. Tests run one at a time
 * because they share these statics and the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using ValroZo;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.pmClass;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValroZo.Tests
{
    /// <summary>
    /// One check-in server stand-in for the whole run; the server address
    /// is written to the program's XML config before any DataService exists.
    /// </summary>
    public static class TestEnv
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string ServerUrl;
        public static readonly List<string> Messages = new List<string>();
        private static readonly Process Server;

        static TestEnv()
        {
            // The build output is the working folder, as when the program starts.
            Environment.CurrentDirectory = Bin;
            // Port 0 lets the OS choose a free loopback port; the listener is stopped right away
            // so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "..", "CheckInServer", "CheckInServer.exe") + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            // The empty handler with BeginOutputReadLine keeps reading the redirected output, so
            // the child can't block on a full pipe.
            Server.OutputDataReceived += (s, e) => { };
            Server.BeginOutputReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Server.Kill(); } catch (Exception) { } };
            ServerUrl = "http://127.0.0.1:" + port;
            // Polls up to 100 times, 200 ms apart (about 20 seconds), until the server answers; a
            // WebException means it is not listening yet.
            for (int i = 0; i < 100; i++)
            {
                try { new WebClient().DownloadString(ServerUrl + "/Event/CheckInHelper/TryLogin?code=0&password=0"); break; }
                catch (WebException) { System.Threading.Thread.Sleep(200); }
            }
            File.WriteAllText(SQLiteDBHelper.ConfigPath, "<ServiceConfig><ServiceAddress>" + ServerUrl + "</ServiceAddress></ServiceConfig>");
            Assert.Equal(1, FunMain.GetParaIni());
            PmSys.Phone = "13800000000";
            PmSys.Pwd = "123456";
            // A user is inserted only when missing, so reruns against the same database add no
            // duplicate.
            if (new DataService().QueryUser(PmSys.Phone) == null)
                new DataService().InsertUser(PmSys.Phone, 0, 0, "", PmSys.Pwd);
        }

        /// <summary>
        /// Makes an event current the way SignInControl.InitData does (download when not stored).
        /// </summary>
        public static Event UseEvent(int id, string pointId, bool online = true)
        {
            // Online is forced on so DownloadEventData can reach the server; the requested mode is
            // applied only once the event is loaded.
            PmSys.Online = true;
            PmSys.CurrentTaskId = id;
            var ds = new DataService();
            if (ds.QueryGlobalTaskByTaskId(id) == null)
                Assert.NotNull(ds.DownloadEventData(id));
            PmSys.CurrentEvent = ds.QueryGlobalTaskByTaskId(id);
            // First throws when the event has no checkpoint with this id.
            PmSys.CurrentCheckPoint = PmSys.CurrentEvent.CheckPoints.First(p => p.Id == pointId);
            PmSys.Online = online;
            PmSys.CheckMode = 1;
            return PmSys.CurrentEvent;
        }

        /// <summary>
        /// Closes every message box the code under test opens on this thread and keeps its text.
        /// </summary>
        public static void WatchMessages()
        {
            Messages.Clear();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the matches first, because closing a form changes OpenForms during
                // the loop; the Timer only ticks while this thread pumps messages, for example
                // under a modal box.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
        }

        public static object Call(object target, string method, params object[] args)
        {
            // GetMethod looks up by name only, so an overloaded name throws
            // AmbiguousMatchException; exceptions from the target arrive wrapped in
            // TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static int ServerCount(string query)
        {
            return int.Parse(new WebClient().DownloadString(ServerUrl + "/Event/CheckInHelper/" + query));
        }
    }
}
