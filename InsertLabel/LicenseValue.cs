/*
 * Declares the product ID and the result codes of the license check. Zero and positive codes mean
 * the check passed, and each one names the license state. Negative codes name the kind of failure.
 */
namespace InsertLabel
{
    /// <summary>
    /// このＭＤＩのライセンス管理用情報
    /// </summary>
    public class LicenseValue
    {
        //プロダクトＩＤ
        public const string GID = "YOUR_PRODUCT_GID";

        //本体認証戻り値
        public const int RET_AUTHOK = 0;               //認証ＯＫ
        public const int RET_AUTHOK_UPG = 1;           //認証ＯＫ（本申し込み状態）
        public const int RET_AUTHOK_V1 = 2;            //認証ＯＫ（Ｖ１申し込み状態）
        public const int RET_AUTHOK_PROMOTION = 3;     //認証ＯＫ（販促版）
        public const int RET_AUTHOK_EVALUATE = 4;      //認証ＯＫ（評価版）
        public const int RET_AUTHOK_V1_LIMIT = 5;      //認証ＯＫ（無課金版）
        public const int RET_AUTHOK_TRIAL = 6;         //認証ＯＫ（体験版）

        /// <summary>
        /// The failure codes line up with the limited editions among the success codes.
        /// </summary>
        public const int RET_AUTHERROR = -1;                //本体認証エラー
        public const int RET_AUTHERROR_EVALUATE = -2;       //認証エラー（評価版）
        public const int RET_AUTHERROR_V1_LIMIT = -3;       //認証エラー（無課金版）
        public const int RET_AUTHERROR_TRIAL = -4;          //認証エラー（体験版）
    }
}
