// Stand-in for BITS (SharpBits.Base): the bytes a job has to transfer and has transferred.
namespace SharpBits.Base
{
    public class BitsJobProgress
    {
        public ulong BytesTotal { get; internal set; }

        public ulong BytesTransferred { get; internal set; }
    }
}
