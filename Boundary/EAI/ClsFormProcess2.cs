using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// 窗体处理类：保存所处理的窗体的引用。
    /// 调用处只创建它并保存在字段中，不调用任何成员。
    /// </summary>
    public class ClsFormProcess2
    {
        /// <summary>
        /// 所处理的窗体
        /// </summary>
        private Form pForm;

        /// <summary>
        /// 构造时传入的标志（所有调用处都传 true，即常规窗体处理）
        /// </summary>
        private bool isNormal;

        /// <summary>
        /// 常规窗体处理
        /// </summary>
        /// <param name="form">窗体</param>
        /// <param name="isNormal">标志</param>
        public ClsFormProcess2(Form form, bool isNormal)
        {
            this.pForm = form;
            this.isNormal = isNormal;
        }
    }
}
