namespace NorsaTo
{
    /// <summary>
    /// Column indexes of the history list.
    /// </summary>
    public enum COL_Index_Static
    {
        Name = 1,
        Version = 2,
        Dt = 3,
        Size = 4
    }
}
