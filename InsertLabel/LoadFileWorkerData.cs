/*
 * Pairs the argument and the result of one file load; both are created in the constructor and can
 * be replaced through the setters.
 */
namespace InsertLabel
{
    class LoadFileWorkerData
    {
        private LoadFileArgument arg;
        private LoadFileResult result;

        public LoadFileArgument Arg
        {
            get { return arg; }
            set { arg = value; }
        }
        
        public LoadFileResult Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadFileWorkerData()
        {
            arg = new LoadFileArgument();
            result = new LoadFileResult();
        }
    }
}
