/*
 * Shows combat log lines in an Awesomium web view, loaded from the CombatLog.htm resource, and
 * keeps every line in the events list. Setting or clearing content resets the list and reloads the
 * page. Each DocumentReady then pushes the whole list through SetContent, while AppendLogContent
 * sends only new lines through AddContent, and only while the page is ready. The find methods call
 * page script and remember the last term, so a changed term restarts highlighting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Awesomium.Core;
using ParsecParser;

namespace ParsecClient.UserControls
{
    public partial class CombatLogAwesomeControl
    {
        /// <summary>
        /// Result of the last LoadHTML call: DocumentReady pushes content only when this is true,
        /// and the Loaded handler loads the page only when it is false.
        /// </summary>
        public bool IsNavigated;
        /// <summary>
        /// Holds every line shown so far, so a freshly loaded page can be rebuilt in full.
        /// </summary>
        List<string> events = new List<string>();
        /// <summary>
        /// Last term passed to Find; FindNext and FindPrevious compare against it.
        /// </summary>
        string findText = "";

        public CombatLogAwesomeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the stored lines and reloads the page; the lines reach the page when
        /// DocumentReady fires.
        /// </summary>
        public void SetLogContent(string[] eventSet)
        {
            events = new List<string>();
            events.AddRange(eventSet);
            NavigateToNewDocument();
        }

        public void AppendLogContent(string[] eventSet)
        {
            // Lines are always kept, so the rebuild on document ready shows them; they are sent
            // to the page only while it is ready.
            events.AddRange(eventSet);
            if(myWebBrowser.IsDocumentReady && eventSet.Length > 0)
            {
                // Joins the lines with <br/> and adds a trailing one so the next append starts on
                // a new line: ["a","b"] becomes "a<br/>b<br/>", JS-encoded before it is embedded
                // in the script.
                string fullEvents = string.Join("<br/>", eventSet) + "<br/>";
                myWebBrowser.ExecuteJavascript($"AddContent({CombatLogHelpers.EncodeJsString(fullEvents)});");
            }
        }

        public void ClearContent()
        {
            events = new List<string>();
            NavigateToNewDocument();
        }

        public void NavigateToNewDocument()
        {
            // A pack URI reads the page from the application's resources rather than from disk.
            var uri = new Uri("pack://application:,,,/CombatLog.htm",
            UriKind.Absolute);

            string htmlCode = "";
            using (StreamReader sr = new StreamReader(Application.GetResourceStream(uri).Stream))
            {
                htmlCode = sr.ReadToEnd();
                sr.Close();
            }

            IsNavigated = myWebBrowser.LoadHTML(htmlCode);
        }
        
        private void WriteErrorMessageToWindow(string errorMessage)
        {
            var uri = new Uri("pack://application:,,,/Error.htm", UriKind.Absolute);

            string htmlCode = "";
            using (StreamReader sr = new StreamReader(Application.GetResourceStream(uri).Stream))
            {
                htmlCode = sr.ReadToEnd();
                sr.Close();
            }

            // Puts the message into the page's [ERRORTEXT] placeholder.
            myWebBrowser.LoadHTML(htmlCode.Replace("[ERRORTEXT]", errorMessage));
        }

        public void Find(string s)
        {
            // Terms that are empty or only whitespace are ignored.
            if (myWebBrowser.IsDocumentReady && !string.IsNullOrEmpty(s.Trim()))
            {
                findText = s;
                myWebBrowser.ExecuteJavascript("HighlightAll(" + CombatLogHelpers.EncodeJsString(s) + ");");
                myWebBrowser.Focus();
            }
        }
        
        public void FindNext(string s)
        {
            if (myWebBrowser.IsDocumentReady && !string.IsNullOrEmpty(s.Trim()))
            {
                // The same term steps to the next match; a new term goes through Find, which
                // highlights all matches and stores the term.
                if (findText == s)
                {
                    myWebBrowser.ExecuteJavascript("FindNext(" + CombatLogHelpers.EncodeJsString(s) + ");");
                    myWebBrowser.Focus();
                }
                else
                {
                    Find(s);
                }
            }
        }

        public void FindPrevious(string s)
        {
            if (myWebBrowser.IsDocumentReady && !string.IsNullOrEmpty(s.Trim()))
            {
                if (findText == s)
                {
                    myWebBrowser.ExecuteJavascript("FindPrev(" + CombatLogHelpers.EncodeJsString(s) + ");");
                    myWebBrowser.Focus();
                }
                else
                {
                    Find(s);
                }
            }
        }

        private void myWebBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the page only if no load has succeeded yet, so a document loaded earlier
                // is not reloaded.
                if(!IsNavigated)
                {
                    NavigateToNewDocument();
                }
            }
            catch (Exception ex)
            {
                WriteErrorMessageToWindow($"Error Loading Browser Content: {ex.Message}");
            }
        }

        private void myWebBrowser_DocumentReady(object sender, UrlEventArgs e)
        {
            try
            {
                // A fresh page starts empty, so the full stored list is pushed after each load.
                if(IsNavigated && events != null && events.Count > 0)
                {
                    string fullEvents = string.Join("<br/>", events) + "<br/>";
                    myWebBrowser.ExecuteJavascript($"SetContent({CombatLogHelpers.EncodeJsString(fullEvents)});");
                }
            }
            catch (Exception ex)
            {
                WriteErrorMessageToWindow($"Error Loading Browser Content: {ex.Message}");
            }
        }
    }
}
