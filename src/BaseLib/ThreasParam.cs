/*
 * Holds a threadProcParam callback together with an object value.
 */
namespace BaseLib
{
    internal class ThreasParam
    {
        public threadProcParam func;
        public object param;
    }
}
