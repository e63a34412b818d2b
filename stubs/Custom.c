/*
 * 代替品: ライセンス確認ライブラリ Custom.dll の代わり (libCustom.so)。
 * 本物はここでは手に入らない。どんなキーにも常に LicenseType.LC_ILLEGAL_LICENSE (不正なライセンス) を返す。
 * この値は 002_InsertLabel/src/CommonValue.2.cs の LicenseType と同じでなければならない。
 */
#define LC_ILLEGAL_LICENSE (-5)

int LicenseCheck(const char *key, char *limitDate, unsigned int limitDateSize)
{
    (void)key;
    (void)limitDate;
    (void)limitDateSize;
    return LC_ILLEGAL_LICENSE;
}
