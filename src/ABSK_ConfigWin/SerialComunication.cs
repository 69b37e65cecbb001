/*
 * Drives one serial port for the brake module link. It lists port names, applies line settings,
 * opens and closes the port, and sends strings, bytes or chars. ConfigSerialPort must run before
 * StartComunication, and both must run before sending or receiving. Every DataReceived event
 * starts a new thread that reads what is waiting into a fresh buffer. When the last two bytes
 * match the CRC-16 of the bytes before them, that buffer becomes the checked buffer, which
 * GetBuffer returns until ClearBuffer resets it.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Threading;
using System.Runtime.CompilerServices;

namespace ABSK_ConfigWin
{
    public class SerialComunication
    {
        /// <summary>
        /// The single port used by every method; the constructor attaches DataReceivedHandler to
        /// it.
        /// </summary>
        private SerialPort serialPort1;
        private Thread SerialThread;
        private string[] portas;
        private string comando;

        bool conexao;

private string tString = string.Empty;
        private byte _terminator = 0x04;


        private bool ignora;

        private string produto;
        // Inicializa a classe do crc
        private Calculadora_CRC crc16;


        private byte[] buffer;
        /// <summary>
        /// Last received buffer whose CRC matched; written by the receive thread, read through
        /// GetBuffer and set to null by ClearBuffer.
        /// </summary>
        private byte[] bufferChecked;
        private byte[] buffer2;

        private static bool isRunning;

        public SerialComunication()
        {
            serialPort1 = new SerialPort();
            portas = SerialPort.GetPortNames();
            serialPort1.DataReceived += DataReceivedHandler;
            crc16 = new Calculadora_CRC();

            Console.ReadLine();
        }

        public bool Conexao
        {
            set { this.conexao = value; }
            get { return conexao; }
        }

        public string Comando
        {
            set { this.comando = value; }
            get { return comando; }
        }

        public string[] Portas
        {
            set { this.portas = value; }
            get { return portas; }
        }

        public byte[] Buffer
        {
            set { this.buffer = value; }
            get { return this.buffer; }
        }

        public string[] FindPorts()
        {
            portas = SerialPort.GetPortNames();

            return portas;
        }

        /// <summary>
        /// Each flag picks between two settings: parity true gives Even, otherwise None; stopbits
        /// true gives One, otherwise Two; handshake true gives RequestToSend, otherwise None.
        /// SerialPort rejects a PortName change while open, so call this before StartComunication.
        /// </summary>
        public void ConfigSerialPort(string porta, int baudRate, byte databits, bool parity, bool rts, bool stopbits,
            bool handshake)
        {
            serialPort1.PortName = porta;
            serialPort1.BaudRate = baudRate;
            serialPort1.DataBits = databits;

            if (parity) serialPort1.Parity = Parity.Even;
            else serialPort1.Parity = Parity.None;

            if (rts) serialPort1.RtsEnable = true;
            else serialPort1.RtsEnable = false;

            if (stopbits) serialPort1.StopBits = StopBits.One;
            else serialPort1.StopBits = StopBits.Two;

            if (handshake) serialPort1.Handshake = Handshake.RequestToSend;
            else serialPort1.Handshake = Handshake.None;
        }

        /// <summary>
        /// Exceptions from Open, such as a missing or busy port, are not caught here and reach the
        /// caller.
        /// </summary>
        public void StartComunication()
        {
            serialPort1.Open();
        }

        public bool Status()
        {
            return serialPort1.IsOpen;
        }

        /// <summary>
        /// Any write error, including one from a closed port, is ignored, so a failed send leaves
        /// no trace.
        /// </summary>
        public void TransmitirTX(string pacote)
        {
            try
            {
                serialPort1.Write(pacote);
            }
            catch
            {
            }
        }

        public void TransmitirTX(byte[] pacote)
        {
            try
            {
                serialPort1.Write(pacote, 0, pacote.Length);
            }
            catch
            {
            }
        }

        public void TransmitirTX(char[] pacote)
        {
            try
            {
                serialPort1.Write(pacote, 0, pacote.Length);
            }
            catch
            {
            }
        }

        public void Encerra()
        {
            try
            {
                serialPort1.Close();
                serialPort1.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each event starts its own thread; AdicionaTextoRecebido lets one of them at a time use
        /// the buffer fields.
        /// </summary>
        private void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            SerialThread = new Thread(AdicionaTextoRecebido);
            try
            {
                SerialThread.Start();
            }
            catch
            {
            }
        }


        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AdicionaTextoRecebido()
        {
            int count;
            while (true)
            {
                buffer = null;
                do
                {
                    buffer = new byte[serialPort1.ReadBufferSize];
                } while (buffer == null || serialPort1.ReadBufferSize < 1000);


                count = 0;
                try {
                    // Read returns the number of bytes copied, which can be fewer than the array
                    // length; a read error, as from a closed port, ends this thread.
                    count = serialPort1.Read(buffer, 0, buffer.Length);
                } catch {
                    return;
                }

                break;
            }

            try
            {
                // A zero first byte drops the read. The CRC check below takes the last two bytes
                // as the expected value, low byte first: bytes 0x34, 0x12 give 0x34 + 0x12*256 =
                // 0x1234. With fewer than two bytes the index goes negative and the outer catch
                // drops the read.
                if (buffer != null && buffer[0] > 0)
                {
                    if (tString != null)
                    {
                        tString += System.Text.Encoding.ASCII.GetString(buffer, 0, count);
                        if (tString.IndexOf((char)_terminator) > -1)
                        {
                            String _Command = tString.Substring(0, tString.IndexOf((char)_terminator));
                            tString = tString.Substring(tString.IndexOf((char)_terminator) + 1);
                        }
                    }

                    //Verifica o crc
                    if (crc16.crc_16(buffer, (count - 2)) == (buffer[count - 2] + (buffer[count - 1] * 256)))
                    {
                        // The checked buffer refers to the read array itself, which is still
                        // ReadBufferSize long; bytes past count stay zero.
                        bufferChecked = buffer;
                }
            }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends six bytes: 'b', then table, row, column, table type and the value as a two's
        /// complement byte, so -5 goes out as 251. No CRC is added.
        /// </summary>
        public void transmiteOnlineCelula(byte tabela, byte linha, byte coluna, byte tipo_tab, sbyte valor)
        {
            byte[] onlineTrans = new[]
            {
                Convert.ToByte('b'),
                tabela,
                linha,
                coluna,
                tipo_tab,
                (byte)valor
            };
            TransmitirTX(onlineTrans);
        }

        /// <summary>
        /// Returns null when no frame has passed the CRC check or the checked frame's first byte is
        /// zero.
        /// </summary>
        public byte[] GetBuffer()
        {
            if (bufferChecked != null)
            {
                if (bufferChecked[0] != 0x00)
                {
                    return bufferChecked;
                }

                return null;
            }

            return null;
        }

        public void ClearBuffer()
        {
            bufferChecked = null;
            buffer = null;
            buffer2 = null;
        }


        public string[] GetPorts()
        {
            return portas;
        }
    }
}
