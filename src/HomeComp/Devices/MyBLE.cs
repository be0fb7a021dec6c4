/*
 * Handles an advertisement packet only when its first two bytes are 'H' and 'C', reversing the
 * address bytes in place.
 */
using System;

namespace HomeComp.Devices
{
    public class MyBLE
    {

        public static void Start()
        {
        }

        static void OnAdvsPacket(byte[] address, byte[] advsPacket)
        {
            if (advsPacket[0] == 'H' && advsPacket[1] == 'C')
            {
                Array.Reverse(address, 0, address.Length);

            }
        }

    }



}
