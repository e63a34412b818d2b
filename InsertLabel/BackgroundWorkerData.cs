/*
 * A class with no members besides an empty parameterless constructor.
 */
namespace InsertLabel
{
    class BackgroundWorkerData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BackgroundWorkerData()
        {
        }
    }
}
