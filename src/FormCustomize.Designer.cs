namespace ResponseUI
{
    partial class FormCustomize
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCustomize));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelWhereDoYouTeach = new System.Windows.Forms.Label();
            this.comboBoxCountries = new System.Windows.Forms.ComboBox();
            this.comboBoxRegion = new System.Windows.Forms.ComboBox();
            this.labelCountry = new System.Windows.Forms.Label();
            this.labelRegion = new System.Windows.Forms.Label();
            this.labelWhatDoYouTeach = new System.Windows.Forms.Label();
            this.labelGrades = new System.Windows.Forms.Label();
            this.labelSubjects = new System.Windows.Forms.Label();
            this.labelWhichTagSetsDoYouWantToInclude = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelNoStandards = new System.Windows.Forms.Label();
            this.pictureBoxWarning1 = new System.Windows.Forms.PictureBox();
            this.comboBoxSubjects = new EXTCombo();
            this.comboBoxGrades = new EXTCombo();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.Location = new System.Drawing.Point(15, 9);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(567, 46);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.Text = "Add tags to your questions so that you can create detailed reports of student and class performance based on those tags.";
            // 
            // labelWhereDoYouTeach
            // 
            this.labelWhereDoYouTeach.AutoSize = true;
            this.labelWhereDoYouTeach.Location = new System.Drawing.Point(15, 55);
            this.labelWhereDoYouTeach.Name = "labelWhereDoYouTeach";
            this.labelWhereDoYouTeach.Size = new System.Drawing.Size(110, 13);
            this.labelWhereDoYouTeach.TabIndex = 1;
            this.labelWhereDoYouTeach.Text = "What education standards do you use?";
            // 
            // comboBoxCountries
            // 
            this.comboBoxCountries.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxCountries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountries.FormattingEnabled = true;
            this.comboBoxCountries.Location = new System.Drawing.Point(35, 95);
            this.comboBoxCountries.Name = "comboBoxCountries";
            this.comboBoxCountries.Size = new System.Drawing.Size(255, 21);
            this.comboBoxCountries.TabIndex = 0;
            this.comboBoxCountries.SelectedValueChanged += new System.EventHandler(this.comboBoxCountries_SelectedValueChanged);
            // 
            // comboBoxRegion
            // 
            this.comboBoxRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRegion.FormattingEnabled = true;
            this.comboBoxRegion.Location = new System.Drawing.Point(35, 142);
            this.comboBoxRegion.Name = "comboBoxRegion";
            this.comboBoxRegion.Size = new System.Drawing.Size(255, 21);
            this.comboBoxRegion.TabIndex = 1;
            this.comboBoxRegion.DropDown += new System.EventHandler(this.comboBoxRegion_DropDown);
            this.comboBoxRegion.DropDownClosed += new System.EventHandler(this.comboBoxRegion_DropDownClosed);
            this.comboBoxRegion.SelectedValueChanged += new System.EventHandler(this.comboBoxRegion_SelectedValueChanged);
            // 
            // labelCountry
            // 
            this.labelCountry.AutoSize = true;
            this.labelCountry.Location = new System.Drawing.Point(32, 79);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(46, 13);
            this.labelCountry.TabIndex = 1;
            this.labelCountry.Text = "Country:";
            // 
            // labelRegion
            // 
            this.labelRegion.AutoSize = true;
            this.labelRegion.Location = new System.Drawing.Point(32, 126);
            this.labelRegion.Name = "labelRegion";
            this.labelRegion.Size = new System.Drawing.Size(151, 13);
            this.labelRegion.TabIndex = 1;
            this.labelRegion.Text = "Regional education standards:";
            // 
            // labelWhatDoYouTeach
            // 
            this.labelWhatDoYouTeach.AutoSize = true;
            this.labelWhatDoYouTeach.Location = new System.Drawing.Point(15, 188);
            this.labelWhatDoYouTeach.Name = "labelWhatDoYouTeach";
            this.labelWhatDoYouTeach.Size = new System.Drawing.Size(202, 13);
            this.labelWhatDoYouTeach.TabIndex = 1;
            this.labelWhatDoYouTeach.Text = "What do you teach? Select all that apply.";
            // 
            // labelGrades
            // 
            this.labelGrades.AutoSize = true;
            this.labelGrades.Location = new System.Drawing.Point(32, 211);
            this.labelGrades.Name = "labelGrades";
            this.labelGrades.Size = new System.Drawing.Size(50, 13);
            this.labelGrades.TabIndex = 1;
            this.labelGrades.Text = "Grade(s):";
            // 
            // labelSubjects
            // 
            this.labelSubjects.AutoSize = true;
            this.labelSubjects.Location = new System.Drawing.Point(32, 256);
            this.labelSubjects.Name = "labelSubjects";
            this.labelSubjects.Size = new System.Drawing.Size(57, 13);
            this.labelSubjects.TabIndex = 1;
            this.labelSubjects.Text = "Subject(s):";
            // 
            // labelWhichTagSetsDoYouWantToInclude
            // 
            this.labelWhichTagSetsDoYouWantToInclude.AutoSize = true;
            this.labelWhichTagSetsDoYouWantToInclude.Location = new System.Drawing.Point(15, 308);
            this.labelWhichTagSetsDoYouWantToInclude.Name = "labelWhichTagSetsDoYouWantToInclude";
            this.labelWhichTagSetsDoYouWantToInclude.Size = new System.Drawing.Size(276, 13);
            this.labelWhichTagSetsDoYouWantToInclude.TabIndex = 4;
            this.labelWhichTagSetsDoYouWantToInclude.Text = "Which tag sets do you want to include in your tag library?";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(507, 455);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // labelNoStandards
            // 
            this.labelNoStandards.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoStandards.ForeColor = System.Drawing.Color.Sienna;
            this.labelNoStandards.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelNoStandards.Location = new System.Drawing.Point(318, 95);
            this.labelNoStandards.Name = "labelNoStandards";
            this.labelNoStandards.Size = new System.Drawing.Size(264, 67);
            this.labelNoStandards.TabIndex = 11;
            this.labelNoStandards.Text = "No education standards available.";
            this.labelNoStandards.Visible = false;
            // 
            // pictureBoxWarning1
            // 
            this.pictureBoxWarning1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxWarning1.Image")));
            this.pictureBoxWarning1.Location = new System.Drawing.Point(296, 95);
            this.pictureBoxWarning1.Name = "pictureBoxWarning1";
            this.pictureBoxWarning1.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxWarning1.TabIndex = 12;
            this.pictureBoxWarning1.TabStop = false;
            this.pictureBoxWarning1.Visible = false;
            // 
            // comboBoxSubjects
            // 
            this.comboBoxSubjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSubjects.FormattingEnabled = true;
            this.comboBoxSubjects.Instruction = null;
            this.comboBoxSubjects.Location = new System.Drawing.Point(35, 272);
            this.comboBoxSubjects.Name = "comboBoxSubjects";
            this.comboBoxSubjects.Size = new System.Drawing.Size(377, 21);
            this.comboBoxSubjects.TabIndex = 3;
            this.comboBoxSubjects.TabStop = false;
            this.comboBoxSubjects.RightToLeftChanged += new System.EventHandler(this.comboBoxSubjects_RightToLeftChanged);
            this.comboBoxSubjects.TextChanged += new System.EventHandler(this.comboBoxSubjects_TextChanged);
            // 
            // comboBoxGrades
            // 
            this.comboBoxGrades.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGrades.FormattingEnabled = true;
            this.comboBoxGrades.Instruction = null;
            this.comboBoxGrades.Location = new System.Drawing.Point(37, 227);
            this.comboBoxGrades.Name = "comboBoxGrades";
            this.comboBoxGrades.Size = new System.Drawing.Size(377, 21);
            this.comboBoxGrades.TabIndex = 2;
            this.comboBoxGrades.TabStop = false;
            this.comboBoxGrades.RightToLeftChanged += new System.EventHandler(this.comboBoxGrades_RightToLeftChanged);
            this.comboBoxGrades.TextChanged += new System.EventHandler(this.comboBoxGrades_TextChanged);
            // 
            // FormCustomize
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 490);
            this.Controls.Add(this.pictureBoxWarning1);
            this.Controls.Add(this.labelNoStandards);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelWhichTagSetsDoYouWantToInclude);
            this.Controls.Add(this.comboBoxSubjects);
            this.Controls.Add(this.comboBoxGrades);
            this.Controls.Add(this.comboBoxRegion);
            this.Controls.Add(this.labelSubjects);
            this.Controls.Add(this.comboBoxCountries);
            this.Controls.Add(this.labelGrades);
            this.Controls.Add(this.labelRegion);
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.labelWhatDoYouTeach);
            this.Controls.Add(this.labelWhereDoYouTeach);
            this.Controls.Add(this.labelHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCustomize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customize Tag Library";
            this.Shown += new System.EventHandler(this.FormCustomize_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelWhereDoYouTeach;
        private System.Windows.Forms.ComboBox comboBoxCountries;
        private System.Windows.Forms.ComboBox comboBoxRegion;
        private System.Windows.Forms.Label labelCountry;
        private System.Windows.Forms.Label labelRegion;
        private System.Windows.Forms.Label labelWhatDoYouTeach;
        private System.Windows.Forms.Label labelGrades;
        private System.Windows.Forms.Label labelSubjects;
        private EXTCombo comboBoxGrades;
        private EXTCombo comboBoxSubjects;
        private System.Windows.Forms.Label labelWhichTagSetsDoYouWantToInclude;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelNoStandards;
        private System.Windows.Forms.PictureBox pictureBoxWarning1;
    }
}
