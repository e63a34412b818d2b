/*
 * An empty result type for a save run that carries no data.
 */
namespace InsertLabel
{
    class SaveFileResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SaveFileResult()
        {
        }
    }
}
