/*
 * Checks RaltenorABS's K-line session against ScriptedLink, which records each frame sent and
 * returns queued reply frames in order. FromAbs builds well-formed replies, and UpToKey queues the
 * two replies before the key exchange. Each test then adds the frame that decides the outcome and
 * asserts the result, the session status and the bytes sent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GalroLor.KLine;
using Xunit;

namespace EOL_Win.Tests
{
    /// <summary>
    /// The rules of the K-line exchange that every device job rests on, over a link whose
    /// replies the test writes frame by frame.
    /// </summary>
    public class KLineTests
    {
        private sealed class ScriptedLink : IMessageSenderReceiver
        {
            public readonly Queue<byte[]> Replies = new Queue<byte[]>();
            public readonly List<byte[]> Sent = new List<byte[]>();

            public void SendMessage(byte[] message) { Sent.Add(message); }

            public byte[] ReceiveMessage(int timeoutMs)
            {
                if (Replies.Count > 0) { return Replies.Dequeue(); }
                // With nothing queued it sleeps the whole timeout and returns null, so a silent
                // unit costs real time, which ASilentUnitTimesOutAndEndsTheSession measures.
                System.Threading.Thread.Sleep(timeoutMs);
                return null;
            }

            public void Disconnect() { }
        }

        /// <summary>A frame from the ABS unit (0x28) to the tester (0xF1).</summary>
        private static byte[] FromAbs(params byte[] payload)
        {
            var frame = new byte[payload.Length + 4];
            frame[0] = (byte)(0x80 | payload.Length);
            frame[1] = 0xF1;
            frame[2] = 0x28;
            payload.CopyTo(frame, 3);
            // The checksum is the low byte of the sum of all earlier bytes: for FromAbs(0xC1,
            // 0xEA, 0x8F) the sum 0x83+0xF1+0x28+0xC1+0xEA+0x8F is 0x3D6, so the last byte is
            // 0xD6.
            for (int i = 0; i < frame.Length - 1; i++) { frame[frame.Length - 1] += frame[i]; }
            return frame;
        }

        private static ScriptedLink UpToKey()
        {
            var link = new ScriptedLink();
            link.Replies.Enqueue(FromAbs(0xC1, 0xEA, 0x8F));
            link.Replies.Enqueue(FromAbs(0x67, 0x01, 0x00, 0x00, 0x00, 0x04));
            return link;
        }

        [Fact]
        public void HandshakeSendsTheKeyFramedAndStopsWhenTheUnitRefusesIt()
        {
            var link = UpToKey();
            link.Replies.Enqueue(FromAbs(0x7F, 0x27, 0x35));
            var abs = new RaltenorABS(link);
            // A refused key makes StartCommunication fail and leaves the session marked as not
            // communicating.
            Assert.False(abs.StartCommunication());
            Assert.False(abs.getStatusCommunication());
            // format 0x86, unit, tester, 27 02, the key of seed 4 (0x55AA5582), checksum
            Assert.Equal(new byte[] { 0x86, 0x28, 0xF1, 0x27, 0x02, 0x55, 0xAA, 0x55, 0x82, 0x9E }, link.Sent[2]);

            link = UpToKey();
            link.Replies.Enqueue(FromAbs(0x67, 0x02, 0x34));
            Assert.True(new RaltenorABS(link).StartCommunication());
        }

        [Fact]
        public void RepliesWithABadChecksumFormatOrAddressAreRejected()
        {
            var badChecksum = FromAbs(0xC1, 0xEA, 0x8F);
            badChecksum[6]++;
            var badFormat = FromAbs(0xC1, 0xEA, 0x8F);
            badFormat[0] = 0x84;
            // Format 0x84 claims four payload bytes for three, and the checksum is raised by the
            // same 1, so only the length is wrong.
            badFormat[6] += 1;
            var fromTs = FromAbs(0xC1, 0xEA, 0x8F);
            fromTs[2] = 0x66;
            // The checksum is raised by the address difference, 0x3E, so the frame is valid except
            // for who sent it.
            fromTs[6] += 0x66 - 0x28;
            foreach (var reply in new[] { badChecksum, badFormat, fromTs })
            {
                var link = new ScriptedLink();
                link.Replies.Enqueue(reply);
                Assert.False(new RaltenorABS(link).StartCommunication());
                // Only the first request went out, because the rejected reply stops the session
                // before any further frame.
                Assert.Single(link.Sent);
            }
        }

        [Fact]
        public void ASilentUnitTimesOutAndEndsTheSession()
        {
            var link = UpToKey();
            link.Replies.Enqueue(FromAbs(0x67, 0x02, 0x34));
            var abs = new RaltenorABS(link);
            Assert.True(abs.StartCommunication());
            var watch = Stopwatch.StartNew();
            Assert.False(abs.StaticDetection());
            Assert.InRange(watch.ElapsedMilliseconds, 400, 2000);
            Assert.False(abs.getStatusCommunication());
        }
    }
}
