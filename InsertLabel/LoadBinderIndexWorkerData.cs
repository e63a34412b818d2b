/*
 * Pairs the argument and the result of one binder index load as a single object; the constructor
 * creates both, and the setters can replace them.
 */
namespace InsertLabel
{
    class LoadBinderIndexWorkerData
    {
        private LoadBinderIndexArgument arg;
        private LoadBinderIndexResult result;

        public LoadBinderIndexArgument Arg
        {
            get { return arg; }
            set { arg = value; }
        }
        
        public LoadBinderIndexResult Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadBinderIndexWorkerData()
        {
            arg = new LoadBinderIndexArgument();
            result = new LoadBinderIndexResult();
        }
    }
}
