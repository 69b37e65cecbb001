/*
 * Runs one diagnostic session with a brake control unit through the K-line handler.
 * StartCommunication sends a start request, then a seed request, and answers with a key computed
 * from the seed. Only when the unit accepts the key does it mark the session open and start a
 * 2-second keep-alive timer. Every public operation stops that timer, runs one request/response
 * exchange, checks the reply's format byte, length and echoed bytes, and stores decoded values in
 * public fields before restarting the timer. The Raw methods hold the exchanges, and their
 * wrappers own the timer and the session flag.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace GalroLor.KLine
{
    class RaltenorABS
    {
        const Boolean START_PULSE_NEEDED = false;
        /// <summary>
        /// Unit and tester addresses are handed to the handler in tester-then-unit order at
        /// construction, and every message in this class travels between these two.
        /// </summary>
        const byte ABS_ADDR = 0x28;
        const byte SCANNER_ADDR = 0xF1;

        /// <summary>
        /// Only StartCommunication sets this and only _endCommunication clears it. The timer
        /// handler and the public wrappers read it to decide whether the keep-alive may run.
        /// </summary>
        Boolean _isCommunicationStarted = false;

        /// <summary>
        /// Only a successful StaticDetectionRaw assigns this. It stays null until then and keeps
        /// its previous value when a later detection fails.
        /// </summary>
        public RaltenorABSStaticDetection staticDetection;
        /// <summary>
        /// DynamicDetectionRaw fills these four speeds in payload order, and each is overwritten
        /// only when a valid reply arrives.
        /// </summary>
        public float[] wheelSpeed = new float[4];
        /// <summary>
        /// Only RequestOdometerRaw sets this, as the raw count times 0.1.
        /// </summary>
        public float odometerKM;

        KLineHandler _kLineHandler;
        /// <summary>
        /// The interval is 2000 ms. System.Timers.Timer raises Elapsed on a thread-pool thread, so
        /// the wrappers turn it off while they use the line to keep a keep-alive exchange from
        /// interleaving with their request and response.
        /// </summary>
        System.Timers.Timer _communicationTimer = new System.Timers.Timer(2000);

        public RaltenorABS(IMessageSenderReceiver messageSenderReceiver)
        {
            _kLineHandler = new KLineHandler(messageSenderReceiver, SCANNER_ADDR, ABS_ADDR);
            _communicationTimer.Elapsed += _communicationTimer_Elapsed;
            // The timer stays off until a session is unlocked, and StartCommunication turns it on.
            _communicationTimer.Enabled = false;
        }

        /// <summary>
        /// The session flag is cleared before the timer is stopped and the handler disconnected. A
        /// keep-alive tick that fires during teardown then sees no session and disables the timer
        /// itself.
        /// </summary>
        public void _endCommunication()
        {
            _isCommunicationStarted = false;
            _communicationTimer.Enabled = false;
            _kLineHandler.Disconnect();
        }

        private void _communicationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A tick that arrives after the session ended turns the timer off instead of sending.
            if (!getStatusCommunication()) { 
                _communicationTimer.Enabled = false;
                return; 
            }

            // The keep-alive is the single byte 0x3E sent with format 0x81; in every request here
            // the format's low bits equal the payload length. The reply is checked for 0x7E, but a
            // bad or missing reply only ends this tick and leaves the session open.
            byte[] testerPresentCMD = new byte[] { 0x3E };
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x81, testerPresentCMD);
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();

            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { return; }
            if (receivedMessage.FormatByte != 0x81) { return; }
            if (receivedMessage.Payload[0] != 0x7E) { return; }
        }

        public Boolean StartCommunication()
        {
            // This stops any keep-alive left from an earlier session so it cannot send while the
            // handshake runs.
            _communicationTimer.Enabled = false;
            _isCommunicationStarted = StartCommunicationRaw();
            // The keep-alive starts only after the full handshake succeeds. On failure the flag
            // stays false and the timer stays off.
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return _isCommunicationStarted;
        }

        public Boolean getStatusCommunication()
        {
            return _isCommunicationStarted;
        }


        /// <summary>
        /// Runs the three-step unlock. The start request 0x81 must be answered by 0xC1, the seed
        /// request 0x27 0x01 by 0x67 0x01 plus four seed bytes, and the key message 0x27 0x02 plus
        /// four key bytes by 0x67 0x02 0x34. Any failed check logs and returns false at once, so no
        /// later step is sent.
        /// </summary>
        private Boolean StartCommunicationRaw()
        {
            Console.WriteLine("Starting communication");
            byte[] communicationMessage = new byte[] { 0x81 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x81, communicationMessage);
            Console.WriteLine("Message sent. Receiving response");

            // The start reply is awaited with a 100 ms timeout. Afterwards the handler is set to
            // 500 ms, which every later exchange in this class inherits, the keep-alive included.
            _kLineHandler.SetTimeout(100);
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            _kLineHandler.SetTimeout(500);
            Console.WriteLine("Message received");

            // SAE standard compliance tests

            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            // Format 0x83 marks a three-byte reply, of which only the first byte is checked here.
            if (receivedMessage.FormatByte != 0x83) { Console.WriteLine("Format byte is invalid: " + receivedMessage.FormatByte.ToString()); return false; }

            // Request #1 tests

            if (receivedMessage.Payload[0] != 0xC1) { Console.WriteLine("First data byte is invalid"); return false; }

            Console.WriteLine("Request #1 Data");
            byte[] sysOptionRequest = new byte[] { 0x27, 0x01 };

            // The two-byte seed request goes out with format 0x82, and a valid reply has format
            // 0x86 with six payload bytes.
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x82, sysOptionRequest);
            Console.WriteLine("Message sent. Receiving response");
            receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests

            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x86) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 6) { Console.WriteLine("Payload length is invalid"); return false; }

            // Request #1 response tests
            if (receivedMessage.Payload[0] != 0x67) { Console.WriteLine("First data byte is invalid"); return false; }
            if (receivedMessage.Payload[1] != 0x01) { Console.WriteLine("Second data byte is invalid"); return false; }

            // Calculate the security key

            uint seed = ((uint)receivedMessage.Payload[2] << 24) | ((uint)receivedMessage.Payload[3] << 16) | ((uint)receivedMessage.Payload[4] << 8) | receivedMessage.Payload[5];
            Console.WriteLine(string.Format("Seed HEX: {0:X}", seed));
            // The seed is assembled big-endian from payload bytes 2 to 5. The key shifts the seed
            // right by two, XORs that with the seed, shifts left by three (dropping the top three
            // bits) and XORs with 0x55AA55AA. For example, seed 0x00000004 gives 4>>2 = 1, 1^4 =
            // 5, 5<<3 = 0x28, and the key 0x55AA5582.
            uint key = ((((seed >> 2) ^ seed) << 3) ^ 0x55AA55AA) & 0xFFFFFFFF;
            Console.WriteLine(string.Format("Key HEX: {0:X}", key));

            var key_msg = new byte[4];

            // The key bytes go out most significant first, in the same order the seed arrived, so
            // key 0x55AA5582 is sent as 55 AA 55 82.
            key_msg[0] = (byte)((key >> 24) & 0xFF);
            key_msg[1] = (byte)((key >> 16) & 0xFF);
            key_msg[2] = (byte)((key >> 8) & 0xFF);
            key_msg[3] = (byte)(key & 0xFF);

            // Request #2
            byte[] sysOptionRequest2 = new byte[] { 0x27, 0x02, key_msg[0], key_msg[1], key_msg[2], key_msg[3] };

            Console.WriteLine("Request #2 Data");
            // Format 0x86 matches the six-byte key message.
            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x86, sysOptionRequest2);
            Console.WriteLine("Message sent. Receiving response");
            receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x83) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 3) { Console.WriteLine("Payload length is invalid"); return false; }

            // Request #2 response tests
            if (receivedMessage.Payload[0] != 0x67 || receivedMessage.Payload[1] != 0x02 || receivedMessage.Payload[2] != 0x34)
            {
                // A reply starting 0x7F 0x27 is a rejection of the key service and is logged as an
                // invalid seed. Any other mismatch is logged as a bad payload, and in both cases
                // no session is opened.
                if (receivedMessage.Payload[0] == 0x7F && receivedMessage.Payload[1] == 0x27) { Console.WriteLine("Seed is invalid"); }
                else { Console.WriteLine("Payload is invalid"); }
                return false;
            }

            Console.WriteLine("Initialization complete");
            return true;
        }

        /// <summary>
        /// Reads identification only when a session is open, pausing the timer for the exchange.
        /// Any failure, including a call without a session, ends communication and disconnects the
        /// handler, so StartCommunication must run again before further requests.
        /// </summary>
        public Boolean StaticDetection()
        {
            Boolean status = false;

            if (getStatusCommunication())
            {
                _communicationTimer.Enabled = false;
                status = StaticDetectionRaw();
                _communicationTimer.Enabled = true;
            }

            if (!status)
            {
                System.Console.WriteLine("Static detection failed");
                _endCommunication();
            }

            return status;
        }

        private Boolean StaticDetectionRaw()
        {
            Console.WriteLine("Starting static detection");
            // The request is the single byte 0x99. A valid reply has format 0x97 and exactly 23
            // payload bytes, which are passed whole to RaltenorABSStaticDetection.
            byte[] askSystemVersionData = new byte[] { 0x99 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x81, askSystemVersionData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x97) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 23) { Console.WriteLine("Payload length is invalid"); return false; }

            // An exception from that constructor counts as a failed detection and leaves
            // staticDetection unchanged.
            try { staticDetection = new RaltenorABSStaticDetection(receivedMessage.Payload); }
            catch (Exception ex) { Console.WriteLine("Exception: " + ex.Message); return false; }
            return true;
        }

        /// <summary>
        /// Unlike StaticDetection, a failure or a missing session here only logs and returns false,
        /// and the session and timer stay as they were.
        /// </summary>
        public Boolean DynamicDetection()
        {
            Boolean status = false;

            if (getStatusCommunication())
            {
                _communicationTimer.Enabled = false;
                status = DynamicDetectionRaw();
                _communicationTimer.Enabled = true;
            }

            if (!status){ Console.WriteLine("Dynamic detection failed"); }
            return status;
        }

        private Boolean DynamicDetectionRaw()
        {

            Console.WriteLine("Starting dynamic detection");
            // The request is 0x21 0x14. A valid reply starts 0x61 0x14 and needs at least ten
            // bytes so the four two-byte speeds after the header can be read; any bytes beyond ten
            // are ignored.
            byte[] askDynamicData = new byte[] { 0x21, 0x14 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x82, askDynamicData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x8E) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length < 10) { Console.WriteLine("Payload length is invalid"); Console.WriteLine("Tamanho do pacote: " + receivedMessage.Payload.Length.ToString()); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x61 || receivedMessage.Payload[1] != 0x14) { Console.WriteLine("Payload is invalid"); return false; }

            // Extract the wheel speed

            wheelSpeed[0] = (float)((UInt16)((receivedMessage.Payload[2] << 8) | receivedMessage.Payload[3]) * 0.01);
            // Like wheelSpeed[0] above, each speed is a big-endian 16-bit value times 0.01, read
            // from bytes 2–3, 4–5, 6–7 and 8–9. For example, bytes 0x03 0xE8 give 1000, which is
            // stored as 10.0.
            wheelSpeed[1] = (float)((UInt16)((receivedMessage.Payload[4] << 8) | receivedMessage.Payload[5]) * 0.01);
            wheelSpeed[2] = (float)((UInt16)((receivedMessage.Payload[6] << 8) | receivedMessage.Payload[7]) * 0.01);
            wheelSpeed[3] = (float)((UInt16)((receivedMessage.Payload[8] << 8) | receivedMessage.Payload[9]) * 0.01);

            return true;
        }

        public enum TestValveEnum
        {
            LEFT = 0,
            RIGHT = 1,
            RELAY = 2
        }
        /// <summary>
        /// Maps each valve choice to the byte sent in the test request: LEFT to 0x10, RIGHT to 0x01
        /// and RELAY to 0x02.
        /// </summary>
        static private readonly Dictionary<TestValveEnum, byte> valveValues = new Dictionary<TestValveEnum, byte>()
        {
            { TestValveEnum.LEFT, 0x10 }, { TestValveEnum.RIGHT, 0x01 }, { TestValveEnum.RELAY, 0x02 }
        };

        /// <summary>
        /// Every member of the enum has an entry, so this throws only for a value cast from outside
        /// the three defined members.
        /// </summary>
        static private byte TestValveValues(TestValveEnum value)
        {
            if (valveValues.ContainsKey(value))
            {
                return valveValues[value];
            }
            throw new Exception("Error to find valve");
        }

        /// <summary>
        /// Runs only with an open session; without one it returns false and leaves the timer
        /// untouched. The table byte travels to TestValveRaw typed as the enum and is cast back to
        /// a byte there, so RIGHT reaches the line as 0x01.
        /// </summary>
        public Boolean TestValve(TestValveEnum toTest)
        {
            Boolean status = false;
            if (getStatusCommunication())
            {
                _communicationTimer.Enabled = false;
                status = TestValveRaw((TestValveEnum)TestValveValues(toTest));
                _communicationTimer.Enabled = true;
            }

            return status;
        }

        private Boolean TestValveRaw(TestValveEnum toTest)
        {
            Console.WriteLine("Test Valve test:" + toTest.ToString());
            Console.WriteLine("Test Valve test:" + ((byte)toTest).ToString());
            // The request is five bytes under format 0x85: 0x31 0x01, the valve byte, 0x00 and
            // 200.
            byte[] testValveData = new byte[] { 0x31, 0x01, (byte)toTest, 0x00, 200 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x85, testValveData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");


            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x85) { Console.WriteLine("Format byte is invalid"); return false; }
            // The reply must be 0x71 0x01, the same valve byte, then 0x01 0x01; anything else
            // counts as a failure.
            if (receivedMessage.Payload.Length != 5) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x71 || receivedMessage.Payload[1] != 0x01 || receivedMessage.Payload[2] != ((byte)toTest) || receivedMessage.Payload[3] != 0x01 || receivedMessage.Payload[4] != 0x01)
            {
                Console.WriteLine("Payload is invalid");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does not check for an open session. It sends even without one and restarts the
        /// keep-alive only if a session is open, and SetRadiusCm, the lamp methods and CleanFaults
        /// follow the same pattern.
        /// </summary>
        public Boolean RequestOdometer()
        {
            _communicationTimer.Enabled = false;
            Boolean status = RequestOdometerRaw();
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return status;
        }

        private Boolean RequestOdometerRaw()
        {
            Console.WriteLine("Request odometer");
            // The request is 0x96, and the reply must have format 0x84, exactly four bytes and
            // 0x96 echoed first.
            byte[] requestData = new byte[] { 0x96 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x81, requestData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x84) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 4) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x96) { Console.WriteLine("Payload is invalid"); return false; }

            // Extract the odometer

            uint odometer = receivedMessage.Payload[1] | (uint)receivedMessage.Payload[2] << 8 | (uint)receivedMessage.Payload[3] << 16;

            // The assembled count is scaled by 0.1. With payload byte 1 at 200 and bytes 2 and 3
            // at zero, the count is 200 and odometerKM becomes 20.0.
            odometerKM = (float)(odometer * 0.1);

            return true;
        }

        public Boolean SetRadiusCm(byte radius_cm)
        {
            _communicationTimer.Enabled = false;
            Boolean status = SetRadiusCmRaw(radius_cm);
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return status;
        }

        private Boolean SetRadiusCmRaw(byte radius_cm)
        {
            Console.WriteLine("Request set wheel radius");
            
            Console.WriteLine("Fixing radius_cm format");
            // Converts the decimal value to packed BCD with the tens digit in the high nibble, so
            // 45 becomes 4*16+5 = 0x45. Only 0 to 99 give two BCD digits: 255 becomes 25*16+5 =
            // 405, which the byte cast truncates to 0x95.
            radius_cm = (byte)((radius_cm / 10 * 16) + radius_cm % 10);
            Console.WriteLine("radius_cm in hex: " + radius_cm.ToString("X"));


            byte[] requestData = new byte[] { 0x76, radius_cm };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x82, requestData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            // The unit must echo 0x76 and the converted BCD byte rather than the decimal input.
            if (receivedMessage.FormatByte != 0x82) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 2) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x76 || receivedMessage.Payload[1] != radius_cm ) { Console.WriteLine("Payload is invalid"); return false; }

            return true;
        }

        /// <summary>
        /// Sends the single-byte 0x33 reset request twice and returns the result of the second. The
        /// second is sent only if the first was echoed correctly.
        /// </summary>
        public Boolean FactoryReset()
        {
            _communicationTimer.Enabled = false;
            Boolean first_status = FactoryResetRaw1Step();

            if (!first_status)
            {
                Console.WriteLine("First step failed. Returning...");
                if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
                return false;
            }

            Boolean second_status = FactoryResetRaw1Step();
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return second_status;
        }

        private Boolean FactoryResetRaw1Step()
        {
            Console.WriteLine("Request factory reset");
            // The reply must be exactly 0x33 under format 0x81.
            byte[] requestData = new byte[] { 0x33 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x81, requestData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x81) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 1) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if(receivedMessage.Payload[0] != 0x33) { Console.WriteLine("Payload is invalid"); return false; }

            return true;
        }

        public Boolean ForceLampOn()
        {
            _communicationTimer.Enabled = false;
            Boolean status = ForceLampOnRaw();
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return status;
        }

        private Boolean ForceLampOnRaw()
        {
            Console.WriteLine("Request lamp on");
            // The request is four bytes under format 0x84: 0x30 0x01 0x07 0xFF. The reply must
            // echo them after 0x70 replaces 0x30.
            byte[] requestData = new byte[] { 0x30, 0x01, 0x07, 0xFF };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x84, requestData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x84) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 4) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x70 || receivedMessage.Payload[1] != 0x01 || receivedMessage.Payload[2] != 0x07 || receivedMessage.Payload[3] != 0xFF) { Console.WriteLine("Payload is invalid"); return false; }

            return true;
        }

        public Boolean ForceLampOff()
        {
            _communicationTimer.Enabled = false;
            Boolean status = ForceLampOffRaw();
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return status;
        }

        private Boolean ForceLampOffRaw()
        {
            Console.WriteLine("Request lamp off");
            // Same as the lamp-on request except the last byte is 0x00, which the reply must echo.
            byte[] requestData = new byte[] { 0x30, 0x01, 0x07, 0x00 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x84, requestData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x84) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 4) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x70 || receivedMessage.Payload[1] != 0x01 || receivedMessage.Payload[2] != 0x07 || receivedMessage.Payload[3] != 0x00) { Console.WriteLine("Payload is invalid"); return false; }

            return true;
        }

        public Boolean LampAuto()
        {
            _communicationTimer.Enabled = false;
            Boolean status = LampAutoRaw();
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return status;
        }

        private Boolean LampAutoRaw()
        {
            Console.WriteLine("Request lamp on");
            // The request is the three bytes 0x30 0x01 0x00, without the two trailing bytes the
            // forced states send, and the reply must be 0x70 0x01 0x00.
            byte[] requestData = new byte[] { 0x30, 0x01, 0x00 };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x83, requestData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x83) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 3) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x70 || receivedMessage.Payload[1] != 0x01 || receivedMessage.Payload[2] != 0x00) { Console.WriteLine("Payload is invalid"); return false; }

            return true;
        }

        public Boolean CleanFaults()
        {
            _communicationTimer.Enabled = false;
            Boolean status = CleanFaultsRaw();
            if (_isCommunicationStarted) { _communicationTimer.Enabled = true; }
            return status;
        }

        private Boolean CleanFaultsRaw()
        {
            Console.WriteLine("Request Clean Faults");
            // The request is 0x14 0xFF 0xFF, and a valid reply is 0x54 0xFF 0xFF under format
            // 0x83.
            byte[] requestData = new byte[] { 0x14, 0xFF, 0xFF };

            _kLineHandler.SendKLineMessage(START_PULSE_NEEDED, 0x83, requestData);
            Console.WriteLine("Message sent. Receiving response");
            KLineMessage receivedMessage = _kLineHandler.ReceiveKLineMessage();
            Console.WriteLine("Message received");

            // SAE standard compliance tests
            if (!_kLineHandler.isReceivedKLineMessageValid(receivedMessage)) { Console.WriteLine("Message is invalid"); return false; }
            if (receivedMessage.FormatByte != 0x83) { Console.WriteLine("Format byte is invalid"); return false; }
            if (receivedMessage.Payload.Length != 3) { Console.WriteLine("Payload length is invalid"); return false; }

            // Payload tests
            if (receivedMessage.Payload[0] != 0x54 || receivedMessage.Payload[1] != 0xFF || receivedMessage.Payload[2] != 0xFF) { Console.WriteLine("Payload is invalid"); return false; }

            return true;
        }
    }
}
