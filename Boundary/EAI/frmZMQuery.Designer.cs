namespace Boundary.EAI
{
    partial class frmZMQuery
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmZMQuery
            // 
            this.Name = "frmZMQuery";
            this.Text = "数据查询";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
