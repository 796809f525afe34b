// Stand-in for the Awesomium browser control (assembly Awesomium.Windows.Controls), which no
// package registry serves. It is not a browser: it keeps the page it is given, marks the document
// ready and raises DocumentReady, but renders nothing and runs no script.
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Awesomium.Core
{
    public class UrlEventArgs : EventArgs
    {
    }
}

namespace Awesomium.Windows.Controls
{
    public class WebControl : Control
    {
        string html;

        public bool IsDocumentReady { get; private set; }

        public event EventHandler<Awesomium.Core.UrlEventArgs> DocumentReady;

        /// <summary>
        /// Takes the page and, as a browser does, reports it ready after the call returns.
        /// </summary>
        public bool LoadHTML(string htmlCode)
        {
            if (htmlCode == null)
            {
                return false;
            }

            html = htmlCode;
            IsDocumentReady = false;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                IsDocumentReady = true;
                DocumentReady?.Invoke(this, new Awesomium.Core.UrlEventArgs());
            }));
            return true;
        }

        /// <summary>
        /// Accepted and dropped: the stand-in has no script engine.
        /// </summary>
        public void ExecuteJavascript(string javascript)
        {
        }
    }
}
