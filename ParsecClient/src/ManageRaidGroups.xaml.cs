/*
 * Lets the user keep the owner MainWindow's list of raid groups. From this window the user can
 * join an existing group, create a new group on the raid web service, drop a group from the local
 * list, or delete a group from the server. Each path checks the name and passwords, calls the SOAP
 * client, changes ow.RaidGroups and sometimes ow.CurrentRaidGroup, and then rebuilds lstGroups
 * from that list. Every handler casts Owner to MainWindow, so the window must be shown with a
 * MainWindow as its owner. Creating a group, or deleting one with no stored admin password, goes
 * through a modal PasswordWindow whose OK callback does the server call. All failures are reported
 * through HandleError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ParsecClient.Classes;
using ParsecClient.ParsecRaidWebService;
using ParsecParser;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for ManageRaidGroups.xaml
    /// </summary>
    public partial class ManageRaidGroups : Window
    {
        public ManageRaidGroups()
        {
            InitializeComponent();
        }

        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on btnDone_Click", exception);
                // Tries to close again after the error dialog has been shown.
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Owner must already be a MainWindow when Loaded fires, because this handler has no
            // try block.
            MainWindow ow = (MainWindow)Owner;

            // Items carry only the group name, so the rest of the window finds groups by name and
            // treats the name as their key.
            lstGroups.ItemsSource = ow.RaidGroups.Select(x => new ListBoxItem { Content = x.Name }).ToList();
        }

        /// <summary>
        /// Joins a group that already exists. It checks the fields locally, asks the service to
        /// accept the name and password through TestConnection, and adds the group only if that
        /// succeeds. No AdminPassword is stored, so a later server delete will prompt for one.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // VALIDATE        
                if (String.IsNullOrEmpty(txtRaidGroupName.Text) || String.IsNullOrEmpty(txtRaidGroupPass.Text))
                {
                    HandleError("You must provide a Raid Name and Password", null, null);
                    return;
                }

                // Applied after the empty check; for example "abc" is rejected (3 characters) and
                // "abcd" passes.
                if (txtRaidGroupName.Text.Length < 4 || txtRaidGroupPass.Text.Length < 4)
                {
                    HandleError("Raid Name and Password must be 4 characters or more", null, null);
                    return;
                }

                // The name may contain spaces, but the password below may not; the exact rules
                // live in CombatLogHelpers.
                if (!CombatLogHelpers.IsDigitsOrLettersOrSpaces(txtRaidGroupName.Text))
                {
                    HandleError("Raid Name contain digits or letters or spaces and it cannot begin or end with a space", null, null);
                    return;
                }

                if (!CombatLogHelpers.IsDigitsOrLetters(txtRaidGroupPass.Text))
                {
                    HandleError("Raid Password must only contain digits or letters", null, null);
                    return;
                }

                // The call is synchronous, so the window waits for the reply, and any transport
                // exception goes to the catch below.
                ParsecRaidServiceSoapClient client = new ParsecRaidServiceSoapClient();
                ParsecRaidResponse r = client.TestConnection(new ParsecRaidParameters
                {
                    RaidGroup = txtRaidGroupName.Text,
                    RaidPassword = txtRaidGroupPass.Text
                });

                // TestConnection reports success as an empty ErrorMessage, while RequestRaidGroup
                // uses a Success flag.
                if (String.IsNullOrEmpty(r.ErrorMessage))
                {
                    RaidGroup raidGroup = new RaidGroup
                    {
                        Name = txtRaidGroupName.Text,
                        Password = txtRaidGroupPass.Text
                    };

                    MainWindow ow = (MainWindow)Owner;
                    // Adds without looking for an entry with the same name; the RemoveAll calls
                    // later drop every entry with a matching name.
                    ow.RaidGroups.Add(raidGroup);

                    // An empty Name means no active group, because the remove paths reset
                    // CurrentRaidGroup to a new RaidGroup(). So the first group added becomes
                    // current.
                    if (String.IsNullOrEmpty(ow.CurrentRaidGroup.Name))
                    {
                        ow.CurrentRaidGroup = raidGroup;
                    }

                    txtRaidGroupName.Text = null;
                    txtRaidGroupPass.Text = null;

                    // The list items are snapshots of names, so the whole ItemsSource is rebuilt
                    // after every change to RaidGroups.
                    lstGroups.ItemsSource = ow.RaidGroups.Select(x => new ListBoxItem { Content = x.Name }).ToList();
                }
                else
                {
                    HandleError("Error: " + r.ErrorMessage, null, null);
                }
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on btnAdd_Click", exception);
            }
        }

        /// <summary>
        /// Uses the same checks as btnAdd_Click, then hands the creation to CreateGroupAdminPassOk
        /// through a modal password dialog. That callback reads txtRaidGroupName and
        /// txtRaidGroupPass, so their values at that moment are what is sent.
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // VALIDATE        
                if (String.IsNullOrEmpty(txtRaidGroupName.Text) || String.IsNullOrEmpty(txtRaidGroupPass.Text))
                {
                    HandleError("You must provide a Raid Name and Password", null, null);
                    return;
                }

                if (txtRaidGroupName.Text.Length < 4 || txtRaidGroupPass.Text.Length < 4)
                {
                    HandleError("Raid Name and Password must be 4 characters or more", null, null);
                    return;
                }

                if (!CombatLogHelpers.IsDigitsOrLettersOrSpaces(txtRaidGroupName.Text))
                {
                    HandleError("Raid Name contain digits or letters or spaces and it cannot begin or end with a space", null, null);
                    return;
                }

                if (!CombatLogHelpers.IsDigitsOrLetters(txtRaidGroupPass.Text))
                {
                    HandleError("Raid Password must only contain digits or letters", null, null);
                    return;
                }

                PasswordWindow pass = new PasswordWindow("Enter an Admin Password that enables you to delete or modify this group later",
                    CreateGroupAdminPassOk, null);
                // The owner keeps the dialog above this window; the callback casts its sender back
                // to PasswordWindow to close it.
                pass.Owner = this;
                pass.ShowDialog();
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on btnCreate_Click", exception);
            }
        }

        /// <summary>
        /// Removes the selected group from the local list only; the server is not contacted.
        /// txtCurrentName is filled by lstGroups_SelectionChanged.
        /// </summary>
        private void btnRemoveGroup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(txtCurrentName.Text))
                {
                    bool remove = HandleMessage("Are you sure you want to remove this group from your list?", true);
                    if (remove)
                    {
                        MainWindow ow = (MainWindow)Owner;
                        // String.Compare is case-sensitive here, so "Raid" and "raid" count as
                        // different groups.
                        ow.RaidGroups.RemoveAll(x => String.Compare(x.Name, txtCurrentName.Text) == 0);
                        if (String.Compare(ow.CurrentRaidGroup.Name, txtCurrentName.Text) == 0)
                        {
                            // Resets to an empty RaidGroup rather than null, so the
                            // IsNullOrEmpty(CurrentRaidGroup.Name) checks elsewhere keep working.
                            ow.CurrentRaidGroup = new RaidGroup();
                        }

                        List<ListBoxItem> items = ow.RaidGroups.Select(x => new ListBoxItem { Content = x.Name }).ToList();
                        // Setting SelectedItem to null raises SelectionChanged, which empties the
                        // txtCurrent boxes of the removed group.
                        lstGroups.SelectedItem = null;
                        lstGroups.ItemsSource = items;
                    }
                }
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on btnRemoveGroup_Click", exception);
            }
        }

        /// <summary>
        /// Deletes the group on the server and then locally. If the selected group has a stored
        /// admin password, this is done directly; otherwise a password dialog opens and
        /// DeletePasswordAdminEnteredOk finishes the job.
        /// </summary>
        private void btnDeleteGroup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(txtCurrentName.Text))
                {
                    bool remove = HandleMessage("Are you sure you want to remove this group from the server?", true);
                    if (remove)
                    {
                        if (String.IsNullOrEmpty(txtCurrentAdminPassword.Text))
                        {
                            // ask for the admin pass
                            PasswordWindow passWindow = new PasswordWindow("Enter the Admin Password used when this group was created", 
                                DeletePasswordAdminEnteredOk, null);
                            passWindow.Owner = this;
                            passWindow.ShowDialog();
                            return;
                        }

                        // DeleteRaidGroupFromServer returns an empty or null string on success and
                        // a message otherwise.
                        string error = DeleteRaidGroupFromServer(txtCurrentName.Text, txtCurrentPassword.Text, txtCurrentAdminPassword.Text);
                        if (String.IsNullOrEmpty(error))
                        {
                            MainWindow ow = (MainWindow)Owner;
                            ow.RaidGroups.RemoveAll(x => String.Compare(x.Name, txtCurrentName.Text) == 0);
                            if (String.Compare(ow.CurrentRaidGroup.Name, txtCurrentName.Text) == 0)
                            {
                                ow.CurrentRaidGroup = new RaidGroup();
                            }

                            lstGroups.ItemsSource = ow.RaidGroups.Select(x => new ListBoxItem { Content = x.Name }).ToList();
                        }
                        else
                        {
                            HandleError(error, null, null);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on btnRemoveGroup_Click", exception);
            }
        }

        /// <summary>
        /// OK callback of the delete password dialog. It uses the name and password still shown in
        /// the txtCurrent boxes together with the entered admin password. The dialog is closed only
        /// on success, so after a service error the user can try another password.
        /// </summary>
        public void DeletePasswordAdminEnteredOk(object sender, PasswordOkEventArgs e)
        {
            try
            {
                // VALIDATE        
                if (String.IsNullOrEmpty(e.Password))
                {
                    HandleError("You must provide an Admin Password", null, null);
                    return;
                }

                PasswordWindow pass = (PasswordWindow)sender;
                string error = DeleteRaidGroupFromServer(txtCurrentName.Text, txtCurrentPassword.Text, e.Password);
                if (String.IsNullOrEmpty(error))
                {
                    MainWindow ow = (MainWindow)Owner;
                    // Resets the current group before removing it, in the opposite order to
                    // btnDeleteGroup_Click; the end state is the same.
                    if (String.Compare(ow.CurrentRaidGroup.Name, txtCurrentName.Text) == 0)
                    {
                        ow.CurrentRaidGroup = new RaidGroup();
                    }
                    ow.RaidGroups.RemoveAll(x => String.Compare(x.Name, txtCurrentName.Text) == 0);
                    lstGroups.ItemsSource = ow.RaidGroups.Select(x => new ListBoxItem { Content = x.Name }).ToList();
                    pass.Close();
                }
                else
                {
                    HandleError(error, null, null);
                }
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on EnterPassOk", exception);
            }
        }

        /// <summary>
        /// OK callback of the create dialog. The admin password must meet the same rules as the
        /// raid password. On success the group is stored with its AdminPassword, so a later server
        /// delete needs no prompt. Failed checks leave the dialog open, while any service reply
        /// closes it.
        /// </summary>
        public void CreateGroupAdminPassOk(object sender, PasswordOkEventArgs e)
        {
            try
            {
                // VALIDATE        
                if (String.IsNullOrEmpty(e.Password))
                {
                    HandleError("You must provide an Admin Password", null, null);
                    return;
                }

                if (e.Password.Length < 4)
                {
                    HandleError("Admin Password must be 4 characters or more", null, null);
                    return;
                }

                if (!CombatLogHelpers.IsDigitsOrLetters(e.Password))
                {
                    HandleError("Admin Password must only contain digits or letters", null, null);
                    return;
                }

                PasswordWindow pass = (PasswordWindow)sender;

                ParsecRaidServiceSoapClient client = new ParsecRaidServiceSoapClient();
                ParsecRaidGroupResponse r = client.RequestRaidGroup(txtRaidGroupName.Text, txtRaidGroupPass.Text, e.Password);

                // RequestRaidGroup reports its result through Success and Message, not
                // ErrorMessage.
                if (r.Success)
                {
                    RaidGroup raidGroup = new RaidGroup
                    {
                        Name = txtRaidGroupName.Text,
                        Password = txtRaidGroupPass.Text,
                        AdminPassword = e.Password
                    };

                    MainWindow ow = (MainWindow)Owner;
                    ow.RaidGroups.Add(raidGroup);

                    if (String.IsNullOrEmpty(ow.CurrentRaidGroup.Name))
                    {
                        ow.CurrentRaidGroup = raidGroup;
                    }

                    // Cleared only after the service call, because the request above read these
                    // fields.
                    txtRaidGroupName.Text = null;
                    txtRaidGroupPass.Text = null;

                    lstGroups.ItemsSource = ow.RaidGroups.Select(x => new ListBoxItem { Content = x.Name }).ToList();
                    pass.Close();
                    HandleMessage("New Group Created", false);
                }
                else
                {
                    pass.Close();
                    HandleError("Group Rejected: " + r.Message, null, null);
                }
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on CreateGroupAdminPassOk", exception);
            }
        }

        /// <summary>
        /// Both halves are optional: a non-empty errorMessage shows a modal dialog with the
        /// exception text appended, and a non-empty logMessage goes to Logger. Validation calls
        /// pass only errorMessage, so they are never logged.
        /// </summary>
        private void HandleError(string errorMessage, string logMessage, Exception ex)
        {
            if (!String.IsNullOrEmpty(errorMessage))
            {
                if (ex != null)
                {
                    errorMessage += Environment.NewLine + ex.Message;
                }
                MessageWindow msg = new MessageWindow(errorMessage, true, false, true);
                msg.Owner = this;
                msg.ShowDialog();
            }

            if (!String.IsNullOrEmpty(logMessage))
            {
                if (ex == null)
                {
                    ParsecClient.Classes.Logger.WriteError(logMessage);
                }
                else
                {
                    ParsecClient.Classes.Logger.WriteError(logMessage, ex);
                }
            }
        }

        /// <summary>
        /// Returns true only when the dialog returns true; a false or null result, or an empty msg
        /// (which shows nothing), gives false. Callers use the true result as confirmation.
        /// </summary>
        public bool HandleMessage(string msg, bool showCancel)
        {
            if (!String.IsNullOrEmpty(msg))
            {
                MessageWindow wind = new MessageWindow(msg, false, showCancel, true);
                wind.Owner = this;
                var result = wind.ShowDialog();
                if (result == null)
                    return false;

                return result.GetValueOrDefault();
            }
            return false;
        }

        /// <summary>
        /// Clears the detail boxes first, so clearing the selection leaves them empty. The group is
        /// then found by the name on the item; if two groups share a name, FirstOrDefault takes the
        /// first.
        /// </summary>
        private void lstGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                txtCurrentName.Text = null;
                txtCurrentPassword.Text = null;
                txtCurrentAdminPassword.Text = null;

                if (lstGroups.SelectedItem != null)
                {
                    // Content is always a string, because every list here is built with Content =
                    // x.Name.
                    string selectedValue = (string)((ListBoxItem)lstGroups.SelectedItem).Content;
                    MainWindow ow = (MainWindow)Owner;
                    RaidGroup selectedGroup = ow.RaidGroups.FirstOrDefault(x => String.Compare(x.Name, selectedValue) == 0);

                    if (selectedGroup != null)
                    {
                        txtCurrentName.Text = selectedGroup.Name;
                        txtCurrentPassword.Text = selectedGroup.Password;
                        txtCurrentAdminPassword.Text = selectedGroup.AdminPassword;
                    }
                }
            }
            catch (Exception exception)
            {
                HandleError("Error", "Error on CreateGroupAdminPassOk", exception);
            }
        }

        /// <summary>
        /// Checks the name and password with TestConnection before calling DeleteRaidGroup. It
        /// returns that error, or otherwise DeleteRaidGroup's Message, which callers treat as
        /// success only when it is empty.
        /// </summary>
        private string DeleteRaidGroupFromServer(string name, string password, string adminPassword)
        {
            ParsecRaidServiceSoapClient client = new ParsecRaidServiceSoapClient();
            ParsecRaidResponse results = client.TestConnection(new ParsecRaidParameters
            {
                RaidGroup = name,
                RaidPassword = password
            });

            if (!String.IsNullOrEmpty(results.ErrorMessage))
            {
                return results.ErrorMessage;
            }

            ParsecRaidGroupResponse r = client.DeleteRaidGroup(name, adminPassword);
            return r.Message;
        }
    }
}
