/*
 * Visual Studio may load this package on a background thread, so InitializeAsync moves to the UI
 * thread before registering the menu command that opens the tool window.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualStudio.Shell;
using Task = System.Threading.Tasks.Task;

namespace JwtTools
{
    /// <summary>
    /// The package that Visual Studio loads: it registers the menu command and the tool window.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    [Guid(PackageGuidString)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideToolWindow(typeof(MyToolWindow))]
    public sealed class MyToolWindowPackage : AsyncPackage
    {
        public const string PackageGuidString = "93470d6d-010c-41a6-9b11-d3c5dd2279d1";

        protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            // The cancellation token lets this switch be abandoned if loading is cancelled.
            await this.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
            await MyToolWindowCommand.InitializeAsync(this);
        }
    }
}
