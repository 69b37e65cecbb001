/*
 * Drives a brake control unit through one KLineHandler, sending one request frame per operation
 * and reading one reply. Each reply is checked for validity, then for format byte and payload
 * length, and only then is its data or true returned. StartCommunication must succeed first: it
 * trades a seed for a key and then starts a two-second keep-alive timer that drops the link on any
 * bad answer. The _isCommunicationStarted flag and the timer's Enabled state are shared with the
 * timer callback. Failed reads return null or an empty string, and failed writes return false.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace GalroLor.KLine
{
    /// <summary>
    /// One instance owns one handler and one timer, so every call on it, whether from the caller or
    /// from the timer thread, shares the same line.
    /// </summary>
    class RaltenorTS
    {
        /// <summary>
        /// Together with SCANNER_ADDR, this address is handed to KLineHandler once in the
        /// constructor and is used for every frame sent afterwards.
        /// </summary>
        private const byte TS_ADDR = 0x66;
        /// <summary>
        /// This is the second address of the pair given to KLineHandler.
        /// </summary>
        private const byte SCANNER_ADDR = 0xF1;
        /// <summary>
        /// StartCommunication sets this flag and _endCommunication clears it. StaticDetection,
        /// TestValve and the timer callback read it; the other requests are sent whether or not it
        /// is set.
        /// </summary>
        private bool _isCommunicationStarted = false;
        //No hardware control now
        private const bool START_PULSE_NEEDED = false;
        //Test valve
        public enum TestValveEnum
        {
            /// <summary>
            /// Each enum value equals the byte stored for it in valveValues, so TestValve's cast
            /// from the byte back to the enum gives the same value.
            /// </summary>
            PLUS = 5,
            MINUS = 4,
        }
        /// <summary>
        /// The table holds only PLUS and MINUS. Any other number cast to TestValveEnum misses it
        /// and makes TestValveValues throw.
        /// </summary>
        private static readonly Dictionary<TestValveEnum, byte> valveValues = new Dictionary<TestValveEnum, byte>
        {
            { TestValveEnum.PLUS, 5 },
            { TestValveEnum.MINUS, 4 }
        };

        /// <summary>
        /// Get the value for the test valve to send to the device.
        /// </summary>
        /// <param name="value">Valve Value.</param>
        /// <returns>Key value.</returns>
        /// <exception cref="Exception">Invalid valve.</exception>
        static byte TestValveValues(TestValveEnum value)
        {
            // A value not in the table goes to the throw below. TestValve calls this between
            // disabling and re-enabling the timer, so the exception leaves the timer off.
            if (valveValues.TryGetValue(value, out var x))
            {
                return x;
            }
            else
            {
                throw new Exception("Error to find valve");
            }
        }


        //Hardware control
        //Timer for communication
        System.Timers.Timer _communicationTimer = new System.Timers.Timer(2000);
        //Sensor properties
        public WelteraTsStaticDetection staticDetection = null;
        //local data
        public float[] wheelSpeed = new float[4];
        /// <summary>
        /// All request and reply traffic goes through this handler, including the keep-alive frames
        /// sent from the timer thread.
        /// </summary>
        private KLineHandler _kLineHandler;

        /// <summary>
        /// This holds the last brake value the unit accepted through Set_Brake_Force_Raw, and is 0
        /// until one is accepted; getBrakeForce returns it.
        /// </summary>
        public byte brakeForce;
        /// <summary>
        /// The Elapsed handler is attached here, but the timer stays off until StartCommunication
        /// succeeds. With its 2000 ms interval it then fires repeatedly.
        /// </summary>
        public RaltenorTS(IMessageSenderReceiver messageSenderReceiver)
        {
            _kLineHandler = new KLineHandler(messageSenderReceiver, SCANNER_ADDR, TS_ADDR);
            _communicationTimer.Elapsed += _communicationTimer_Elapsed;
            _communicationTimer.Enabled = false;
        }
        /// <summary>
        /// Sensor class destructor.
        /// </summary>
        public void Disposed()
        {
            _communicationTimer.Elapsed -= _communicationTimer_Elapsed;
            _communicationTimer.Dispose();
        }
        /// <summary>
        /// Ends the communication.
        /// 1. Closes the timer.
        /// 2. Clear the communication flag.
        /// 2. Disconnects the transceiver.
        /// </summary>
        private void _endCommunication()
        {
            // The flag is cleared before the timer is stopped, so an Elapsed call already queued
            // on another thread sees it false and returns without sending.
            _isCommunicationStarted = false;
            _communicationTimer.Enabled = false;
            _kLineHandler.Disconnect();
        }
        /// <summary>
        /// Callback timer for communication.
        /// </summary>
        /// <param name="sender">Caller objetct.</param>
        /// <param name="e">Event arguments.</param>
        private void _communicationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // When the link has been ended elsewhere, the callback switches the timer off itself
            // instead of sending a keep-alive.
            if (!getStatusCommunication())
            {
                _communicationTimer.Enabled = false;
                return;
            }

            //Ping
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x82,
            new byte[] { 0x82, 0x03 });
            // A good keep-alive reply is a single-byte frame, format 0x81, whose byte is 0x00. Any
            // other answer ends the communication and disconnects the handler.
            var message = _kLineHandler.ReceiveKLineMessage();
            if (!_kLineHandler.isReceivedKLineMessageValid(message))
            {
                _endCommunication();
                return;
            }
            if (message.FormatByte != 0x81)
            {
                _endCommunication();
                return;
            }
            // A reply with the right format but a non-zero status byte also counts as a lost link.
            if (message.Payload[0] != 0x00)
            {
                _endCommunication();
                return;
            }
        }
        /// <summary>
        /// Starts the communication.
        /// </summary>
        /// <remarks> 
        /// Performs the following tasks:
        /// 1. Sends the START_COMMUNICATION command to the device.
        /// 2. Answers the received seed with the computed key.
        /// </remarks>
        private bool StartCommunicationRaw()
        {
            //Start Communication
            Console.WriteLine("Starting communication");
            // This is step one of the unlock: format 0x82 announces a two-byte payload, and the
            // unit should answer with a four-byte seed.
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x82,
            new byte[] { 0x80, 0x03 });
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            // Here 0x84 is 0x80 | 4, the same length the next check requires, so the two checks
            // agree on the seed size.
            if (receivedMessage.FormatByte != 0x84)
            {
                Console.WriteLine("Format byte is invalid: " + receivedMessage.FormatByte.ToString());
                return false;
            }
            if (receivedMessage.Payload.Length != 4)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }

            //get seed appending the bytes on payload
            UInt32 seed = (UInt32)(
                ((receivedMessage.Payload[3] << 24)) |
                ((receivedMessage.Payload[2] << 16)) |
                ((receivedMessage.Payload[1] << 8)) |
                receivedMessage.Payload[0]);
            Console.WriteLine(string.Format("Seed HEX: {0:X}", seed));
            //calculate key
            UInt32 key = (UInt32)((seed + 0x041E3140) ^ 0x1CA4DA1A);
            Console.WriteLine(string.Format("Key HEX: {0:X}", key));
            //send key
            byte[] keyBytes = new byte[4]
            {
                (byte)((key >> 24) & 0xff),
                (byte)((key >> 16) & 0xff),
                (byte)((key >> 08) & 0xff),
                (byte)((key >> 00) & 0xff)
            };
            // The key bytes are placed in reverse, so the key goes out least significant byte
            // first, like the seed came in. For example, key 0x11223344 is sent as 44 33 22 11
            // after the 0x81 0x03 prefix.
            byte[] requestResetPayload = new byte[]
            {
                0x81, 0x03, keyBytes[3],keyBytes[2],keyBytes[1],keyBytes[0]
            };
            Console.WriteLine("Request #2 Data");
            // Format 0x86 matches the six-byte payload: two command bytes plus four key bytes.
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x86, requestResetPayload);
            Console.WriteLine("Message sent. Receiving response");
            // receive response
            receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            // A single status byte of 0x00 means the unit accepted the key; any other value fails
            // the unlock.
            if (receivedMessage.Payload[0] != 0x00)
            {
                Console.WriteLine("Pwd is invalid: " + receivedMessage.Payload[0].ToString());
                return false;
            }
            Console.WriteLine("Initialization complete");
            return true;
        }
        /// <summary>
        /// The timer starts only after a successful unlock, and its first keep-alive goes out two
        /// seconds later. A failed attempt leaves the flag false and does not touch the timer.
        /// </summary>
        public bool StartCommunication()
        {
            _isCommunicationStarted = StartCommunicationRaw();
            if (_isCommunicationStarted)
            {
                _communicationTimer.Enabled = true;
            }
            return _isCommunicationStarted;
        }
        /// <summary>
        /// Gets the status of the communication with the device.
        /// </summary>
        /// <returns>Returns a bool stating wether the communication with the
        /// device is established or not..</returns>
        public bool getStatusCommunication()
        {
            return _isCommunicationStarted;
        }
        /// <summary>
        /// Read All Variables from the device.
        /// </summary>
        public byte[] ReadAllVariables()
        {
            return ReadAllVariablesRaw();
        }
        /// <summary>
        /// The request payload is 0x00 0x00, so its format byte is 0x80 | 2 = 0x82. The pattern of
        /// 0x80 ORed with the payload length is used by every request below.
        /// </summary>
        private byte[] ReadAllVariablesRaw()
        {
            byte[] payload = new byte[] { 0x00, 0x00 };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80),
                payload);
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return null;
            }
            // Replies follow the same rule: 0x91 is 0x80 | 17, matching the length check that
            // follows.
            if (receivedMessage.FormatByte != 0x91)
            {
                Console.WriteLine("Format byte is invalid");
                return null;
            }
            if (receivedMessage.Payload.Length != 17)
            {
                Console.WriteLine("Payload length is invalid");
                return null;
            }
            return receivedMessage.Payload;
        }
        /// <summary>
        /// Reads the Versions of the device.
        /// </summary>
        public byte[] ReadVersions()
        {
            return ReadVersionsRaw();
        }
        /// <summary>
        /// This is the same exchange as ReadAllVariablesRaw with command 0x03, but it expects a
        /// 16-byte reply, where 0x90 is 0x80 | 16.
        /// </summary>
        public byte[] ReadVersionsRaw()
        {
            byte[] payload = new byte[] { 0x03, 0x00 };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80),
                payload);
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return null;
            }
            if (receivedMessage.FormatByte != 0x90)
            {
                Console.WriteLine("Format byte is invalid");
                return null;
            }
            if (receivedMessage.Payload.Length != 16)
            {
                Console.WriteLine("Payload length is invalid");
                return null;
            }
            return receivedMessage.Payload;
        }
        /// <summary>
        /// Reads the Configurations of the device.
        /// </summary>
        public byte[] ReadConfigs()
        {
            return ReadConfigsRaw();
        }
        private byte[] ReadConfigsRaw()
        {
            // Command 0xA0 gets a reply shaped like ReadAllVariables: format 0x91 and 17 bytes.
            byte[] payload = new byte[] { 0xA0, 0x00 };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80),
                payload);
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return null;
            }
            if (receivedMessage.FormatByte != 0x91)
            {
                Console.WriteLine("Format byte is invalid");
                return null;
            }
            if (receivedMessage.Payload.Length != 17)
            {
                Console.WriteLine("Payload length is invalid");
                return null;
            }
            return receivedMessage.Payload;
        }
        /// <summary>
        /// Starts the system static detection at the device.
        /// </summary>
        /// <returns>Returns true whether the static dectection has completed
        /// successfuly.</returns>
        public bool StaticDetection()
        {
            // Any failure, including being called before StartCommunication, ends the
            // communication, clears the flag and disconnects the handler.
            bool ret = false;
            if (getStatusCommunication())
            {
                ret = StaticDetectionRaw();
            }
            if (ret == false)
            {
                Console.WriteLine("Static detection failed");
                _endCommunication();
            }
            return ret;
        }
        private bool StaticDetectionRaw()
        {
            //Start static detection
            Console.WriteLine("Starting static detection");
            // Format 0x81 announces the one-byte payload 0x99.
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x81, new byte[] { 0x99 });
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            // The expected format 0x97 is 0x80 | 23, the same as the 23-byte length checked next.
            if (receivedMessage.FormatByte != 0x97)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 23)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            try
            {
                // If the constructor throws, staticDetection keeps its previous value and the
                // method reports false, which in turn ends the communication.
                staticDetection = new WelteraTsStaticDetection(receivedMessage.Payload);
            }
            catch (Exception error)
            {
                Console.WriteLine("Exception: " + error.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Increase or decrement the pressure on the valve.
        /// </summary>
        /// <param name="toTest">"+" to increase or "-" to decrement.</param>
        /// <returns>True if the valve has been tested successfuly.</returns>
        public bool TestValve(TestValveEnum toTest)
        {
            bool ret = false;
            if (getStatusCommunication())
            {
                // The keep-alive is paused so its frames cannot interleave with this request and
                // its reply on the shared handler.
                _communicationTimer.Enabled = false; //Disable to not send
                // The enum goes through TestValveValues and is cast back to TestValveEnum. An
                // unknown value throws here instead of being sent.
                ret = TestValveRaw((TestValveEnum)TestValveValues(toTest));
                _communicationTimer.Enabled = true;//Enable to send
            }
            return ret;
        }
        private bool TestValveRaw(TestValveEnum toTest)
        {
            Console.WriteLine("Test Valve test:" + toTest.ToString());
            //get byte for enum
            Console.WriteLine("Test Valve test:" + ((byte)toTest).ToString());
            // The five-byte payload (format 0x85) is 0x31, 0x01, the valve byte, 0x00 and 200.
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x85,
                new byte[] { 0x31, 0x01, (byte)toTest, 0x00, 200 });

            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x85)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 5)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            // The reply must echo the request: its first byte is the request's 0x31 plus 0x40
            // (0x71), followed by 0x01, the same valve byte, then 0x01 and 0x01.
            if (receivedMessage.Payload[0] != 0x71 ||
                receivedMessage.Payload[1] != 0x01 ||
                receivedMessage.Payload[2] != (byte)toTest ||
                receivedMessage.Payload[3] != 0x01 ||
                receivedMessage.Payload[4] != 0x01)
            {
                Console.WriteLine("Payload is invalid");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike TestValve, this call does not check the communication flag and leaves the timer
        /// as it is.
        /// </summary>
        public bool User_Write_Wheel_Config(short wheelDiameter, short teethNumber)
        {
            if (User_Write_Wheel_Config_Raw(wheelDiameter, teethNumber))
            {
                return true;
            }
            return false;
        }
        private bool User_Write_Wheel_Config_Raw(short wheelDiameter, short teethNumber)
        {
            // BitConverter uses the machine's byte order. On a little-endian PC a diameter of 600
            // (0x0258) goes out as 0x58 0x02.
            var wheelDiameterBytes = BitConverter.GetBytes(wheelDiameter);
            var teethNumberBytes = BitConverter.GetBytes(teethNumber);
            byte[] payload = new byte[] { 0xA1, 0x01, wheelDiameterBytes[0], wheelDiameterBytes[1],
                                         teethNumberBytes[0], teethNumberBytes[1]};
            // Six payload bytes give format byte 0x86.
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            // Only the shape of the reply is checked, so any single status byte counts as success;
            // only CommitMemoryRaw also requires it to be zero.
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        public bool User_Write_Vehicle_Size(ushort totalLength, ushort totalWidth, ushort totalHeight, ushort gCenterLoaded, ushort gCenterUnloaded)
        {
            if (User_Write_Vehicle_Size_Raw(totalLength, totalWidth, totalHeight, gCenterLoaded, gCenterUnloaded))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The five values go out in argument order, two bytes each in machine byte order, after
        /// 0xA2 0x01. The 12-byte payload gives format 0x8C.
        /// </summary>
        private bool User_Write_Vehicle_Size_Raw(ushort totalLength, ushort totalWidth, ushort totalHeight, ushort gCenterLoaded, ushort gCenterUnloaded)
        {
            var totalLengthBytes = BitConverter.GetBytes(totalLength);
            var totalWidthBytes = BitConverter.GetBytes(totalWidth);
            var totalHeightBytes = BitConverter.GetBytes(totalHeight);
            var gCenterLoadedBytes = BitConverter.GetBytes(gCenterLoaded);
            var gCenterUnloadedBytes = BitConverter.GetBytes(gCenterUnloaded);
            byte[] payload = new byte[] { 0xA2, 1, totalLengthBytes[0], totalLengthBytes[1],
                                         totalWidthBytes[0], totalWidthBytes[1],
                                         totalHeightBytes[0], totalHeightBytes[1],
                                         gCenterLoadedBytes[0], gCenterLoadedBytes[1],
                                         gCenterUnloadedBytes[0], gCenterUnloadedBytes[1]};
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        public bool User_Write_Security_Level(byte securityLevel)
        {
            if (User_Write_Security_Level_Raw(securityLevel))
            {
                return true;
            }
            return false;
        }
        private bool User_Write_Security_Level_Raw(byte securityLevel)
        {
            // The three-byte payload gives format 0x83. The security level byte is sent without
            // any range check.
            byte[] payload = new byte[] { 0xA3, 1, securityLevel };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        public bool User_Write_Vin_Number(string chassi)
        {
            if (User_Write_Vin_Number_Raw(chassi))
            {
                return true;
            }
            return false;
        }
        private bool User_Write_Vin_Number_Raw(string chassi)
        {
            // Encoding.ASCII turns characters outside ASCII into '?' and throws on a null string.
            // The 32-byte limit keeps the payload at 34 bytes or fewer, so the format byte is at
            // most 0x80 | 34 = 0xA2.
            var chassiBytes = System.Text.Encoding.ASCII.GetBytes(chassi);
            if (chassiBytes.Length > 32)
            {
                Console.WriteLine("Chassis is Invalid");
                return false;
            }
            int ind = 0;
            // An empty string still sends a two-byte frame holding only 0xA4 0x01.
            int payloadLength = 2 + chassiBytes.Length;
            byte[] payload = new byte[payloadLength];
            payload[0] = 0xA4;
            payload[1] = 1;
            // The loop copies the text after the two command bytes, so chassiBytes[0] lands in
            // payload[2].
            for (ind = 2; ind < payloadLength; ind++)
            {
                payload[ind] = chassiBytes[ind - 2];
            }
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payloadLength | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        /// <summary>
        /// The timer is switched off and not switched back on here. It runs again only after a
        /// later TestValve or StartCommunication.
        /// </summary>
        public bool Set_Brake_Force(byte brake)
        {
            _communicationTimer.Enabled = false; //Disable to not send
            if (Set_Brake_Force_Raw(brake))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This returns the value cached by the last accepted Set_Brake_Force, not a value read
        /// from the unit.
        /// </summary>
        public byte getBrakeForce()
        {
            return brakeForce;
        }
        private bool Set_Brake_Force_Raw(byte brake)
        {
            byte[] payload = new byte[] { 0xC0, 0x01, brake };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            // The cache is updated only after the unit acknowledges, so a failed write keeps the
            // earlier value.
            brakeForce = brake;
            return true;
        }

        /// <summary>
        /// Like Set_Brake_Force, this leaves the keep-alive timer switched off after it returns.
        /// </summary>
        public bool Set_Increase_Valve_Mode(byte mode)
        {
            _communicationTimer.Enabled = false; //Disable to not send
            if (Set_Increase_Valve_Mode_Raw(mode))
            {
                return true;
            }
            return false;
        }
        private bool Set_Increase_Valve_Mode_Raw(byte mode)
        {
            // Command 0xC1 with the mode byte; the three-byte payload gives format 0x83.
            byte[] payload = new byte[] { 0xC1, 0x01, mode };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        /// <summary>
        /// This also leaves the keep-alive timer off after it returns.
        /// </summary>
        public bool Set_Decrease_Valve_Mode(byte mode)
        {
            _communicationTimer.Enabled = false; //Disable to not send
            if (Set_Decrease_Valve_Mode_Raw(mode))
            {
                return true;
            }
            return false;
        }

        private bool Set_Decrease_Valve_Mode_Raw(byte mode)
        {
            // Command 0xC2 uses the same frame shape as the increase-mode command.
            byte[] payload = new byte[] { 0xC2, 0x01, mode };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        public bool User_Write_Manufacturer(string manufacturer)
        {
            if (User_Write_Manufacturer_Raw(manufacturer))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This works like the VIN writer, with command 0xA5, the same 32-byte ASCII limit and a
        /// format byte of 0x80 plus the length.
        /// </summary>
        private bool User_Write_Manufacturer_Raw(string manufacturer)
        {
            var bytes = System.Text.Encoding.ASCII.GetBytes(manufacturer);
            if (bytes.Length > 32)
            {
                Console.WriteLine("Manufacturer is Invalid");
                return false;
            }
            int ind = 0;
            int payloadLength = 2 + bytes.Length;
            byte[] payload = new byte[payloadLength];
            payload[0] = 0xA5;
            payload[1] = 1;
            for (ind = 2; ind < payloadLength; ind++)
            {
                payload[ind] = bytes[ind - 2];
            }
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payloadLength | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        public bool User_Write_Model(string model)
        {
            if (User_Write_Model_Raw(model))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This is the same as the manufacturer writer except for command 0xA6.
        /// </summary>
        private bool User_Write_Model_Raw(string model)
        {
            var bytes = System.Text.Encoding.ASCII.GetBytes(model);
            if (bytes.Length > 32)
            {
                Console.WriteLine("Model is Invalid");
                return false;
            }
            int ind = 0;
            int payloadLength = 2 + bytes.Length;
            byte[] payload = new byte[payloadLength];
            payload[0] = 0xA6;
            payload[1] = 1;
            for (ind = 2; ind < payloadLength; ind++)
            {
                payload[ind] = bytes[ind - 2];
            }
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payloadLength | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        public bool User_Write_Suspension_Type(byte suspension_type)
        {
            if (User_Write_Suspension_Type_Raw(suspension_type))
            {
                return true;
            }
            return false;
        }
        private bool User_Write_Suspension_Type_Raw(byte suspension_type)
        {
            // Command 0xAA with one type byte; the reply is checked only for shape.
            byte[] payload = new byte[] { 0xAA, 1, suspension_type };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        public bool User_Write_Implement_Type(byte implement_type)
        {
            if (User_Write_Implement_Type_Raw(implement_type))
            {
                return true;
            }
            return false;
        }
        private bool User_Write_Implement_Type_Raw(byte implement_type)
        {
            // Command 0xAB, with the same shape as the suspension-type write.
            byte[] payload = new byte[] { 0xAB, 1, implement_type };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each string reader differs only in the command byte passed to Read_String_Raw.
        /// </summary>
        public string User_Read_Vin_Number()
        {
            return Read_String_Raw(0xA7);
        }
        public string User_Read_Manufacturer()
        {
            return Read_String_Raw(0xA8);
        }
        public string User_Read_Model()
        {
            return Read_String_Raw(0xA9);
        }
        public string Manufacture_Read_Serial_Number()
        {
            return Read_String_Raw(0xB5);
        }
        /// <summary>
        /// Only validity is checked, not the format byte or length, so an invalid reply yields an
        /// empty string rather than null.
        /// </summary>
        private string Read_String_Raw(byte cmd)
        {
            var str = "";
            byte[] payload = new byte[] { cmd, 0x00 };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return str;
            }
            // Bytes are read up to the first zero or the end of the payload. For example,
            // 'A','B',0,'C' gives "AB". Each byte becomes the char with the same code, so no text
            // decoding is applied.
            for (int ind = 0; ind < receivedMessage.Payload.Length; ind++)
            {
                if (receivedMessage.Payload[ind] == 0)
                {
                    break;
                }
                str += ((char)(receivedMessage.Payload[ind])).ToString();
            }
            return str;
        }
        public byte[] ReadAllIMU()
        {
            return ReadAllIMU_Raw();
        }
        private byte[] ReadAllIMU_Raw()
        {
            // Command 0x02; the reply must be format 0x94, which is 0x80 | 20, with 20 bytes.
            byte[] payload = new byte[] { 0x02, 0x00 };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return null;
            }
            if (receivedMessage.FormatByte != 0x94)
            {
                Console.WriteLine("Format byte is invalid");
                return null;
            }
            if (receivedMessage.Payload.Length != 20)
            {
                Console.WriteLine("Payload length is invalid");
                return null;
            }
            return receivedMessage.Payload;
        }
        /// <summary>
        /// This stops the keep-alive timer and does not restart it.
        /// </summary>
        public bool CommitMemory()
        {
            _communicationTimer.Enabled = false; //Disable to not send
            if (CommitMemoryRaw())
            {
                return true;
            }
            return false;
        }
        private bool CommitMemoryRaw()
        {
            // The second byte here is 0x02, where the write commands use 0x01.
            byte[] payload = new byte[] { 0xBA, 0x02 };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, (byte)(payload.Length | 0x80), payload);

            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            Console.WriteLine("Message received");
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage))
            {
                Console.WriteLine("Message is invalid");
                return false;
            }
            if (receivedMessage.FormatByte != 0x81)
            {
                Console.WriteLine("Format byte is invalid");
                return false;
            }
            if (receivedMessage.Payload.Length != 1)
            {
                Console.WriteLine("Payload length is invalid");
                return false;
            }
            // Unlike the other writes, this one also requires the status byte to be zero before
            // reporting success.
            if (receivedMessage.Payload[0] != 0)
            {
                Console.WriteLine("Payload is invalid");
                return false;
            }
            return true;
        }

    }
}
