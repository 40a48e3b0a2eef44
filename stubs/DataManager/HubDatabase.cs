// STAND-IN part of the DataManager replacement (see DataManager.cs): Hub.db kept with SQLite.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// Every reading and every saved event, by machine; sensor types are numbered as the wrapper's
/// Collection_Type (4 accelerometer … 9 system status).
/// </summary>
class HubDatabase : IDisposable
{
    readonly SqliteConnection m_connection;
    readonly object m_lock = new object();

    public HubDatabase(string path)
    {
        m_connection = new SqliteConnection("Data Source=" + path);
        m_connection.Open();
        Execute("CREATE TABLE IF NOT EXISTS sensor_data (id INTEGER PRIMARY KEY AUTOINCREMENT, machine_id TEXT, sensor_type INTEGER, sensor_id INTEGER, " +
                "timestamp TEXT, value REAL, x REAL, y REAL, z REAL, status INTEGER)");
        Execute("CREATE INDEX IF NOT EXISTS sensor_data_index ON sensor_data (sensor_type, sensor_id, timestamp)");
        Execute("CREATE TABLE IF NOT EXISTS events (id INTEGER PRIMARY KEY AUTOINCREMENT, machine_id TEXT, event_id INTEGER, description TEXT, " +
                "timestamp TEXT, param0 TEXT, param1 TEXT, param2 TEXT, param3 TEXT)");
    }

    int Execute(string sql, params object[] values)
    {
        lock (m_lock)
        {
            using (SqliteCommand command = Command(sql, values))
                return command.ExecuteNonQuery();
        }
    }

    /// <summary>Values bind to @p0, @p1, … in order.</summary>
    SqliteCommand Command(string sql, object[] values)
    {
        SqliteCommand command = new SqliteCommand(sql, m_connection);
        for (int i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        return command;
    }

    List<object[]> Query(string sql, params object[] values)
    {
        List<object[]> rows = new List<object[]>();
        lock (m_lock)
        {
            using (SqliteCommand command = Command(sql, values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
        }
        return rows;
    }

    public void AddReading(string machineId, HubReading r)
    {
        Execute("INSERT INTO sensor_data (machine_id, sensor_type, sensor_id, timestamp, value, x, y, z, status) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
            machineId, r.SensorType, r.SensorId, r.Timestamp, r.Value, r.X, r.Y, r.Z, r.Status);
    }

    public void AddEvent(string machineId, DataManager.PulseEvent e)
    {
        Execute("INSERT INTO events (machine_id, event_id, description, timestamp, param0, param1, param2, param3) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
            machineId, e.event_id, e.event_description, e.timestamp, e.param0, e.param1, e.param2, e.param3);
    }

    /// <summary>Events of a machine, oldest first; an empty start or end leaves that side open.</summary>
    public List<DataManager.PulseEvent> GetEvents(string machineId, string start, string end)
    {
        List<DataManager.PulseEvent> events = new List<DataManager.PulseEvent>();
        foreach (object[] row in Query("SELECT event_id, description, timestamp, param0, param1, param2, param3 FROM events WHERE machine_id = @p0 " +
                                       "AND (@p1 = '' OR timestamp >= @p1) AND (@p2 = '' OR timestamp <= @p2) ORDER BY timestamp, id", machineId, start ?? "", end ?? ""))
        {
            events.Add(new DataManager.PulseEvent
            {
                event_id = Convert.ToInt32(row[0]), event_description = row[1] as string, timestamp = row[2] as string,
                param0 = row[3] as string, param1 = row[4] as string, param2 = row[5] as string, param3 = row[6] as string
            });
        }
        return events;
    }

    /// <summary>
    /// Readings of one sensor, oldest first, averaged over buckets of the given seconds (0 gives
    /// every row). Each row is the bucket's first time stamp, then value, or x, y, z and vector for
    /// accelerometers.
    /// </summary>
    public List<DataManager.HistorySample> GetHistory(string machineId, int sensorType, uint sensorId, string start, string end, int bucketSeconds, bool accel)
    {
        string bucket = bucketSeconds > 0 ? "CAST(strftime('%s', timestamp) AS INTEGER) / @p5" : "id";
        List<DataManager.HistorySample> samples = new List<DataManager.HistorySample>();
        foreach (object[] row in Query("SELECT MIN(timestamp), AVG(value), AVG(x), AVG(y), AVG(z) FROM sensor_data WHERE machine_id = @p0 AND sensor_type = @p1 AND sensor_id = @p2 " +
                                       "AND (@p3 = '' OR timestamp >= @p3) AND (@p4 = '' OR timestamp <= @p4) GROUP BY " + bucket + " ORDER BY MIN(timestamp)",
                                       machineId, sensorType, (long)sensorId, start ?? "", end ?? "", Math.Max(bucketSeconds, 1)))
        {
            double value = Convert.ToDouble(row[1]);
            samples.Add(new DataManager.HistorySample
            {
                timestamp = row[0] as string,
                values = accel ? new[] { Convert.ToDouble(row[2]), Convert.ToDouble(row[3]), Convert.ToDouble(row[4]), value } : new[] { value }
            });
        }
        return samples;
    }

    /// <summary>Keeps one reading a minute of the sensor before the date; returns the rows dropped.</summary>
    public int Thin(int sensorType, uint sensorId, string date)
    {
        return Execute("DELETE FROM sensor_data WHERE sensor_type = @p0 AND sensor_id = @p1 AND timestamp < @p2 AND id NOT IN " +
                       "(SELECT MIN(id) FROM sensor_data WHERE sensor_type = @p0 AND sensor_id = @p1 AND timestamp < @p2 GROUP BY substr(timestamp, 1, 16))",
                       sensorType, (long)sensorId, date);
    }

    /// <summary>Drops every reading of the sensor before the date; returns the rows dropped.</summary>
    public int Empty(int sensorType, uint sensorId, string date)
    {
        return Execute("DELETE FROM sensor_data WHERE sensor_type = @p0 AND sensor_id = @p1 AND timestamp < @p2", sensorType, (long)sensorId, date);
    }

    public void Dispose()
    {
        lock (m_lock)
            m_connection.Dispose();
    }
}
