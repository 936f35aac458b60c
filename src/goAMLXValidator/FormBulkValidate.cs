/*
 * Shows a Windows Forms window that checks each file ending in XML in a chosen folder and its
 * immediate subfolders against a chosen XSD schema. The Validate Folder button empties a summary
 * file in that folder, then ProcessDir walks the folders and passes each file to ValidateFile.
 * ValidateFile streams the file through a schema-validating reader, whose event handler collects
 * numbered error lines in a shared buffer. For each failing file, an _invalid.txt report is
 * written beside it and its path is appended to the summary file, which is shown at the end. The
 * error buffer, error counter and error flag are form fields shared by these calls.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.IO;

namespace goAMLXValidator
{
    public class FormBulkValidate : Form
    {
        /// <summary>
        /// Text added to by both ValidateXMLDoc overloads on errors and exceptions; it is never
        /// reset or shown in this form.
        /// </summary>
        string message = "";
        /// <summary>
        /// Set by rs_ValidationEventHandler and read by ValidateXMLDoc to decide the result of a
        /// validation pass.
        /// </summary>
        private bool blValidationError;
        /// <summary>
        /// Collects one line per validation error or warning for the current file; ValidateFile
        /// replaces it with a new builder before each XML file.
        /// </summary>
        StringBuilder _sbResult = new StringBuilder("");
        /// <summary>
        /// Running number printed in each error line; ProcessDir sets it back to 0 after every file
        /// so numbering starts again at 1.
        /// </summary>
        private int intErrorCount;
        /// <summary>
        /// Deepest level ProcessDir enters: the chosen folder is level 0, so with 1 only it and its
        /// direct subfolders are scanned.
        /// </summary>
        const int HowDeepToScan = 1;
        private System.ComponentModel.IContainer components;
        private Button btnBrowseschema;
        private TextBox txtschema;
        private TextBox txtXML;
        private OpenFileDialog openFileDialogSchema;
        private OpenFileDialog openFileDialogXML;
        private TextBox txtResult;
        private Button btnBrowseXML;
        private Button cbBulkValidate;
        private Button cbFixDates;

        public FormBulkValidate()
        {
            // The TextChanged handlers are attached after InitializeComponent because the text
            // boxes only exist once it has run.
            InitializeComponent();
            this.txtschema.TextChanged += new System.EventHandler(this.txtschema_TextChanged);
            this.txtXML.TextChanged += new System.EventHandler(this.txtXML_TextChanged);
        }
        private void txtXML_TextChanged(object sender, EventArgs e)
        {
            // Clears old results whenever the folder path changes, including when Choose Folder
            // fills it in.
            txtResult.Clear();
        }

        private void txtschema_TextChanged(object sender, EventArgs e)
        {
            txtResult.Clear();
        }

        private void btnBrowseschema_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult xresult = openFileDialogSchema.ShowDialog();
                if (xresult == DialogResult.OK)
                    txtschema.Text = openFileDialogSchema.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnBrowseXML_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Choose 2.4.6 folder";
            if (fbd.ShowDialog(this) == DialogResult.OK)
                txtXML.Text = fbd.SelectedPath;
        }

        private void ProcessDir(string sourceDir, int recursionLvl)
        {
            // With a start level of 0, level 1 folders are processed, but their own subfolders are
            // called with level 2 and return at once.
            if (recursionLvl <= HowDeepToScan)
            {
                // Process the list of files found in the directory.
                string[] fileEntries = Directory.GetFiles(sourceDir);
                foreach (string fileName in fileEntries)
                {
                    ValidateFile(fileName);
                    // Runs after each file, whether or not it was XML or valid.
                    intErrorCount = 0;
                }

                // Recurse into subdirectories of this directory.
                string[] subdirEntries = Directory.GetDirectories(sourceDir);
                // Reparse points such as junctions and symbolic links are skipped so the walk
                // cannot loop back into folders it has already visited.
                foreach (string subdir in subdirEntries)
                    // Do not iterate through reparse points
                    if ((File.GetAttributes(subdir) & FileAttributes.ReparsePoint) !=
                        FileAttributes.ReparsePoint)
                        ProcessDir(subdir, recursionLvl + 1);
            }
        }
        /// <summary>
        /// Validates a document already loaded in memory against a supplied schema object by
        /// reading it through an XmlNodeReader. Exceptions are caught and recorded in message, and
        /// false is returned.
        /// </summary>
        private bool ValidateXMLDoc(ref XmlDocument xmlDocument, XmlSchema xmlSchema, string strReportType)
        {
            bool blReturn = false;
            try
            {
                XmlReaderSettings set = new XmlReaderSettings();
                set.Schemas.Add(xmlSchema);

                set.ValidationType = ValidationType.Schema;
                set.CloseInput = true;
                //This is the event handler to find errors in xml file.
                set.ValidationEventHandler +=
                    new System.Xml.Schema.ValidationEventHandler(this.rs_ValidationEventHandler);
                set.ValidationFlags = XmlSchemaValidationFlags.ProcessInlineSchema |
                    XmlSchemaValidationFlags.ProcessSchemaLocation |
                    XmlSchemaValidationFlags.ReportValidationWarnings |
                    XmlSchemaValidationFlags.ProcessIdentityConstraints |
                    XmlSchemaValidationFlags.AllowXmlAttributes;
                // Validation happens only as the reader moves forward, so the empty loop reads
                // every node. Errors reach rs_ValidationEventHandler instead of being thrown,
                // because a handler is attached.
                using (XmlReader reader = XmlReader.Create(new XmlNodeReader(xmlDocument), set))
                {
                    while (reader.Read()) { }
                }
                //read the indicator variable to determine if any validation error has occurred.
                if (blValidationError)
                {
                    message = message + "Validation error against Schema \n\n";
                    blReturn = false;
                }
                else
                    blReturn = true;
            }
            catch (System.Exception ex)
            {
                message = message + "Error attempting to Validation against schema \n\n" + ex.Message;
            }
            return blReturn;
        }
        private bool ValidateXMLDoc(Stream xmlDoc, string strReportType)
        {
            bool blReturn = false;
            try
            {
                XmlReaderSettings set = new XmlReaderSettings();
                // The schema is loaded again from the path in the schema box for every file
                // validated.
                set.Schemas.Add(null, txtschema.Text);
                set.ValidationType = ValidationType.Schema;
                set.CloseInput = true;
                //This is the event handler to find errors in xml file.
                set.ValidationEventHandler +=
                    new System.Xml.Schema.ValidationEventHandler(this.rs_ValidationEventHandler);
                set.ValidationFlags = XmlSchemaValidationFlags.ProcessInlineSchema |
                    XmlSchemaValidationFlags.ProcessSchemaLocation |
                    XmlSchemaValidationFlags.ReportValidationWarnings |
                    XmlSchemaValidationFlags.ProcessIdentityConstraints |
                    XmlSchemaValidationFlags.AllowXmlAttributes;
                // CloseInput makes disposing the reader close the file stream handed in by
                // ValidateFile.
                using (XmlReader reader = XmlReader.Create(xmlDoc, set))
                {
                    while (reader.Read()) { }
                }
                //read the indicator variable to determine if any validation error has occurred.
                if (blValidationError)
                {
                    message = message + "Validation error against Schema \n\n";
                    blReturn = false;
                }
                else
                    blReturn = true;
            }
            // A schema or file that cannot be read goes on to ValidateFile, which reports it.
            catch (System.Exception ex)
            {
                message = message + "Error attempting to Validation against schema \n\n" + ex.Message;
                xmlDoc.Close();
                throw;
            }
            return blReturn;
        }

        private void rs_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Warnings are counted and reported in the same way as errors, so a file with only
            // warnings is still listed as invalid.
            if (e.Severity == XmlSeverityType.Error || e.Severity == XmlSeverityType.Warning)
            {
                intErrorCount = intErrorCount + 1;
                StringBuilder sb = new StringBuilder();
                sb.Append("Error #:");
                sb.Append(intErrorCount + " ");
                // Example line: "Error #:2 Line Number: 14 Description: " followed by the parser's
                // message.
                sb.Append("Line Number: " + e.Exception.LineNumber + " ");
                sb.Append("Description: ");
                sb.Append(e.Exception.Message);
                sb.AppendLine();
                _sbResult.Append(sb.ToString());
                blValidationError = true;
            }
        }
        
        public static byte[] GetByteArrayFromFile(FileInfo fileInfo)
        {
            // Reads the whole file into a byte array sized from FileInfo.Length with a single Read
            // call.
            FileStream stream = fileInfo.OpenRead();
            int lngFileSize = System.Convert.ToInt32(fileInfo.Length);
            byte[] bytearray = new byte[lngFileSize];
            stream.Read(bytearray, 0, lngFileSize);
            stream.Close();
            stream.Dispose();
            return bytearray;
        }

        public static System.IO.FileInfo GetFileInfoFromFile(string strFileName)
        {
            try
            {
                System.IO.FileInfo fiReturn = new System.IO.FileInfo(strFileName);
                return fiReturn;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        private XmlSchema GetSchemaFromFile(string strFileName)
        {
            byte[] bytearray;
            bytearray = GetByteArrayFromFile(GetFileInfoFromFile(strFileName));
            string strSchema = System.Text.Encoding.ASCII.GetString(bytearray);
            // XmlSchema.Read with a null handler throws on schema errors instead of reporting
            // them.
            XmlSchema objSchema = XmlSchema.Read(new System.IO.StringReader(strSchema), null);
            return objSchema;
        }
        private XmlDocument GetXMLDocumentFromFile(string strFileName)
        {
            byte[] bytearray;
            bytearray = GetByteArrayFromFile(GetFileInfoFromFile(strFileName));
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // The document is loaded from the path, so a file that is not well formed yields
                // null instead of an exception.
                xmlDoc.Load(strFileName);
            }
            catch (Exception)
            {
                //if it is not well formed XML then return null
                return null;
            }
            return xmlDoc;

        }

        private void cbBulkValidate_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            cbBulkValidate.Enabled = false;
            try
            {
                // Truncates the summary file so it lists only files found invalid in this run; it
                // ends in .txt, so the scan skips it.
                File.WriteAllText(txtXML.Text + @"\AllInvalidFiles.txt", "");
                ProcessDir(txtXML.Text, 0);

                // Read back after the whole walk, replacing any "valid" text that ValidateFile
                // wrote during the scan.
                txtResult.Text = "Following files are invalid : \r\n" + File.ReadAllText(txtXML.Text + @"\AllInvalidFiles.txt");
                MessageBox.Show("All files have been processed!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Placed after the catch so the button and cursor are restored even when the run
            // fails.
            cbBulkValidate.Enabled = true;
            this.Cursor = Cursors.Arrow;
        }

        private void ValidateFile(string sCurFile)
        {
            try
            {
                // Extension check by the last three characters, ignoring case. The report files
                // written here end in txt, so later scans skip them.
                if (sCurFile.Substring(sCurFile.Length - 3).ToUpper() == "XML")
                {
                    _sbResult = new StringBuilder();
                    StreamReader streamReader = new
                  StreamReader(sCurFile);

                    // A zero-length file is reported as not well formed without being parsed.
                    if (streamReader.BaseStream.Length <= 0)
                    {
                        streamReader.Close();
                        // The report name drops the four-character extension: C:\in\r1.xml gives
                        // C:\in\r1_invalid.txt.
                        File.WriteAllText(sCurFile.Substring(0, sCurFile.Length - 4) + "_invalid.txt", "Invalid XML: Not Well Formed");
                        File.AppendAllText(txtXML.Text + @"\AllInvalidFiles.txt", sCurFile + "\r\n");
                    }
                    else if (!ValidateXMLDoc(streamReader.BaseStream, "CTR") && !string.IsNullOrEmpty(_sbResult.ToString()))
                    {
                        File.WriteAllText(sCurFile.Substring(0, sCurFile.Length - 4) + "_invalid.txt", _sbResult.ToString());
                        File.AppendAllText(txtXML.Text + @"\AllInvalidFiles.txt", sCurFile + "\r\n");
                    }
                    else
                        txtResult.Text = "valid";


                }

            }
            catch (XmlException ex)
            {
                // Malformed XML raises XmlException from the reader, which ValidateXMLDoc rethrows
                // to this point; the parser message goes into the report.
                File.WriteAllText(sCurFile.Substring(0, sCurFile.Length - 4) + "_invalid.txt", "Unhandled: " + ex.Message);
                File.AppendAllText(txtXML.Text + @"\AllInvalidFiles.txt", sCurFile + "\r\n");
            }
            catch (Exception ex)
            {
                File.WriteAllText(sCurFile.Substring(0, sCurFile.Length - 4) + "_invalid.txt", "Unhandled: " + ex.Message);
                File.AppendAllText(txtXML.Text + @"\AllInvalidFiles.txt", sCurFile + "\r\n");
            }
        }

        private void cbFixDates_Click(object sender, EventArgs e)
        {
            ProcessDir(txtXML.Text, 0);
            MessageBox.Show("Done");
        }

        private void FixDates(string sCurFile)
        {
            if (sCurFile.Substring(sCurFile.Length - 3).ToUpper() == "XML")
            {
                string content = File.ReadAllText(sCurFile);

                // Exact text match, so an element written with other spacing or attributes is left
                // unchanged.
                content = content.Replace("<rentity_id>15</rentity_id>", "<rentity_id>3</rentity_id>");

                // Overwrites the original file in place, with no backup.
                File.WriteAllText(sCurFile, content);
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Fix Dates button is created hidden, so users cannot see it.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBrowseschema = new System.Windows.Forms.Button();
            this.txtschema = new System.Windows.Forms.TextBox();
            this.txtXML = new System.Windows.Forms.TextBox();
            this.openFileDialogSchema = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogXML = new System.Windows.Forms.OpenFileDialog();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.btnBrowseXML = new System.Windows.Forms.Button();
            this.cbBulkValidate = new System.Windows.Forms.Button();
            this.cbFixDates = new System.Windows.Forms.Button();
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
            this.btnBrowseXML.Text = "Choose Folder";
            this.btnBrowseXML.UseVisualStyleBackColor = true;
            this.btnBrowseXML.Click += new System.EventHandler(this.btnBrowseXML_Click);
            // 
            // cbBulkValidate
            // 
            this.cbBulkValidate.Location = new System.Drawing.Point(377, 218);
            this.cbBulkValidate.Name = "cbBulkValidate";
            this.cbBulkValidate.Size = new System.Drawing.Size(105, 23);
            this.cbBulkValidate.TabIndex = 6;
            this.cbBulkValidate.Text = "Validate Folder";
            this.cbBulkValidate.UseVisualStyleBackColor = true;
            this.cbBulkValidate.Click += new System.EventHandler(this.cbBulkValidate_Click);
            // 
            // cbFixDates
            // 
            this.cbFixDates.Location = new System.Drawing.Point(70, 217);
            this.cbFixDates.Name = "cbFixDates";
            this.cbFixDates.Size = new System.Drawing.Size(75, 23);
            this.cbFixDates.TabIndex = 7;
            this.cbFixDates.Text = "Fix Dates";
            this.cbFixDates.UseVisualStyleBackColor = true;
            this.cbFixDates.Visible = false;
            this.cbFixDates.Click += new System.EventHandler(this.cbFixDates_Click);
            // 
            // FormBulkValidate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 253);
            this.Controls.Add(this.cbFixDates);
            this.Controls.Add(this.cbBulkValidate);
            this.Controls.Add(this.txtResult);
            this.Controls.Add(this.txtXML);
            this.Controls.Add(this.btnBrowseXML);
            this.Controls.Add(this.txtschema);
            this.Controls.Add(this.btnBrowseschema);
            this.Name = "FormBulkValidate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bulk Validate XML Files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
