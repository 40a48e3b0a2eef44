// STAND-IN for the sensor hub device (a USB board that can't be had here). It stands on whatever
// COM port number the service connects to, sends a reading line for each sensor at the rate it
// was set, with the values a person writes in the hub readings file (format: hub_readings.txt
// beside this library), answers the firmware commands the service sends and sets the status bits
// from the thresholds it was given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

/// <summary>One parsed reading line: S,type,id,status,value[,x,y,z].</summary>
class HubReading
{
    public int SensorType;
    public uint SensorId;
    public int Status;
    public double Value, X, Y, Z;
    public string Timestamp;

    public static HubReading Parse(string line, string timestamp)
    {
        string[] f = line.Split(',');
        HubReading r = new HubReading { SensorType = int.Parse(f[1]), SensorId = uint.Parse(f[2]), Status = int.Parse(f[3]), Timestamp = timestamp };
        r.Value = double.Parse(f[4], CultureInfo.InvariantCulture);
        if (f.Length > 7)
        {
            r.X = double.Parse(f[5], CultureInfo.InvariantCulture);
            r.Y = double.Parse(f[6], CultureInfo.InvariantCulture);
            r.Z = double.Parse(f[7], CultureInfo.InvariantCulture);
        }
        return r;
    }
}

class HubDevice : IDisposable
{
    /// <summary>
    /// A fixed text answers every V command, whatever the board would report.
    /// </summary>
    public const string Version = "PULSE-HUB-STANDIN 1.0";

    // Status bits as the service decodes them
    const int WARNING = 1, CRITICAL = 2, RUNNING = 4, DISCONNECTED = 8, HIGH_WARNING = 16, LOW_WARNING = 32, HIGH_CRITICAL = 64, LOW_CRITICAL = 128, SWING_1H = 256, SWING_24H = 512;
    const int I2C_WARNING = 16, I2C_CRITICAL = 32, I2C_LOCKUP = 64;

    /// <summary>One sensor of the hub: its file key, line numbering, thresholds and rate.</summary>
    class Sensor
    {
        public string Key;
        public int Type;
        public uint Id;
        public double WarningHigh = double.NaN, WarningLow = double.NaN, CriticalHigh = double.NaN, CriticalLow = double.NaN, Swing1h = double.NaN, Swing24h = double.NaN;
        public int RateMs = 1000;
        public double ClearMs;
        public DateTime Due;
        public double[] Offset = new double[3];
        public int Latched;
        public DateTime LatchedUntil;
        public List<KeyValuePair<DateTime, double>> Past = new List<KeyValuePair<DateTime, double>>();
    }

    readonly string m_readingsPath;
    readonly Action<string> m_send;
    readonly Sensor m_temp = new Sensor { Key = "temperature", Type = 6 };
    readonly Sensor m_humidity = new Sensor { Key = "humidity", Type = 5 };
    readonly Sensor m_pressure = new Sensor { Key = "pressure", Type = 7 };
    readonly Sensor m_light = new Sensor { Key = "luminance", Type = 8 };
    readonly Sensor m_accelRam = new Sensor { Key = "accel_ram", Type = 4, Id = 0 };
    readonly Sensor m_accelBase = new Sensor { Key = "accel_base", Type = 4, Id = 1 };
    readonly Sensor m_system = new Sensor { Key = "system", Type = 9 };
    readonly Sensor[] m_sensors;
    double m_idleLevel = double.NaN, m_idleTimeoutSeconds;
    DateTime m_lastRunning = DateTime.MinValue;
    readonly Thread m_thread;
    volatile bool m_running = true;
    readonly object m_lock = new object();

    /// <summary>The hub's USB controller as the service's USB detection knows it.</summary>
    const string UsbDeviceId = @"USB\VID_1D6B&PID_0104\PULSEHUB";

    /// <summary>Starts the hub on the port; send receives each line the hub writes.</summary>
    public HubDevice(int comPort, string readingsPath, Action<string> send)
    {
        m_readingsPath = readingsPath;
        m_send = send;
        m_sensors = new[] { m_temp, m_humidity, m_pressure, m_light, m_accelRam, m_accelBase, m_system };
        m_thread = new Thread(Run) { IsBackground = true, Name = "Hub stand-in COM" + comPort };
        m_thread.Start();
    }

