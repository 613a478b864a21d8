namespace SolneRen
{
    /// <summary>
    /// The PC brand; it picks the program's folder, title and colours.
    /// </summary>
    public enum BrandName
    {
        ALRIRIO,
        GATEWAY,
        CALMELIXBELL,
        PELRAVO,
        FOUNDER
    }
}
