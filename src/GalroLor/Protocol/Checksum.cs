/*
 * The K-line frame checksum: the sum of the bytes before it, mod 256. KLineHandler puts it at the
 * end of every frame it sends and checks it on every frame it receives.
 */
namespace GalroLor.Protocol
{
    public static class Checksum
    {
        public static byte Sum(byte[] data, int count)
        {
            byte sum = 0;
            for (int i = 0; i < count; i++)
            {
                sum += data[i];
            }
            return sum;
        }
    }
}
