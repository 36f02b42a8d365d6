/*
 * Frames raw bytes from a serial port or TCP socket into packets laid out as STX (0x02), a length
 * byte, a command byte, data, an XOR checksum and ETX (0x03), and raises ReceivedPacket for each
 * valid one. Receive-side code (the serial DataReceived handler, or a TCP polling thread) pushes
 * raw chunks into gComQueue. A consumer thread moves them into gComBuffer, drops bytes until it
 * finds STX, checks length, ETX and checksum, and passes complete frames to ParsePacket. Connect
 * must run before sending or receiving, because it opens the transport and restarts the consumer.
 * The senders build frames with generatePacket, which uses the layout the parser checks.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using Rennerex.Devices;
using static Rennerex.Devices.DnILogger;
using System.Threading;
using System.Text;

namespace Rennerex.Devices
{
    public class BufferPacketParser : IDisposable
    {
        /// <summary>
        /// Chooses which transport every send, receive and disconnect branch uses; only the
        /// constructor sets it.
        /// </summary>
        internal ConnectionType e_ConnectionType;
        internal SerialPort serialport;
        internal TcpClient tcpClient;
        internal Socket sock;
        /// <summary>
        /// Set by the constructor for TCP only; Connect dials these each time it runs.
        /// </summary>
        private string tcp_hostname;
        private int tcp_port;

        /// <summary>
        /// Raw chunks waiting for the consumer. They are written from the serial event thread or
        /// the TCP receiver thread and drained by the consumer, so every access holds
        /// gComQueueLock.
        /// </summary>
        private Queue<byte[]> gComQueue = new Queue<byte[]>();
        private object gComQueueLock = new object();
        private byte[] buffer = new byte[1000000];

        public bool isConnected { get; set; }

        /// <summary>
        /// Loop flag for the TCP receiver thread; Disconnect clears it and then joins the thread.
        /// </summary>
        private bool data_receiver_running;
        private Thread data_receiver_thread;

        /// <summary>
        /// Unparsed bytes always sit compacted at index 0, and gDatalength counts how many are
        /// valid; every removal shifts the rest down to index 0.
        /// </summary>
        private object gComBuffer_Lock = new object();
        private int gDatalength;
        private byte[] gComBuffer = new byte[409600];

        public enum ConnectionType
        {
            SerialPort,
            TCP

        }

        public delegate void ReceivedPacketEventHandler(object sender, PacketEventArgs e);
        /// <summary>
        /// Raised on the consumer thread, once per frame that passes every check.
        /// </summary>
        public event ReceivedPacketEventHandler ReceivedPacket;

        public delegate void LogMessageHandler(object sender, string s);
        public event LogMessageHandler LogMessage;

        public delegate void RawDataPoster(object sender, string s);
        /// <summary>
        /// Receives hex dumps of consumed or discarded bytes, prefixed with a tag such as "[etx]"
        /// or "[cs]" that names the check that dropped them.
        /// </summary>
        public event RawDataPoster RawDataPost;

        public delegate void ExceptionCaughtDelegate(object sender, Exception ex);
        /// <summary>
        /// The receiver and consumer threads report exceptions here instead of throwing; a thread
        /// whose loop throws ends after reporting.
        /// </summary>
        public event ExceptionCaughtDelegate ExceptionCaught;
        
        private Thread consumer_thread;
        protected int latest_seq = 0xFF;
        /// <summary>
        /// Loop flag for the consumer thread; start_consumer sets it and stop_consumer clears it.
        /// </summary>
        private bool cont_loop = true;

        /// <summary>
        /// The last two arguments are a port name and baud rate for SerialPort, or a host name and
        /// port for TCP. Nothing is opened or connected until Connect.
        /// </summary>
        public BufferPacketParser(ConnectionType connectType, string hostname_portname, int port_baudrate)
        {
            try
            {

                isConnected = false;

                e_ConnectionType = connectType;

                if (connectType == ConnectionType.SerialPort)
                {
                    serialport = new SerialPort();
                    serialport.PortName = hostname_portname;
                    serialport.BaudRate = port_baudrate;

                }

                else if (connectType == ConnectionType.TCP)
                {
                    tcp_hostname = hostname_portname;
                    tcp_port = port_baudrate;
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces the port object. It only takes effect if called before Connect, because Connect
        /// opens and subscribes to whatever serialport holds at that moment.
        /// </summary>
        public void SetSerial(SerialPort s)
        {
            serialport = s;
        }

		public void Connect()
        {
            try
            {


                if (e_ConnectionType == ConnectionType.SerialPort)
                {
                    // The port is opened before the handlers are attached. The handlers read
                    // bytes, so the ASCII encoding matters only to text-based port calls.
                    serialport.Open();
                    isConnected = true;
                    serialport.Encoding = Encoding.ASCII;
                    serialport.DataReceived += new SerialDataReceivedEventHandler(serialport_DataReceived);
                    serialport.ErrorReceived += new SerialErrorReceivedEventHandler(serialport_ErrorReceived);
                }
                else
                {

                    // A previous client that is still connected has its stream closed before a new
                    // client replaces it.
                    if ((tcpClient != null) && (tcpClient.Connected))
                    {
                        tcpClient.GetStream().Close();
                        sock = tcpClient.Client;
                        isConnected = false;
                    }

                    tcpClient = new TcpClient();
                    tcpClient.Connect(tcp_hostname, tcp_port);
                    sock = tcpClient.Client;
                    isConnected = true;

                    data_receiver_running = true;
                    data_receiver_thread = new Thread(tcpclient_rawData_receiver);
                    data_receiver_thread.Name = "Data Receiver";
                    // As a background thread, the receiver does not keep the process alive on
                    // exit.
                    data_receiver_thread.IsBackground = true;
                    data_receiver_thread.Start();

                }

                // Stopping first means a repeated Connect does not leave two consumers draining
                // the same queue.
                stop_consumer();
                start_consumer();
            }
            catch (Exception)
            {
                throw;
            }


           
        }

        /// <summary>
        /// Serial line errors only go to the console; they do not reach ExceptionCaught.
        /// </summary>
        void serialport_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            Console.WriteLine(e.ToString());
        }

        public void Disconnect()
        {
            if (e_ConnectionType == ConnectionType.SerialPort)
            {
                if (data_receiver_thread != null && data_receiver_thread.IsAlive)
                {
                    serialport.Close();
                    data_receiver_thread.Join();
                }
                else if (serialport != null)
                {
                    serialport.Close();
                }
            }
            else
            {
                // Clearing the flag lets the receiver loop exit within one 100 ms idle sleep.
                // Joining it before closing the client means no Receive is still running when the
                // socket closes.
                if (data_receiver_thread != null && data_receiver_thread.IsAlive)
                {
                    data_receiver_running = false;
                    data_receiver_thread.Join();
                }

                if (tcpClient != null)
                {
                    if (tcpClient.Connected)
                        tcpClient.GetStream().Close();
                    tcpClient.Close();
                }

            }
			isConnected = false;

            // The consumer is stopped last. Bytes still queued or buffered are kept and are not
            // cleared here.
            stop_consumer();
        }


        #region TCPSERIAL receiver function

        /// <summary>
        /// Polls sock.Available, sleeping 100 ms when nothing is waiting. Each read is sized to the
        /// bytes available at that moment, for example 37 bytes available gives a 37-byte chunk.
        /// </summary>
        void tcpclient_rawData_receiver()
        {
            try
            {
                while (data_receiver_running)
                {
					int available = sock.Available;

					if( available == 0 )
					{
						Thread.Sleep(100);
						continue;
					}

					Byte[] b = new Byte[available];
					
					
					int result = sock.Receive(b, available, SocketFlags.None);
					if (result > 0)
					{
						lock (gComQueueLock)
						{
							gComQueue.Enqueue(b);
						}
					}

                    // A 1 ms pause between reads so the loop does not spin while data trickles in.
                    Thread.Sleep(1);

                }
                
            }
            catch (Exception ex)
            {
                if (ExceptionCaught != null)
                {
                    ExceptionCaught(this, ex);
                }
            }
        }

        #endregion

        #region PORT- RECEIVE HANDLER
        /// <summary>
        /// Runs on the SerialPort event thread and reads exactly the BytesToRead count reported at
        /// entry into a new array.
        /// </summary>
        void serialport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int dataAvailable = serialport.BytesToRead;

                Byte[] RxBuffData = new Byte[dataAvailable];

                serialport.Read(RxBuffData, 0, dataAvailable);

                lock (gComQueueLock)
                {
                    gComQueue.Enqueue(RxBuffData);
                }

            }
            catch (Exception ex)
            {
                if (ExceptionCaught != null)
                {
                    ExceptionCaught(this, ex);
                }
            }
        }


        #endregion

        #region SENDERS
        /// <summary>
        /// On serial, this returns silently if the port is missing or closed. The TCP path sends on
        /// sock without a check, so it needs a prior Connect.
        /// </summary>
        public virtual void sendAck(byte cmd, byte[] data)
        {
            byte[] packet = generatePacket(cmd, data);
            if (e_ConnectionType == ConnectionType.SerialPort)
            {
                if (serialport == null || !serialport.IsOpen)
                    return;

                serialport.Write(packet, 0, packet.Length);
            }
            else
            {
                sock.Send(packet, 0, packet.Length, SocketFlags.None);
            }
        }

        /// <summary>
        /// Always returns true. A failed Write or Send throws to the caller instead of returning
        /// false.
        /// </summary>
        public virtual bool sendSerial(byte cmd, byte[] data)
        {
            byte[] packet = generatePacket(cmd, data);
            if (e_ConnectionType == ConnectionType.SerialPort)
            {

                serialport.Write(packet, 0, packet.Length);

            }
            else
            {
                sock.Send(packet, 0, packet.Length, SocketFlags.None);
            }

            return true;
        }


        #endregion

        #region CONSUMER

        void start_consumer()
        {
            // The flag must be true before the thread starts, or ConsumerService would exit at
            // once.
            cont_loop = true;
            consumer_thread = new Thread(ConsumerService);
            consumer_thread.Name = "Consumer Thread";
            consumer_thread.IsBackground = true;
            consumer_thread.Start();

        }

        void stop_consumer()
        {
            cont_loop = false;
            if (consumer_thread != null)
            {
                // Waits up to one second for the loop to see cont_loop cleared before aborting the
                // thread.
                if (consumer_thread.Join(1000) == false)
                    consumer_thread.Abort();
            }
        }


        /// <summary>
        /// The count is taken once under the lock, so this drains exactly what was queued at entry.
        /// Producers block until every chunk has been copied into gComBuffer, and null entries are
        /// only logged.
        /// </summary>
        private void dequeueFromPool()
        {
            lock (gComQueueLock)
            {
                int queueCount = gComQueue.Count;
                for (int i = 0; i < queueCount; i++)
                {
                    Byte[] b = gComQueue.Dequeue();

                    if (b != null)
                    {
                        this.Save2Buffer(b);
                    }
                    else
                    {
                        this.LogMessageReceive("Dequeue Empty Data");
                    }
                }
            }
        }

        /// <summary>
        /// 將收到的byte存在緩衝區內
        /// </summary>
        /// <param name="byts"></param>
        private void Save2Buffer(byte[] byts)
        {
            // Keeps the newest bytes when the buffer would overflow. For example, with 409600
            // capacity, 409000 held and 1000 arriving, overflow is 400: the oldest 400 bytes are
            // shifted out (409000 down to 408600) and the new 1000 fill the buffer. A single chunk
            // larger than the buffer keeps only its last 409600 bytes, and overflow then equals
            // gDatalength, so all held bytes are dropped.
            lock (gComBuffer_Lock)
            {
                int offset = 0;
                int count = byts.Length;
                if (count > this.gComBuffer.Length)
                {
                    offset = count - this.gComBuffer.Length;
                    count = this.gComBuffer.Length;
                }

                int overflow = this.gDatalength + count - this.gComBuffer.Length;
                if (overflow > 0)
                {
                    Array.Copy(this.gComBuffer, overflow, this.gComBuffer, 0, this.gDatalength - overflow);
                    this.gDatalength -= overflow;
                }

                Array.Copy(byts, offset, this.gComBuffer, this.gDatalength, count);
                this.gDatalength += count;
            }
        }

        /// <summary>
        /// 清除<STX>之前的bytes
        /// </summary>
        /// <returns></returns>
        private bool trim2Stx()
        {
            // The fast path checks index 0 without using gDatalength; the consumer only calls this
            // when gDatalength is above zero.
            if ((byte)this.gComBuffer[0] == 0x02)
                return true;

            try
            {
                // The search covers only the valid bytes. For example, AA BB 02 ... gives
                // stx_index 2, so two bytes are logged as "[HDR-f]" and shifted out.
                int stx_index = Array.IndexOf(gComBuffer, (byte)0x02, 0, gDatalength); ;

                if (stx_index == -1)  //找不到<STX>
                {
                    this.RawDataReceive("[HDR-nf] " + HexTools.ByteArrayToHexString(this.gComBuffer, 0, this.gDatalength));
                    // With no STX anywhere, all valid bytes are logged as "[HDR-nf]" and
                    // discarded.
                    this.gDatalength = 0;
                    return false;
                }

                this.RawDataReceive("[HDR-f] " + HexTools.ByteArrayToHexString(this.gComBuffer, 0, stx_index));

                lock (gComBuffer_Lock)
                {
                    Array.Copy(gComBuffer, stx_index, gComBuffer, 0, gDatalength - stx_index); ;
                    gDatalength -= stx_index;
                }

                return true;

            }
            catch (Exception ex)
            {
                Console.WriteLine(Devices.Properties.Resources.RF2TrimFailed + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 檢查是否有整組packet
        /// </summary>
        /// <param name="packet_buffer"></param>
        /// <returns></returns>
        private bool GetPacket(ref Byte[] packet_buffer)
        {
            // Each failed check either waits for more bytes (leaving the buffer alone) or drops
            // exactly one byte so the next pass looks for the next STX.
            if (trim2Stx() == false)
                return false;

            if (this.gComBuffer[0] != (byte)0x02)
                return false;

            if (this.gDatalength < 2)
                return false;

            // The length byte counts the whole frame including STX and ETX, so a frame is at most
            // 255 bytes. Until that many bytes are buffered, this returns false and leaves them
            // for the next pass.
            if (this.gDatalength < this.gComBuffer[1])
                return false;

            //-----------

            int length = this.gComBuffer[1];

            // packet_buffer is reassigned even when the checks below fail; only a true return
            // means it holds a frame.
            packet_buffer = new byte[length];

            //-- 長度檢查
            if (length < 5)
            {
                // A length below 5 cannot hold STX, length, command, checksum and ETX. Only the
                // leading STX is dropped, so a real STX that appears later can still be found.
                this.LogMessageReceive("Received Packet with size<5");
                this.RawDataReceive("[size] " + HexTools.ByteArrayToHexString(this.gComBuffer, 0, 1));
                lock (this.gComBuffer_Lock)
                {
                    Array.Copy(this.gComBuffer, 1, this.gComBuffer, 0, this.gDatalength - 1);
                    this.gDatalength -= 1;
                    if (this.gDatalength < 0)
                        this.gDatalength = 0;
                }
                return false;
            }

            //--
            if (this.gComBuffer[length - 1] != (byte)0x03)
            {
                // The declared length does not end on ETX, so this STX is treated as noise and
                // only that one byte is dropped.
                this.RawDataReceive("[etx] " + HexTools.ByteArrayToHexString(this.gComBuffer, 0, 1));
                lock (gComBuffer_Lock)
                {
                    Array.Copy(gComBuffer, 1, gComBuffer, 0, gDatalength - 1);
                    gDatalength -= 1;
                    if (gDatalength < 0)
                        gDatalength = 0;
                }
                return false;
            }

            Array.Copy(this.gComBuffer, 0, packet_buffer, 0, length);

            //---- 比較checksum
            byte cs = 0;
            // The checksum is the XOR of every byte before the checksum byte: STX, length, command
            // and data.
            for (int i = 0; i < length - 2; i++)
                cs ^= packet_buffer[i];

            if (cs == packet_buffer[length - 2]) // 正確情況-- CHECKSUM相同
            {
                // On success, the frame is logged and exactly length bytes are removed, leaving
                // any following frame at index 0.
                this.RawDataReceive(HexTools.ByteArrayToHexString(this.gComBuffer, 0, length));
                lock (gComBuffer_Lock)
                {
                    Array.Copy(gComBuffer, length, gComBuffer, 0, gDatalength - length);
                    gDatalength -= length;
                }
                return true;
            }
            else // 錯誤情況 -- CHECKSUM不同
            {
                this.LogMessageReceive(Devices.Properties.Resources.WrongChecksum);
                // A checksum mismatch also drops only the leading STX, so a frame that starts
                // inside the bad one can still be found.
                if (this.gDatalength > 0)
                {
                    this.RawDataReceive("[cs] " + HexTools.ByteArrayToHexString(this.gComBuffer, 0, 1));
                    lock (gComBuffer_Lock)
                    {
                        Array.Copy(gComBuffer, 1, gComBuffer, 0, gDatalength - 1);
                        gDatalength -= 1;
                        if (gDatalength < 0)
                        {
                            gDatalength = 0;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 解析packet，並觸發Packet Arrival事件
        /// </summary>
        /// <param name="packet_buffer"></param>
        public virtual void ParsePacket(byte[] packet_buffer)
        {
            try
            {
                // Data occupies bytes 3 to length-3. For example, a 6-byte frame yields one data
                // byte at index 3, and a 5-byte frame yields an empty array.
                int length = packet_buffer[1];
                byte cmd = packet_buffer[2];

                byte[] data = new byte[length - 5];

                Array.Copy(packet_buffer, 3, data, 0, length - 5);

                PacketEventArgs p = new PacketEventArgs(cmd, data, data.Length);

                OnPacketReceive(p);

            }
            catch (Exception e)
            {
                // Exceptions thrown by ReceivedPacket subscribers are caught here, so they do not
                // end the consumer loop.
                if (ExceptionCaught != null)
                {
                    ExceptionCaught(this, e);
                }
            }

        }


        /// <summary>
        /// 封包parser
        /// </summary>
        private void ConsumerService()
        {
            // Handles at most one frame per iteration, but it sleeps only when no frame was found.
            // A buffer holding several frames is therefore parsed on back-to-back iterations, with
            // the queue drained again between them.
            try
            {
                Byte[] packet_buffer = new Byte[0];

                while (cont_loop)
                {

                    this.dequeueFromPool();

                    if (this.gDatalength > 0)
                    {


                        if (this.GetPacket(ref packet_buffer))
                        {
                            ParsePacket(packet_buffer);
                        }
                        else
                        {
                            Thread.Sleep(1);
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }

                }

                Thread.Sleep(10);

            }
            catch (Exception ex)
            {
                // An exception here ends the consumer thread; only Connect starts a new one.
                if (ExceptionCaught != null)
                {
                    ExceptionCaught(this, ex);
                }
            }
        }

        #region EVENT HANDLERS

        /// <summary>
        /// Subscribers run synchronously on the consumer thread, so a slow handler delays parsing
        /// of the next frame.
        /// </summary>
        protected virtual void OnPacketReceive(PacketEventArgs e)
        {
            if (ReceivedPacket != null)
                ReceivedPacket(this, e);

        }


        protected virtual void LogMessageReceive(String s)
        {
            if (LogMessage != null)
                LogMessage(this, s);
        }

        protected virtual void RawDataReceive(String s)
        {
            if (RawDataPost != null)
                RawDataPost(this, s);

        }

        #endregion

        #endregion

        /// <summary>
        /// 將輸出字串包裹成封包
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal byte[] generatePacket(byte cmd, byte[] data)
        {
            int index = 0;
            // The length byte is data.Length + 5 cast to a byte, so it matches the frame only for
            // data of 250 bytes or fewer. For example, command 0x10 with data {0x01} gives 02 06
            // 10 01 15 03, where 0x15 = 02^06^10^01.
            Byte[] bytesToSend = new Byte[data.Length + 5];

            bytesToSend[index++] = 0x02;
            bytesToSend[index++] = (Byte)(bytesToSend.Length);
            bytesToSend[index++] = cmd;

            for (int i = 0; i < data.Length; i++)
            {
                bytesToSend[index++] = data[i];
            }

            byte cs = 0;
            for (int i = 0; i < index; i++)
                cs ^= bytesToSend[i];
            bytesToSend[index++] = cs;
            bytesToSend[index++] = 0x03;

            return bytesToSend;
        }


        public static ushort cal_crc(Byte[] data, uint len)
        {
            byte x = 0;
            uint I = 0;
            ushort sum = 0;

            for (I = 0; I < len + 1; I++)
            {
                if (I < len)
                    sum = (ushort)(sum ^ data[I]);

                for (x = 0; x < 8; x++)
                {
                    if ((sum & 0x8000) == 0x8000)
                    {
                        sum = (ushort)((sum << 1) ^ 0x8005);
                    }
                    else { sum <<= 1; };
                }
            }
            return sum;

        }

        #region IDisposable
        /// <summary>
        /// Destructor to ensure "un-managed" resources are cleaned up.
        /// </summary>
        ~BufferPacketParser()
        {
            this.Dispose(false);
            return;
        }

        /// <summary>
        /// Implement IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be able to override this method.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            return;
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {

            // The flag makes second and later calls do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // If disposing is true, dispose all managed and unmanaged resources
                    if (serialport != null)
                    {
                        serialport.Close();
                        serialport.Dispose();
                    }
                    if (tcpClient != null)
                    {
                        tcpClient.Close();
                    }

                }

                this.disposed = true;
            }

            return;

        }

        // Track whether Dispose has been called.
        private bool disposed = false;

        #endregion


    }

    #region PacketEventArgs

    /// <summary>
    /// Keeps a private copy of the data, so later changes to the caller's array do not reach
    /// subscribers.
    /// </summary>
    public class PacketEventArgs : System.EventArgs
    {
        private byte _cmd;
        private byte[] _data;

        public PacketEventArgs(byte cmd, byte[] data, int dataLength)
        {
            _cmd = cmd;
            _data = new byte[dataLength];

            // Copies data.Length bytes, so dataLength must be at least data.Length; ParsePacket
            // passes the two as equal.
            System.Array.Copy(data, _data, data.Length);
        }

        /// <summary>
        /// get command
        /// </summary>
        public byte command
        {
            get { return _cmd; }
        }

        /// <summary>
        /// get packet data
        /// </summary>
        public byte[] data
        {
            get { return _data; }
        }
    }

    #endregion
}
