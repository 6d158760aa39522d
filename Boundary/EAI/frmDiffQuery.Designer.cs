namespace Boundary.EAI
{
    partial class frmDiffQuery
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // pnlCondition
            // 
            this.pnlCondition.Visible = false;
            // 
            // frmDiffQuery
            // 
            this.Name = "frmDiffQuery";
            this.Text = "盘点差异查询";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
