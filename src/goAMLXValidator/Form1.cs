/*
 * Validates one XML file against one XSD and shows the outcome in a result box and the file's text
 * in a read-only preview. The browse buttons and typing only set the two path boxes, and any
 * change to either box empties the result. The Validate click then reads the file, loads the
 * schema and validates it in one pass while a processing message is shown.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.IO;
using goAMLRep;

namespace goAMLXValidator
{
    /// <summary>
    /// Form that validates one XML file against one XSD, lists the errors and previews the file.
    /// </summary>
    public class Form1 : Form
    {
        private Button btnBrowseschema;
        private TextBox txtschema;
        private TextBox txtXML;
        private OpenFileDialog openFileDialogSchema;
        private OpenFileDialog openFileDialogXML;
        private TextBox txtResult;
        private Button btnBrowseXML;
        private Button btnValidate;
        private TextBox txtPreview;

        public Form1()
        {
            // The text boxes are created in this call, so their handlers can only be attached
            // after it.
            InitializeComponent();
            // Changing the schema path or the file clears the old results so they are not read
            // as applying to the new selection.
            this.txtschema.TextChanged += new System.EventHandler(this.txtschema_TextChanged);
            this.txtXML.TextChanged += new System.EventHandler(this.txtschema_TextChanged);
        }

        private void txtschema_TextChanged(object sender, EventArgs e)
        {
            txtResult.Clear();
        }

        private void btnBrowseschema_Click(object sender, EventArgs e)
        {
            if (openFileDialogSchema.ShowDialog() == DialogResult.OK)
                txtschema.Text = openFileDialogSchema.FileName;
        }

        private void btnBrowseXML_Click(object sender, EventArgs e)
        {
            if (openFileDialogXML.ShowDialog() == DialogResult.OK)
                txtXML.Text = openFileDialogXML.FileName;
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            WaitProcessingDialog.ShowProcessingMessage();
            try
            {
                // A missing XML file fails here, before the schema loads, and the preview keeps
                // its earlier text.
                string strXML = File.ReadAllText(txtXML.Text);
                // Only a zero-length file lands here; whitespace-only or truncated text reaches
                // the reader, which throws into the catch.
                if (strXML.Length <= 0)
                    txtResult.Text = "Invalid XML: Not Well Formed";
                else
                {
                    // The same reader settings as the bulk window; errors and warnings alike are
                    // listed, numbered from 1 on each validation.
                    StringBuilder sbResult = new StringBuilder();
                    int intErrorCount = 0;
                    XmlReaderSettings set = new XmlReaderSettings();
                    set.Schemas.Add(null, txtschema.Text);
                    set.ValidationType = ValidationType.Schema;
                    set.ValidationEventHandler += (s, ev) => sbResult.AppendLine("Error #:" + ++intErrorCount +
                        " Line Number: " + ev.Exception.LineNumber + " Description: " + ev.Exception.Message);
                    set.ValidationFlags = XmlSchemaValidationFlags.ProcessInlineSchema |
                        XmlSchemaValidationFlags.ProcessSchemaLocation | XmlSchemaValidationFlags.ReportValidationWarnings |
                        XmlSchemaValidationFlags.ProcessIdentityConstraints | XmlSchemaValidationFlags.AllowXmlAttributes;
                    // Validation happens only as the reader advances, so the whole document must
                    // be read.
                    using (XmlReader reader = XmlReader.Create(txtXML.Text, set))
                        while (reader.Read()) { }
                    txtResult.Text = intErrorCount > 0 ? sbResult.ToString() : "valid";
                }
                txtPreview.Text = strXML;
            }
            catch (Exception ex)
            {
                txtResult.Text = "Unhandled: " + ex.Message;
            }
            finally
            {
                // Runs on every path, so an exception does not leave the processing message open.
                WaitProcessingDialog.HideProcessingMessage();
            }
        }

        private void InitializeComponent()
        {
            this.btnBrowseschema = new System.Windows.Forms.Button();
            this.txtschema = new System.Windows.Forms.TextBox();
            this.txtXML = new System.Windows.Forms.TextBox();
            this.openFileDialogSchema = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogXML = new System.Windows.Forms.OpenFileDialog();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.btnBrowseXML = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.txtPreview = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnBrowseschema
            // 
            this.btnBrowseschema.Location = new System.Drawing.Point(377, 10);
            this.btnBrowseschema.Name = "btnBrowseschema";
            this.btnBrowseschema.Size = new System.Drawing.Size(105, 23);
            this.btnBrowseschema.TabIndex = 0;
            this.btnBrowseschema.Text = "Browse Schema";
            this.btnBrowseschema.UseVisualStyleBackColor = true;
            this.btnBrowseschema.Click += new System.EventHandler(this.btnBrowseschema_Click);
            // 
            // txtschema
            // 
            this.txtschema.Location = new System.Drawing.Point(12, 12);
            this.txtschema.Name = "txtschema";
            this.txtschema.Size = new System.Drawing.Size(354, 20);
            this.txtschema.TabIndex = 1;
            // 
            // txtXML
            // 
            this.txtXML.Location = new System.Drawing.Point(12, 38);
            this.txtXML.Name = "txtXML";
            this.txtXML.Size = new System.Drawing.Size(354, 20);
            this.txtXML.TabIndex = 3;
            // 
            // openFileDialogSchema
            // 
            this.openFileDialogSchema.FileName = "openFileDialog1";
            this.openFileDialogSchema.Filter = "XSD Files (*.xsd)|*.xsd";
            // 
            // openFileDialogXML
            // 
            this.openFileDialogXML.FileName = "openFileDialog2";
            this.openFileDialogXML.Filter = "XML Files (*.xml)|*.xml";
            // 
            // txtResult
            // 
            this.txtResult.Location = new System.Drawing.Point(12, 64);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtResult.Size = new System.Drawing.Size(470, 146);
            this.txtResult.TabIndex = 5;
            // 
            // btnBrowseXML
            // 
            this.btnBrowseXML.Location = new System.Drawing.Point(377, 36);
            this.btnBrowseXML.Name = "btnBrowseXML";
            this.btnBrowseXML.Size = new System.Drawing.Size(105, 23);
            this.btnBrowseXML.TabIndex = 2;
            this.btnBrowseXML.Text = "Browse XML";
            this.btnBrowseXML.UseVisualStyleBackColor = true;
            this.btnBrowseXML.Click += new System.EventHandler(this.btnBrowseXML_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(377, 218);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(105, 23);
            this.btnValidate.TabIndex = 6;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // txtPreview
            // 
            this.txtPreview.Location = new System.Drawing.Point(12, 247);
            this.txtPreview.Multiline = true;
            this.txtPreview.Name = "txtPreview";
            this.txtPreview.ReadOnly = true;
            this.txtPreview.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtPreview.Size = new System.Drawing.Size(470, 240);
            this.txtPreview.TabIndex = 7;
            this.txtPreview.WordWrap = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 499);
            this.Controls.Add(this.txtPreview);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.txtResult);
            this.Controls.Add(this.txtXML);
            this.Controls.Add(this.btnBrowseXML);
            this.Controls.Add(this.txtschema);
            this.Controls.Add(this.btnBrowseschema);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Validate XML File";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
