/*
 * One received K-line frame: format byte (0x80 | payload length), target, source, payload and
 * checksum. A frame shorter than those four bytes keeps an empty payload and a failed checksum.
 */
using System;
using GalroLor.Protocol;

namespace GalroLor.KLine
{
    class KLineMessage
    {
        public byte FormatByte;
        public byte Target;
        public byte Source;
        public byte[] Payload = new byte[0];
        public bool ChecksumOk;

        public KLineMessage(byte[] frame)
        {
            if (frame.Length < 4) { return; }
            FormatByte = frame[0];
            Target = frame[1];
            Source = frame[2];
            Payload = new byte[frame.Length - 4];
            Array.Copy(frame, 3, Payload, 0, Payload.Length);
            ChecksumOk = Checksum.Sum(frame, frame.Length - 1) == frame[frame.Length - 1];
        }
    }
}
