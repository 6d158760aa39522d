namespace Boundary.EAI
{
    partial class FrmConSelect
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvCondition = new System.Windows.Forms.DataGridView();
            this.cdisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cOperator = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cReducedValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSeparate = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCondition)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvCondition
            // 
            this.dgvCondition.AllowUserToAddRows = false;
            this.dgvCondition.AllowUserToDeleteRows = false;
            this.dgvCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCondition.AutoGenerateColumns = false;
            this.dgvCondition.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cdisplayName,
            this.cOperator,
            this.cReducedValue});
            this.dgvCondition.Location = new System.Drawing.Point(12, 12);
            this.dgvCondition.Name = "dgvCondition";
            this.dgvCondition.RowHeadersVisible = false;
            this.dgvCondition.Size = new System.Drawing.Size(460, 300);
            this.dgvCondition.TabIndex = 0;
            // 
            // cdisplayName
            // 
            this.cdisplayName.DataPropertyName = "cdisplayName";
            this.cdisplayName.HeaderText = "栏位";
            this.cdisplayName.Name = "cdisplayName";
            this.cdisplayName.ReadOnly = true;
            this.cdisplayName.Width = 150;
            // 
            // cOperator
            // 
            this.cOperator.DataPropertyName = "cOperator";
            this.cOperator.HeaderText = "条件";
            this.cOperator.Items.AddRange(new object[] {
            "",
            "=",
            "<>",
            ">",
            ">=",
            "<",
            "<="});
            this.cOperator.Name = "cOperator";
            this.cOperator.Width = 90;
            // 
            // cReducedValue
            // 
            this.cReducedValue.DataPropertyName = "cReducedValue";
            this.cReducedValue.HeaderText = "值";
            this.cReducedValue.Name = "cReducedValue";
            this.cReducedValue.Width = 200;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 331);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "条件之间：";
            // 
            // cmbSeparate
            // 
            this.cmbSeparate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeparate.Items.AddRange(new object[] {
            "并且 (and)",
            "或者 (or)"});
            this.cmbSeparate.Location = new System.Drawing.Point(83, 327);
            this.cmbSeparate.Name = "cmbSeparate";
            this.cmbSeparate.Size = new System.Drawing.Size(100, 20);
            this.cmbSeparate.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(235, 326);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Location = new System.Drawing.Point(316, 326);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "清除条件";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 326);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmConSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbSeparate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvCondition);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "商品下载条件";
            this.Load += new System.EventHandler(this.FrmConSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCondition)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DataGridView dgvCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn cdisplayName;
        private System.Windows.Forms.DataGridViewComboBoxColumn cOperator;
        private System.Windows.Forms.DataGridViewTextBoxColumn cReducedValue;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbSeparate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCancel;
    }
}
