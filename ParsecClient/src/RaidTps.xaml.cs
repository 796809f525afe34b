/*
 * Shows a pop-out window listing the five entries with the highest positive threat from the raid
 * details passed to BindData. It keeps a reference to the main window and uses it to save settings
 * after each opacity or size change and to report errors through HandleError. Opacity is kept
 * equal on two borders. The close button hides the window and unchecks the main window's raid
 * threat toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ParsecClient.Classes;

namespace ParsecClient
{
    public partial class RaidTps : Window
    {
        #region Members and Constructor

        /// <summary>
        /// Main window that opened this pop-out; the handlers call SaveSettings on it when it is
        /// not null, and the close button clears its btnRaidTps toggle.
        /// </summary>
        public MainWindow MainUIWindow;

        public RaidTps(MainWindow mainUIWindow)
        {
            InitializeComponent();
            MainUIWindow = mainUIWindow;
            // Binds the Close command to closing the window outright, unlike btnClose_Click, which
            // only hides it.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (sender, args) => Close()));
        }

        #endregion

        /// <summary>
        /// Replaces the shown items on each call and forces the window on top. Entries with zero or
        /// negative threat are dropped, and the rest are sorted by threat descending and cut to
        /// five; for example, threats 40, 0, 90, 10 show as 90, 40, 10. A null or empty list gives
        /// an empty display rather than leaving the old items.
        /// </summary>
        public void BindData(List<RaidDisplayItem> raidDetails)
        {
            Topmost = true;

            if (raidDetails != null && raidDetails.Count > 0)
            {
                icRaidTps.ItemsSource = raidDetails.Where(x => x.Threat > 0).OrderByDescending(x => x.Threat).Take(5).ToList();
            }
            else
            {
                icRaidTps.ItemsSource = new List<RaidDisplayItem>();
            }
        }

        /// <summary>
        /// Reads only BorderBackground; SetBackgroundOpacity keeps BorderSolid at the same value.
        /// </summary>
        public double GetBackgroundOpacity()
        {
            return BorderBackground.Opacity;
        }

        /// <summary>
        /// Sets one opacity on both borders so the two background layers stay matched.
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
                //// First change the window state back to normal
                //// since you cannot drag a maximized window
                WindowState = WindowState.Normal;

                //// Next call the DragMove()
                DragMove();
            }
            catch (Exception ex)
            {
                // Drag errors, such as DragMove called while the left mouse button is not pressed,
                // go to the main window's error handler.
                MainUIWindow.HandleError("Error", string.Format("Error on {0} Pop Out DragWindow", Title), ex, true);
            }
        }

        private void btnIncreaseOpacity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The bound is checked before the 0.1 step, so increases stop once opacity reaches
                // or passes 1; settings are saved only when a change is made.
                if (BorderBackground.Opacity < 1)
                {
                    BorderBackground.Opacity += .1;
                    BorderSolid.Opacity += .1;

                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", string.Format("Error on {0} Pop Out btnIncreaseOpacity_Click", Title), ex, true);
            }
        }

        private void btnDecreaseOpacity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mirrors the increase handler: steps down by 0.1 only while opacity is above 0.
                if (BorderBackground.Opacity > 0)
                {
                    BorderBackground.Opacity -= .1;
                    BorderSolid.Opacity -= .1;

                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", string.Format("Error on {0} Pop Out btnDecreaseOpacity_Click", Title), ex, true);
            }
        }

        private void btnIncreaseSize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Width grows in steps of 10 while under 1000; because the check comes before the
                // step, a width of 995 becomes 1005 and then stops.
                if (Width < 1000)
                {
                    Width += 10;

                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", string.Format("Error on {0} Pop Out btnIncreaseSize_Click", Title), ex, true);
            }
        }

        private void btnDecreaseSize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Width shrinks in steps of 10 while above 100; for example, 105 becomes 95 and
                // then goes no further.
                if (Width > 100)
                {
                    Width -= 10;

                    if (MainUIWindow != null)
                    {
                        MainUIWindow.SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", string.Format("Error on {0} Pop Out btnDecreaseSize_Click", Title), ex, true);
            }
        }
        
        /// <summary>
        /// Saves settings and unchecks the main window's toggle before hiding; Hide keeps the
        /// window instance, unlike the Close command bound in the constructor.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainUIWindow != null)
                {
                    MainUIWindow.SaveSettings();
                    MainUIWindow.btnRaidTps.IsChecked = false;
                }

                Hide();
            }
            catch (Exception ex)
            {
                MainUIWindow.HandleError("Error", string.Format("Error on {0} Pop Out btnClose_Click", Title), ex, true);
            }
        }
    }
}
