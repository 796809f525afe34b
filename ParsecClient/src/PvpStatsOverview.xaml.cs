/*
 * Shows a stopwatch of combat totals: length, damage and healing out and in, per-second rates and
 * the share of healing that was effective. Pressing Start stores a start time and a fresh
 * CombatLog. SetStats then feeds events later than that time into LocalLog and refreshes the
 * labels from its LogStatistics, so the figures cover only the span since Start. Pressing Stop
 * clears the start time; after that, SetStats on fights changes nothing and the labels keep their
 * last values. Errors go to the owning MainWindow's HandleError, and the window asks MainWindow to
 * save settings after opacity or size changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using ParsecParser;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for PvpStatsOverview.xaml
    /// </summary>
    public partial class PvpStatsOverview : Window
    {
        //Our parent window object for reference
        public MainWindow MainUIWindow;
        /// <summary>
        /// Holds the events fed through SetStats since the stopwatch was last started. Each Start
        /// replaces it with an empty CombatLog, so totals do not carry over between runs.
        /// </summary>
        public CombatLog LocalLog;

        //Stopwatch
        public DateTime? StopWatchStartTime = null;

        /// <summary>
        /// Keeps the owning window for error reporting and saving settings. It binds the Close
        /// command to Close(), which really closes the window, unlike the close button, which only
        /// hides it.
        /// </summary>
        public PvpStatsOverview(MainWindow mainUIWindow)
        {
            InitializeComponent();
            MainUIWindow = mainUIWindow;
            LocalLog = new CombatLog();

            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (sender, args) => Close()));
        }

        /// <summary>
        /// Flattens the events of every fight and keeps those strictly after StopWatchStartTime, so
        /// an event stamped exactly at the start time is left out. With no fights the labels are
        /// cleared; with fights but no running stopwatch nothing changes.
        /// </summary>
        public void SetStats(List<CombatDetails> existingFights)
        {
            if (existingFights != null && existingFights.Count > 0)
            {
                if (StopWatchStartTime != null)
                {
                    var events = existingFights.SelectMany(x => x.Events).Where(x => x.TimeStamp.CompareTo(StopWatchStartTime.Value) > 0).ToList();
                    this.SetStats(events);
                }
            }
            else
            {
                ClearStats();
            }
        }

        /// <summary>
        /// Adds each event to LocalLog and rewrites every label from its running statistics. The
        /// window is raised to the top on each call. Non-empty events with no running stopwatch
        /// leave everything as it was.
        /// </summary>
        public void SetStats(List<CombatLogEvent> events)
        {
            this.Topmost = true;
            if (events != null && events.Count > 0)
            {
                if (StopWatchStartTime != null)
                {
                    if (events.Count > 0)
                    {
                        foreach (var logEvent in events)
                        {
                            LocalLog.AddEvent(logEvent);
                        }

                        // Every per-second figure below divides by this time span, so a zero span
                        // clears the labels instead of showing infinite or undefined rates.
                        if (LocalLog.LogStatistics.CombatTimeSpan.TotalSeconds > 0)
                        {
                            // The TimeSpan custom format escapes its separators, so 90.5 seconds
                            // shows as 00:01:30.500.
                            lblLengthValue.Text = string.Format("{0:hh\\:mm\\:ss\\.fff}", LocalLog.LogStatistics.CombatTimeSpan);
                            lblDamageOutValue.Text = LocalLog.LogStatistics.DamageOut.ToString("#,###,###,##0");
                            // This is a per-second rate: 12,000 damage over 60 seconds shows as
                            // 200.
                            lblDamageOutValue2.Text = ((LocalLog.LogStatistics.DamageOut / LocalLog.LogStatistics.CombatTimeSpan.TotalSeconds)).ToString("#,##0");
                            lblHealsOutValue.Text = LocalLog.LogStatistics.HealOut.ToString("#,###,###,##0");
                            lblHealsOutValue2.Text = ((LocalLog.LogStatistics.HealOut / LocalLog.LogStatistics.CombatTimeSpan.TotalSeconds)).ToString("#,##0");
                            // When nothing was healed the share is 0 rather than a division by
                            // zero. Otherwise 7,500 effective out of 10,000 healed shows as 75.0%.
                            lblHealsOutValue3.Text = (LocalLog.LogStatistics.HealOut > 0 ? ((double)LocalLog.LogStatistics.EffectiveHealOut / LocalLog.LogStatistics.HealOut) : 0).ToString("##0.0%");
                            lblHealsOutValue4.Text = ((LocalLog.LogStatistics.EffectiveHealOut / LocalLog.LogStatistics.CombatTimeSpan.TotalSeconds)).ToString("#,##0");
                            lblDamageInValue.Text = LocalLog.LogStatistics.DamageIn.ToString("#,###,###,##0");
                            lblDamageInValue2.Text = ((LocalLog.LogStatistics.DamageIn / LocalLog.LogStatistics.CombatTimeSpan.TotalSeconds)).ToString("#,##0");
                            lblHealsInValue.Text = LocalLog.LogStatistics.HealIn.ToString("#,###,###,##0");
                            lblHealsInValue2.Text = ((LocalLog.LogStatistics.HealIn / LocalLog.LogStatistics.CombatTimeSpan.TotalSeconds)).ToString("#,##0");
                        }
                        else
                        {
                            ClearStats();
                        }
                    }
                    else
                    {
                        ClearStats();
                    }
                }
            }
            else
            {
                ClearStats();
            }
        }

        /// <summary>
        /// Blanks all eleven value labels. It is used for empty input or a zero combat time.
        /// </summary>
        public void ClearStats()
        {
            this.lblLengthValue.Text = "";
            this.lblDamageOutValue.Text = "";
            this.lblHealsOutValue.Text = "";
            this.lblDamageInValue.Text = "";
            this.lblHealsInValue.Text = "";
            this.lblDamageOutValue2.Text = "";
            this.lblHealsOutValue2.Text = "";
            this.lblDamageInValue2.Text = "";
            this.lblHealsInValue2.Text = "";
            this.lblHealsOutValue3.Text = "";
            this.lblHealsOutValue4.Text = "";
        }

        /// <summary>
        /// Stops the stopwatch the same way the toggle button's Stop branch does, leaving LocalLog
        /// and the labels untouched.
        /// </summary>
        public void StopIfWatching()
        {
            this.StopWatchStartTime = null;
            this.btnToggle.Content = "Start";
        }

        /// <summary>
        /// Reads only the background layer, which the setter and the opacity buttons change
        /// together with the solid layer.
        /// </summary>
        public double GetBackgroundOpacity()
        {
            return BorderBackground.Opacity;
        }

        public void SetBackgroundOpacity(double opacity)
        {
            BorderBackground.Opacity = opacity;
            BorderSolid.Opacity = opacity;
        }

        /// <summary>
        /// Restores a maximized window to normal before DragMove. DragMove throws if the left mouse
        /// button is not held; the catch passes that error to the main window.
        /// </summary>
        public void DragWindow(object sender, MouseButtonEventArgs args)
        {
            try
            {
                this.WindowState = System.Windows.WindowState.Normal;
                this.DragMove();
            }
            catch (Exception ex)
            {
                this.MainUIWindow.HandleError("Error",
                    String.Format("Error on {0} Pop Out DragWindow", this.Title),
                    ex,
                    true);
            }
        }

        /// <summary>
        /// Raises both border layers by 0.1 together while the background is not yet fully opaque,
        /// then has the main window save its settings.
        /// </summary>
        private void btnIncreaseOpacity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (BorderBackground.Opacity < 1)
                {
                    BorderBackground.Opacity = BorderBackground.Opacity + .1;
                    BorderSolid.Opacity = BorderSolid.Opacity + .1;
                    if (this.MainUIWindow != null)
                    {
                        this.MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                this.MainUIWindow.HandleError("Error",
                    String.Format("Error on {0} Pop Out btnIncreaseOpacity_Click", this.Title),
                    ex,
                    true);
            }
        }

        /// <summary>
        /// Lowers both border layers by 0.1 together while the background opacity is above zero.
        /// </summary>
        private void btnDecreaseOpacity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (BorderBackground.Opacity > 0)
                {
                    BorderBackground.Opacity = BorderBackground.Opacity - .1;
                    BorderSolid.Opacity = BorderSolid.Opacity - .1;
                    if (this.MainUIWindow != null)
                    {
                        this.MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                this.MainUIWindow.HandleError("Error",
                    String.Format("Error on {0} Pop Out btnDecreaseOpacity_Click", this.Title),
                    ex,
                    true);
            }
        }

        /// <summary>
        /// Widens the window in steps of 10 while it is narrower than 1000.
        /// </summary>
        private void btnIncreaseSize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Width < 1000)
                {
                    this.Width = this.Width + 10;
                    if (this.MainUIWindow != null)
                    {
                        this.MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                this.MainUIWindow.HandleError("Error",
                    String.Format("Error on {0} Pop Out btnIncreaseSize_Click", this.Title),
                    ex,
                    true);
            }
        }

        /// <summary>
        /// Narrows the window in steps of 10 while it is wider than 100.
        /// </summary>
        private void btnDecreaseSize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Width > 100)
                {
                    this.Width = this.Width - 10;
                    if (this.MainUIWindow != null)
                    {
                        this.MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                this.MainUIWindow.HandleError("Error",
                    String.Format("Error on {0} Pop Out btnDecreaseSize_Click", this.Title),
                    ex,
                    true);
            }
        }

        /// <summary>
        /// Hides rather than closes, so the same instance can be shown again. It also unchecks the
        /// main window's stopwatch button so that button matches the hidden window.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.MainUIWindow != null)
                {
                    this.MainUIWindow.SaveSettings();
                    this.MainUIWindow.btnStatStopWatch.IsChecked = false;
                }
                this.Hide();
            }
            catch (Exception ex)
            {
                this.MainUIWindow.HandleError("Error",
                    String.Format("Error on {0} Pop Out btnClose_Click", this.Title),
                    ex,
                    true);
            }
        }

        /// <summary>
        /// Switches between running and stopped. Without a main window it does nothing.
        /// </summary>
        private void btnToggle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.MainUIWindow != null)
                {
                    if (StopWatchStartTime != null)
                    {
                        StopWatchStartTime = null;
                        this.btnToggle.Content = "Start";
                    }
                    else
                    {
                        // Starting discards earlier totals by using a new log. It takes the start
                        // time from the main log's CurrentLogDate and at once counts the events
                        // already in its fights after that time.
                        LocalLog = new CombatLog();
                        if (this.MainUIWindow.Log != null)
                        {
                            StopWatchStartTime = this.MainUIWindow.Log.CurrentLogDate;
                            SetStats(this.MainUIWindow.Log.Fights.Values.ToList());
                        }
                        else
                        {
                            // With no main log, counting starts from midnight of the current day.
                            StopWatchStartTime = DateTime.Today;
                        }
                        this.btnToggle.Content = "Stop";
                    }
                }
            }
            catch (Exception ex)
            {
                this.MainUIWindow.HandleError("Error",
                    String.Format("Error on {0} Pop Out btnToggle_Click", this.Title),
                    ex,
                    true);
            }
        }

    }
}
