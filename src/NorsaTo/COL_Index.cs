namespace NorsaTo
{
    /// <summary>
    /// Field indexes of the 17-field update record.
    /// </summary>
    public enum COL_Index
    {
        Version = 1,
        Size = 3,
        Name = 6,
        LocalFile = 11,
        Switch = 12,
        GUID = 13,
        Category = 14,
        Dependency = 15
    }
}
