using System.Windows.Forms;


namespace goAMLRep
{
  /// <summary>
  /// All members are static, so callers use the type directly and never hold an instance.
  /// </summary>
  public sealed class WaitProcessingDialog
  {
    private static Form frmProcessing;

    public static void ShowProcessingMessage()
    {
      ShowProcessingMessage("Processing . . . . . Please Wait.");
    }

    /// <summary>
    /// Shows a small window holding the text without waiting, painted at once so that it shows
    /// while the caller works on; a call while one shows changes its text.
    /// </summary>
    public static void ShowProcessingMessage(string MessageText)
    {
      if (frmProcessing == null)
      {
        frmProcessing = new Form();
        frmProcessing.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        frmProcessing.ControlBox = false;
        frmProcessing.StartPosition = FormStartPosition.CenterScreen;
        frmProcessing.ClientSize = new System.Drawing.Size(260, 50);
        frmProcessing.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        frmProcessing.Show();
      }
      frmProcessing.Controls[0].Text = MessageText;
      Application.DoEvents();
    }

    /// <summary>
    /// Closes the window, and does nothing when none shows.
    /// </summary>
    public static void HideProcessingMessage()
    {
      if (frmProcessing != null)
      {
        frmProcessing.Close();
        frmProcessing = null;
      }
    }
  }
}
