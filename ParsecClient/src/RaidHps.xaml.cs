/*
 * Shows a list of raid entries ranked by healing output, built from the RaidDisplayItem objects
 * the caller passes in. BindData filters and sorts those entries before binding them to the
 * icRaidHps items control, and raises the window to the top. The other handlers let the user drag,
 * fade, resize and hide the window. After a change they ask the owning MainWindow to save
 * settings, and any exception goes to its HandleError.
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
    /// Interaction logic for RaidHps.xaml
    /// </summary>
    public partial class RaidHps : Window
    {
        //Our parent window object for reference
        public MainWindow MainUIWindow;

        /// <summary>
        /// Keeps the owning window for error reporting and saving settings. It binds the Close
        /// command to Close(), which really closes the window, unlike the close button, which only
        /// hides it.
        /// </summary>
        public RaidHps(MainWindow mainUIWindow)
        {
            InitializeComponent();
            MainUIWindow = mainUIWindow;

            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (sender, args) => Close()));
        }

        /// <summary>
        /// Keeps only entries with a positive HealOut, highest first: HealOut values of 300, 0 and
        /// 500 show as 500 then 300. Null or empty input binds an empty list, which clears any rows
        /// shown before.
        /// </summary>
        public void BindData(List<RaidDisplayItem> raidDetails)
        {
            this.Topmost = true;
            if (raidDetails != null && raidDetails.Count > 0)
            {
                this.icRaidHps.ItemsSource = raidDetails.Where(x => x.HealOut > 0).OrderByDescending(x => x.HealOut).ToList();
            }
            else
            {
                this.icRaidHps.ItemsSource = new List<RaidDisplayItem>();
            }
        }

        public double GetBackgroundOpacity()
        {
            return BorderBackground.Opacity;
        }

        /// <summary>
        /// Applies one opacity to both border layers so they fade together.
        /// </summary>
        public void SetBackgroundOpacity(double opacity)
        {
            BorderBackground.Opacity = opacity;
            BorderSolid.Opacity = opacity;
        }

        /// <summary>
        /// Restores a maximized window to normal before DragMove. DragMove throws unless the left
        /// mouse button is held; the catch passes that error to the main window.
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
        /// Raises both border layers by 0.1 together while the background is below fully opaque,
        /// then saves settings through the main window.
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
        /// Lowers both border layers by 0.1 together while the background opacity is above zero,
        /// then saves settings.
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
        /// Hides rather than closes, so the instance can be shown again. It also unchecks the main
        /// window's btnRaidHps so that button matches the hidden window.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.MainUIWindow != null)
                {
                    this.MainUIWindow.SaveSettings();
                    this.MainUIWindow.btnRaidHps.IsChecked = false;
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
    }
}
