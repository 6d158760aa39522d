namespace Boundary.DORREVIK
{
    partial class frmASSETTWOQuery
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmASSETTWOQuery
            // 
            this.Name = "frmASSETTWOQuery";
            this.Text = "资产查询";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
