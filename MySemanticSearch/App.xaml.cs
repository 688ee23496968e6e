using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Diagnostics;

namespace MySemanticSearch
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.ApplicationStartup;
            this.Exit += ApplicationExit;
            this.UnhandledException += ApplicationUnhandledException;

            this.InitializeComponent();
        }

        private static void ApplicationExit(object sender, EventArgs e)
        {

        }

        private static void ReportErrorToDom(ApplicationUnhandledExceptionEventArgs e)
        {
            string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
            // Double quotes become apostrophes and CRLF becomes a literal \n so the message can
            // sit inside the double-quoted script string passed to Eval.
            errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

            // Throwing from evaluated script surfaces the error through the browser's own
            // script-error display.
            HtmlPage.Window.Eval(
                "throw new Error(\"Unhandled Error in Silverlight " + 
                "Application " + errorMsg + "\");");
        }

        private static void ApplicationUnhandledException(
            object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then 
            // report the exception using the browser's exception 
            // mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a 
            // script error.
            if (!Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue 
                // running after an exception has been thrown but not 
                // handled. For production applications this error 
                // handling should be replaced with something that will 
                // report the error to the website and stop the 
                // application.
                e.Handled = true;
                // Reporting is queued on the dispatcher instead of running inside this handler, so
                // it happens after the handler has returned.
                Deployment.Current.Dispatcher.BeginInvoke(
                    delegate { ReportErrorToDom(e); });
            }
        }

        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            // The page is wrapped so content larger than the plugin area can be scrolled; Auto
            // shows bars only when needed.
            ScrollViewer mainScrollViewer = new ScrollViewer();

            mainScrollViewer.HorizontalScrollBarVisibility =
                ScrollBarVisibility.Auto;

            mainScrollViewer.VerticalScrollBarVisibility =
                ScrollBarVisibility.Auto;

            mainScrollViewer.Content = new MainPage();
            this.RootVisual = mainScrollViewer;
        }
    }
}
