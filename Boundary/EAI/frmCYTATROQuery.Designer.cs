namespace Boundary.EAI
{
    partial class frmCYTATROQuery
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // lblExportType
            // 
            this.lblExportType.Visible = false;
            // 
            // cmbExportType
            // 
            this.cmbExportType.Visible = false;
            // 
            // lblEncoding
            // 
            this.lblEncoding.Visible = false;
            // 
            // cmbEncoding
            // 
            this.cmbEncoding.Visible = false;
            // 
            // frmCYTATROQuery
            // 
            this.Name = "frmCYTATROQuery";
            this.Text = "数据查询";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
