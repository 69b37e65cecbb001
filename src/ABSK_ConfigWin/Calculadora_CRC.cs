/*
 * Computes a table-driven 16-bit CRC with the reflected polynomial 0xA001, processing each byte
 * least significant bit first. The 256-entry lookup table is built on first use by any of the
 * calculating methods and is kept per instance. crc_16 is the only public entry point.
 */
namespace ABSK_ConfigWin
{

    public class Calculadora_CRC
    {		
		private   bool crc_tab16_init ;
		private   byte CRC_START_8  ;
		private   ushort CRC_START_16  ;
		private   ushort CRC_START_XMODEM  ;
		private   ushort CRC_START_KERMIT  ;
		private   ushort CRC_START_SICK  ;
		private   ushort CRC_START_DNP  ;
		private   ushort[] crc_tab16 =  new ushort [1024] ;
		private   ushort CRC_POLY_16  =  0xa001 ;
		private   uint CRC_POLY_32  =  0xEDB88320 ;
		private   ushort CRC_POLY_CCITT  =  0x1021 ;
		private   ushort CRC_POLY_DNP  =  0xA6BC ;
		private   ushort CRC_POLY_KERMIT  =  0x8408 ;
		private   ushort CRC_POLY_SICK  =  0x8005 ;
		private   ushort CRC_START_MODBUS  =  0xFFFF ;
		private   ushort CRC_START_CCITT_1D0F  =  0x1D0F ;
		private   ushort CRC_START_CCITT_FFFF  =  0xFFFF ;
		private   uint CRC_START_32  =  0xFFFFFFFF ;

		public Calculadora_CRC()
		{
		}
		
        /// <summary>
        /// CRC of the first num_bytes bytes, starting from CRC_START_16, which is never assigned
        /// and so is left at its default of zero. A null array returns that start value unchanged.
        /// </summary>
        public ushort crc_16(byte[] input_str, int num_bytes)
        {
            if( !crc_tab16_init )
            {
                init_crc16_tab();
            }

            ushort crc = CRC_START_16;
            ushort low_byte , high_byte ;
            byte[] ptr = input_str;

            if(ptr != null)
            {
                for(ushort a=0; a<num_bytes; a++)
                {
                    high_byte = (ushort)(0x00ff & ptr[a]);
                    low_byte = (ushort)(crc ^ high_byte );
                    // Each step XORs the byte into the low half of the CRC, looks up the table
                    // with the low 8 bits, and XORs the result into the CRC shifted right by
                    // eight.
                    crc = (ushort)((crc >> 8 ) ^ crc_tab16[ (low_byte)  & 0x00ff ]);
                }
            }
            return crc;
        }
        private ushort crc_modbus(byte input_str, ushort num_bytes)
        {
            if( !crc_tab16_init )
            {
                init_crc16_tab();
            }

            ushort crc = CRC_START_MODBUS;
            ushort low_byte , high_byte ;
            byte ptr = input_str;

            for(ushort a=0; a<num_bytes; a++)
            {
                high_byte = (ushort)(0x00ff & ptr);
                low_byte = (ushort)(crc ^ high_byte );
                crc = (ushort)((crc >> 8 ) ^ crc_tab16[ (low_byte)  & 0x00ff ]);
                ptr++;
            }
            return crc;
        }
        /// <summary>
        /// This runs one table step for a single byte, so it can be called byte by byte to extend a
        /// running CRC.
        /// </summary>
        private ushort update_crc_16(ushort crc, byte c )
        {
            ushort low_byte , high_byte ;
            high_byte = (ushort)(0x00ff & c);

            if( !crc_tab16_init )
            {
                init_crc16_tab();
            }

            low_byte = (ushort)(crc ^ high_byte );
            crc = (ushort)((crc >> 8 ) ^ crc_tab16[ (low_byte)  & 0x00ff ]);
            return crc;
        }
        private void init_crc16_tab( )
        {

            int i, j;
            ushort crc;
            ushort c;

            // Only indices 0 to 255 are filled, which are the only ones the callers reach because
            // they mask the index with 0x00ff.
            for (i=0; i<256; i++)
            {
                crc = 0;
                c   = (ushort)i;

                for (j=0; j<8; j++)
                {
                    // Shifting right and XORing 0xA001 when the low bit is set builds each entry.
                    // For example, entry 1 runs 0xA001, 0xF001 and so on through eight steps to
                    // 0xC0C1.
                    if ( (ushort)((crc ^ c) & 0x0001) > 0 )
                        crc = (ushort)((crc >> 1) ^ CRC_POLY_16);
                    else
                        crc =  (ushort)(crc >> 1);

                    c >>= 1;
                }

                crc_tab16[i] = crc;
            }
            crc_tab16_init = true;
        }
    }
}
