/*
 * A ListView with double buffering turned on, so frequent refreshes do not flicker.
 */
using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// 双缓冲的 ListView，数据快速刷新时不闪烁
    /// </summary>
    public class DoubleBufferListView : ListView
    {
        public DoubleBufferListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
