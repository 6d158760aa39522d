namespace Boundary.EAI
{
    partial class frmXLQuery
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDepartNo = new System.Windows.Forms.Label();
            this.txtDepartNo = new System.Windows.Forms.TextBox();
            this.lblOperatorNo = new System.Windows.Forms.Label();
            this.txtOperatorNo = new System.Windows.Forms.TextBox();
            this.pnlCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDepartNo
            // 
            this.lblDepartNo.AutoSize = true;
            this.lblDepartNo.Location = new System.Drawing.Point(12, 42);
            this.lblDepartNo.Name = "lblDepartNo";
            this.lblDepartNo.TabIndex = 10;
            this.lblDepartNo.Text = "部门编号";
            // 
            // txtDepartNo
            // 
            this.txtDepartNo.Location = new System.Drawing.Point(76, 38);
            this.txtDepartNo.Name = "txtDepartNo";
            this.txtDepartNo.Size = new System.Drawing.Size(120, 21);
            this.txtDepartNo.TabIndex = 11;
            // 
            // lblOperatorNo
            // 
            this.lblOperatorNo.AutoSize = true;
            this.lblOperatorNo.Location = new System.Drawing.Point(204, 42);
            this.lblOperatorNo.Name = "lblOperatorNo";
            this.lblOperatorNo.TabIndex = 12;
            this.lblOperatorNo.Text = "操作员号";
            // 
            // txtOperatorNo
            // 
            this.txtOperatorNo.Location = new System.Drawing.Point(268, 38);
            this.txtOperatorNo.Name = "txtOperatorNo";
            this.txtOperatorNo.Size = new System.Drawing.Size(120, 21);
            this.txtOperatorNo.TabIndex = 13;
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblDepartNo);
            this.pnlCondition.Controls.Add(this.txtDepartNo);
            this.pnlCondition.Controls.Add(this.lblOperatorNo);
            this.pnlCondition.Controls.Add(this.txtOperatorNo);
            this.pnlCondition.Size = new System.Drawing.Size(800, 72);
            // 
            // frmXLQuery
            // 
            this.Name = "frmXLQuery";
            this.Text = "数据查询";
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDepartNo;
        private System.Windows.Forms.TextBox txtDepartNo;
        private System.Windows.Forms.Label lblOperatorNo;
        private System.Windows.Forms.TextBox txtOperatorNo;
    }
}
