// Stand-in for the measuring program (a host program that is not here). A person types part-program
// actions; each one is applied to this program's state and sent, as one tab-separated line, to every
// automation object (ApplicationClass in Automation.cs) connected on 127.0.0.1:<PCDLRN_PORT>.
// Lines that the automation objects send back (message box, stop, cancel) are applied the same way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PCDLRN
{
    public static class Program
    {
        static readonly string Help =
            "Actions: open <program> <part name> <serial number> [probe] | start | end [termination type] | close" + Environment.NewLine +
            "         msgbox <text>  (e.g. msgbox ERROR CE ,S%1 ,TR_FG013,0x14000040 E-Stop) | ok | execerror <text> | quit";

        static readonly object sync = new object();
        static readonly List<StreamWriter> clients = new List<StreamWriter>();
        static string[] active;      // name, part name, serial number, probe, full name
        static bool running;
        static bool messageBoxOpen;

        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, ApplicationClass.Port);
            listener.Start();
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            Console.WriteLine("PCDLRN stand-in on 127.0.0.1:" + ApplicationClass.Port);
            Console.WriteLine(Help);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string error = Apply(line);
                if (error != null) Console.WriteLine(error);
            }
            listener.Stop();
        }

        static void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                NetworkStream stream = client.GetStream();
                StreamWriter writer = new StreamWriter(stream) { AutoFlush = true };
                lock (sync)
                {
                    writer.WriteLine(active == null ? "active" : "active\t" + string.Join("\t", active));
                    clients.Add(writer);
                }
                Console.WriteLine("automation client connected");
                new Thread(() =>
                {
                    StreamReader reader = new StreamReader(stream);
                    try
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            Console.WriteLine("from automation: " + line);
                            string error = Apply(line.Replace('\t', ' '));
                            if (error != null) Console.WriteLine(error);
                        }
                    }
                    catch (IOException) { }
                    lock (sync) clients.Remove(writer);
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>Applies one action; returns why it was refused, or null.</summary>
        static string Apply(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            string rest = line.Trim().Substring(words[0].Length).Trim();
            lock (sync)
            {
                switch (words[0])
                {
                    case "open":
                        if (words.Length < 4) return Help;
                        if (active != null) return "close part program " + active[0] + " first";
                        active = new[] { words[1], words[2], words[3], words.Length > 4 ? words[4] : "", Path.GetFullPath(words[1]) };
                        Send("open\t" + string.Join("\t", active));
                        return null;
                    case "start":
                        if (active == null || running) return "no part program open, or already running";
                        running = true;
                        Send("start");
                        return null;
                    case "end":
                        if (!running) return "no part program running";
                        int termination = 0;
                        if (words.Length > 1 && !int.TryParse(words[1], out termination)) return Help;
                        running = false;
                        Send("end\t" + termination);
                        return null;
                    case "close":
                        if (active == null) return "no part program open";
                        if (running) Apply("end");
                        active = null;
                        Send("close");
                        return null;
                    case "msgbox":
                        if (rest.Length == 0) return Help;
                        messageBoxOpen = true;
                        Send("msgbox\t" + rest);
                        return null;
                    case "ok":
                        if (!messageBoxOpen) return "no message box open";
                        messageBoxOpen = false;
                        Send("msgclose\t1");
                        return null;
                    case "execerror":
                        if (!running || rest.Length == 0) return "no part program running, or no text";
                        Send("execerror\t" + rest);
                        return null;
                    default:
                        return Help;
                }
            }
        }

        static void Send(string message)
        {
            Console.WriteLine("> " + message.Replace('\t', ' ') + "  (" + clients.Count + " automation client(s))");
            foreach (StreamWriter writer in clients.ToArray())
            {
                try { writer.WriteLine(message); }
                catch (IOException) { clients.Remove(writer); }
                catch (ObjectDisposedException) { clients.Remove(writer); }
            }
        }
    }
}
