using System.CodeDom;

namespace HomeComp.Devices
{
    public class DeviceUtils
    {
        /// <summary>
        /// paket[posLenght] is the length counted from itself. The sum of the bytes from posLenght
        /// up to the one before the last is kept in a byte, so it wraps mod 256, and must equal the
        /// last byte. Example at position 0: bytes 4,10,20,34 are valid because 4+10+20 = 34. A
        /// length beyond the array throws.
        /// </summary>
        public static bool CheckCRC(byte[] paket, int posLenght)
        {
            byte CRC = 0;
           

            for (int i = posLenght; i < (posLenght + paket[posLenght] - 1); i++)
            {
                CRC += paket[i];
            }
            
            return (CRC == paket[posLenght + paket[posLenght] - 1]);
        }
        public static void CreateCRC(byte[] paket, int posLenght)
        {
            // The checksum goes to the last byte that the length counts, the slot CheckCRC reads.
            // The slot is zeroed first because += accumulates into it.
            paket[posLenght + paket[posLenght] - 1] = 0;
            for (int i = posLenght; i < posLenght + paket[posLenght] - 1; i++)
            {
                paket[posLenght + paket[posLenght] - 1] += paket[i];
            }

        }
    }
}
