/*
 * Frames requests for one unit and reads its replies over an IMessageSenderReceiver. A request is
 * format byte, unit address, tester address, payload and checksum. SendKLineMessage takes the link
 * and ReceiveKLineMessage gives it back, so a request and its reply never interleave with another
 * thread's exchange on the same link (the keep-alive timers send from the thread pool). Neither
 * throws: a failed send or a missing reply makes ReceiveKLineMessage return null.
 */
using System;
using System.Threading;
using GalroLor.Protocol;

namespace GalroLor.KLine
{
    class KLineHandler
    {
        private readonly IMessageSenderReceiver _link;
        private readonly byte _testerAddress;
        private readonly byte _unitAddress;
        private int _timeoutMs = 500;

        public KLineHandler(IMessageSenderReceiver link, byte testerAddress, byte unitAddress)
        {
            _link = link;
            _testerAddress = testerAddress;
            _unitAddress = unitAddress;
        }

        /// <summary>
        /// startPulse asks for the wake-up pulse before the frame; the adapter wakes the line
        /// itself, so no request sets it.
        /// </summary>
        public void SendKLineMessage(bool startPulse, byte format, byte[] payload)
        {
            Monitor.Enter(_link);
            byte[] frame = new byte[payload.Length + 4];
            frame[0] = format;
            frame[1] = _unitAddress;
            frame[2] = _testerAddress;
            Array.Copy(payload, 0, frame, 3, payload.Length);
            frame[frame.Length - 1] = Checksum.Sum(frame, frame.Length - 1);
            try
            {
                _link.SendMessage(frame);
            }
            catch (Exception ex)
            {
                Console.WriteLine("K-line send failed: " + ex.Message);
            }
        }

        public KLineMessage ReceiveKLineMessage()
        {
            try
            {
                byte[] frame = _link.ReceiveMessage(_timeoutMs);
                return frame == null ? null : new KLineMessage(frame);
            }
            catch (Exception ex)
            {
                Console.WriteLine("K-line receive failed: " + ex.Message);
                return null;
            }
            finally
            {
                if (Monitor.IsEntered(_link)) { Monitor.Exit(_link); }
            }
        }

        /// <summary>
        /// A reply is valid when it arrived, its checksum matches, its format byte gives the
        /// payload length, and it travels from the unit to the tester.
        /// </summary>
        public bool isReceivedKLineMessageValid(KLineMessage msg)
        {
            return msg != null && msg.ChecksumOk
                && (msg.FormatByte & 0xC0) == 0x80 && (msg.FormatByte & 0x3F) == msg.Payload.Length
                && msg.Target == _testerAddress && msg.Source == _unitAddress;
        }

        public void SetTimeout(int timeoutMs)
        {
            _timeoutMs = timeoutMs;
        }

        public void Disconnect()
        {
            _link.Disconnect();
        }
    }
}
