using System;

namespace Boundary.EAI
{
    /// <summary>
    /// 导出文本文件的编码
    /// </summary>
    public enum EncodingType
    {
        /// <summary>
        /// 系统默认代码页
        /// </summary>
        Default,

        /// <summary>
        /// UTF-16
        /// </summary>
        Unicode,

        /// <summary>
        /// UTF-8
        /// </summary>
        UTF8,

        /// <summary>
        /// UTF-32
        /// </summary>
        UTF32
    }
}
