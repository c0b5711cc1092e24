using UnityEngine;

namespace IxroRen
{
    /// <summary>
    /// SLua not support to push byte[] to lua,so need to warp one time to byte[] transfer
    /// </summary>
    public class ByteArray 
    {
        /// <summary>
        /// Transfer to lua's value
        /// </summary>
        public byte[] data;

        public ByteArray() {

        }

        /// <summary>
        /// Keeps the given array itself, not a copy, so later changes to it show through.
        /// </summary>
        public ByteArray( byte[] d) {
            data = d;
        }

    }
}
