namespace _0_ГЛР_ОИП_24
{
    public partial class frmContracts
    {
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ComboBox cmbForm;
        internal System.Windows.Forms.ComboBox cmbLes;
        internal System.Windows.Forms.Button btnSave;
        internal System.Windows.Forms.DataGridView dgv;

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            cmbForm = new System.Windows.Forms.ComboBox();
            cmbLes = new System.Windows.Forms.ComboBox();
            btnSave = new System.Windows.Forms.Button();
            dgv = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)dgv).BeginInit();
            SuspendLayout();
            //
            //cmbForm
            //
            cmbForm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbForm.Location = new System.Drawing.Point(12, 12);
            cmbForm.Name = "cmbForm";
            cmbForm.Size = new System.Drawing.Size(80, 21);
            cmbForm.SelectedIndexChanged += new System.EventHandler(cmbForm_SelectedIndexChanged);
            //
            //cmbLes
            //
            cmbLes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbLes.Location = new System.Drawing.Point(104, 12);
            cmbLes.Name = "cmbLes";
            cmbLes.Size = new System.Drawing.Size(300, 21);
            cmbLes.SelectedIndexChanged += new System.EventHandler(cmbLes_SelectedIndexChanged);
            //
            //btnSave
            //
            btnSave.Location = new System.Drawing.Point(416, 11);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(100, 23);
            btnSave.Text = "Сохранить";
            btnSave.Click += new System.EventHandler(btnSave_Click);
            //
            //dgv
            //
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dgv.Location = new System.Drawing.Point(0, 45);
            dgv.Name = "dgv";
            dgv.Size = new System.Drawing.Size(984, 516);
            dgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dgv_CellValueChanged);
            //
            //frmContracts
            //
            ClientSize = new System.Drawing.Size(984, 561);
            Controls.Add(cmbForm);
            Controls.Add(cmbLes);
            Controls.Add(btnSave);
            Controls.Add(dgv);
            Name = "frmContracts";
            Text = "Формы ГЛР";
            ((System.ComponentModel.ISupportInitialize)dgv).EndInit();
            ResumeLayout(false);
        }
    }
}
