using System;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// Encapsulates the result of testing the phone
    /// </summary>
    public class SelfTestResult
    {
        /// <summary>
        /// Summary of the test result
        /// </summary>
        private int testResult;
        /// <summary>
        /// Full details of the test result
        /// </summary>
        private IBinaryPublic fullResult;

        /// <summary>
        /// Creates an instance of the SelfTestResult class
        /// </summary>
        public SelfTestResult()
        {
            // The buffer is created here so SetResult always has a target to copy into.
            fullResult = new BinaryPublic();
        }

        /// <summary>
        /// Stores the test result and full test result
        /// </summary>
        /// <param name="testResult">Summary of the test result</param>
        /// <param name="fullResult">Full test result</param>
        public void SetResult(int testResult, IBinaryPublic fullResult)
        {
            this.testResult = testResult;
            // The bytes are copied into this object's own buffer instead of keeping the caller's
            // object, so the result is held as it was when SetResult ran.
            OmsiHelper.CopyBytes(fullResult.Buffer, this.fullResult.Buffer);
        }

        /// <summary>
        /// Gets the summary of the test result
        /// </summary>
        public int TestResult 
        {
            get
            {
                return this.testResult;
            }
        }

        /// <summary>
        /// Gets the full result of the test
        /// </summary>
        public IBinaryPublic FullResult
        {
            get
            {
                return this.fullResult;
            }
        }
    }
}
