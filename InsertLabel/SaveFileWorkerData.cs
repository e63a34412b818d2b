/*
 * Pairs the save argument with the empty save result for one save run; the constructor creates
 * both, and the setters can replace them.
 */
namespace InsertLabel
{
    class SaveFileWorkerData
    {
        private SaveFileArgument arg;
        private SaveFileResult result;

        public SaveFileArgument Arg
        {
            get { return arg; }
            set { arg = value; }
        }
        
        public SaveFileResult Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SaveFileWorkerData()
        {
            arg = new SaveFileArgument();
            result = new SaveFileResult();
        }
    }
}