    void Run()
    {
        while (m_running)
        {
            lock (m_lock)
            {
                DateTime now = DateTime.Now;
                Dictionary<string, string> file = null;
                foreach (Sensor s in m_sensors)
                {
                    if (now < s.Due) continue;
                    s.Due = now.AddMilliseconds(s == m_system ? 1000 : Math.Max(s.RateMs, 100));
                    if (file == null) file = ReadFile();
                    m_send(Reading(s, file, now));
                }
            }
            Thread.Sleep(50);
        }
    }

    /// <summary>
    /// The readings come from the hand-written readings file, read again on each pass that has a
    /// sensor due, not from real sensors. A missing file gives no values, so every sensor except
    /// the system one reports only the disconnected bit.
    /// </summary>
    Dictionary<string, string> ReadFile()
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        try
        {
            foreach (string line in File.ReadAllLines(m_readingsPath))
            {
                string l = line.Trim();
                int eq = l.IndexOf('=');
                if (l.StartsWith("#") || eq < 0) continue;
                values[l.Substring(0, eq).Trim()] = l.Substring(eq + 1).Trim();
            }
        }
        catch (IOException) { }
        return values;
    }

    static double[] Numbers(string text)
    {
        try { return text.Split(',').Select(t => double.Parse(t.Trim(), CultureInfo.InvariantCulture)).ToArray(); }
        catch (FormatException) { return null; }
    }

    string Reading(Sensor s, Dictionary<string, string> file, DateTime now)
    {
        string text;
        double[] v = file.TryGetValue(s.Key, out text) ? Numbers(text) : null;
        if (s == m_system)
            return string.Format("S,9,0,{0},0", SystemStatus(v == null ? 0 : (int)v[0], now));
        if (v == null)
            return string.Format("S,{0},{1},{2},0", s.Type, s.Id, DISCONNECTED);
        if (s.Type == 4)
        {
            double x = v[0] - s.Offset[0], y = (v.Length > 1 ? v[1] : 0) - s.Offset[1], z = (v.Length > 2 ? v[2] : 0) - s.Offset[2];
            double vector = Math.Sqrt(x * x + y * y + z * z);
            if (s == m_accelBase && vector > m_idleLevel) m_lastRunning = now;
            return string.Format(CultureInfo.InvariantCulture, "S,4,{0},{1},{2},{3},{4},{5}", s.Id, AccelStatus(s, vector, now), vector, x, y, z);
        }
        return string.Format(CultureInfo.InvariantCulture, "S,{0},0,{1},{2}", s.Type, LevelStatus(s, v[0], now), v[0]);
    }

    static int LevelStatus(Sensor s, double value, DateTime now)
    {
        int status = 0;
        if (value >= s.CriticalHigh) status = CRITICAL | HIGH_CRITICAL;
        else if (value <= s.CriticalLow) status = CRITICAL | LOW_CRITICAL;
        else if (value >= s.WarningHigh) status = WARNING | HIGH_WARNING;
        else if (value <= s.WarningLow) status = WARNING | LOW_WARNING;

        if (!double.IsNaN(s.Swing1h) || !double.IsNaN(s.Swing24h))
        {
            s.Past.Add(new KeyValuePair<DateTime, double>(now, value));
            s.Past.RemoveAll(p => p.Key < now.AddHours(-24));
            if (Swing(s.Past, now.AddHours(-1)) > s.Swing1h) status |= CRITICAL | SWING_1H;
            if (Swing(s.Past, now.AddHours(-24)) > s.Swing24h) status |= CRITICAL | SWING_24H;
        }
        return status;
    }

    static double Swing(List<KeyValuePair<DateTime, double>> past, DateTime since)
    {
        double[] values = past.Where(p => p.Key >= since).Select(p => p.Value).ToArray();
        return values.Max() - values.Min();
    }

    /// <summary>The crash sensor holds a critical reading until its clear time has passed or CLRE.</summary>
    int AccelStatus(Sensor s, double vector, DateTime now)
    {
        int status = vector >= s.CriticalHigh ? CRITICAL : vector >= s.WarningHigh ? WARNING : 0;
        if (s == m_accelRam)
        {
            if (status == CRITICAL) { s.Latched = CRITICAL; s.LatchedUntil = now.AddMilliseconds(s.ClearMs); }
            else if (s.Latched != 0 && now < s.LatchedUntil) status = s.Latched;
            else s.Latched = 0;
        }
        return status;
    }

    int SystemStatus(int extra, DateTime now)
    {
        int status = extra & (I2C_WARNING | I2C_CRITICAL | I2C_LOCKUP);
        if ((status & I2C_WARNING) != 0) status |= WARNING;
        if ((status & (I2C_CRITICAL | I2C_LOCKUP)) != 0) status |= CRITICAL;
        if (now <= m_lastRunning.AddSeconds(m_idleTimeoutSeconds)) status |= RUNNING;
        return status;
    }

    /// <summary>Takes one firmware command line, as the serial port would.</summary>
    public void Write(string command)
    {
        string[] f = command.Trim().Split(',');
        double[] n = f.Skip(1).Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
        lock (m_lock)
        {
            switch (f[0])
            {
                case "V": m_send("V," + Version); break;
                case "IDLE": m_idleLevel = n[0]; m_idleTimeoutSeconds = n[1]; break;
                case "T0": SetLevels(m_temp, n[0], n[1], n[2], n[3], n[6]); m_temp.Swing1h = n[4]; m_temp.Swing24h = n[5]; break;
                case "H0": SetLevels(m_humidity, n[0], n[1], n[2], n[3], n[4]); break;
                case "P0": SetLevels(m_pressure, n[0], n[1], n[2], n[3], n[4]); break;
                case "L0": SetLevels(m_light, n[0], n[1], n[2], n[3], n[4]); break;
                // G0: warning, critical, clear time (ms), rate (ms), a time in minutes
                case "G0": SetLevels(m_accelRam, n[0], double.NaN, n[1], double.NaN, n[3]); m_accelRam.ClearMs = n[2]; break;
                case "G1": m_accelBase.WarningHigh = n[0]; m_accelBase.CriticalHigh = n[1]; break;
                case "SLDR": case "RNGF": break; // no reading depends on them
                case "TARE": Tare(); break;
                case "CLRE": foreach (Sensor s in m_sensors) { s.Latched = 0; s.Past.Clear(); } break;
                case "REBOOT": Reboot(); break;
            }
        }
    }

    static void SetLevels(Sensor s, double warningHigh, double warningLow, double criticalHigh, double criticalLow, double rateMs)
    {
        s.WarningHigh = warningHigh; s.WarningLow = warningLow; s.CriticalHigh = criticalHigh; s.CriticalLow = criticalLow;
        if (rateMs > 0) s.RateMs = (int)rateMs;
    }

    /// <summary>Takes the accelerometers' present readings as their zero.</summary>
    void Tare()
    {
        Dictionary<string, string> file = ReadFile();
        foreach (Sensor s in new[] { m_accelRam, m_accelBase })
        {
            string text;
            double[] v = file.TryGetValue(s.Key, out text) ? Numbers(text) : null;
            if (v != null)
                for (int i = 0; i < 3; i++) s.Offset[i] = i < v.Length ? v[i] : 0;
        }
    }

    /// <summary>
    /// Starts again with no settings, as a hub does after power-up; meanwhile it leaves the USB bus
    /// for a few seconds, so the service reconnects and sends its settings again.
    /// </summary>
    void Reboot()
    {
        // Unlike a powered-down board, nothing here really leaves the bus. The removal and, three
        // seconds later, the arrival are only announced as USB events, while the settings are
        // reset in memory and sending pauses for two seconds.
        System.Management.UsbBus.Announce("__InstanceDeletionEvent", UsbDeviceId, "USB Composite Device");
        new Thread(() => { Thread.Sleep(3000); System.Management.UsbBus.Announce("__InstanceCreationEvent", UsbDeviceId, "USB Composite Device"); }) { IsBackground = true }.Start();
        foreach (Sensor s in m_sensors)
        {
            s.WarningHigh = s.WarningLow = s.CriticalHigh = s.CriticalLow = s.Swing1h = s.Swing24h = double.NaN;
            s.ClearMs = 0; s.RateMs = 1000; s.Offset = new double[3]; s.Latched = 0; s.Past.Clear(); s.Due = DateTime.Now.AddSeconds(2);
        }
        m_idleLevel = double.NaN;
    }

    public void Dispose()
    {
        m_running = false;
        m_thread.Join(1000);
    }
}
