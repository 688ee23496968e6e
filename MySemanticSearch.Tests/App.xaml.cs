/*
 * Hosts the Silverlight unit test runner: the constructor wires the startup, exit and
 * unhandled-exception handlers before loading the XAML, startup shows the test page, and unhandled
 * exceptions outside a debugger are passed on to the browser page as a script error.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Silverlight.Testing;


namespace MySemanticSearch.Tests
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.ApplicationStartup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.ApplicationUnhandledException;

            this.InitializeComponent();
        }

        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            // The test framework builds the page that runs and shows every test in this assembly,
            // so it becomes the application's root visual.
            this.RootVisual = UnitTestSystem.CreateTestPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void ApplicationUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism.
            if (!Debugger.IsAttached)
            {
                // Marking the exception handled keeps the plugin running, and the report is queued
                // on the dispatcher so it runs after this handler returns.
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal \n, so the text
                // can sit inside the double-quoted script string below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

                // Evaluates a script that throws a JavaScript Error, which surfaces the message
                // through the browser's own error reporting; any failure while reporting is
                // swallowed by the empty catch.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
