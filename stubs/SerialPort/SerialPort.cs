// Replacement of System.IO.Ports.SerialPort, written for this build (it is not Mono's or
// Microsoft's code). It is compiled into the program in namespace System.IO.Ports, so the forms'
// `SerialPort`, `SerialDataReceivedEventHandler` and `SerialDataReceivedEventArgs` resolve to these
// types instead of Mono's (warning CS0436 is suppressed in BRATENO.csproj). Mono 6.8's own
// SerialPort never raises DataReceived, throws from the DiscardNull/ParityReplace setters and
// cannot open a pseudo-terminal. Parity, StopBits and Handshake stay Mono's enums.
//
// What it does: Open sets the line with
//   stty -F <port> raw -echo <baud> cs<bits> -cstopb|cstopb -parenb|parenb [parodd] clocal min 0 time 1
// and opens the device file (one FileStream to read, one to write). A background thread reads
// into a buffer (BytesToRead/Read take from it), and a second thread raises DataReceived when
// bytes have arrived, one call at a time. When Open is called on a Windows Forms thread (one with
// a WindowsFormsSynchronizationContext), DataReceived is raised on that thread instead, while it
// pumps messages (its message loop or Application.DoEvents): the forms' handlers set their
// controls and timers directly from the handler, which Windows tolerates but Mono's Windows Forms
// does not survive from a second thread. DtrEnable, RtsEnable, Handshake, DiscardNull,
// ParityReplace and ReadBufferSize are kept but not applied: the line is always raw with no flow
// control.
// GetPortNames lists /dev/ttyS*, /dev/ttyUSB*, /dev/ttyACM* and the existing paths named in the
// environment variable BRATENO_SERIAL_PORTS (separated by ':'), e.g. a socat pty link.
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace System.IO.Ports
{
    /// <summary>
    /// Handler of SerialPort.DataReceived.
    /// </summary>
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    /// <summary>
    /// Arguments of SerialPort.DataReceived (bytes have arrived).
    /// </summary>
    public class SerialDataReceivedEventArgs : EventArgs
    {
        internal SerialDataReceivedEventArgs()
        {
        }
    }

    /// <summary>
    /// Serial port on a Unix terminal device (see the comment at the top of the file).
    /// </summary>
    public class SerialPort : Component
    {
        private string portName = "COM1";
        private int baudRate = 9600;
        private int dataBits = 8;
        private Parity parity = Parity.None;
        private StopBits stopBits = StopBits.One;

        private FileStream readStream;
        private FileStream writeStream;
        private Thread readThread;
        /// <summary>
        /// Bytes read from the device and not yet taken by Read; also the lock for the fields below.
        /// </summary>
        private readonly List<byte> inBuffer = new List<byte>();
        private bool isOpen;
        private bool arrived;
        /// <summary>
        /// The Windows Forms thread that opened the port, or null (DataReceived on its own thread).
        /// </summary>
        private SynchronizationContext formsContext;
        /// <summary>
        /// Counts the opens, so an event thread left from an earlier open ends.
        /// </summary>
        private int session;

        public event SerialDataReceivedEventHandler DataReceived;

        public SerialPort()
        {
        }

        public SerialPort(IContainer container)
        {
            container.Add(this);
        }

        public string PortName
        {
            get { return portName; }
            set { portName = value; }
        }

        public int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        public int DataBits
        {
            get { return dataBits; }
            set { dataBits = value; }
        }

        public Parity Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        public StopBits StopBits
        {
            get { return stopBits; }
            set { stopBits = value; }
        }

        public Handshake Handshake { get; set; }

        public bool DtrEnable { get; set; }

        public bool RtsEnable { get; set; }

        public bool DiscardNull { get; set; }

        public byte ParityReplace { get; set; } = 63;

        public int ReadBufferSize { get; set; } = 4096;

        public bool IsOpen
        {
            get
            {
                lock (inBuffer)
                {
                    return isOpen;
                }
            }
        }

        /// <summary>
        /// Number of received bytes not yet read.
        /// </summary>
        public int BytesToRead
        {
            get
            {
                lock (inBuffer)
                {
                    return inBuffer.Count;
                }
            }
        }

        /// <summary>
        /// Terminal devices that can be opened: serial, USB serial and the paths in
        /// BRATENO_SERIAL_PORTS.
        /// </summary>
        public static string[] GetPortNames()
        {
            List<string> names = new List<string>();
            foreach (string pattern in new string[] { "ttyS*", "ttyUSB*", "ttyACM*" })
            {
                names.AddRange(Directory.GetFiles("/dev", pattern));
            }
            string extra = Environment.GetEnvironmentVariable("BRATENO_SERIAL_PORTS");
            if (!string.IsNullOrEmpty(extra))
            {
                foreach (string path in extra.Split(':'))
                {
                    if (path.Length > 0 && File.Exists(path))
                    {
                        names.Add(path);
                    }
                }
            }
            return names.ToArray();
        }

        public void Open()
        {
            if (IsOpen)
            {
                throw new InvalidOperationException("The port is already open.");
            }
            SetLine();
            readStream = new FileStream(portName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            writeStream = new FileStream(portName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            formsContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            lock (inBuffer)
            {
                inBuffer.Clear();
                arrived = false;
                isOpen = true;
                session++;
            }
            readThread = new Thread(ReadLoop);
            readThread.IsBackground = true;
            readThread.Start(readStream);
            Thread eventThread = new Thread(EventLoop);
            eventThread.IsBackground = true;
            eventThread.Start(session);
        }

        /// <summary>
        /// Closes the device. The read thread ends within 0.1 s (read timeout set by stty); the event
        /// thread ends after the running DataReceived handler returns, and a call still waiting
        /// for the forms' thread is dropped.
        /// </summary>
        public void Close()
        {
            lock (inBuffer)
            {
                if (!isOpen)
                {
                    return;
                }
                isOpen = false;
                inBuffer.Clear();
                Monitor.PulseAll(inBuffer);
            }
            readThread.Join();
            readStream.Close();
            try
            {
                writeStream.Close();
            }
            catch (IOException)
            {
                // A write that failed because the device went away stays in the stream's buffer,
                // and closing tries to write it again; the device is gone, so that is dropped.
            }
        }

        /// <summary>
        /// Takes up to count received bytes; waits until at least one byte is there.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (inBuffer)
            {
                if (!isOpen)
                {
                    throw new InvalidOperationException("The port is closed.");
                }
                if (count == 0)
                {
                    return 0;
                }
                while (inBuffer.Count == 0)
                {
                    Monitor.Wait(inBuffer);
                    if (!isOpen)
                    {
                        throw new InvalidOperationException("The port is closed.");
                    }
                }
                int n = Math.Min(count, inBuffer.Count);
                inBuffer.CopyTo(0, buffer, offset, n);
                inBuffer.RemoveRange(0, n);
                return n;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The port is closed.");
            }
            writeStream.Write(buffer, offset, count);
            writeStream.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the line raw at the port's settings. clocal keeps open from waiting for carrier;
        /// min 0 time 1 makes a read return after 0.1 s without data, so the read thread can stop.
        /// </summary>
        private void SetLine()
        {
            string args = "-F " + portName + " raw -echo " + baudRate + " cs" + dataBits
                + (stopBits == StopBits.Two ? " cstopb" : " -cstopb")
                + (parity == Parity.None ? " -parenb" : (parity == Parity.Odd ? " parenb parodd" : " parenb -parodd"))
                + " clocal min 0 time 1";
            ProcessStartInfo info = new ProcessStartInfo("stty", args);
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            using (Process stty = Process.Start(info))
            {
                string error = stty.StandardError.ReadToEnd();
                stty.WaitForExit();
                if (stty.ExitCode != 0)
                {
                    throw new IOException("stty " + args + ": " + error.Trim());
                }
            }
        }

        private void ReadLoop(object state)
        {
            FileStream stream = (FileStream)state;
            byte[] chunk = new byte[1024];
            while (IsOpen)
            {
                int n;
                try
                {
                    n = stream.Read(chunk, 0, chunk.Length);
                }
                catch (IOException)
                {
                    // The far end went away (e.g. the pty pair was closed); wait for Close.
                    Thread.Sleep(100);
                    continue;
                }
                if (n <= 0)
                {
                    // Nothing within 0.1 s, or end of file at once when the far end has hung up.
                    Thread.Sleep(20);
                    continue;
                }
                lock (inBuffer)
                {
                    if (!isOpen)
                    {
                        break;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        inBuffer.Add(chunk[i]);
                    }
                    arrived = true;
                    Monitor.PulseAll(inBuffer);
                }
            }
        }

        private void EventLoop(object state)
        {
            int mySession = (int)state;
            while (true)
            {
                lock (inBuffer)
                {
                    while (isOpen && session == mySession && !(arrived && inBuffer.Count > 0))
                    {
                        arrived = false;
                        Monitor.Wait(inBuffer);
                    }
                    if (!isOpen || session != mySession)
                    {
                        return;
                    }
                    arrived = false;
                }
                if (formsContext != null)
                {
                    formsContext.Send(RaiseDataReceived, mySession);
                }
                else
                {
                    RaiseDataReceived(mySession);
                }
            }
        }

        private void RaiseDataReceived(object state)
        {
            SerialDataReceivedEventHandler handler = DataReceived;
            if (handler != null && IsOpen && session == (int)state)
            {
                handler(this, new SerialDataReceivedEventArgs());
            }
        }
    }
}
