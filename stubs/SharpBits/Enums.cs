// Stand-in for BITS (SharpBits.Base): the enumerations the program names (see BitsManager.cs).
namespace SharpBits.Base
{
    public enum JobOwner { CurrentUser }

    public enum JobType { Download }

    public enum JobPriority { ForeGround, High }

    public enum JobState { Suspended, Transferring, Transferred, Error, Acknowledged, Cancelled }
}
