/*
 * Hooks the startup, exit and unhandled-exception events, shows a new Page as the root visual on
 * startup, and, when no debugger is attached, reports unhandled errors to the hosting browser
 * page.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Water {
    public partial class App : Application {

        public App() {

            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e) {
            this.RootVisual = new Page();
        }

        private void Application_Exit(object sender, EventArgs e) {

        }

        private void Application_UnhandledException(object sender,
                   ApplicationUnhandledExceptionEventArgs e) {
            // With a debugger attached the exception stays unhandled so the debugger can stop on
            // it; otherwise it is marked handled and reported later through the dispatcher.
            if (!Debugger.IsAttached) {
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate {
                    ReportErrorToDOM(e);
                });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e) {
            try {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal backslash-n, so
                // the message fits inside the double-quoted script string built below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception) {
            }
        }
    }
}
