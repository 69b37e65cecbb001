/*
 * The K-line adapter on a serial port. The adapter speaks ASCII: each frame travels as one line of
 * hex bytes separated by spaces and ended by a carriage return, both ways. The port is opened by
 * Setup and, after Disconnect, again by the next send. The last instance whose Setup ran owns its
 * port name: an older instance on the same port closes itself instead of sending, so a keep-alive
 * left running on an old link cannot disturb the new one.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using GalroLor.KLine;

namespace EOL_Win
{
    public class ASCIISerialMessageSenderReceiver : IMessageSenderReceiver
    {
        private static readonly Dictionary<string, ASCIISerialMessageSenderReceiver> owners = new Dictionary<string, ASCIISerialMessageSenderReceiver>();
        private readonly SerialPort _port;

        public ASCIISerialMessageSenderReceiver(string portName, int baudRate)
        {
            _port = new SerialPort(portName, baudRate) { NewLine = "\r" };
        }

        public void Setup()
        {
            lock (owners) { owners[_port.PortName] = this; }
            if (!_port.IsOpen) { _port.Open(); }
        }

        public string GetPortCOM_Name()
        {
            return _port.PortName;
        }

        private bool IsOwner()
        {
            lock (owners) { return owners.TryGetValue(_port.PortName, out var owner) && owner == this; }
        }

        public void SendMessage(byte[] message)
        {
            if (!IsOwner())
            {
                Disconnect();
                throw new InvalidOperationException("Port " + _port.PortName + " belongs to a newer link");
            }
            if (!_port.IsOpen) { _port.Open(); }
            _port.DiscardInBuffer();
            _port.Write(BitConverter.ToString(message).Replace('-', ' ') + "\r");
        }

        public byte[] ReceiveMessage(int timeoutMs)
        {
            if (!_port.IsOpen || !IsOwner()) { return null; }
            _port.ReadTimeout = timeoutMs;
            try
            {
                string[] hex = _port.ReadLine().Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                byte[] frame = new byte[hex.Length];
                for (int i = 0; i < hex.Length; i++)
                {
                    frame[i] = Convert.ToByte(hex[i], 16);
                }
                return frame;
            }
            catch (TimeoutException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public void Disconnect()
        {
            if (_port.IsOpen) { _port.Close(); }
        }
    }
}
