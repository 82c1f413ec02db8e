using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace JwtTools
{
    /// <summary>
    /// The tool window pane that hosts MyToolWindowControl.
    /// </summary>
    [Guid("4ab8ef04-3473-41a0-865e-1baa64cc4b17")]
    public class MyToolWindow : ToolWindowPane
    {
        public MyToolWindow() : base(null)
        {
            this.Caption = "JwtTools";
            this.Content = new MyToolWindowControl();
        }
    }
}
