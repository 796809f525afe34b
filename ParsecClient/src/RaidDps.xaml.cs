/*
 * Pop-out window that lists raid members by outgoing damage and works with the MainWindow passed
 * to it. BindData keeps only entries with DamageOut above zero, sorted from highest to lowest. The
 * opacity and width buttons change the window in steps of 0.1 and 10, and each change asks
 * MainWindow to save settings. The close button hides the window and unchecks btnRaidDps on the
 * main window, while the Close command truly closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ParsecClient.Classes;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for RaidDps.xaml
    /// </summary>
    public partial class RaidDps : Window
    {
        /// <summary>
        /// May be null; the SaveSettings calls below check for that first.
        /// </summary>
        public MainWindow MainUIWindow;

        public RaidDps(MainWindow mainUIWindow)
        {
            InitializeComponent();

            MainUIWindow = mainUIWindow;

            // The bound Close command really closes the window, unlike btnClose_Click, which only
            // hides it.
            this.CommandBindings.Add(new CommandBinding(
                ApplicationCommands.Close,
                (sender, args) => this.Close()));
        }

        public void BindData(List<RaidDisplayItem> raidDetails)
        {
            // Topmost is set again on every bind.
            this.Topmost = true;

            if (raidDetails != null && raidDetails.Count > 0)
            {
                // For DamageOut values [300, 0, 500] the list shows 500 then 300; the zero entry
                // is dropped.
                icRaidDps.ItemsSource = raidDetails.Where(x => x.DamageOut > 0).OrderByDescending(x => x.DamageOut).ToList();
            }
            else
            {
                icRaidDps.ItemsSource = new List<RaidDisplayItem>();
            }
        }

        public double GetBackgroundOpacity()
        {
            return BorderBackground.Opacity;
        }

        /// <summary>
        /// Both borders share one value; GetBackgroundOpacity reads only BorderBackground.
        /// </summary>
        public void SetBackgroundOpacity(double opacity)
        {
            BorderBackground.Opacity = opacity;
            BorderSolid.Opacity = opacity;
        }

        public void DragWindow(object sender, MouseButtonEventArgs args)
        {
            try
            {
                // Restores the window first so it can be dragged; DragMove throws unless the left
                // mouse button is down, and the catch reports that.
                this.WindowState = System.Windows.WindowState.Normal;
                DragMove();
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", String.Format("Error on {0} Pop Out DragWindow", this.Title), ex, true);
            }
        }

        private void btnIncreaseOpacity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The bound is checked before the step, so both borders rise together by 0.1 while
                // below 1.
                if (BorderBackground.Opacity < 1)
                {
                    BorderBackground.Opacity += 0.1;
                    BorderSolid.Opacity += 0.1;

                    if (MainUIWindow != null)
                        MainUIWindow.SaveSettings();
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", String.Format("Error on {0} Pop Out btnIncreaseOpacity_Click", this.Title), ex, true);
            }
        }

        private void btnDecreaseOpacity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (BorderBackground.Opacity > 0)
                {
                    BorderBackground.Opacity -= 0.1;
                    BorderSolid.Opacity -= 0.1;

                    if (MainUIWindow != null)
                        MainUIWindow.SaveSettings();
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", String.Format("Error on {0} Pop Out btnDecreaseOpacity_Click", this.Title), ex, true);
            }
        }

        private void btnIncreaseSize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The bound is checked before the step; for example 995 becomes 1005, and the next
                // click does nothing.
                if (Width < 1000)
                {
                    Width += 10;

                    if (MainUIWindow != null)
                        MainUIWindow.SaveSettings();
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", String.Format("Error on {0} Pop Out btnIncreaseSize_Click", this.Title), ex, true);
            }
        }

        private void btnDecreaseSize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Width > 100)
                {
                    Width -= 10;

                    if (MainUIWindow != null)
                        MainUIWindow.SaveSettings();
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", String.Format("Error on {0} Pop Out btnIncreaseSize_Click", this.Title), ex, true);
            }
        }

        /// <summary>
        /// Hides instead of closing so the same instance can be shown again, and keeps the main
        /// window's toggle button in step.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainUIWindow != null)
                {
                    MainUIWindow.SaveSettings();
                    MainUIWindow.btnRaidDps.IsChecked = false;
                }

                this.Hide();
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", String.Format("Error on {0} Pop Out btnIncreaseSize_Click", this.Title), ex, true);
            }
        }
    }
}
