/*
 * Bundles the argument and the result of one insertion run into a single object. The constructor
 * creates both, so neither starts null.
 */
namespace InsertLabel
{
    class InsertLabelWorkerData
    {

        private InsertLabelArgument arg;
        private InsertLabelResult result;

        public InsertLabelArgument Arg
        {
            get { return arg; }
            set { arg = value; }
        }
        
        public InsertLabelResult Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InsertLabelWorkerData()
        {
            arg = new InsertLabelArgument();
            result = new InsertLabelResult();
        }
    }
}
