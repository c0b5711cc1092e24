/*
 * A symmetric byte cipher: two 256-entry tables are filled once per instance from fixed seeds, and
 * each buffer byte is XORed with both tables at its position modulo 256. Since XOR undoes itself,
 * Encrypt and Decrypt share one routine.
 */
namespace FishEncrypt
{
    public class EncryptMgt
    {
        private static EncryptMgt m_instance;

        public EncryptMgt()
        {
            Init();
        }

        /// <summary>
        /// Each entry is derived from the previous entry and its index, truncated to a byte; the
        /// field initializers allocate both arrays before the constructor calls this.
        /// </summary>
        public void Init()
        {
            int i;
            int p1 = 11323;
            int p2 = 10933;
            int p3 = 13247;
            int p4 = 39333;
            int p5 = 22731;
            int p6 = 9575;
            int p7 = 4195;
            int p8 = 530;
            byte j = (byte)p4;

            for (i = 0; i < 256; i++)
            {
                m_key1[i] = j;
                j = ((byte)((p1 * j * i + p2 * p3 + j * i) % 256));
            }

            j = ((byte)p8);
            for (i = 0; i < 256; i++)
            {
                m_key2[i] = j;
                j = ((byte)((p5 * j * i + p6 * p7 + j * i) % 256));
            }
        }

        public void Encrypt(ref byte[] buf, int nLen)
        {
            internal_encrypt(ref buf, nLen);
        }

        public void Decrypt(ref byte[] buf, int nLen)
        {
            internal_encrypt(ref buf, nLen);
        }

        /// <summary>
        /// Works in place on the first nLen bytes; an nLen above buf.Length throws
        /// IndexOutOfRangeException. Positions past 256 reuse the tables, so byte 300 uses entry
        /// 44.
        /// </summary>
        protected void internal_encrypt(ref byte[] buf, int nLen)
        {
            for (int i = 0; i < nLen; i++)
            {
                buf[i] = ((byte)(buf[i] ^ m_key1[i % 256]));
                buf[i] = ((byte)(buf[i] ^ m_key2[i % 256]));
            }
        }

        /// <summary>
        /// 表1
        /// </summary>
        public byte[] m_key1 = new byte[256];

        /// <summary>
        /// 表2
        /// </summary>
        public byte[] m_key2 = new byte[256];
    }
}
