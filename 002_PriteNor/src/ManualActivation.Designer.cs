namespace PriteNor
{
    partial class ManualActivation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxIdNumber = new System.Windows.Forms.TextBox();
            this.richTextBoxInstructions = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxActivationCode = new System.Windows.Forms.TextBox();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Activation Id";
            // 
            // textBoxIdNumber
            // 
            this.textBoxIdNumber.Location = new System.Drawing.Point(12, 29);
            this.textBoxIdNumber.Name = "textBoxIdNumber";
            this.textBoxIdNumber.ReadOnly = true;
            this.textBoxIdNumber.Size = new System.Drawing.Size(251, 20);
            this.textBoxIdNumber.TabIndex = 1;
            // 
            // richTextBoxInstructions
            // 
            this.richTextBoxInstructions.Location = new System.Drawing.Point(12, 55);
            this.richTextBoxInstructions.Name = "richTextBoxInstructions";
            this.richTextBoxInstructions.ReadOnly = true;
            this.richTextBoxInstructions.Size = new System.Drawing.Size(251, 100);
            this.richTextBoxInstructions.TabIndex = 2;
            this.richTextBoxInstructions.Text = "To activate without an internet connection, please call Brightfield Media at 1-555-010-0199 (M-F 9-5) and give the representative the above id number.\n\nEnter the activation code you are given below and click \"Activate\".";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Activation Code";
            // 
            // textBoxActivationCode
            // 
            this.textBoxActivationCode.Location = new System.Drawing.Point(12, 177);
            this.textBoxActivationCode.Name = "textBoxActivationCode";
            this.textBoxActivationCode.Size = new System.Drawing.Size(251, 20);
            this.textBoxActivationCode.TabIndex = 4;
            // 
            // buttonActivate
            // 
            this.buttonActivate.Location = new System.Drawing.Point(12, 203);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(75, 23);
            this.buttonActivate.TabIndex = 5;
            this.buttonActivate.Text = "Activate";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(188, 203);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ManualActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(273, 235);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxIdNumber);
            this.Controls.Add(this.richTextBoxInstructions);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxActivationCode);
            this.Controls.Add(this.buttonActivate);
            this.Controls.Add(this.buttonCancel);
            this.Name = "ManualActivation";
            this.Text = "Manual Activation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManualActivation_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxIdNumber;
        private System.Windows.Forms.RichTextBox richTextBoxInstructions;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxActivationCode;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.Button buttonCancel;
    }
}
