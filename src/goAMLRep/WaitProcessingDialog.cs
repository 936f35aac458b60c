using System.Windows.Forms;


namespace goAMLRep
{
  /// <summary>
  /// All members are static, so callers use the type directly and never hold an instance.
  /// </summary>
  public sealed class WaitProcessingDialog
  {
    // Methods
    public static void ShowProcessingMessage()
    {
      ShowProcessingMessage("Processing . . . . . Please Wait.");
    }

    /// <summary>
    /// The body is empty, so calling this has no visible effect and the text passed in is
    /// discarded.
    /// </summary>
    public static void ShowProcessingMessage(string MessageText)
    {
    }

    /// <summary>
    /// Also empty, so calling it without a prior Show call is harmless.
    /// </summary>
    public static void HideProcessingMessage()
    {
    }
  }
}
