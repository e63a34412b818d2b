namespace InsertLabel
{
    /// <summary>
    /// These enum values are matched by name or position elsewhere, so renaming or reordering
    /// members can change saved or compared values.
    /// </summary>
    internal enum LabelSizeSet
    {
        Small,
        Midium,
        Large,
        ExLarge
    }
    public enum TransactionKind
    {
        None,
        LoadFile,
        SaveFile,
        InsertLabel,
        BinderInfo
    }
    internal enum StickPositionSet
    {
        right,
        top
    }
    public enum ZoomSet
    {
        ZoomWithWidth,
        ZoomWithPage,
        SpecificZoom
    }
    public enum PositionSet
    {
        TopLeft,
        BottomLeft,
        TopRight,
        BottomRight
    }
    public enum MODE
    {
        SEARCH,
        REPLACE
    }
    public enum LicenseKind
    {
        Regular,
        Trial,
        Evaluation,
        Promotional,
        Illegal
    }

}
