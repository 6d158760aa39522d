using System;

namespace Control.STK
{
    /// <summary>
    /// 程序常量：方法执行结果（与 insertDB 的返回值一致：0 成功，2 失败）
    /// </summary>
    public static class ClsProgramConst
    {
        /// <summary>
        /// 执行成功
        /// </summary>
        public const int iProgExecSucceed = 0;

        /// <summary>
        /// 执行出错
        /// </summary>
        public const int iProgExecError = 2;
    }
}
