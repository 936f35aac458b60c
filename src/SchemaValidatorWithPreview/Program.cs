/*
 * Starts the Windows Forms application and runs one of two forms: Form1 when the BulkValidate
 * setting is 'N', otherwise FormBulkValidate.
 */
using System;
using System.Windows.Forms;
using goAMLXValidator;
using goAMLXValidator.Properties;

namespace SchemaValidatorWithPreview
{
    static class Program
    {
      
        

        [STAThread]
        static void Main()
        {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any value other than uppercase 'N' opens the bulk form.
            if (Settings.Default.BulkValidate=='N')
            {
                Application.Run(new Form1());
            } else
            {
                Application.Run(new FormBulkValidate());
            }

        }
    }
}
