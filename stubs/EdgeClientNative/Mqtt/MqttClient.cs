// Part of the stand-in for the native edge-client library (stubs/EdgeClientNative).
// A small MQTT 3.1.1 client written from the specification: TCP connect with a clean session,
// QoS 0 publish (optionally retained), QoS 0 subscribe, keep-alive pings, and a
// background reader thread that hands every received PUBLISH to MessageReceived.
// No TLS, no authentication, no QoS 1 or 2, no automatic reconnect.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EdgeClientNative.Mqtt
{
    public sealed class MqttClient : IDisposable
    {
        private const int AckTimeoutMs = 10000;
        private const int MaxRemainingLength = 268435455;

        private readonly string m_Host;
        private readonly int m_Port;
        private readonly string m_ClientId;
        private readonly object m_WriteLock = new object();
        private readonly object m_StateLock = new object();
        private readonly Dictionary<ushort, PendingAck> m_Pending = new Dictionary<ushort, PendingAck>();

        private TcpClient m_Tcp;
        private NetworkStream m_Stream;
        private Timer m_KeepAliveTimer;
        private volatile bool m_Connected;
        private int m_LastReceived;
        private int m_KeepAliveMs;
        private ushort m_LastPacketId;

        public MqttClient(string host, int port, string clientId)
        {
            m_Host = host;
            m_Port = port;
            m_ClientId = clientId ?? "";
        }

        /// <summary>Raised on the reader thread for each PUBLISH received (topic, payload).</summary>
        public event Action<string, byte[]> MessageReceived;

        /// <summary>Raised once when the connection drops or is closed.</summary>
        public event Action Disconnected;

        public bool IsConnected => m_Connected;

        /// <summary>TCP connect, CONNECT with a clean session, then wait for CONNACK.</summary>
        public void Connect(ushort keepAliveSeconds = 30)
        {
            lock (m_StateLock)
            {
                if (m_Connected) throw new InvalidOperationException("MQTT client is already connected.");

                var tcp = new TcpClient { NoDelay = true };
                try
                {
                    tcp.Connect(m_Host, m_Port);
                    var stream = tcp.GetStream();
                    var flagsAndKeepAlive = new byte[] { 4, 0x02, (byte)(keepAliveSeconds >> 8), (byte)keepAliveSeconds };
                    var packet = BuildPacket(0x10, EncodeString("MQTT"), flagsAndKeepAlive, EncodeString(m_ClientId));
                    stream.Write(packet, 0, packet.Length);

                    stream.ReadTimeout = AckTimeoutMs;
                    byte header = ReadExactly(stream, 1)[0];
                    byte[] body = ReadExactly(stream, ReadRemainingLength(stream));
                    if ((header & 0xF0) != 0x20 || body.Length != 2)
                    {
                        throw new IOException("MQTT broker did not answer CONNECT with CONNACK.");
                    }
                    if (body[1] != 0)
                    {
                        throw new InvalidOperationException("MQTT broker refused the connection, return code " + body[1] + ".");
                    }
                    stream.ReadTimeout = Timeout.Infinite;

                    m_Tcp = tcp;
                    m_Stream = stream;
                }
                catch (Exception ex)
                {
                    tcp.Close();
                    if (ex is SocketException)
                    {
                        throw new IOException("Cannot connect to MQTT broker " + m_Host + ":" + m_Port + ": " + ex.Message, ex);
                    }
                    throw;
                }

                m_LastReceived = Environment.TickCount;
                m_Connected = true;
                new Thread(ReadLoop) { IsBackground = true, Name = "MQTT reader " + m_ClientId }.Start(tcp);
                if (keepAliveSeconds > 0)
                {
                    m_KeepAliveMs = keepAliveSeconds * 1000;
                    m_KeepAliveTimer = new Timer(OnKeepAlive, tcp, m_KeepAliveMs / 2, m_KeepAliveMs / 2);
                }
            }
        }

        /// <summary>QoS 0 publish.</summary>
        public void Publish(string topic, byte[] payload, bool retain)
        {
            Send(BuildPacket((byte)(retain ? 0x31 : 0x30), EncodeString(topic), payload ?? new byte[0]));
        }

        /// <summary>QoS 0 subscription; waits for SUBACK (so not to be called from a MessageReceived handler).</summary>
        public void Subscribe(string topicFilter)
        {
            byte[] result = SendAndWait(0x82, EncodeString(topicFilter), new byte[] { 0 });
            if (result.Length < 3 || result[2] == 0x80)
            {
                throw new InvalidOperationException("MQTT broker refused the subscription to '" + topicFilter + "'.");
            }
        }

        /// <summary>Sends DISCONNECT and closes the connection; idempotent.</summary>
        public void Dispose()
        {
            if (m_Connected)
            {
                try
                {
                    Send(new byte[] { 0xE0, 0x00 });
                }
                catch (Exception)
                {
                    // The connection is going away anyway.
                }
            }
            Close(m_Tcp);
        }

        /// <summary>Sends a packet with a fresh packet identifier before the fields, and waits for its acknowledgement.</summary>
        private byte[] SendAndWait(byte type, params byte[][] fields)
        {
            var pending = new PendingAck();
            ushort id;
            lock (m_Pending)
            {
                do
                {
                    id = ++m_LastPacketId;
                } while (id == 0 || m_Pending.ContainsKey(id));
                m_Pending[id] = pending;
            }
            try
            {
                var parts = new List<byte[]> { new[] { (byte)(id >> 8), (byte)id } };
                parts.AddRange(fields);
                Send(BuildPacket(type, parts.ToArray()));
                if (!pending.Done.WaitOne(AckTimeoutMs))
                {
                    throw new IOException("MQTT broker did not acknowledge packet type 0x" + type.ToString("X2") + " in time.");
                }
                if (pending.Body == null) throw new IOException("MQTT connection closed while waiting for an acknowledgement.");
                return pending.Body;
            }
            finally
            {
                lock (m_Pending)
                {
                    m_Pending.Remove(id);
                }
            }
        }

        private void Send(byte[] packet)
        {
            var tcp = m_Tcp;
            var stream = m_Stream;
            if (!m_Connected || tcp == null || stream == null) throw new InvalidOperationException("MQTT client is not connected.");
            try
            {
                lock (m_WriteLock)
                {
                    stream.Write(packet, 0, packet.Length);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException)
            {
                Close(tcp);
                throw new IOException("MQTT connection lost while sending.", ex);
            }
        }

        private void ReadLoop(object state)
        {
            var tcp = (TcpClient)state;
            var stream = tcp.GetStream();
            try
            {
                while (true)
                {
                    byte header = ReadExactly(stream, 1)[0];
                    byte[] body = ReadExactly(stream, ReadRemainingLength(stream));
                    m_LastReceived = Environment.TickCount;
                    switch (header >> 4)
                    {
                        case 3: // PUBLISH, at QoS 0 as subscribed: no packet identifier
                            int topicLength = (body[0] << 8) | body[1];
                            string topic = Encoding.UTF8.GetString(body, 2, topicLength);
                            int offset = 2 + topicLength;
                            var payload = new byte[body.Length - offset];
                            Buffer.BlockCopy(body, offset, payload, 0, payload.Length);
                            MessageReceived?.Invoke(topic, payload);
                            break;
                        case 9: // SUBACK
                            PendingAck pending;
                            lock (m_Pending)
                            {
                                m_Pending.TryGetValue((ushort)((body[0] << 8) | body[1]), out pending);
                            }
                            if (pending != null)
                            {
                                pending.Body = body;
                                pending.Done.Set();
                            }
                            break;
                        default: // PINGRESP and anything else: only proves the link is alive
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // Connection dropped or a handler failed: the connection ends either way.
            }
            Close(tcp);
        }

        private void OnKeepAlive(object state)
        {
            if (unchecked(Environment.TickCount - m_LastReceived) > m_KeepAliveMs * 3 / 2)
            {
                Close((TcpClient)state); // No answer from the broker for 1.5 keep-alive periods.
                return;
            }
            try
            {
                Send(new byte[] { 0xC0, 0x00 }); // PINGREQ
            }
            catch (Exception)
            {
                // Send already closed the connection.
            }
        }

        private void Close(TcpClient tcp)
        {
            lock (m_StateLock)
            {
                if (tcp == null || tcp != m_Tcp) return; // already closed, or an older connection
                m_Connected = false;
                m_KeepAliveTimer?.Dispose();
                m_KeepAliveTimer = null;
                m_Tcp.Close();
                m_Tcp = null;
                m_Stream = null;
            }
            lock (m_Pending)
            {
                foreach (var pending in m_Pending.Values)
                {
                    pending.Done.Set();
                }
            }
            Disconnected?.Invoke();
        }

        private static byte[] BuildPacket(byte header, params byte[][] parts)
        {
            int length = parts.Sum(part => part.Length);
            if (length > MaxRemainingLength) throw new ArgumentException("MQTT packet exceeds the maximum size.");
            var packet = new List<byte>(length + 5) { header };
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                packet.Add(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            foreach (var part in parts)
            {
                packet.AddRange(part);
            }
            return packet.ToArray();
        }

        private static byte[] EncodeString(string value)
        {
            byte[] text = Encoding.UTF8.GetBytes(value);
            if (text.Length > 65535) throw new ArgumentException("MQTT string longer than 65535 bytes.");
            var result = new byte[text.Length + 2];
            result[0] = (byte)(text.Length >> 8);
            result[1] = (byte)text.Length;
            Buffer.BlockCopy(text, 0, result, 2, text.Length);
            return result;
        }

        private static int ReadRemainingLength(Stream stream)
        {
            int value = 0;
            for (int shift = 0; shift < 28; shift += 7)
            {
                byte digit = ReadExactly(stream, 1)[0];
                value |= (digit & 0x7F) << shift;
                if ((digit & 0x80) == 0) return value;
            }
            throw new IOException("Malformed MQTT remaining length.");
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new IOException("MQTT connection closed by the broker.");
                read += n;
            }
            return buffer;
        }

        private sealed class PendingAck
        {
            public byte[] Body;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
        }
    }
}
