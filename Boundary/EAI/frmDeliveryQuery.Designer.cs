namespace Boundary.EAI
{
    partial class frmDeliveryQuery
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBillNo = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.pnlCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBillNo
            // 
            this.lblBillNo.AutoSize = true;
            this.lblBillNo.Location = new System.Drawing.Point(12, 14);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.TabIndex = 0;
            this.lblBillNo.Text = "快递单号";
            // 
            // txtBillNo
            // 
            this.txtBillNo.Location = new System.Drawing.Point(76, 10);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(200, 21);
            this.txtBillNo.TabIndex = 1;
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblBillNo);
            this.pnlCondition.Controls.Add(this.txtBillNo);
            // 
            // btnExport
            // 
            this.btnExport.Visible = false;
            // 
            // frmDeliveryQuery
            // 
            this.Name = "frmDeliveryQuery";
            this.Text = "快递单查询";
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblBillNo;
        private System.Windows.Forms.TextBox txtBillNo;
    }
}
