/*
 * A pop-out window that shows one fight's summary figures and lets the user adjust its opacity and
 * width. SetStats turns a CombatDetails into formatted totals and per-second rates. When there is
 * no fight, or the fight has no length, it blanks every label through ClearStats instead. Each
 * button handler first changes the window, then asks the owning MainWindow to save settings, and
 * reports any exception through that window's HandleError.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ParsecParser;

namespace ParsecClient
{
    public partial class StatsOverview
    {
        /// <summary>
        /// Owning main window, used to save settings, report errors and untick its stats toggle;
        /// the save steps check it for null before use.
        /// </summary>
        public MainWindow MainUIWindow;

        public StatsOverview(MainWindow mainUIWindow)
        {
            InitializeComponent();

            MainUIWindow = mainUIWindow;
            // Binds the Close command to a real Close, unlike btnClose_Click, which only hides the
            // window.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (sender, args) => Close()));
        }

        public void SetStats(CombatDetails c)
        {
            // Puts the pop-out above other windows each time stats are shown.
            Topmost = true;
            // A zero-length fight would make every rate below infinite or NaN, so that case goes
            // to ClearStats instead.
            if (c != null && c.CombatTimeSpan.TotalSeconds > 0)
            {
                // Backslashes escape the separators in the TimeSpan format, so 1 minute 5.25
                // seconds shows as 00:01:05.250.
                lblLengthValue.Text = $"{c.CombatTimeSpan:hh\\:mm\\:ss\\.fff}";
                // Actions per minute: for example, 130 activations over 2.5 minutes shows as 52.0.
                lblApmValue.Text = (c.Activates / c.CombatTimeSpan.TotalMinutes).ToString("#0.0");
                lblDamageOutValue.Text = c.DamageOut.ToString("#,###,###,##0");
                // Rates are rounded to whole numbers with group separators: for example, 90,000
                // damage over 60 seconds shows as 1,500.
                lblDamageOutValue2.Text = (c.DamageOut / c.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblThreatValue.Text = c.Threat.ToString("#,###,###,##0");
                lblThreatValue2.Text = (c.Threat / c.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblHealsOutValue.Text = c.HealOut.ToString("#,###,###,##0");
                lblHealsOutValue2.Text =
                    (c.HealOut / c.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                // Share of healing that was effective, guarded against zero HealOut; the double
                // cast makes this real division, so 7,500 of 10,000 shows as 75.0%.
                lblHealsOutValue3.Text = (c.HealOut > 0 ? (double)c.EffectiveHealOut / c.HealOut : 0).ToString("##0.0%");
                // Effective healing per second, shown next to the raw healing rate above.
                lblHealsOutValue4.Text =
                    (c.EffectiveHealOut / c.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblDamageInValue.Text = c.DamageIn.ToString("#,###,###,##0");
                lblDamageInValue2.Text = (c.DamageIn / c.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblHealsInValue.Text = c.HealIn.ToString("#,###,###,##0");
                lblHealsInValue2.Text = (c.HealIn / c.CombatTimeSpan.TotalSeconds).ToString("#,##0");
            }
            else
            {
                ClearStats();
            }
        }

        /// <summary>
        /// Blanks every value label so no figures from an earlier fight remain.
        /// </summary>
        public void ClearStats()
        {
            lblApmValue.Text = "";
            lblThreatValue.Text = "";
            lblLengthValue.Text = "";
            lblDamageOutValue.Text = "";
            lblHealsOutValue.Text = "";
            lblDamageInValue.Text = "";
            lblHealsInValue.Text = "";
            lblDamageOutValue2.Text = "";
            lblHealsOutValue2.Text = "";
            lblDamageInValue2.Text = "";
            lblHealsInValue2.Text = "";
            lblHealsOutValue3.Text = "";
            lblHealsOutValue4.Text = "";
            lblThreatValue2.Text = "";
        }

        /// <summary>
        /// Reads only the background border; the setter and the buttons keep BorderSolid at the
        /// same value.
        /// </summary>
        public double GetBackgroundOpacity()
        {
            return BorderBackground.Opacity;
        }

        /// <summary>
        /// Applies one opacity to both borders so they stay in step.
        /// </summary>
        public void SetBackgroundOpacity(double opacity)
        {
            BorderBackground.Opacity = opacity;
            BorderSolid.Opacity = opacity;
        }

        /// <summary>
        /// Restores a maximized window before dragging. DragMove throws when the left button is not
        /// down, and that exception is reported rather than rethrown.
        /// </summary>
        public void DragWindow(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            try
            {
                WindowState = WindowState.Normal;
                DragMove();
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", $"Error on {Title} Pop Out DragWindow", ex, true);
            }
        }

        private void btnIncreaseOpacity_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Raises both borders by 0.1 only while the background is below 1.0. The check
                // comes before the step, so 0.95 becomes 1.05.
                if (BorderBackground.Opacity < 1.0)
                {
                    BorderBackground.Opacity = BorderBackground.Opacity + .1;
                    BorderSolid.Opacity = BorderSolid.Opacity + .1;
                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", $"Error on {Title} Pop Out btnIncreaseOpacity_Click", ex, true);
            }
        }

        private void btnDecreaseOpacity_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Lowers both borders by 0.1 only while the background is above 0.0. A value of
                // 0.05 therefore ends at -0.05.
                if (BorderBackground.Opacity > 0.0)
                {
                    BorderBackground.Opacity = BorderBackground.Opacity - .1;
                    BorderSolid.Opacity = BorderSolid.Opacity - .1;
                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", $"Error on {Title} Pop Out btnDecreaseOpacity_Click", ex, true);
            }
        }

        private void btnIncreaseSize_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Widens the window by 10 only while it is under 1000 wide; for example, 995
                // becomes 1005.
                if (Width < 1000)
                {
                    Width = Width + 10;
                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", $"Error on {Title} Pop Out btnIncreaseSize_Click", ex, true);
            }
        }

        private void btnDecreaseSize_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Narrows the window by 10 only while it is over 100 wide, so 105 becomes 95.
                if (Width > 100)
                {
                    Width = Width - 10;
                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", $"Error on {Title} Pop Out btnIncreaseSize_Click", ex, true);
            }
        }

        private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Saves settings and unticks the main window's stats toggle so that it matches the
                // pop-out, which is hidden rather than closed and can be shown again.
                if (MainUIWindow != null)
                {
                    MainUIWindow.SaveSettings();
                    MainUIWindow.btnStats.IsChecked = false;
                }
                this.Hide();
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", $"Error on {Title} Pop Out btnIncreaseSize_Click", ex, true);
            }
        }
    }
}
