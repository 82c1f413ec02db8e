/*
 * Connects a menu command to showing the tool window: the package calls InitializeAsync, which
 * gets the menu command service and builds the command, and the constructor binds Execute to the
 * CommandSet and CommandId pair.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Task = System.Threading.Tasks.Task;

namespace JwtTools
{
    /// <summary>
    /// The menu command that opens the tool window (View > Other Windows > JwtTools).
    /// </summary>
    internal sealed class MyToolWindowCommand
    {
        public const int CommandId = 0x0100;

        public static readonly Guid CommandSet = new Guid("fcf4f5e2-d583-4e36-8ba7-47881d178cdc");

        private readonly AsyncPackage package;

        private MyToolWindowCommand(AsyncPackage package, OleMenuCommandService commandService)
        {
            this.package = package;
            // Registering here is what routes clicks on the command to Execute, and the service
            // keeps this instance alive through the delegate it holds.
            commandService.AddCommand(new MenuCommand(this.Execute, new CommandID(CommandSet, CommandId)));
        }

        public static async Task InitializeAsync(AsyncPackage package)
        {
            var commandService = await package.GetServiceAsync(typeof(IMenuCommandService)) as OleMenuCommandService;
            new MyToolWindowCommand(package, commandService);
        }

        private void Execute(object sender, EventArgs e)
        {
            _ = this.package.JoinableTaskFactory.RunAsync(async delegate
            {
                // Instance id 0 with create set to true shows the one window, creating it first if
                // needed.
                ToolWindowPane window = await this.package.ShowToolWindowAsync(typeof(MyToolWindow), 0, true, this.package.DisposalToken);
                if (window == null || window.Frame == null)
                {
                    throw new NotSupportedException("Cannot create tool window");
                }
            });
        }
    }
}
