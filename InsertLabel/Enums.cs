/*
 * Named constants for the program. In this code only LicenseKind and LicenseType are used, both by
 * Program.CheckLicense.
 */
namespace InsertLabel
{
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
    /// <summary>
    /// LicenseCheck (Custom.dll) の戻り値。0以上が起動できるライセンス
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// CheckLicense treats 0 and 1 as Regular, 2 as Promotional, 3 as Evaluation and 4 as
        /// Trial. Every negative value, and any unlisted value, ends startup with an exception.
        /// </summary>
        LC_REGIST_LICENSE = 0,
        LC_TAKEOVER_LICENSE = 1,
        LC_PROMOTIONAL = 2,
        LC_TEMPLICENSE = 3,
        LC_TRIALLICENSE = 4,
        LC_OVER_TEMPLICENSE = -1,
        LC_OVER_TRAILLICENSE = -2,
        LC_NOVERSION = -3,
        LC_UNMATCH = -4,
        LC_ILLEGAL_LICENSE = -5
    }

}
