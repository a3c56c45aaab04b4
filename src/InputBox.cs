/*
 * Modal prompt dialog: the constructor builds the controls, then replaces the designer's label
 * text, input text and caption with its arguments. OK and Cancel close the form with DialogResult
 * OK or Cancel, with Enter and Esc mapped to them, and the caller reads ReturnText afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Summary description for InputBox.
    /// </summary>
    public class InputBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required Designer variable.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.TextBox textInput;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Reads the text box directly, so it reflects edits up to closing and can be read after
        /// ShowDialog returns, until the form is disposed.
        /// </summary>
        public string ReturnText
        {
            get { return textInput.Text; }
        }

        #region "Constructors"
        public InputBox(string message, string title, string input)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent so these values override the designer defaults.
            textInput.Text = input;
            labelMessage.Text = message;
            this.Text = title;
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.textInput = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelMessage.Location = new System.Drawing.Point(13, 16);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(264, 72);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "Please enter the IPAddress:Port eg. 192.168.12.22:8080";
            // 
            // textInput
            // 
            this.textInput.Location = new System.Drawing.Point(13, 96);
            this.textInput.Name = "textInput";
            this.textInput.Size = new System.Drawing.Size(336, 20);
            this.textInput.TabIndex = 1;
            this.textInput.Text = "";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(290, 12);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(62, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(290, 41);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(62, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // InputBox
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(362, 127);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.buttonOK,
                                                                          this.textInput,
                                                                          this.labelMessage,
                                                                          this.buttonCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.Text = "InputBox";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
