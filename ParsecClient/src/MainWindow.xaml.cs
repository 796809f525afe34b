/*
 * Main window of a combat-log parser. It either reads a whole log file once as an archive, or
 * keeps reading the newest file through a RealTimeLogReader and feeds each batch of new lines into
 * a CombatLog. From that log it binds fight totals, per-ability breakdowns and a filtered log view
 * into the window and five pop-out windows. Reader callbacks may arrive on another thread and are
 * re-run on the UI thread before they touch Log, the consecutive-error counters or the
 * fight-selection flag. While connected to a raid group, each reader tick also decides whether to
 * call the raid web service, which returns group stats, connected raiders and a poll rate that the
 * reader is restarted with. Window geometry, raid groups and recent files persist in
 * Settings.Default, and ProcessLogFile must have built Log before any handler that reads it runs.
 */
using ParsecClient.Classes;
using ParsecClient.ParsecRaidWebService;
using ParsecClient.Properties;
using ParsecClient.UserControls;
using ParsecParser;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Branding Colors
        /// <summary>
        /// Shared brushes passed to SetStreamMode. When stream mode is on at startup, the main
        /// window gets the white brush and every pop-out gets the black one.
        /// </summary>
        public static SolidColorBrush WhiteBackground = new SolidColorBrush(Colors.White);
        public static SolidColorBrush BlackBackground = new SolidColorBrush(Colors.Black);
        public static SolidColorBrush TransparentBackground = new SolidColorBrush(Colors.Transparent);
        #endregion

        #region Constants
        /// <summary>
        /// The relative path to the default log location from the user's Personal folder
        /// </summary>
        private const string DefaultLogPath = "Star Wars - The Old Republic\\CombatLogs\\";

        /// <summary>
        /// The maximum number of log read errors to allow before reseting logging
        /// </summary>
        private const int MaxConsecutiveLogReadErrors = 3;

        /// <summary>
        /// The maximum number of server sync errors before disconnecting from a raid group
        /// </summary>
        private const int MaxConsecutiveRaidSyncErrors = 3;

        /// <summary>
        /// The number of tick cycles we can perform before assuming new data is not going to
        /// come and finalize the currrent combat fight
        /// </summary>
        private const int MaxConsecutiveReadsWithNoData = 3;

        /// <summary>
        /// The number of consecutive syncs while out of combat to allow to sync 
        /// empty records as possible combat endings
        /// </summary>
        private const int MaxOutOfCombatRaidSyncs = 2;

        /// <summary>
        /// The amount of times to allow a server heartbeat regardless of combat to
        /// detect combat ending
        /// </summary>
        private const int MaxRaidSyncWithNoUpdate = 2;

        /// <summary>
        /// The duration in seconds to wait after last raid sync before synching 
        /// stats with empty when in combat
        /// </summary>
        private const int RaidUpdateHeartBeatSeconds = 30;

        /// <summary>
        /// The duration in seconds to wait since last heart beat and raid is inactive
        /// before disconnecting
        /// </summary>
        private const int RaidTimeoutSeconds = 2700;

        /// <summary>
        /// Written to the startup log entry and compared with the saved LastRunVersion in
        /// Window_Loaded, so the release notes open once after each change of this value.
        /// </summary>
        public const string AppVersion = "1.0.0.20";

        /// <summary>
        /// Reader poll interval in milliseconds, also used as the starting requested rate for every
        /// heartbeat. A successful heartbeat replaces it with the service's MinimumPollingRate. At
        /// 3000 ms and MaxConsecutiveReadsWithNoData of 3, a fight is ended on the fifth empty tick
        /// in a row, about 15 seconds after the last line.
        /// </summary>
        private const int PollingRate = 3000;
        #endregion

        #region Fields
        /// <summary>
        /// Folder of the last file picked in the Open dialog. btnLoad_Click prefers it over
        /// LogFolderPath as the starting directory. It lives only in memory, because SaveSettings
        /// does not write it.
        /// </summary>
        private string LastOpenedLogFolder;
        /// <summary>
        /// Created or replaced only by InitializeLogReader, with LogUpdatedHandler,
        /// NewLogCreatedHandler and LogReaderError as its callbacks. It is null until the first
        /// file is processed, which is why StopWatching checks it.
        /// </summary>
        private RealTimeLogReader LogReader;
        /// <summary>
        /// Rebuilt on every ProcessLogFile call and handed to the new CombatLog, which uses it to
        /// turn raw lines into events.
        /// </summary>
        private Parser LogParser;
        /// <summary>
        /// Replaced on every ProcessLogFile call. Handlers index Log.Fights by LastFightIndex and
        /// treat an index of 0 or below as no fight yet.
        /// </summary>
        public CombatLog Log;
        /// <summary>
        /// Character name of the CombatLog that the last ProcessLogFile call replaced.
        /// LogUpdatedHandler disconnects this name from the raid when the current log has no
        /// character yet.
        /// </summary>
        public string PreviousLoggedCharacter;
        public string LogFileFullPath;
        /// <summary>
        /// True between StartWatching and StopWatching. Handlers that must restart the reader copy
        /// it first, so they can tell afterwards whether to start again.
        /// </summary>
        private bool IsWatching;
        public string LogFolderPath;
        private StatsOverview StatPopOut;
        private PvpStatsOverview PvpStatsPopOut;
        private RaidDps RaidDpsPopOut;
        private RaidHps RaidHpsPopOut;
        private RaidTps RaidTpsPopOut;
        /// <summary>
        /// Off-screen one-pixel tool window that every shown pop-out gets as its Owner.
        /// </summary>
        private Window PopUpHost;
        /// <summary>
        /// Only one message window exists at a time. HandleError closes the previous one before
        /// creating the next.
        /// </summary>
        private MessageWindow MyMessageWindow;
        /// <summary>
        /// Shared by parse failures in LogUpdatedHandler, NewLogCreatedHandler failures and reader
        /// errors, so mixed failures add up toward the same threshold. It is reset only after a
        /// successful parse or a successful log switch.
        /// </summary>
        private int ConsecutiveLogReadErrors;
        /// <summary>
        /// Counts failed raid-service sections in LogUpdatedHandler. It is reset after each
        /// successful sync and by the manual refresh button.
        /// </summary>
        private int ConsecutiveRaidSyncErrors;
        /// <summary>
        /// Number of stats syncs sent since the last in-combat tick. Compared with
        /// MaxOutOfCombatRaidSyncs to decide whether a tick still sends the player's stats.
        /// </summary>
        private int ConsecutiveOutOfCombatRaidSyncs;
        /// <summary>
        /// Number of consecutive heartbeats whose LastUpdated equalled the stored
        /// RaidLastUpdatedDate. Maintained in SendRaidServerHeartBeat.
        /// </summary>
        private int ConsecutiveRaidHeartBeatWithNoUpdate;
        /// <summary>
        /// Counts ticks that brought no lines. Once it passes MaxConsecutiveReadsWithNoData, the
        /// current fight is ended on each further empty tick until a tick brings data and sets it
        /// back to 0.
        /// </summary>
        private int ConsecutiveReadsWithNoData;
        /// <summary>
        /// Set true only at the end of btnConnect_Click, after a heartbeat has succeeded. Cleared
        /// by SetDisconnected and Window_Closed. It gates the raid and archive sections of each
        /// tick.
        /// </summary>
        private bool IsRaidPolling;
        /// <summary>
        /// Last LastUpdated value returned by the service. It is null whenever the service returned
        /// none, which closes the "recent update" sync branch in LogUpdatedHandler.
        /// </summary>
        public DateTime? RaidLastUpdatedDate;
        /// <summary>
        /// UTC time of the last sync that carried player stats. btnConnect_Click also sets it when
        /// connecting out of combat. The inactivity disconnect measures 2700 seconds from this
        /// value.
        /// </summary>
        public DateTime LastCombatRaidSync;
        /// <summary>
        /// UTC time of any heartbeat, with or without stats and even one that returned an error
        /// message. The 30-second heartbeat branch measures from it.
        /// </summary>
        public DateTime LastRaidSyncDate;
        /// <summary>
        /// Full paths ordered oldest first, at most five entries, as kept by AddRecentFile.
        /// </summary>
        public List<string> RecentFiles;
        public bool IsStreamMode;
        public bool IsArchiveEnabled;
        /// <summary>
        /// Starts as show-all and is replaced only when the Apply button (or Enter in the keyword
        /// box) builds a new one from the checkboxes.
        /// </summary>
        private CombatLogFilterParameters LogFilterParameters = new CombatLogFilterParameters() { ShowAll = true };
        public List<RaidGroup> RaidGroups = new List<RaidGroup>();
        /// <summary>
        /// An empty Name means no group is chosen, and btnConnect_Click refuses to connect in that
        /// case.
        /// </summary>
        public RaidGroup CurrentRaidGroup = new RaidGroup();
        /// <summary>
        /// Filled from each successful heartbeat with the names of connected users, sorted.
        /// DisconnectFromRaid clears it.
        /// </summary>
        public List<string> ConnectedRaiders = new List<string>();
        /// <summary>
        /// True when the fight list shows its highest fight index. Reader ticks refresh the detail
        /// views only while it is true, so a user reviewing an older fight is left alone.
        /// </summary>
        public bool IsLastFightSelected = true;
        /// <summary>
        /// SOAP client created with the window. SyncRaidStats, GetRaidStats and Disconnect are
        /// called on it synchronously from UI-thread code, so the window waits for each reply.
        /// </summary>
        public ParsecRaidServiceSoapClient RaidService = new ParsecRaidServiceSoapClient();
        /// <summary>
        /// Round-trip times in milliseconds of the most recent heartbeats, at most ten. Their
        /// average is shown as the ping text.
        /// </summary>
        private List<int> LastTenSyncs = new List<int>();
        #endregion

        /// <summary>
        /// The pop-outs are created before LoadSettings, because loading writes their size,
        /// position and opacity. A settings failure resets everything including raid groups. The
        /// outer catch swallows even a failing HandleError, so the window still opens.
        /// </summary>
        public MainWindow()
        {
            // Must run first, since every named control used below is created by it.
            InitializeComponent();

            try
            {
                Logger.WriteInfo("Parsec Startup " + AppVersion);
                RecentFiles = new List<string>();

                //allow the close command to shut down the app
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Close,
                    new System.Windows.Input.ExecutedRoutedEventHandler((sender, args) =>
                    {
                        // Shuts down the whole application rather than only this window, which
                        // also ends the hidden host and the pop-outs.
                        Application.Current.Shutdown();
                    })));

                //default to this fight stats
                rdoThisFight.IsChecked = true;
                // Attached after the default is set, so the initial check does not raise
                // FightTypeChangedHandler. That handler would return anyway while Log is still
                // null.
                rdoThisFight.Checked += new RoutedEventHandler(FightTypeChangedHandler);
                rdoAllFights.Checked += new RoutedEventHandler(FightTypeChangedHandler);

                //create the popouts
                StatPopOut = new StatsOverview(this);
                // Each pop-out receives this window.
                RaidDpsPopOut = new RaidDps(this);
                RaidHpsPopOut = new RaidHps(this);
                RaidTpsPopOut = new RaidTps(this);
                PvpStatsPopOut = new PvpStatsOverview(this);

                //hidden host window so the popouts stay out of the taskbar
                PopUpHost = new Window();
                // Showing and then hiding the host gives it a shown state. WPF refuses to use a
                // window that has never been shown as another window's Owner, and the pop-out
                // click handlers assign this host as Owner.
                PopUpHost.Top = -100;
                PopUpHost.Left = -100;
                PopUpHost.Width = 1;
                PopUpHost.Height = 1;
                PopUpHost.WindowStyle = WindowStyle.ToolWindow;
                PopUpHost.Show();
                PopUpHost.Hide();

                //app config switches
                bool showPing = Convert.ToBoolean(ConfigurationManager.AppSettings["ShowPing"]);
                // Convert.ToBoolean returns false for a null string, so a missing key turns either
                // switch off. A value that is not a boolean throws, and the outer catch then logs
                // a constructor error.
                IsArchiveEnabled = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableDataArchive"]);
                // SendRaidServerHeartBeat updates this text on every sync. This switch only
                // decides whether the user can see it.
                txtSyncMs.Visibility = showPing ? Visibility.Visible : Visibility.Collapsed;

                try
                {
                    // Order matters. LoadSettings fills RaidGroups, CurrentRaidGroup and
                    // RecentFiles, which the two bind calls then read to build their menus.
                    LoadSettings();
                    BindRaidGroups();
                    BindRecentFiles();
                }
                catch (Exception ex)
                {
                    // A null user message makes HandleError only log, so the reset happens without
                    // a prompt.
                    HandleError(null, "Settings Error, Attempting Reset!", ex, false);
                    // Passing true discards the stored raid groups as well, since they may be what
                    // failed to load.
                    ResetSettings(true);
                }

                // IsStreamMode comes from LoadSettings above. This must run here, before any of
                // these windows is shown, because WPF only lets AllowsTransparency change on a
                // window that has not been shown yet.
                if (IsStreamMode)
                {
                    SetStreamMode(this, true, WhiteBackground);
                    SetStreamMode(StatPopOut, true, BlackBackground);
                    SetStreamMode(PvpStatsPopOut, true, BlackBackground);
                    SetStreamMode(RaidDpsPopOut, true, BlackBackground);
                    SetStreamMode(RaidHpsPopOut, true, BlackBackground);
                    SetStreamMode(RaidTpsPopOut, true, BlackBackground);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // HandleError is wrapped again so that a failure while reporting cannot escape
                    // the constructor.
                    HandleError(null, "Constructor Error", ex, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads the command line for a settings-reset flag or a log file to open, shows the
        /// release notes once per version, and then opens any file found. The two stages have
        /// separate try blocks, so a failure in the first still lets the file load, and each
        /// failure gets its own message.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string fileToOpen = null;

            try
            {
                //check the command line for a reset flag or a log file to open
                bool resetSettings = false;
                // Element 0 is the executable path, so the loop starts at 1.
                string[] args = Environment.GetCommandLineArgs();
                for (int i = 1; i < args.Length; i++)
                {
                    string arg = args[i];
                    // Whitespace-only arguments are skipped. The reset flag is matched
                    // case-insensitively. Because of the break below, arguments after the first
                    // usable file are not examined, including a reset flag placed after it.
                    if (!string.IsNullOrEmpty(arg.Trim()))
                    {
                        if (string.Compare(arg, "/resetsettings", true) == 0)
                        {
                            resetSettings = true;
                        }
                        else if (arg.IndexOfAny(Path.GetInvalidPathChars()) == -1)
                        {
                            // An argument qualifies when it has no invalid path characters,
                            // exists, and has a .txt extension in any case. Anything that still
                            // throws during the checks is ignored.
                            try
                            {
                                if (File.Exists(arg) && string.Compare(Path.GetExtension(arg), ".txt", true) == 0)
                                {
                                    fileToOpen = arg;
                                    break;
                                }
                            }
                            catch { }
                        }
                    }
                }

                // Matches the ShowAll default of LogFilterParameters, so the filter boxes start
                // out agreeing with the filter in use.
                chkShowAll.IsChecked = true;

                if (resetSettings)
                {
                    // False keeps the current raid groups while every other setting returns to its
                    // default.
                    ResetSettings(false);
                }

                //show the release notes once per version
                if (Settings.Default.LastRunVersion != AppVersion)
                {
                    // Shown modally. The new version is saved only after the dialog closes.
                    ShowNotes();
                    Settings.Default.LastRunVersion = AppVersion;
                    Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                HandleError(null, "Error on Window_Loaded Event", ex, true);
            }

            try
            {
                // fileToOpen stays null when no argument qualified or when the first stage threw
                // before finding one.
                if (!string.IsNullOrEmpty(fileToOpen))
                {
                    LogFileFullPath = fileToOpen;
                    // True forces a fresh reader and shows the archive banner. The file is read
                    // once and not watched.
                    ProcessLogFile(true);
                    // AddRecentFile moves the path to the newest slot, and BindRecentFiles
                    // rebuilds the menu from the updated list.
                    AddRecentFile(fileToOpen);
                    BindRecentFiles();
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Loading File", "Error on Window_Loaded FileOpen", ex, true);
            }
        }

        #region Timer Tick Events
        /// <summary>
        /// Runs on every reader tick, including ticks with no new lines. It has three independent
        /// stages: parse and display, raid-service sync, and raid-data archiving. A failure in one
        /// stage is counted and reported without skipping the later stages.
        /// </summary>
        private void LogUpdatedHandler(object sender, OnLogUpdatedEventArgs e)
        {
            //jump on the UI thread to actually update the display
            if (!Dispatcher.CheckAccess())
            {
                // Dispatcher.Invoke blocks the reader's thread until the re-entered call has
                // finished on the UI thread. All state below is therefore read and written only
                // from the UI thread.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
                {
                    LogUpdatedHandler(sender, e);
                }));
                return;
            }

            //see if there's a new fight
            bool hasNewFight = false;

            try
            {
                // Checked pop-outs are pushed back on top on every tick, in case another window
                // covered them.
                MovePopOutsToFront();

                // On a tick with data, the no-data counter is cleared and, after a successful
                // parse, the error counter as well. On an empty tick the counter goes 0→1→…→4 over
                // four ticks. The fifth empty tick sees 4 > 3 and ends the fight, and the counter
                // is not reset, so every later empty tick calls EndCurrentFight again until data
                // arrives.
                if (e.NewLines.Count > 0)
                {
                    //made it through with data, reset the error count
                    ConsecutiveReadsWithNoData = 0;

                    //save the current fight state for doing a new fight comparison
                    int prevFight = Log.LastFightIndex;

                    //update current fight details
                    var newEvents = Log.AddLines(e.NewLines).Where(x => x.FightIndex == Log.LastFightIndex).ToList();

                    //show the character name
                    UpdateCharacterName();                    

                    // newEvents holds only the added events that belong to the last fight, so a
                    // batch that only finished an earlier fight refreshes nothing. A new fight is
                    // detected by LastFightIndex growing past the value saved before AddLines.
                    // When the last fight is selected, stats and tabs are rebuilt, and the log
                    // view is cleared on a new fight or otherwise gets only the new events
                    // appended.
                    if (Log.LastFightIndex > 0 && newEvents.Count > 0)
                    {

                        //if we had some lines
                        //see if we have a new fight so we can jump to the end
                        hasNewFight = Log.LastFightIndex > prevFight;

                        //if we have a new fight we need to refresh the fight combobox
                        if (hasNewFight)
                        {
                            // With the last fight selected, retainSelection is false and the list
                            // jumps to the new last fight. With an older fight selected,
                            // BindFightList restores that previous index instead.
                            BindFightList(!IsLastFightSelected, Log.LastFightIndex, false);
                        }

                        //always refresh detail screens when the last fight is selected
                        if (IsLastFightSelected)
                        {
                            //get the selected fight data
                            var currentFight = Log.Fights[Log.LastFightIndex];

                            //for the statistics
                            UpdateStats(currentFight, Log.LogStatistics);

                            //for the fight tabs
                            BindFightTabs(currentFight);

                            //update the combat log
                            BindCombatLog(newEvents, hasNewFight);
                        }

                        //update pvp stat
                        PvpStatsPopOut.SetStats(newEvents); 
                    }

                    //reset the error counter
                    ConsecutiveLogReadErrors = 0;
                }
                else if (ConsecutiveReadsWithNoData > MaxConsecutiveReadsWithNoData)
                {
                    //end the fight by timeout                        
                    Log.EndCurrentFight();
                }
                else
                {
                    //count no data ticks until we assume the fight is done
                    ConsecutiveReadsWithNoData++;
                }
            }
            catch (Exception ex)
            {
                //aggregate consecutive errors to prevent error wars
                ConsecutiveLogReadErrors++;
                // The threshold is crossed on the fourth consecutive failure (4 > 3). The Watch
                // button handler toggles, so while watching it stops the reader and disconnects
                // any raid. The non-modal error then disables the main window while the message
                // shows.
                if (ConsecutiveLogReadErrors > MaxConsecutiveLogReadErrors)
                {
                    //error threshold, prompt the user 
                    btnWatch_Click(new object(), new RoutedEventArgs());
                    // The first argument is shown to the user together with the exception message.
                    // The second goes only to the log file.
                    HandleError("Parsec is experiencing errors parsing your log file", 
                        String.Format("Error on LogUpdatedHandler consecutive:{0}", ConsecutiveLogReadErrors), ex, false);
                }
                else
                {
                    //under the threshold just send a log message and continue
                    HandleError(null,
                        String.Format("Error on LogUpdatedHandler consecutive:{0}", ConsecutiveLogReadErrors), ex, false);
                }
            }

            //see if we are rpo mode then sync with the service
            try
            {
                // The raid stage runs only after btnConnect_Click has completed a first successful
                // heartbeat.
                if (IsRaidPolling)
                {
                    // A tick with no character name, for example right after switching to a new
                    // log, sends a disconnect for the previous log's character instead.
                    // DisconnectFromRaid does nothing with the service when that name is empty as
                    // well.
                    if (!string.IsNullOrEmpty(Log.CharacterName))
                    {
                        //keep track of out of combat sync counts only
                        //when actually out of combat and reset the handler
                        if (Log.IsInCombat)
                        {
                            // Every in-combat tick resets and then increments this count, so it
                            // ends each in-combat tick at 1. The first out-of-combat tick after
                            // that still passes 1 < 2 and sends stats, moving the count to 2. From
                            // then on, stats are not sent until combat starts again.
                            ConsecutiveOutOfCombatRaidSyncs = 0;
                        }

                        //see if we should sync with the server
                        bool shouldSyncWithServer = false; //should we include details
                        // shouldSyncWithServer decides whether any call is made. syncPlayerStats
                        // decides whether that call is SyncRaidStats with real numbers or
                        // GetRaidStats with zeroed numbers.
                        bool syncPlayerStats = false; //should we pass the players stats for the heartbeat

                        // First branch: stats sync while in combat and for one tick after it,
                        // which lets the service see the final totals of a fight.
                        if (ConsecutiveOutOfCombatRaidSyncs < MaxOutOfCombatRaidSyncs)
                        {
                            //always sync when consecutive out of combat syncs is less than max 
                            //to detect the end of combat
                            ConsecutiveOutOfCombatRaidSyncs++;
                            shouldSyncWithServer = true;
                            syncPlayerStats = true;
                        }
                        else if (RaidLastUpdatedDate.HasValue && ConsecutiveRaidHeartBeatWithNoUpdate < MaxRaidSyncWithNoUpdate)
                        {
                            //we've had a successful sync in the last interval so sync anyways
                            shouldSyncWithServer = true;
                            // Second branch: a stats-less poll while the service has reported a
                            // LastUpdated value and fewer than two heartbeats in a row have
                            // returned that same value. Once the value stops changing for two
                            // polls, or comes back null, polling falls back to the 30-second
                            // heartbeat below.
                            syncPlayerStats = false;
                        }
                        else if (DateTime.UtcNow.Subtract(LastRaidSyncDate).TotalSeconds > RaidUpdateHeartBeatSeconds)
                        {
                            //heart beating every 30 seconds for what ever reason
                            if (DateTime.UtcNow.Subtract(LastCombatRaidSync).TotalSeconds > RaidTimeoutSeconds)
                            {
                                //there haven't been any combat stats for over 45 minutes
                                //let's disconnect
                                DisconnectFromRaid(Log.CharacterName);
                                // Third branch, at most once per 30 seconds: after 2700 seconds
                                // (45 minutes) without a stats sync, the service is told to
                                // disconnect and local polling stops. shouldSyncWithServer stays
                                // false on this path, so no heartbeat follows.
                                SetDisconnected();
                                // The message is non-modal and has no log text, so it only informs
                                // the user.
                                HandleError("You have been disconnected from the raid due to inactivity", null, null, false);
                            }
                            else
                            {
                                //heartbeat to keep connection but out of combat don't send stats
                                shouldSyncWithServer = true;
                                // A stats-less heartbeat keeps this client listed as connected and
                                // refreshes the raiders list while idle.
                                syncPlayerStats = false;
                            }
                        }

                        //do we have data to sync with the server
                        if (shouldSyncWithServer)
                        {
                            //get the raid details
                            var currentFight = new CombatDetails();
                            // With no fight yet, an empty CombatDetails is sent, so every stat
                            // goes out as zero.
                            if (Log.LastFightIndex > 0)
                            {
                                currentFight = Log.Fights[Log.LastFightIndex];
                            }

                            //sync with the raid server
                            int requestedRate = PollingRate;
                            // requestedRate goes in as PollingRate and comes back as the service's
                            // MinimumPollingRate on success. A service error message is thrown
                            // from inside and lands in the raid catch below.
                            SendRaidServerHeartBeat(currentFight, syncPlayerStats, ref requestedRate);

                            if (syncPlayerStats)
                            {
                                //update the raid reports if data is available
                                if (Log.LastFightIndex > 0 && IsLastFightSelected)
                                {
                                    // Raid reports are rebuilt only after a stats sync and only
                                    // while the last fight is shown, so an older fight's report
                                    // stays put. The raiders line that follows is hidden whenever
                                    // an older fight is selected.
                                    BindRaidDetails(currentFight);
                                }
                            }

                            //show the connected raiders as well
                            BindConnectedRaiders(!IsLastFightSelected);

                            //reset the error count
                            ConsecutiveRaidSyncErrors = 0;

                            //see if we need to change the polling rate
                            if (requestedRate != LogReader.PollMilliseconds)
                            {
                                // A new rate is applied by stopping the reader, setting the
                                // interval and starting again. StartWatching runs
                                // ProcessLogFile(false), so the CombatLog is rebuilt from the file
                                // and the fight list is rebound, not just the timer changed.
                                bool isWatching = IsWatching;
                                if (IsWatching)
                                {
                                    StopWatching();
                                }

                                // Applied while the reader is stopped. It is only restarted if it
                                // was watching before.
                                LogReader.PollMilliseconds = requestedRate;

                                if (isWatching)
                                {
                                    StartWatching();
                                }
                            }
                        }
                    }
                    else
                    {
                        //sync detached from character so disconnect
                        DisconnectFromRaid(PreviousLoggedCharacter);
                    }
                }
            }
            catch (Exception ex)
            {
                //aggregate consecutive errors to prevent error wars
                ConsecutiveRaidSyncErrors++;
                // Here the third consecutive failure (3 >= 3) ends polling, one failure sooner
                // than the log-read threshold. SetDisconnected only clears local state and sends
                // nothing to the service.
                if (ConsecutiveRaidSyncErrors >= MaxConsecutiveRaidSyncErrors)
                {
                    //error threshold, prompt the user
                    SetDisconnected();
                    // The non-modal message disables the main window while it is open.
                    HandleError("Parsec is experiencing errors connecting to the raid service",
                        String.Format("Error on RaidTimer_Elapsed consecutive:{0}", ConsecutiveRaidSyncErrors), ex, false);
                }
                else
                {
                    //under the threshold just send a log message and continue
                    HandleError(null, String.Format("Error on LogUpdatedHandler(RaidSection) consecutive:{0}", ConsecutiveRaidSyncErrors), ex, false);
                }
            }

            //save the archive if the fight file changed
            //and we're in raidpolling mode since that's the only time
            //we're actually processing the last fight before the new one
            try
            {
                // Archiving is controlled by the EnableDataArchive app setting read in the
                // constructor.
                if (IsArchiveEnabled)
                {
                    // Runs only on the tick that opened a new fight while polling. At that point
                    // the fight before it has stopped receiving raid updates, so its details are
                    // final. StopWatching covers the last fight when watching ends.
                    if (hasNewFight && Log.LastFightIndex > 0 && IsRaidPolling)
                    {
                        // Looks up the fight keyed one below the new last fight index.
                        var prevCombat = Log.Fights[Log.LastFightIndex - 1];
                        // Fights that never received raid details from the service are not
                        // archived.
                        if (prevCombat.RaidDetails.Count > 0)
                        {
                            // The archive is keyed by the log's file name and the fight index.
                            RaidData.ArchiveRaidData(Log.FileName, new RaidData() 
                            { 
                                FightIndex = Log.LastFightIndex - 1, RaidDetails = prevCombat.RaidDetails
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //non-critical error
                HandleError(null, "Error on LogUpdatedHandler(ArchiveSection)", ex, false);
            }
        }

        /// <summary>
        /// Raised when the reader sees a new log file in the folder. It points LogFileFullPath at
        /// that file and, if watching, restarts. StartWatching then calls InitializeLogReader with
        /// the new name, which disposes the old reader because its file name no longer matches, and
        /// builds a new one.
        /// </summary>
        private void NewLogCreatedHandler(object sender, OnNewLogCreatedEventArgs e)
        {
            //jump on the UI thread to actually update the display
            if (!Dispatcher.CheckAccess())
            {
                // Same synchronous hop to the UI thread as LogUpdatedHandler.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
                {
                    NewLogCreatedHandler(sender, e);
                }));
                return;
            }

            //process the new log
            try
            {
                //stop the log listener while updating
                bool isWatching = IsWatching;
                // If not watching, only the path changes. btnWatch_Click looks up the newest file
                // again anyway when watching starts.
                if (IsWatching)
                {
                    StopWatching();
                }

                //set the new log path
                LogFileFullPath = e.FileName;

                //restart if mode is active
                if (isWatching)
                {
                    // Restarting runs ProcessLogFile(false), which reads the new file and rebuilds
                    // Log. The old Log's character becomes PreviousLoggedCharacter.
                    StartWatching();
                }

                //reset the error counter
                ConsecutiveLogReadErrors = 0;
            }
            catch (Exception ex)
            {
                //aggregate consecutive errors to prevent error wars
                ConsecutiveLogReadErrors++;
                // Shares the read-error counter with LogUpdatedHandler, so failures from both add
                // up toward the same fourth-failure threshold.
                if (ConsecutiveLogReadErrors > MaxConsecutiveLogReadErrors)
                {
                    //error threshold, prompt the user 
                    btnWatch_Click(new object(), new RoutedEventArgs());
                    HandleError("Parsec is experiencing errors parsing your log file",
                        String.Format("Error on NewLogCreatedHandler consecutive:{0}", ConsecutiveLogReadErrors), ex, false);
                }
                else
                {
                    //under the threshold just send a log message and continue
                    HandleError(null, String.Format("Error on NewLogCreatedHandler consecutive:{0}", ConsecutiveLogReadErrors), ex, false);
                }
            }
        }

        /// <summary>
        /// Receives errors raised by the reader itself. It has no work of its own to retry, so it
        /// only counts the failure and, past the threshold, stops watching through the Watch
        /// toggle.
        /// </summary>
        private void LogReaderError(object sender, ErrorEventArgs e)
        {

            //jump on the UI thread to actually update the display
            if (!Dispatcher.CheckAccess())
            {
                // Same synchronous hop to the UI thread as the other reader callbacks.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
                {
                    LogReaderError(sender, e);
                }));
                return;
            }

            //aggregate consecutive errors to prevent error wars
            ConsecutiveLogReadErrors++;
            // Fourth consecutive failure (4 > 3) stops watching and prompts. Below that, the error
            // is only logged.
            if (ConsecutiveLogReadErrors > MaxConsecutiveLogReadErrors)
            {
                //error threshold, prompt the user 
                btnWatch_Click(new object(), new RoutedEventArgs());
                // The exception comes from the reader's ErrorEventArgs rather than from a catch
                // block.
                HandleError("Parsec is experiencing errors parsing your log file",
                    String.Format("Error on LogReaderError consecutive:{0}", ConsecutiveLogReadErrors), e.GetException(), false);
            }
            else
            {
                //under the threshold just send a log message and continue
                HandleError(null, String.Format("Error on LogReaderError consecutive:{0}", ConsecutiveLogReadErrors), e.GetException(), false);
            }
        }
        #endregion

        #region Log Change Handlers
        /// <summary>
        /// Runs when the user picks a fight. It recomputes IsLastFightSelected from the highest
        /// FightIndex in the list, then rebinds stats, the active tab, the full log view and the
        /// raid report for that fight. Reader ticks use the flag to decide whether to keep
        /// refreshing these views.
        /// </summary>
        private void ddlFights_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (ddlFights.SelectedValue != null)
                {
                    // Items are FightDisplayItem objects whose FightIndex is the selected value.
                    int selectedFightIndex = Convert.ToInt32(ddlFights.SelectedValue);

                    //check if last fight is selected to auto refresh
                    int maxFightIndex = (ddlFights.Items.Cast<FightDisplayItem>().Select(x => x.FightIndex)).Max();
                    // For example, with fights 1 to 7 listed, picking 5 sets the flag false. Ticks
                    // then stop refreshing the views, and BindFightList keeps fight 5 selected
                    // when new fights arrive.
                    IsLastFightSelected = selectedFightIndex == maxFightIndex;

                    // An index of 0 or less means no real fight, so the views are left as they
                    // are.
                    if (selectedFightIndex > 0)
                    {
                        //get the selected fight data
                        var currentFight = Log.Fights[selectedFightIndex];

                        //refresh the stats
                        UpdateStats(currentFight, Log.LogStatistics);

                        //refresh the fight tabs
                        BindFightTabs(currentFight);

                        //update the combat log
                        BindCombatLog(currentFight.Events, true);

                        //update raid reports (doesn't use filters)
                        BindRaidDetails(currentFight);

                        //bind the user list for connected raiders
                        BindConnectedRaiders(!IsLastFightSelected || !IsWatching);
                    }
                }
                else
                {
                    //no drop down value set yet just decaulf to true since
                    //the stacking algorithm leaves it  nulled since it doesn't set a value
                    IsLastFightSelected = true;
                }
            }
            catch (Exception ex)
            {
                // Modal, because this runs from direct user interaction.
                HandleError("Error Loading Fight", "Error on ddlFights_SelectionChanged", ex, true);
            }
        }
        #endregion

        #region Button Clicks
        /// <summary>
        /// Toggles watching. Starting finds the newest log in the folder, checks that the folder
        /// and file exist, and starts the reader. Stopping halts the reader and, if connected,
        /// disconnects from the raid. Reader error handlers call this same method to force a stop.
        /// </summary>
        private void btnWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsWatching)
                {
                    // The newest file is looked up before the folder checks below. An empty result
                    // is reported as "Log File Not Found".
                    LogFileFullPath = RealTimeLogReader.GetNewestFile(LogFolderPath);

                    if (string.IsNullOrEmpty(LogFileFullPath))
                    {
                        //no log file was found throw an exception to the user
                        throw new Exception("Log File Not Found");
                    }

                    //validate folder and file paths
                    if (string.IsNullOrEmpty(LogFolderPath))
                    {
                        throw new Exception("Log Folder Does not exist");
                    }
                    else if (!Directory.Exists(LogFolderPath))
                    {
                        throw new Exception("Log Folder Does Not Exist");
                    }
                    else if (!File.Exists(LogFileFullPath))
                    {
                        throw new Exception("Log Folder Does Not Exist");
                    }

                    // StartWatching sets IsWatching, loads the existing content through
                    // ProcessLogFile(false), and then starts the file and folder watchers.
                    StartWatching();
                    //update button visibilities
                    btnWatch.Visibility = Visibility.Collapsed;
                    btnStop.Visibility = Visibility.Visible;
                }
                else
                {
                    // StopWatching may archive the last fight's raid data while IsRaidPolling is
                    // still true, before the disconnect below clears it.
                    StopWatching();
                    //update button visibilities
                    btnStop.Visibility = Visibility.Collapsed;
                    btnWatch.Visibility = Visibility.Visible;

                    //force a disconnect from raid service
                    if (IsRaidPolling)
                    {
                        // The service is told first, then local polling state and buttons are
                        // reset.
                        DisconnectFromRaid(Log.CharacterName);
                        SetDisconnected();
                    }
                }
            }
            catch (Exception ex)
            {
                // Each throw above lands here and is shown modally with its message.
                HandleError("Error Watching File", "Error on btnWatch Click Event", ex, true);
            }
        }

        /// <summary>
        /// Opens a chosen .txt log as an archive. The log folder is offered as a custom place. The
        /// dialog starts in the last folder picked in this session, or else in the log folder. Any
        /// active watching and raid connection is stopped first, so no tick can change Log while
        /// the chosen file loads.
        /// </summary>
        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //create file open dialog
                var ofd = new Microsoft.Win32.OpenFileDialog();
                // The log folder is added as a shortcut even when the dialog starts in another
                // folder.
                ofd.CustomPlaces.Add(new Microsoft.Win32.FileDialogCustomPlace(LogFolderPath));
                if (string.IsNullOrEmpty(LastOpenedLogFolder))
                {
                    ofd.InitialDirectory = LogFolderPath;
                }
                else
                {
                    ofd.InitialDirectory = LastOpenedLogFolder;
                }
                
                // Only .txt files are listed.
                ofd.Filter = "Text files (*.txt)|*.txt";

                // ShowDialog returns a nullable bool, so comparing with true treats both cancel
                // and null as no choice.
                if (ofd.ShowDialog() == true)
                {
                    //record the last open log folder
                    LastOpenedLogFolder = Path.GetDirectoryName(ofd.FileName);

                    // Watching is stopped before LogFileFullPath changes, because a restart would
                    // read whatever path is current.
                    if (IsWatching)
                    {
                        //stop watching for changes to prevent bugs
                        StopWatching();
                        //update button visibilities
                        btnStop.Visibility = Visibility.Collapsed;
                        btnWatch.Visibility = Visibility.Visible;

                        //force a disconnect from raid service
                        if (IsRaidPolling)
                        {
                            DisconnectFromRaid(Log.CharacterName);
                            SetDisconnected();
                        }
                    }

                    // ProcessLogFile(true) always disposes the current reader, so an archive read
                    // never reuses a watching reader's state.
                    LogFileFullPath = ofd.FileName;

                    //load log file for processing
                    ProcessLogFile(true);

                    //add to the recent file list
                    AddRecentFile(LogFileFullPath);
                    //rebind recent files
                    BindRecentFiles();
                }
            }
            catch (Exception ex)
            {
                //send to user
                HandleError("Error Loading File", "Error on btnLoad_Click", ex, true);
            }
        }

        /// <summary>
        /// The menu item's ToolTip holds the full path, written by BindRecentFiles, while its
        /// header shows a short name or date. Loading follows the same stop, disconnect and
        /// archive-read steps as btnLoad_Click. AddRecentFile moves the path to the newest
        /// position.
        /// </summary>
        private void btnRecentFile_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast assumes the sender is one of the menu items built by BindRecentFiles.
                string fileName = (string)((MenuItem)sender).ToolTip;
                if (!string.IsNullOrEmpty(fileName))
                {
                    
                    if (IsWatching)
                    {
                        //stop watching for changes to prevent bugs
                        StopWatching();
                        //update button visibilities
                        btnStop.Visibility = Visibility.Collapsed;
                        btnWatch.Visibility = Visibility.Visible;

                        //force a disconnect from raid service
                        if (IsRaidPolling)
                        {
                            DisconnectFromRaid(Log.CharacterName);
                            SetDisconnected();
                        }
                    }

                    LogFileFullPath = fileName;
                    //load log file for processing
                    ProcessLogFile(true);
                    //add to the recent file list
                    AddRecentFile(LogFileFullPath);
                    //rebind recent files
                    BindRecentFiles();
                }
            }
            catch (Exception ex)
            {
                //send to user
                HandleError("Error Loading File", "Error on btnLoad_Click", ex, true);
            }
        }

        /// <summary>
        /// Unchecks and disables the eight category boxes while Show All is on. This changes only
        /// the controls. The filter in use changes when Apply is pressed.
        /// </summary>
        private void chkShowAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                //disable everything not showing all
                chkOthersEffects.IsChecked = false;
                chkAbilities.IsChecked = false;
                chkIncomingDamage.IsChecked = false;
                chkIncomingHeals.IsChecked = false;
                chkOutgoingDamage.IsChecked = false;
                chkCharactersEffects.IsChecked = false;
                chkEvents.IsChecked = false;
                chkOutgoingHeals.IsChecked = false;
                chkCharactersEffects.IsEnabled = false;
                chkAbilities.IsEnabled = false;
                chkIncomingDamage.IsEnabled = false;
                chkIncomingHeals.IsEnabled = false;
                chkOutgoingDamage.IsEnabled = false;
                chkOthersEffects.IsEnabled = false;
                chkEvents.IsEnabled = false;
                chkOutgoingHeals.IsEnabled = false;
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on chkShowAll_Checked", ex, true);
            }
        }

        /// <summary>
        /// Re-enables the category boxes but leaves them unchecked, so the user starts from an
        /// empty selection.
        /// </summary>
        private void chkShowAll_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                //enable all filters
                chkOthersEffects.IsEnabled = true;
                chkAbilities.IsEnabled = true;
                chkIncomingDamage.IsEnabled = true;
                chkIncomingHeals.IsEnabled = true;
                chkOutgoingDamage.IsEnabled = true;
                chkCharactersEffects.IsEnabled = true;
                chkEvents.IsEnabled = true;
                chkOutgoingHeals.IsEnabled = true;
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on chkShowAll_Unchecked", ex, true);
            }
        }

        /// <summary>
        /// Builds a new filter from the current control states and keyword, then re-renders the
        /// selected fight's whole log view with it. Convert.ToInt32 of a null selection gives 0, so
        /// with no fight selected only the stored filter changes. Later ticks apply the new filter
        /// to appended lines.
        /// </summary>
        private void btnApplyFilter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //process filter parameters
                LogFilterParameters = new CombatLogFilterParameters()
                {
                    ShowAll = (bool)chkShowAll.IsChecked,
                    ShowAbilities = (bool)chkAbilities.IsChecked,
                    ShowOthersEffects = (bool)chkOthersEffects.IsChecked,
                    ShowIncomingDamage = (bool)chkIncomingDamage.IsChecked,
                    ShowIncomingHeals = (bool)chkIncomingHeals.IsChecked,
                    ShowCharacterEffects = (bool)chkCharactersEffects.IsChecked,
                    ShowEvents = (bool)chkEvents.IsChecked,
                    ShowOutgoingDamage = (bool)chkOutgoingDamage.IsChecked,
                    ShowOutgoingHeals = (bool)chkOutgoingHeals.IsChecked,
                    KeyWordFilter = txtKeyWord.Text
                };

                // The filter is reapplied to the selected fight, not necessarily the last one.
                int selectedFightIndex = Convert.ToInt32(ddlFights.SelectedValue);

                //current log events to reapply filter to
                if (selectedFightIndex > 0)
                {
                    //get the selected fight data
                    var currentFight = Log.Fights[selectedFightIndex];
                    // BindCombatLog runs these events through the event filter first and then
                    // through the keyword filter on the rendered text.
                    var currentEvents = currentFight.Events;

                    //update the combat log
                    BindCombatLog(currentEvents, true);
                }
                
            }            
            catch(Exception ex)
            {
                //send to user
                HandleError("Error Applying Filter", "Error on btnApplyFilter_Click", ex, true);
            }            
        }

        /// <summary>
        /// Pressing Enter in the keyword box applies the filter, the same as clicking Apply.
        /// </summary>
        private void txtKeyWord_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                //if enter is pressed apply the filter
                if (e.Key == System.Windows.Input.Key.Return)
                {
                    // The key event arguments are passed on as routed event arguments, which the
                    // Apply handler does not read.
                    btnApplyFilter_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on txtKeyWord_KeyDown", ex, true);
            }
        }

        /// <summary>
        /// Only the text box is emptied. The previous keyword stays in LogFilterParameters until
        /// Apply runs again.
        /// </summary>
        private void btnClearKeyWord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //just empty the text box
                txtKeyWord.Text = "";
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on btnClearKeyWord_Click", ex, true);
            }
        }

        /// <summary>
        /// Shows or hides the filter panel and swaps which of the expand and collapse buttons is
        /// visible, so exactly one of them shows.
        /// </summary>
        private void btnFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (pnlFilters.Visibility == System.Windows.Visibility.Collapsed)
                {
                    //change vis of panels
                    pnlFilters.Visibility = Visibility.Visible;
                    btnFilterExpand.Visibility = Visibility.Collapsed;
                    btnFilterCollapse.Visibility = Visibility.Visible;
                }
                else
                {
                    //change vis of panels
                    pnlFilters.Visibility = Visibility.Collapsed;
                    btnFilterExpand.Visibility = Visibility.Visible;
                    btnFilterCollapse.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Changing Filter", "Error on btnFilters_Click", ex, true);
            }
        }

        /// <summary>
        /// Pressing Enter in the find box runs a search, the same as clicking Find.
        /// </summary>
        private void txtFindWord_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                //if enter is pressed perform a search
                if (e.Key == System.Windows.Input.Key.Return)
                {
                    btnFind_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on txtFindWord_KeyDown", ex, true);
            }
        }

        /// <summary>
        /// Empties the find box without changing any highlight in the log control.
        /// </summary>
        private void btnClearFindWord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //just empty the text box
                txtFindWord.Text = "";
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on btnClearFindWord_Click", ex, true);
            }
        }

        /// <summary>
        /// Searching is done entirely by the combat log control with the current text. The next and
        /// previous buttons continue from there.
        /// </summary>
        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //find the search string
                MyCombatLogControl.Find(txtFindWord.Text);
            }
            catch (Exception ex)
            {
                //send to user
                HandleError("Error", "Error on btnFind_Click", ex, true);
            }
        }

        /// <summary>
        /// Searches forward from the current match.
        /// </summary>
        private void btnFindNext_Click(object sender, RoutedEventArgs e)
        {
            //find the string forward
            try
            {
                MyCombatLogControl.FindNext(txtFindWord.Text);
            }
            catch (Exception ex)
            {
                //send to user
                HandleError("Error", "Error on btnFindNext_Click", ex, true);
            }
        }

        /// <summary>
        /// Searches backward from the current match.
        /// </summary>
        private void btnFindPrevious_Click(object sender, RoutedEventArgs e)
        {
            //find the string backwards
            try
            {
                MyCombatLogControl.FindPrevious(txtFindWord.Text);
            }
            catch (Exception ex)
            {
                //send to user
                HandleError("Error", "Error on btnFindPrevious_Click", ex, true);
            }
        }

        /// <summary>
        /// Ends the application. Window_Closed then saves settings and closes the pop-outs.
        /// </summary>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //just close the app
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                // Logged here directly and also passed to HandleError, which shows it modally.
                Logger.WriteError("Error on ShutDown", ex);
                HandleError(null, "Error on ShutDown", ex, true);
            }
        }

        /// <summary>
        /// Saving first puts the current geometry, groups, recents and sort key into
        /// Settings.Default before the modal dialog opens. This handler reloads nothing after the
        /// dialog closes.
        /// </summary>
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //save current settings so state is culled when dialog is closed
                SaveSettings();
                // Owner makes the dialog center on and stay above this window.
                var settingsWin = new SettingsWindow() { Owner = this };
                settingsWin.ShowDialog();
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on btnSettings_Click", ex, true);
            }
        }

        /// <summary>
        /// Toggles the stats pop-out. Opening fills it with the last fight, or with null when there
        /// is none. While open, BindFightTabs and ClearFightTabs keep it current.
        /// </summary>
        private void btnStats_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnStats.IsChecked)
                {
                    CombatDetails currentFight = null;
                    if (Log != null && Log.LastFightIndex > 0)
                    {
                        currentFight = Log.Fights[Log.LastFightIndex];
                    }

                    //build it
                    StatPopOut.ShowActivated = false;
                    // Always the last fight, even if an older one is selected in the list.
                    StatPopOut.SetStats(currentFight);
                    //show on top
                    StatPopOut.Show();
                    // Owner is set after Show and points at the hidden host created in the
                    // constructor. ShowActivated false keeps focus where it was when the pop-out
                    // opens.
                    StatPopOut.Owner = PopUpHost;
                    StatPopOut.Topmost = true;
                }
                else
                {
                    //close
                    StatPopOut.Hide();
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Toggling Stat Overview", "Error on btnStats_Click", ex, true);
            }
        }

        /// <summary>
        /// Toggles the raid damage pop-out. When a fight exists, BindRaidDetails fills every
        /// checked raid pop-out, including this one since its button is now checked. Otherwise only
        /// this pop-out is cleared.
        /// </summary>
        private void btnRaidDps_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnRaidDps.IsChecked)
                {
                    CombatDetails currentFight = null;
                    if (Log != null && Log.LastFightIndex > 0)
                    {
                        currentFight = Log.Fights[Log.LastFightIndex];
                    }

                    if (currentFight != null)
                    {
                        BindRaidDetails(currentFight);
                    }
                    else
                    {
                        // With no fight, the pop-out is emptied rather than left showing older
                        // data.
                        RaidDpsPopOut.BindData(null);
                    }

                    //show the popup
                    RaidDpsPopOut.ShowActivated = false;
                    // Shown without activation, then tied to the hidden host and kept on top.
                    RaidDpsPopOut.Show();
                    RaidDpsPopOut.Owner = PopUpHost;
                    RaidDpsPopOut.Topmost = true;
                }
                else
                {
                    //close
                    RaidDpsPopOut.Hide();
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Toggling Raid DPS", "Error on btnRaidDps_Click", ex, true);
            }
        }

        /// <summary>
        /// Switches a window between an opaque background (stream mode) and a transparent-capable
        /// one. A null window is ignored. WPF only allows AllowsTransparency to change before a
        /// window is first shown, so this is only valid before the window's first Show, which is
        /// when the constructor calls it.
        /// </summary>
        public static void SetStreamMode(Window w, bool isStream, SolidColorBrush background)
        {
            if (w != null)
            {
                if (isStream)
                {
                    //applying white allows forms background to override
                    //forms background colors are changed so this white color
                    //should not show, just set as a default
                    
                    //work around is to kill transparency
                    w.AllowsTransparency = false;
                    // The passed brush becomes the window background in both modes.
                    w.Background = background;
                }
                else
                {
                    w.AllowsTransparency = true;
                    w.Background = background;
                }
            }
        }

        /// <summary>
        /// Runs when the "this fight" or "all fights" radio is checked. It refreshes the header
        /// stats from the last fight and the whole-log totals, and UpdateStats picks which of the
        /// two to show from the radios.
        /// </summary>
        private void FightTypeChangedHandler(object sender, RoutedEventArgs e)
        {
            if (Log != null && Log.LastFightIndex > 0)
            {
                var currentFight = Log.Fights[Log.LastFightIndex];
                UpdateStats(currentFight, Log.LogStatistics);
            }
        }

        /// <summary>
        /// Toggles the raid healing pop-out, following the same steps as the damage pop-out: bind
        /// all checked raid pop-outs when a fight exists, otherwise clear this one.
        /// </summary>
        private void btnRaidHps_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnRaidHps.IsChecked)
                {
                    CombatDetails currentFight = null;
                    if (Log != null && Log.LastFightIndex > 0)
                    {
                        currentFight = Log.Fights[Log.LastFightIndex];
                    }

                    if (currentFight != null)
                    {
                        BindRaidDetails(currentFight);
                    }
                    else
                    {
                        // With no fight, only this pop-out is cleared.
                        RaidHpsPopOut.BindData(null);
                    }

                    //show the popup
                    RaidHpsPopOut.ShowActivated = false;
                    // Shown without activation, then owned by the hidden host and kept on top.
                    RaidHpsPopOut.Show();
                    RaidHpsPopOut.Owner = PopUpHost;
                    RaidHpsPopOut.Topmost = true;
                }
                else
                {
                    //close
                    RaidHpsPopOut.Hide();
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Toggling Raid HPS", "Error on btnRaidHps_Click", ex, true);
            }
        }

        /// <summary>
        /// Toggles the raid threat pop-out, following the same steps as the other raid pop-outs.
        /// </summary>
        private void btnRaidTps_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnRaidTps.IsChecked)
                {
                    CombatDetails currentFight = null;
                    if (Log != null && Log.LastFightIndex > 0)
                    {
                        currentFight = Log.Fights[Log.LastFightIndex];
                    }

                    if (currentFight != null)
                    {
                        BindRaidDetails(currentFight);
                    }
                    else
                    {
                        // With no fight, only this pop-out is cleared.
                        RaidTpsPopOut.BindData(null);
                    }

                    //show the popup
                    RaidTpsPopOut.ShowActivated = false;
                    // Shown without activation, then owned by the hidden host and kept on top.
                    RaidTpsPopOut.Show();
                    RaidTpsPopOut.Owner = PopUpHost;
                    RaidTpsPopOut.Topmost = true;
                }
                else
                {
                    //close
                    RaidTpsPopOut.Hide();
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Toggling Raid Threat", "Error on btnRaidTps_Click", ex, true);
            }
        }

        /// <summary>
        /// Toggles the PvP stats pop-out. It is not filled here. LogUpdatedHandler passes it each
        /// tick's new last-fight events, and ProcessLogFile stops and clears it whenever a log is
        /// loaded.
        /// </summary>
        private void btnStatStopWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnStatStopWatch.IsChecked)
                {
                    CombatDetails currentFight = null;
                    if (Log != null && Log.LastFightIndex > 0)
                    {
                        currentFight = Log.Fights[Log.LastFightIndex];
                    }

                    //show the popup
                    PvpStatsPopOut.ShowActivated = false;
                    // Shown without activation, then owned by the hidden host and kept on top.
                    PvpStatsPopOut.Show();
                    PvpStatsPopOut.Owner = PopUpHost;
                    PvpStatsPopOut.Topmost = true;
                }
                else
                {
                    //close
                    PvpStatsPopOut.Hide();
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Toggling Stopwatch", "Error on btnRaidTps_Click", ex, true);
            }
        }
        #endregion

        #region UI Events
        /// <summary>
        /// Drags the application window around when the caption is dragged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void DragWindow(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // DragMove throws when the left mouse button is not held down, and the empty catch
            // ignores that.
            try
            {
                //needed to allow dragging when maximized
                WindowState = WindowState.Normal;
                DragMove();
            }
            catch {}
        }

        /// <summary>
        /// Clicking a pop-out deactivates the main window. The checked pop-outs are then raised
        /// again so they stay above other windows.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            //the parent window has been deactivated probably by a popout being clicked
            //so move all the popouts back up
            try
            {
                // Only pop-outs whose toggle button is checked are moved.
                MovePopOutsToFront();
            }
            catch (Exception ex)
            {
                HandleError(null, "Error on Window_Deactivated", ex, true);
            }
        }

        /// <summary>
        /// Handles the minimize button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            // Minimizes only the main window. The pop-outs belong to the hidden host.
            try
            {
                this.WindowState = WindowState.Minimized;
            }
            catch (Exception ex)
            {
                HandleError(null, "Error on btnMinimize_Click", ex, true);
            }
        }

        /// <summary>
        /// Settings are saved first, while the pop-outs still exist, because SaveSettings reads
        /// their geometry. IsRaidPolling is cleared before StopWatching, so the archive step inside
        /// StopWatching does not run on close, and no disconnect is sent to the service.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                //just make sure ti's saved
                SaveSettings();
                IsRaidPolling = false;
                StopWatching();
                // Closed explicitly because they belong to the hidden host rather than to this
                // window.
                StatPopOut.Close();
                PvpStatsPopOut.Close();
                RaidDpsPopOut.Close();
                RaidHpsPopOut.Close();
                RaidTpsPopOut.Close();
            }
            catch (Exception ex)
            {
                HandleError(null, "Error on Window_Closed", ex, true);
            }
        }

        /// <summary>
        /// BindFightTabs computes only the visible tab, so switching tabs must rebuild the newly
        /// shown one for the selected fight.
        /// </summary>
        private void MyTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                //get selected index
                int selectedFightIndex = Convert.ToInt32(ddlFights.SelectedValue);

                // A null selection converts to 0 and leaves the new tab unbound.
                if (selectedFightIndex > 0)
                {
                    //get the selected fight data
                    var currentFight = Log.Fights[selectedFightIndex];

                    //update the tab
                    BindFightTabs(currentFight);
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Changing Tabs", "Error on MyTabControl_SelectionChanged", ex, true);
            }
        }

        /// <summary>
        /// Joins the selected raid group. It starts watching if needed, sends a first heartbeat
        /// (with stats only if in combat), updates the buttons and the raid tab, and only then sets
        /// IsRaidPolling. A failed first heartbeat throws into the catch, which leaves the client
        /// unconnected.
        /// </summary>
        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentRaidGroup.Name))
                {
                    HandleError("You must select a Raid Group to join", null, null, true);
                }
                else
                {
                    //ensure we are watching the log
                    if (!IsWatching)
                    {
                        //start watching
                        btnWatch_Click(this, e);
                    }

                    //sync to the service to make sure all is configured correctly
                    var currentFight = new CombatDetails();
                    // Stays false when there is no fight yet, so the first heartbeat is
                    // stats-less.
                    bool isInCombat = false;
                    // With no fight yet, the empty CombatDetails created above is sent.
                    if (Log.LastFightIndex > 0)
                    {
                        currentFight = Log.Fights[Log.LastFightIndex];
                        isInCombat = Log.IsInCombat;
                    }

                    //sync our stats
                    int rate = PollingRate;
                    // Throws when the log has no character name or the service returns an error
                    // message.
                    SendRaidServerHeartBeat(currentFight, isInCombat, ref rate);

                    //if we are not in combat set the out of combat sync count to max
                    //so we don't sync empty stats again nor try to get the data 
                    if (!isInCombat)
                    {
                        // Joining out of combat sets the count to its maximum, so ticks do not
                        // send empty stats until combat starts. Setting LastCombatRaidSync to now
                        // starts the 2700-second inactivity timer from the moment of joining.
                        ConsecutiveOutOfCombatRaidSyncs = MaxOutOfCombatRaidSyncs;
                        LastCombatRaidSync = DateTime.UtcNow;
                    }

                    //update the raid label
                    txtRaidGroup.Text = DisplayHelpers.Capitalize(CurrentRaidGroup.Name);
                    //update button visibilities
                    btnConnect.Visibility = Visibility.Collapsed;
                    btnDisconnect.Visibility = Visibility.Visible;

                    //save raid name
                    SaveSettings();

                    //move to raid tab
                    MyTabControl.SelectedIndex = 6;

                    //refresh the reports
                    if (isInCombat)
                    {
                        //update the raid reports if data is available
                        BindRaidDetails(currentFight);
                    }

                    //show the connected raiders as well
                    BindConnectedRaiders(!IsLastFightSelected);

                    //set us to the raid polling mode
                    IsRaidPolling = true;
                    //enable the refresh button
                    btnRefreshRaid.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Connecting to Raid Service", "Error on btnConnect_Click", ex, true);
            }
        }

        /// <summary>
        /// Tells the service this character left, then resets local polling state and the connect
        /// buttons.
        /// </summary>
        private void btnDisconnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A service error throws before SetDisconnected runs, leaving polling on.
                DisconnectFromRaid(Log.CharacterName);
                SetDisconnected();
            }
            catch (Exception ex)
            {
                HandleError("Error Disconnecting", "Error on btnDisconnect_Click", ex, true);
            }
        }

        /// <summary>
        /// BindRaidDetails sorts by whichever report item is selected, so changing the selection
        /// re-sorts the selected fight's report. The choice is saved as a preference.
        /// </summary>
        private void ddlRaidReportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                //rebind the raid report with the new sort
                int selectedFightIndex = Convert.ToInt32(ddlFights.SelectedValue);
                // With no fight selected, only the preference is saved.
                if (selectedFightIndex > 0)
                {
                    var currentFight = Log.Fights[selectedFightIndex];
                    BindRaidDetails(currentFight);
                }

                //save changes since it's a user preference
                SaveSettings();
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on ddlRaidReportType_SelectionChanged", ex, true);
            }
        }

        /// <summary>
        /// Selecting a raid group from the menu. Clicking an already checked item does nothing.
        /// Otherwise it checks this item, unchecks the other group items, and looks up the group by
        /// case-insensitive name. If connected, it disconnects from the old group, switches, and
        /// reconnects through btnConnect_Click.
        /// </summary>
        private void btnRaidGroup_Clicked(object sender, RoutedEventArgs e)
        {
            var btnMnu = (MenuItem)sender;
            // Only an unchecked item with a header goes on.
            if (!btnMnu.IsChecked)
            {
                if(btnMnu.Header != null)
                {
                    //fire when checked
                    btnMnu.IsChecked = true;

                    //uncheck other items
                    foreach (object mnu in menuRaidGroups.Items)
                    {
                        // The separator is not a MenuItem and is skipped. The Manage item is
                        // excluded by its header.
                        if (mnu is MenuItem)
                        {
                            var mi = (MenuItem)mnu;
                            if((string)mi.Header != "Manage" && mi != btnMnu)
                            {
                                mi.IsChecked = false;
                            }
                        }
                    }

                    //fetch group name by header
                    string groupName = (string)btnMnu.Header;
                    // Matching ignores case, the same rule LoadSettings and BindRaidGroups use.
                    var group = RaidGroups.FirstOrDefault(x => string.Compare(x.Name, groupName, true) == 0);
                    if (group != null)
                    {
                        //if we are polling disconnect 
                        bool doPolling = IsRaidPolling;
                        if (IsRaidPolling)
                        {
                            // The disconnect goes to the old group, since CurrentRaidGroup changes
                            // only afterwards.
                            DisconnectFromRaid(Log.CharacterName);
                            SetDisconnected();
                        }

                        //set the selected group
                        CurrentRaidGroup = group;

                        //reconnect if don't get disconnected
                        if (doPolling)
                        {
                            // Reconnecting runs the full connect path against the newly selected
                            // group.
                            btnConnect_Click(btnConnect, new RoutedEventArgs());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves current state, opens the group manager modally, and rebuilds the group menu from
        /// RaidGroups once the dialog closes.
        /// </summary>
        private void btnManageGroups_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //make sure settings are saved
                SaveSettings();
                // Owner keeps the dialog above this window.
                var win = new ManageRaidGroups() { Owner = this };
                win.ShowDialog();

                //if there are any changes rebind for changes
                BindRaidGroups();
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on btnManageGroups_Click", ex, true);
            }
        }

        /// <summary>
        /// Shows the about window modally over this one.
        /// </summary>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //just show the help dialog
                var helpDialog = new AboutWindow() { Owner = this };
                helpDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                HandleError("Error", "Error on btnHelp_Click", ex, true);
            }
        }
        /// <summary>
        /// Manual raid refresh while connected. It sends a stats-less GetRaidStats heartbeat,
        /// rebinds the report when the last fight is shown, and clears the raid error count.
        /// </summary>
        private void btnRefreshRaid_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //sync with the service and refresh UI
                if (IsRaidPolling)
                {
                    //sync with the log
                    var currentFight = new CombatDetails();
                    // With no fight, the empty CombatDetails is sent.
                    if (Log.LastFightIndex > 0)
                    {
                        currentFight = Log.Fights[Log.LastFightIndex];
                    }

                    //sync with the raid server
                    int rate = PollingRate;
                    // A new poll rate returned here is not applied to the reader, because rate is
                    // not read afterwards.
                    SendRaidServerHeartBeat(currentFight, false, ref rate);

                    //update the raid reports if data is available
                    if (Log.LastFightIndex > 0 && IsLastFightSelected)
                    {
                        // Only when the last fight is shown, matching the tick behaviour.
                        BindRaidDetails(currentFight);
                    }

                    //show the connected raiders as well
                    BindConnectedRaiders(!IsLastFightSelected);

                    //clear possible outstanding errors
                    ConsecutiveRaidSyncErrors = 0;
                }
            }
            catch (Exception ex)
            {
                // Modal, because this runs from a button click.
                HandleError("Error", "Error on btnHelp_Click", ex, true);
            }
        }
        #endregion

        /// <summary>
        /// Navigation handler for the archive link. ProcessLogFile sets the link's NavigateUri from
        /// the full file path, so Process.Start opens it with the system's handler for that URI.
        /// </summary>
        private void OpenLogFileInOS(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Handled stops WPF from trying to navigate the link itself.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Resets only local state: stops polling, disables refresh and swaps the buttons. It does
        /// not contact the service, so callers that need the service informed call
        /// DisconnectFromRaid first.
        /// </summary>
        private void SetDisconnected()
        {
            IsRaidPolling = false;
            btnRefreshRaid.IsEnabled = false;
            //update button visibilities
            btnConnect.Visibility = Visibility.Visible;
            btnDisconnect.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Re-asserts Topmost and calls MoveToFront with the window title for each pop-out whose
        /// toggle is checked. Called on every reader tick and whenever the main window is
        /// deactivated.
        /// </summary>
        private void MovePopOutsToFront()
        {
            if (btnStatStopWatch.IsChecked)
            {
                // Topmost is set before the move so the pop-out stays above ordinary windows after
                // being raised.
                PvpStatsPopOut.Topmost = true;
                MoveToFront.MoveWindowToFront(PvpStatsPopOut.Title);
            }
            if (btnStats.IsChecked)
            {
                StatPopOut.Topmost = true;
                MoveToFront.MoveWindowToFront(StatPopOut.Title);
            }
            if (btnRaidDps.IsChecked)
            {
                RaidDpsPopOut.Topmost = true;
                MoveToFront.MoveWindowToFront(RaidDpsPopOut.Title);
            }
            if (btnRaidHps.IsChecked)
            {
                RaidHpsPopOut.Topmost = true;
                MoveToFront.MoveWindowToFront(RaidHpsPopOut.Title);
            }
            if (btnRaidTps.IsChecked)
            {
                RaidTpsPopOut.Topmost = true;
                MoveToFront.MoveWindowToFront(RaidTpsPopOut.Title);
            }
        }

        /// <summary>
        /// Loads LogFileFullPath into a new CombatLog and refreshes every view. The order is:
        /// reader, parser, new log, banner, read, parse, fight list, name, clearing the PvP and
        /// raid views, then showing the last fight or clearing everything. isArchive true forces a
        /// new reader and shows the archive banner. False reuses a matching reader, and
        /// StartWatching uses it this way.
        /// </summary>
        private void ProcessLogFile(bool isArchive)
        {
            //create log reader
            InitializeLogReader(LogFileFullPath, LogFolderPath, isArchive);

            //parser object is stateless so it can be reused for multiple archive files
            LogParser = new Parser();
            
            //log file parsed from lines
            if (Log != null)
            {
                // Saves the outgoing log's character so LogUpdatedHandler can disconnect it later
                // if the new log has no name yet.
                PreviousLoggedCharacter = Log.CharacterName;
            }
            
            // The CombatLog gets only the file name part of the reader's path.
            Log = new CombatLog(LogParser, Path.GetFileName(LogReader.FileName));

            //show the archive message box
            if (isArchive)
            {
                brdArchive.Visibility = Visibility.Visible;
                // The date comes from the file name. The format gives weekday, abbreviated month
                // with a period, day, and 12-hour time with AM/PM.
                txtArchiveDate.Text = Parser.ParseDateFromFileName(Log.FileName, true).ToString("dddd, MMM. d h:mm tt");
                txtArchiveName.Text = Log.FileName;
                // new Uri on an absolute file path produces a file URI that OpenLogFileInOS can
                // open.
                lnkArchiveName.NavigateUri = new Uri(this.LogFileFullPath);
            }
            else
            {
                // While watching, the banner is hidden.
                brdArchive.Visibility = Visibility.Collapsed;
            }

            //load current log file content
            var newEvents = LogReader.ReadNewContent();
            
            //process the file lines
            Log.AddLines(newEvents);

            //fill and set the fight list drop down
            BindFightList(false, null, true);

            //refresh the character name display y
            UpdateCharacterName();

            //clear old pvp data
            PvpStatsPopOut.StopIfWatching();
            // PvP data from the previous log is stopped and discarded, because it would not match
            // the new events.
            PvpStatsPopOut.ClearStats();

            //kill the raid popup reports
            BindRaidDetails(null);
            // Raid reports and the raiders line are cleared first. The block below re-binds the
            // raid report only if the loaded log has a fight with events.
            BindConnectedRaiders(true);

            //if we have data because we are archive/combat mode
            //show the last fight
            //this can be because we are in archive/combat mode
            if (Log.LastFightIndex > 0)
            {
                var fightDetails = Log.Fights[Log.LastFightIndex];
                // A last fight with no events is treated like no fight for display purposes, and
                // the old views keep the values they were cleared to above.
                if (fightDetails.Events.Count > 0)
                {
                    //set the fight placked to the last fight
                    SetFightDropDownValue(Log.LastFightIndex);

                    //bind the data
                    UpdateStats(fightDetails, Log.LogStatistics);
                    BindFightTabs(fightDetails);
                    BindCombatLog(fightDetails.Events, true);
                    BindRaidDetails(fightDetails);
                }
            }
            else
            {
                //clear all data
                UpdateStats(null, null);
                // Clearing the tabs also empties the stats pop-out if it is open.
                ClearFightTabs();
                BindCombatLog(new List<CombatLogEvent>(), true);
            }
        }

        /// <summary>
        /// Shows the log's character name, or the placeholder "Character" when there is no log or
        /// no name yet.
        /// </summary>
        private void UpdateCharacterName()
        {
            string characterName = "Character";

            //show the character name
            if (Log != null && !string.IsNullOrEmpty(Log.CharacterName))
            {
                characterName = Log.CharacterName;
            }

            lblCharacterName.Text = characterName;
        }

        /// <summary>
        /// Fills the header stats from either the given fight or the whole-log totals, depending on
        /// which radio is checked, then fills the companion block. A zero-length span, a null
        /// source, or neither radio checked blanks the labels, which also prevents division by
        /// zero. For example, 90 seconds with 180,000 damage and 45 activations shows 2,000 damage
        /// per second and 30.0 actions per minute.
        /// </summary>
        private void UpdateStats(CombatDetails fightDetails, CombatStatistics logStats)
        {
            #region Fight Tab
            //show log or fight stats
            if (rdoThisFight.IsChecked == true && fightDetails != null)
            {
                //show this fight stats
                if (fightDetails.CombatTimeSpan.TotalSeconds > 0)
                {
                    // The custom TimeSpan format needs the colons and dot escaped. hh shows only
                    // the hours component, so spans of a day or more lose their days.
                    lblLengthValue.Text = string.Format("{0:hh\\:mm\\:ss\\.fff}", fightDetails.CombatTimeSpan);
                    // Activations per minute. TotalMinutes is a double, so the division is not
                    // truncated.
                    lblApmValue.Text = (fightDetails.Activates / fightDetails.CombatTimeSpan.TotalMinutes).ToString("#0.0");
                    lblDamageOutValue.Text = fightDetails.DamageOut.ToString("#,###,###,##0");
                    lblThreatValue.Text = fightDetails.Threat.ToString("#,###,###,##0");
                    lblHealsOutValue.Text = fightDetails.HealOut.ToString("#,###,###,##0");
                    lblDamageInValue.Text = fightDetails.DamageIn.ToString("#,###,###,##0");
                    lblHealsInValue.Text = fightDetails.HealIn.ToString("#,###,###,##0");
                    // Per-second rates divide by the double TotalSeconds, so no integer truncation
                    // occurs.
                    lblDamageOutValue2.Text = (fightDetails.DamageOut / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblThreatValue2.Text = (fightDetails.Threat / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblHealsOutValue2.Text = (fightDetails.HealOut / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblDamageInValue2.Text = (fightDetails.DamageIn / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblHealsInValue2.Text = (fightDetails.HealIn / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    // Effective healing as a share of healing done. For example, 30,000 effective
                    // of 40,000 shows 75.0%. A fight with no healing shows 0.0% instead of
                    // dividing by zero.
                    lblHealsOutValue3.Text = ((fightDetails.HealOut > 0) ? (double)fightDetails.EffectiveHealOut / fightDetails.HealOut : 0).ToString("##0.0%");
                    // Effective healing per second over the same combat span.
                    lblHealsOutValue4.Text = (fightDetails.EffectiveHealOut / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                }
                else
                {
                    // Zero-length fight: all labels blanked.
                    lblLengthValue.Text = "";
                    lblApmValue.Text = "";
                    lblDamageOutValue.Text = "";
                    lblThreatValue.Text = "";
                    lblHealsOutValue.Text = "";
                    lblDamageInValue.Text = "";
                    lblHealsInValue.Text = "";
                    lblDamageOutValue2.Text = "";
                    lblThreatValue2.Text = "";
                    lblHealsOutValue2.Text = "";
                    lblDamageInValue2.Text = "";
                    lblHealsInValue2.Text = "";
                    lblHealsOutValue3.Text = "";
                    lblHealsOutValue4.Text = "";
                }
            }
            else if (rdoAllFights.IsChecked == true && logStats != null)
            {
                // Whole-log totals use the same formulas as a single fight, over the log's
                // combined combat span.
                if (logStats.CombatTimeSpan.TotalSeconds > 0)
                {
                    // Same escaped duration format as the single-fight branch.
                    lblLengthValue.Text = string.Format("{0:hh\\:mm\\:ss\\.fff}", logStats.CombatTimeSpan);
                    lblApmValue.Text = (logStats.Activates / logStats.CombatTimeSpan.TotalMinutes).ToString("#0.0");
                    lblDamageOutValue.Text = logStats.DamageOut.ToString("#,###,###,##0");
                    lblThreatValue.Text = logStats.Threat.ToString("#,###,###,##0");
                    lblHealsOutValue.Text = logStats.HealOut.ToString("#,###,###,##0");
                    lblDamageInValue.Text = logStats.DamageIn.ToString("#,###,###,##0");
                    lblHealsInValue.Text = logStats.HealIn.ToString("#,###,###,##0");
                    lblDamageOutValue2.Text = (logStats.DamageOut / logStats.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblThreatValue2.Text = (logStats.Threat / logStats.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblHealsOutValue2.Text = (logStats.HealOut / logStats.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblDamageInValue2.Text = (logStats.DamageIn / logStats.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    lblHealsInValue2.Text = (logStats.HealIn / logStats.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                    // Same zero-healing guard as the single-fight branch.
                    lblHealsOutValue3.Text = ((logStats.HealOut > 0) ? (double)logStats.EffectiveHealOut / logStats.HealOut : 0).ToString("##0.0%");
                    lblHealsOutValue4.Text = (logStats.EffectiveHealOut / logStats.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                }
                else
                {
                    // Zero-length log span: all labels blanked.
                    lblLengthValue.Text = "";
                    lblApmValue.Text = "";
                    lblDamageOutValue.Text = "";
                    lblThreatValue.Text = "";
                    lblHealsOutValue.Text = "";
                    lblDamageInValue.Text = "";
                    lblHealsInValue.Text = "";
                    lblDamageOutValue2.Text = "";
                    lblThreatValue2.Text = "";
                    lblHealsOutValue2.Text = "";
                    lblDamageInValue2.Text = "";
                    lblHealsInValue2.Text = "";
                    lblHealsOutValue3.Text = "";
                    lblHealsOutValue4.Text = "";
                }
            }
            else
            {
                // Neither a usable fight nor usable totals: all labels blanked.
                lblLengthValue.Text = "";
                lblApmValue.Text = "";
                lblDamageOutValue.Text = "";
                lblThreatValue.Text = "";
                lblHealsOutValue.Text = "";
                lblDamageInValue.Text = "";
                lblHealsInValue.Text = "";
                lblDamageOutValue2.Text = "";
                lblThreatValue2.Text = "";
                lblHealsOutValue2.Text = "";
                lblDamageInValue2.Text = "";
                lblHealsInValue2.Text = "";
                lblHealsOutValue3.Text = "";
                lblHealsOutValue4.Text = "";
            }
            #endregion

            #region Companion
            // The companion block depends only on the fight, never on whole-log totals. It shows
            // only when there is a fight with positive length and a companion took part. A missing
            // companion entity falls back to the label "Companion".
            if (fightDetails != null && fightDetails.CombatTimeSpan.TotalSeconds > 0 && fightDetails.CompanionInFight)
            {
                //show the companion
                grdCompanion.Visibility = fightDetails.CompanionInFight ? Visibility.Visible : Visibility.Collapsed;
                //show the values for the selected fight
                txtCompanionName.Text = fightDetails.Companion != null ? fightDetails.Companion.DisplayName : "Companion";
                // Companion totals use the same number formats as the player's totals.
                lblCompDamageOutValue.Text = fightDetails.CompanionDamageOut.ToString("#,###,###,##0");
                lblCompThreatValue.Text = fightDetails.CompanionThreat.ToString("#,###,###,##0");
                lblCompHealsOutValue.Text = fightDetails.CompanionHealOut.ToString("#,###,###,##0");
                lblCompDamageInValue.Text = fightDetails.CompanionDamageIn.ToString("#,###,###,##0");
                lblCompHealsInValue.Text = fightDetails.CompanionHealIn.ToString("#,###,###,##0");
                // Per-second companion rates divide by the fight's full combat span.
                lblCompDamageOutValue2.Text = (fightDetails.CompanionDamageOut / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblCompThreatValue2.Text = (fightDetails.CompanionThreat / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblCompHealsOutValue2.Text = (fightDetails.CompanionHealOut / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblCompDamageInValue2.Text = (fightDetails.CompanionDamageIn / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                lblCompHealsInValue2.Text = (fightDetails.CompanionHealIn / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");
                // Same zero-healing guard as for the player.
                lblCompHealsOutValue3.Text = ((fightDetails.CompanionHealOut > 0) ? (double)fightDetails.CompanionEffectiveHealOut / fightDetails.CompanionHealOut : 0).ToString("##0.0%");
                lblCompHealsOutValue4.Text = (fightDetails.CompanionEffectiveHealOut / fightDetails.CombatTimeSpan.TotalSeconds).ToString("#,##0");

            }
            else
            {
                // No companion: the grid is hidden and the labels are reset.
                grdCompanion.Visibility = Visibility.Collapsed;
                txtCompanionName.Text = "Companion";
                lblCompDamageOutValue.Text = "";
                lblCompThreatValue.Text = "";
                lblCompHealsOutValue.Text = "";
                lblCompDamageInValue.Text = "";
                lblCompHealsInValue.Text = "";
                lblCompDamageOutValue2.Text = "";
                lblCompThreatValue2.Text = "";
                lblCompHealsOutValue2.Text = "";
                lblCompDamageInValue2.Text = "";
                lblCompHealsInValue2.Text = "";
                lblCompHealsOutValue3.Text = "";
                lblCompHealsOutValue4.Text = "";
            }
            #endregion
        }

        /// <summary>
        /// Builds only the tab selected in MyTabControl, so other tabs stay stale until
        /// MyTabControl_SelectionChanged rebinds them. Each case filters the fight's events, groups
        /// them, and then derives percentages and averages in a second pass. Tab indexes outside 1
        /// to 5 build nothing, but the stats pop-out is still refreshed at the end.
        /// </summary>
        private void BindFightTabs(CombatDetails currentFight)
        {
            switch (MyTabControl.SelectedIndex)
            {
                //Damage Out Abilities
                case 1:
                    //get all out damage events by ability
                    var damageOut = CombatEventFilters.ApplyFilter(currentFight.Events, new CombatLogFilterParameters()
                    {
                        ShowOutgoingDamage = true
                    }).GroupBy(x => x.Ability.DisplayName).Select(x => new AbilityDisplayItem()
                    {
                        Name = x.Key,
                        UseCount = x.Count(),
                        CritCount = x.Count(y => y.IsCrit),
                        Total = x.Sum(y => y.Value),
                        CritTotal = x.Sum(y => y.IsCrit ? y.Value : 0),
                        DamageTypes = x.Where(z => z.DamageType != null && z.DamageType.EntityId != 0).GroupBy(z => z.DamageType.EntityId).Select(z => new DamageTypeDisplay()
                        {
                            DamageType = z.First().DamageType,
                            DamageSum = z.Sum(v => v.Value)
                        }).ToList()
                    }).OrderByDescending(x => x.Total).ToList();

                    
                    //calc pct of total, avg and damage type name
                    double sumTotal = currentFight.DamageOut;
                    // Every group has at least one use, so the divisions by UseCount are safe. For
                    // example, 10 uses with 3 crits, a 50,000 total and a 21,000 crit total give
                    // 30% crits, a 5,000 average, a 7,000 crit average and about 4,142.9 per
                    // non-crit. Against 200,000 fight damage the share is 25%.
                    damageOut.ForEach(x => 
                    {
                        x.Pct = sumTotal > 0 ? x.Total / sumTotal * 100 : 0;
                        x.CritPct = (double)x.CritCount / x.UseCount * 100;
                        x.Avg = (double)x.Total / x.UseCount;
                        x.CritAvg = x.CritCount > 0 ? (double)x.CritTotal / x.CritCount : 0;
                        x.AvgNonCrit = (x.UseCount - x.CritCount) > 0 ? (double)(x.Total - x.CritTotal) / (x.UseCount - x.CritCount) : 0;
                        // Damage types were grouped by EntityId with null and 0 excluded. One type
                        // gets its colour and name. Several get a gray brush and a list of
                        // per-type sums. None leaves the colour and name unset.
                        if (x.DamageTypes.Count == 1)
                        {
                            //one damage type assigned
                            var dt = x.DamageTypes.First();
                            // Color and capitalized name come from the single damage type.
                            x.DamageColor = DisplayHelpers.GetDamageColor(dt.DamageType);
                            x.DamageTypeName = DisplayHelpers.Capitalize(dt.DamageType.DisplayName);
                        }
                        else if (x.DamageTypes.Count > 1)
                        {
                            //multiple damage types associated, show mixed color and break out calcs
                            x.DamageColor = DisplayHelpers.GrayTransparentBrush;
                            // Types with no display name are left out, and Distinct removes
                            // identical "Name: sum" strings.
                            x.DamageTypeName = string.Join(", ", x.DamageTypes.Where(y => !string.IsNullOrEmpty(y.DamageType.DisplayName))
                                .Select(y => DisplayHelpers.Capitalize(y.DamageType.DisplayName) + ": " + y.DamageSum.ToString("#,###,##0")).Distinct().ToArray());
                        }
                    });

                    //update the item source
                    icDamageOutDetails.ItemsSource = damageOut;
                    // Damage-out groups are keyed by ability display name, so different abilities
                    // sharing a name are merged.
                    break;
                //Heal Out Abilities
                case 2:
                    //get all out heal events by ability
                    var totalHealOut = CombatEventFilters.ApplyFilter(currentFight.Events, new CombatLogFilterParameters()
                    {
                        ShowOutgoingHeals = true
                    }).GroupBy(x => x.Ability.DisplayName).Select(x => new AbilityDisplayItem()
                    {
                        Name = x.Key,
                        UseCount = x.Count(),
                        CritCount = x.Count(y => y.IsCrit),
                        Total = x.Sum(y => y.Value),
                        CritTotal = x.Sum(y => y.IsCrit ? y.Value : 0),
                        EffectiveTotal = x.Sum(y => y.EffectiveHeal)
                    }).OrderByDescending(x => x.Total).ToList();

                    //calc pct of total, avg
                    double sumHealTotal = currentFight.HealOut;
                    // Heal shares use the fight's HealOut. EffectivePct is each ability's
                    // effective healing over its raw healing, guarded for zero. For example, 8,000
                    // effective of 10,000 gives 80%.
                    totalHealOut.ForEach(x =>
                    {
                        x.Pct = sumHealTotal > 0 ? (double)x.Total / sumHealTotal * 100 : 0;
                        x.CritPct = (double)x.CritCount / x.UseCount * 100;
                        x.Avg = (double)x.Total / x.UseCount;
                        x.CritAvg = x.CritCount > 0 ? (double)x.CritTotal / x.CritCount : 0;
                        x.AvgNonCrit = (x.UseCount - x.CritCount) > 0 ? (double)(x.Total - x.CritTotal) / (x.UseCount - x.CritCount) : 0;
                        x.EffectivePct = (x.Total > 0) ? (double)x.EffectiveTotal / x.Total * 100 : 0;
                    });

                    //update the item source
                    icHealOutDetails.ItemsSource = totalHealOut;

                    //calc absorbs
                    int affectedCount = CombatEventFilters.ApplyFilter(currentFight.Events, new CombatLogFilterParameters()
                    {
                        ShowAbilities = true
                    }).Where(x => x.Source.IsThisPlayer && CombatLogHelpers.IsShieldAbility(x.Ability)).Count();

                    //absorb shields that show as effects because source is unknown
                    affectedCount += CombatEventFilters.ApplyFilter(currentFight.Events, new CombatLogFilterParameters()
                    {
                        ShowCharacterEffects = true
                    }).Where(x => x.EffectType.EntityId == CombatLogConstants.EffectTypes.ApplyEffect && CombatLogHelpers.IsShieldEffect(x.EffectName)).Count();

                    // The shield count adds this player's shield-ability events to ApplyEffect
                    // events of shield effects on the character. Those effects are counted
                    // because, per the comment above, their source is unknown. The rate in
                    // brackets is per minute, so 12 shields over a 4-minute fight shows "12 (3)".
                    txtAbsorbCast.Text = affectedCount.ToString("###,###,##0") + " (" + (currentFight.CombatTimeSpan.TotalMinutes > 0 ? affectedCount / currentFight.CombatTimeSpan.TotalMinutes : 0).ToString("#,###,##0.#") + ")";

                    // The absorb count text is written only when this tab is built.
                    break;
                //Damage In Abilities
                case 3:
                    //get all in damage events by source
                    var damageIn = CombatEventFilters.ApplyFilter(currentFight.Events, new CombatLogFilterParameters()
                    {
                        ShowIncomingDamage = true
                    }).GroupBy(x => x.Source.DisplayNameWithOwner).Select(x => new NestedAbilityDisplayItem()
                    {
                        Name = x.Key,
                        UseCount = x.Count(),
                        ShieldCount = x.Count(y => y.Mitigation != null && y.Value > 0),
                        DefenseCount = x.Count(y => y.Mitigation != null && y.Value == 0),
                        Total = x.Sum(y => y.Value),
                        AbsorbedTotal = x.Sum(y => y.AbsorbedValue),
                        DpsIn = currentFight.CombatTimeSpan.TotalSeconds > 0 ? x.Sum(y => y.Value) / currentFight.CombatTimeSpan.TotalSeconds : 0,
                        Abilities = x.GroupBy(y => y.Ability.DisplayName).Select(y => new AbilityDisplayItem()
                        {
                            Name = y.Key,
                            UseCount = y.Count(),
                            ShieldCount = y.Count(z => z.Mitigation != null && z.Mitigation.EntityId == CombatLogConstants.Mitigation.Shield),
                            DefenseCount = y.Count(z => z.Mitigation != null && z.Mitigation.EntityId != CombatLogConstants.Mitigation.Shield),
                            AbsorbedTotal = y.Sum(z => z.AbsorbedValue),
                            Total = y.Sum(z => z.Value),
                            DamageTypes = y.Where(z => z.DamageType != null && z.DamageType.EntityId != 0).GroupBy(z => z.DamageType.EntityId).Select(z => new DamageTypeDisplay()
                            {
                                DamageType = z.First().DamageType,
                                DamageSum = z.Sum(v => v.Value)
                            }).ToList()
                        }).OrderByDescending(y => y.Total).ToList()
                    }).OrderByDescending(x => x.Total).ToList();

                    //calc pct of total, avg and damage type name

                    int internalTotal = 0;
                    // Running sums across all sources and abilities for the four named damage
                    // types and for hit, defense and shield counts. They become the summary
                    // percentages below.
                    int elementalTotal = 0;
                    int kineticTotal = 0;
                    int energyTotal = 0;
                    int countTotal = 0;
                    int defenseCountTotal = 0;
                    int shieldCountTotal = 0;
                    // The fight's own totals are the denominators, not the sum of the grouped
                    // rows.
                    double sumInTotal = currentFight.DamageIn;
                    // Total damage absorbed over the fight, used for the absorb share and
                    // absorb-per-second texts below.
                    int totalAbsorbed = currentFight.AbsorbedIn;
                    // Per source, shield and defense counts use the rule "mitigated with damage"
                    // versus "mitigated with no damage". Per ability, they use "shield mitigation"
                    // versus "any other mitigation". The summary totals below add up the
                    // per-ability counts.
                    damageIn.ForEach(x =>
                    {
                        x.Pct = sumInTotal > 0 ? x.Total / sumInTotal * 100 : 0;
                        x.ShieldPct = (double)x.ShieldCount / x.UseCount * 100;
                        x.DefensePct = (double)x.DefenseCount / x.UseCount * 100;

                        //calc nested percentages
                        x.Abilities.ForEach(y =>
                        {
                            // Each ability's share is of its source's total, not of the whole
                            // fight.
                            y.Pct = x.Total > 0 ? y.Total / (double)x.Total * 100 : 0;
                            y.ShieldPct = (double)y.ShieldCount / y.UseCount * 100;
                            y.DefensePct = (double)y.DefenseCount / y.UseCount * 100;
                            y.Avg = (double)y.Total / y.UseCount;

                            // Same one-type and mixed-type colour rule as the damage-out tab.
                            if (y.DamageTypes.Count == 1)
                            {
                                //one damage type assigned
                                var dt = y.DamageTypes.First();
                                y.DamageColor = DisplayHelpers.GetDamageColor(dt.DamageType);
                                y.DamageTypeName = DisplayHelpers.Capitalize(dt.DamageType.DisplayName);
                            }
                            else if (y.DamageTypes.Count > 1)
                            {
                                //multiple damage types associated, show mixed color and break out calcs
                                y.DamageColor = DisplayHelpers.GrayTransparentBrush;
                                // Mixed types show each named type with its sum. Duplicates and
                                // nameless types are dropped.
                                y.DamageTypeName = string.Join(", ", y.DamageTypes.Where(z => !string.IsNullOrEmpty(z.DamageType.DisplayName)).Select(z => DisplayHelpers.Capitalize(z.DamageType.DisplayName) + ": " + z.DamageSum.ToString("#,###,##0")).Distinct().ToArray());
                            }

                            // Each source's DamageByType map adds up sums by type display name
                            // across that source's abilities. Types with no display name are
                            // skipped for the map but still counted in the switch below.
                            foreach (var dt in y.DamageTypes)
                            {
                                // An existing type entry is increased.
                                if (dt.DamageType.DisplayName != null && x.DamageByType.ContainsKey(dt.DamageType.DisplayName))
                                {
                                    x.DamageByType[dt.DamageType.DisplayName] = x.DamageByType[dt.DamageType.DisplayName] + dt.DamageSum;
                                }
                                else if (dt.DamageType.DisplayName != null)
                                {
                                    // A type seen for the first time gets a new entry.
                                    x.DamageByType.Add(dt.DamageType.DisplayName, dt.DamageSum);
                                }

                                // Only the four named types feed the summary. Any other type id is
                                // left out of them, so the four percentages can add up to less
                                // than 100%.
                                switch (dt.DamageType.EntityId)
                                {
                                    //internal
                                    case CombatLogConstants.DamageTypes.Internal:
                                        internalTotal += dt.DamageSum;
                                        break;
                                    //elemental
                                    case CombatLogConstants.DamageTypes.Elemental:
                                        elementalTotal += dt.DamageSum;
                                        break;
                                    //kinetic
                                    case CombatLogConstants.DamageTypes.Kinetic:
                                        kineticTotal += dt.DamageSum;
                                        break;
                                    //energy
                                    case CombatLogConstants.DamageTypes.Energy:
                                        energyTotal += dt.DamageSum;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Hit, defense and shield counts add up across every ability of every
                            // source.
                            countTotal += y.UseCount;
                            defenseCountTotal += y.DefenseCount;
                            shieldCountTotal += y.ShieldCount;
                        });
                    });

                    //update the ui
                    icDamageInDetails.ItemsSource = damageIn;
                    // Each type's share of the fight's incoming damage. For example, 30,000
                    // kinetic of 120,000 shows 25.0%. Defense and shield shares divide by the
                    // number of hits instead.
                    txtElementalDamageIn.Text = (sumInTotal > 0 ? (double)elementalTotal / sumInTotal : 0).ToString("##0.0%");
                    txtInternalDamageIn.Text = (sumInTotal > 0 ? (double)internalTotal / sumInTotal : 0).ToString("##0.0%");
                    txtEnergyDamageIn.Text = (sumInTotal > 0 ? (double)energyTotal / sumInTotal : 0).ToString("##0.0%");
                    txtKineticDamageIn.Text = (sumInTotal > 0 ? (double)kineticTotal / sumInTotal : 0).ToString("##0.0%");
                    txtDefenseIn.Text = (countTotal > 0 ? (double)defenseCountTotal / countTotal : 0).ToString("##0.0%");
                    txtShieldIn.Text = (countTotal > 0 ? (double)shieldCountTotal / countTotal : 0).ToString("##0.0%");
                    // Absorbed damage as a share of incoming damage, and below it absorbed damage
                    // per second. Both are guarded for zero.
                    txtAbsorbIn.Text = (sumInTotal > 0 ? (double)totalAbsorbed / sumInTotal : 0).ToString("##0.0%");
                    txtAbsorbPerSec.Text = (currentFight.CombatTimeSpan.TotalSeconds > 0 ? totalAbsorbed / currentFight.CombatTimeSpan.TotalSeconds : 0).ToString("#,###,##0");
                    // Tooltips show the raw sums behind each percentage.
                    txtElementalDamageIn.ToolTip = elementalTotal.ToString("###,###,##0");
                    txtInternalDamageIn.ToolTip = internalTotal.ToString("###,###,##0");
                    txtEnergyDamageIn.ToolTip = energyTotal.ToString("###,###,##0");
                    txtKineticDamageIn.ToolTip = kineticTotal.ToString("###,###,##0");
                    txtAbsorbIn.ToolTip = totalAbsorbed.ToString("###,###,##0");
                    break;
                //Heal In Abilities
                case 4:
                    //get all in heal events by source
                    var totalHealIn = CombatEventFilters.ApplyFilter(currentFight.Events, new CombatLogFilterParameters()
                    {
                        ShowIncomingHeals = true
                    }).GroupBy(x => x.Source.DisplayNameWithOwner).Select(x => new NestedAbilityDisplayItem()
                    {
                        Name = x.Key,
                        UseCount = x.Count(),
                        Total = x.Sum(y => y.Value),
                        HpsIn = currentFight.CombatTimeSpan.TotalSeconds > 0 ? x.Sum(y => y.Value) / currentFight.CombatTimeSpan.TotalSeconds : 0,
                        Abilities = x.GroupBy(y => y.Ability.DisplayName).Select(y => new AbilityDisplayItem()
                        {
                            Name = y.Key,
                            UseCount = y.Count(),
                            Total = y.Sum(z => z.Value)
                        }).OrderByDescending(y => y.Total).ToList()                        
                    }).OrderByDescending(x => x.Total).ToList();

                    //calc pct of total, avg
                    double sumHealInTotal = currentFight.HealIn;
                    // Sources share the fight's HealIn, and each ability shares its source's
                    // total, with the same zero guards as the damage-in tab.
                    totalHealIn.ForEach(x =>
                    {
                        x.Pct = sumHealInTotal > 0 ? x.Total / sumHealInTotal * 100 : 0;

                        //calc nested percentages
                        x.Abilities.ForEach(y =>
                        {
                            // Ability share and average healing per use within its source.
                            y.Pct = x.Total > 0 ? y.Total / (double)x.Total * 100 : 0;
                            y.Avg = (double)y.Total / y.UseCount;
                        });
                    });

                    //update the ui
                    icHealInDetails.ItemsSource = totalHealIn;
                    // The healing-in tab has no summary texts, only the grouped list.
                    break;
                case 5:
                    // Threat entries are matched to participants by id. An entry with no matching
                    // participant is dropped, and a participant matching several entries appears
                    // once per entry. Threat per second divides by the fight span, guarded for
                    // zero.
                    var threatData = currentFight.ThreatList.Join(currentFight.Participants, t => t.Key, p => p.UniqueId, (t, p) => new AbilityDisplayItem()
                    {
                        Name = p.DisplayNameWithOwner,
                        Threat = t.Value,
                        Tps = currentFight.CombatTimeSpan.TotalSeconds > 0 ? t.Value / currentFight.CombatTimeSpan.TotalSeconds : 0,
                        Pct = 0
                    }).OrderByDescending(x => x.Threat).ToList();

                    // The denominator is the sum of the joined rows only.
                    double sumThreatTotal = threatData.Sum(x => x.Threat);
                    threatData.ForEach(x =>
                    {
                        x.Pct = x.Threat / sumThreatTotal * 100;
                    });
                    //update the UI
                    icThreatDetails.ItemsSource = threatData;

                    // Healing threat as a total with its per-second rate in brackets. For example,
                    // 60,000 over 120 seconds shows "60,000 (500)".
                    txtHealThreat.Text = currentFight.HealThreat.ToString("###,###,##0") +
                        " (" + (currentFight.CombatTimeSpan.TotalSeconds > 0 ? currentFight.HealThreat / currentFight.CombatTimeSpan.TotalSeconds : 0).ToString("#,###,##0") + ")";
                    break;
                default:
                    break;
            }

            // Whichever tab was built, an open stats pop-out gets the same fight.
            if (btnStats.IsChecked)
            {
                StatPopOut.SetStats(currentFight);
            }
        }

        /// <summary>
        /// Empties every tab's list and resets the damage-in summary, threat and absorb texts to
        /// zero. An open stats pop-out is emptied too. ProcessLogFile uses this when the loaded log
        /// has no fights.
        /// </summary>
        private void ClearFightTabs()
        {
            icDamageOutDetails.ItemsSource = new List<AbilityDisplayItem>();
            icHealOutDetails.ItemsSource = new List<AbilityDisplayItem>();
            icDamageInDetails.ItemsSource = new List<NestedAbilityDisplayItem>();
            icHealInDetails.ItemsSource = new List<NestedAbilityDisplayItem>();
            icThreatDetails.ItemsSource = new List<AbilityDisplayItem>();

            // Keeps an open stats pop-out in step with the cleared tabs.
            if (btnStats.IsChecked)
            {
                StatPopOut.SetStats(null);
            }

            //clear incomming breakout
            txtElementalDamageIn.Text = "0%";
            // Percentages return to "0%" and their tooltips are removed.
            txtInternalDamageIn.Text = "0%";
            txtEnergyDamageIn.Text = "0%";
            txtKineticDamageIn.Text = "0%";
            txtDefenseIn.Text = "0%";
            txtShieldIn.Text = "0%";
            txtElementalDamageIn.ToolTip = null;
            txtInternalDamageIn.ToolTip = null;
            txtEnergyDamageIn.ToolTip = null;
            txtKineticDamageIn.ToolTip = null;
            // Totals with rates return to "0 (0)".
            txtHealThreat.Text = "0 (0)";
            txtAbsorbCast.Text = "0 (0)";
        }

        /// <summary>
        /// Refreshes the combat log view. An empty list with clearPrevious clears it. Otherwise the
        /// events pass the event filter, are rendered as text relative to the log's character, and
        /// pass the filter again as text, which is where the keyword applies. The result then
        /// either replaces the view or is appended.
        /// </summary>
        private void BindCombatLog(List<CombatLogEvent> newEvents, bool clearPrevious)
        {
            if (clearPrevious && newEvents.Count == 0)
            {
                MyCombatLogControl.ClearContent();
            }
            else
            {
                //apply all filtering methods to the combat log
                var filteredEvents = CombatEventFilters.ApplyFilter(newEvents, LogFilterParameters);
                //copy to display lines and filter the text
                var filteredText = CombatEventFilters.ApplyFilter(filteredEvents.Select(x => x.ToString(Log.CharacterName, true)), LogFilterParameters);
                // Materialized once so the control receives a plain array.
                var filteredLines = filteredText.ToArray();
                
                //update the display component
                if (clearPrevious)
                {
                    // Replace: used for a new fight, a fight switch or a filter change.
                    MyCombatLogControl.SetLogContent(filteredLines);
                }
                else
                {
                    // Append: used by ticks that add lines to the same fight, so earlier lines
                    // stay in place.
                    MyCombatLogControl.AppendLogContent(filteredLines);
                }
            }
        }

        /// <summary>
        /// Rebuilds the fight list from Log.Fights. The previous selection is read before the
        /// ItemsSource is replaced. If retaining is asked and there was a selection, that fight is
        /// selected again. Otherwise a given new value is selected, and with neither, nothing is
        /// set here. Selection goes through SetFightDropDownValue, which does not raise the
        /// selection handler.
        /// </summary>
        private void BindFightList(bool retainSelection, int? newSelectedValue, bool isArchive)
        {
            //cache the ddlfight index
            int? prevIndex = (int?)ddlFights.SelectedValue;

            //bind the fights drop down
            var fights = Log.Fights.Select(x => new FightDisplayItem(x.Key, x.Value, isArchive)).ToList();
            // The isArchive flag is passed to each FightDisplayItem.
            ddlFights.ItemsSource = fights;
            // FightIndex is the selected value, which the handlers convert with Convert.ToInt32.
            ddlFights.SelectedValuePath = "FightIndex";

            //refresh the drop down
            if (retainSelection && prevIndex.HasValue)
            {
                //show it where it was at
                SetFightDropDownValue(prevIndex.Value);
            }
            else if (newSelectedValue.HasValue)
            {
                //show new position
                SetFightDropDownValue(newSelectedValue.Value);
            }
        }

        /// <summary>
        /// Starts the log file watching engine
        /// </summary>
        private void StartWatching()
        {
            //set flag
            IsWatching = true;
            //create engine and clear old if need be
            ProcessLogFile(false);
            //start monitoring
            LogReader.StartWatchingFile();
            // Both watchers start only after ProcessLogFile has created the reader and loaded the
            // existing content. The folder watcher is what reports new log files to
            // NewLogCreatedHandler.
            LogReader.StartWatchingFolder();
        }

        /// <summary>
        /// Stops the log file watching engine
        /// </summary>
        private void StopWatching()
        {
            //reset flag
            IsWatching = false;
            
            // The reader is null until the first file has been processed, for example when closing
            // without having loaded a log.
            if (LogReader != null)
            {
                //stop the watching process but keep cache
                LogReader.StopWatchingFile();
                LogReader.StopWatchingFolder();
                // The comment above says cached content is kept. ProcessLogFile still builds a new
                // CombatLog on the next start.
                LogReader.StopReading();
            }

            //archive the current fight's raid data
            if (IsArchiveEnabled && IsRaidPolling && Log != null && Log.LastFightIndex > 0)
            {
                // Archives the last fight's raid data when watching stops. LogUpdatedHandler
                // archives earlier fights at the moment the next fight starts.
                var currentFight = Log.Fights[Log.LastFightIndex];
                if (currentFight.RaidDetails.Count > 0)
                {
                    // Same archive key as the tick handler: log file name plus fight index.
                    RaidData.ArchiveRaidData(Log.FileName, new RaidData()
                    {
                        FightIndex = Log.LastFightIndex,
                        RaidDetails = currentFight.RaidDetails
                    });
                }
            }
        }

        /// <summary>
        /// Selects a fight without raising ddlFights_SelectionChanged, so the caller decides what
        /// to rebind. It then recomputes IsLastFightSelected, treating a null selection as index 0.
        /// An empty list counts as the last fight being selected, so ticks keep refreshing.
        /// </summary>
        private void SetFightDropDownValue(int fightIndex)
        {
            if (ddlFights.HasItems)
            {
                //set drop down to last fight
                ddlFights.SelectionChanged -= ddlFights_SelectionChanged;
                // The handler is detached only around this assignment.
                ddlFights.SelectedValue = fightIndex;
                ddlFights.SelectionChanged += ddlFights_SelectionChanged;

                //check if last fight is selected to auto refresh
                int maxFightIndex = (ddlFights.Items.Cast<FightDisplayItem>().Select(x => x.FightIndex)).Max();
                // Convert.ToInt32 is applied only to a non-null value. Null counts as 0.
                int selectedFightIndex = ddlFights.SelectedValue != null ? Convert.ToInt32(ddlFights.SelectedValue) : 0;
                IsLastFightSelected = selectedFightIndex == maxFightIndex;
            }
            else
            {
                // An empty list counts as the last fight being selected.
                IsLastFightSelected = true;
            }
        }

        /// <summary>
        /// Restores the saved report sort. An empty name or one that matches no ComboBoxItem name
        /// falls back to "cbiDamageDone", and a setter exception falls back to it too. The
        /// selection handler is detached meanwhile, so loading settings does not rebind reports or
        /// save settings.
        /// </summary>
        private void SetRaidReportTypeDropDownValue(string selectedName)
        {
            if (ddlRaidReportType.HasItems)
            {
                //set drop down to the saved report type
                ddlRaidReportType.SelectionChanged -= ddlRaidReportType_SelectionChanged;
                // No saved sort key: use the default.
                if (string.IsNullOrEmpty(selectedName))
                {
                    // The default is the damage-done sort item.
                    ddlRaidReportType.SelectedValue = "cbiDamageDone";
                }
                else if (!ddlRaidReportType.Items.OfType<ComboBoxItem>().Any(x => x.Name == selectedName))
                {
                    //set default since selected key doesn't exist
                    ddlRaidReportType.SelectedValue = "cbiDamageDone";
                }
                else
                {
                    // A name that matches still goes through a try, so a failed assignment falls
                    // back to the default.
                    try
                    {
                        //set key has it exists
                        ddlRaidReportType.SelectedValue = selectedName;
                    }
                    catch
                    {
                        //failed to find in list, so set default
                        ddlRaidReportType.SelectedValue = "cbiDamageDone";
                    }
                }
                // Reattached after the default or saved value has been set.
                ddlRaidReportType.SelectionChanged += ddlRaidReportType_SelectionChanged;
            }
        }

        /// <summary>
        /// Inits the reader object
        /// </summary>
        private void InitializeLogReader(string fileName, string folderPath, bool forceClear)
        {
            // Keeps the current reader only when its folder and file both match and no clear is
            // forced. Any other case disposes it and builds a new one with the three handlers, so
            // an old reader never raises events for a stale path.
            if (LogReader != null)
            {
                // A mismatch in folder or file, or a forced clear, discards the reader.
                if (LogReader.FolderPath != folderPath || LogReader.FileName != fileName || forceClear)
                {
                    //reset reader object
                    LogReader.Dispose();
                    // Nulled so the block below creates the replacement.
                    LogReader = null;
                }
            }

            if (LogReader == null)
            {
                //init reader
                LogReader = new RealTimeLogReader(fileName, folderPath,
                    new EventHandler<OnLogUpdatedEventArgs>(LogUpdatedHandler),
                    new EventHandler<OnNewLogCreatedEventArgs>(NewLogCreatedHandler),
                    new EventHandler<ErrorEventArgs>(LogReaderError));

                // Makes the reader raise LogUpdatedHandler even when no lines were added. The
                // no-data fight ending and the raid heartbeat both rely on those empty ticks.
                LogReader.TickWhenLogIsNotUpdated = true;
                // The service may change it later through the heartbeat.
                LogReader.PollMilliseconds = PollingRate;
            }
        }

        /// <summary>
        /// Restores default settings. With resetGroups false, the in-memory RaidGroups list
        /// survives the reset and is saved again. With true, LoadSettings leaves an empty group
        /// list. Both paths rebuild the group and recent-file menus.
        /// </summary>
        public void ResetSettings(bool resetGroups)
        {
            if (!resetGroups)
            {
                //save groups in state
                var raidGroups = RaidGroups;
                //resave groups
                Settings.Default.Reset();
                // After the reset LastUsedRaidKey is empty, so LoadSettings clears the current
                // group and loads an empty group list.
                LoadSettings();
                // The saved list is put back after LoadSettings replaced it, and the save below
                // writes it out again.
                RaidGroups = raidGroups;
                SaveSettings();
            }
            else
            {
                //reset
                Settings.Default.Reset();
                // Groups are discarded along with every other setting.
                LoadSettings();
            }

            //reset the raid reports
            BindRaidGroups();
            // Both menus are rebuilt from the reloaded lists.
            BindRecentFiles();
        }

        /// <summary>
        /// Copies window geometry, pop-out geometry and opacity, the current group name, flags,
        /// serialized raid groups and recent files into Settings.Default, then saves. The report
        /// sort key is written only when the selected value is a string, so a null or non-string
        /// selection keeps the previous key.
        /// </summary>
        public void SaveSettings()
        {
            // The log folder is saved even when it came from the default path.
            Settings.Default.CombatLogFolder = LogFolderPath;
            Settings.Default.MainWindowHeight = Height;
            Settings.Default.MainWindowWidth = Width;
            Settings.Default.MainWindowTop = Top;
            Settings.Default.MainWindowLeft = Left;
            Settings.Default.StatPopOutWidth = StatPopOut.Width;
            Settings.Default.StatPopOutTop = StatPopOut.Top;
            Settings.Default.StatPopOutLeft = StatPopOut.Left;
            Settings.Default.StatPopOutOpacity = StatPopOut.GetBackgroundOpacity();
            Settings.Default.RaidDpsPopOutWidth = RaidDpsPopOut.Width;
            Settings.Default.RaidDpsPopOutTop = RaidDpsPopOut.Top;
            Settings.Default.RaidDpsPopOutLeft = RaidDpsPopOut.Left;
            Settings.Default.RaidDpsPopOutOpacity = RaidDpsPopOut.GetBackgroundOpacity();
            Settings.Default.RaidHpsPopOutWidth = RaidHpsPopOut.Width;
            Settings.Default.RaidHpsPopOutTop = RaidHpsPopOut.Top;
            Settings.Default.RaidHpsPopOutLeft = RaidHpsPopOut.Left;
            Settings.Default.RaidHpsPopOutOpacity = RaidHpsPopOut.GetBackgroundOpacity();
            Settings.Default.RaidTpsPopOutWidth = RaidTpsPopOut.Width;
            Settings.Default.RaidTpsPopOutTop = RaidTpsPopOut.Top;
            Settings.Default.RaidTpsPopOutLeft = RaidTpsPopOut.Left;
            Settings.Default.RaidTpsPopOutOpacity = RaidTpsPopOut.GetBackgroundOpacity();
            Settings.Default.PvpStatsPopOutWidth = PvpStatsPopOut.Width;
            Settings.Default.PvpStatsPopOutTop = PvpStatsPopOut.Top;
            Settings.Default.PvpStatsPopOutLeft = PvpStatsPopOut.Left;
            Settings.Default.PvpStatsPopOutOpacity = PvpStatsPopOut.GetBackgroundOpacity();
            // The group is saved by name. LoadSettings matches it back case-insensitively.
            Settings.Default.LastUsedRaidKey = CurrentRaidGroup.Name;
            Settings.Default.MainTopMost = this.Topmost;
            Settings.Default.IsStreamMode = IsStreamMode;
            Settings.Default.MainOpacity = Opacity;
            // Lists are stored as serialized strings, and LoadSettings deserializes them again.
            Settings.Default.RaidGroups = Serializer.Serialize<List<RaidGroup>>(RaidGroups);
            Settings.Default.RecentFiles = Serializer.Serialize<List<String>>(RecentFiles);

            // A null or non-string selection leaves the previous sort key in place.
            if (ddlRaidReportType.SelectedValue != null && ddlRaidReportType.SelectedValue is string)
            {
                Settings.Default.RaidDetailsSortKey = (string)ddlRaidReportType.SelectedValue;
            }
            // One Save covers every value above.
            Settings.Default.Save();
        }

        /// <summary>
        /// Applies Settings.Default to this window and the pop-outs. Unreadable groups or recent
        /// files keep the current in-memory lists, which are written back so the next save is
        /// readable. A last-used group that no longer exists has its name cleared. Any such repair
        /// triggers a save.
        /// </summary>
        public void LoadSettings()
        {
            //check the combat log folder
            if (!string.IsNullOrEmpty(Settings.Default.CombatLogFolder))
            {
                // A stored folder wins. Otherwise the default is built below.
                LogFolderPath = Settings.Default.CombatLogFolder;
            }
            else
            {
                // The default log folder is the constant relative path under the user's Personal
                // (Documents) folder.
                LogFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DefaultLogPath);
            }

            //load the size and positions of windows
            this.Height = Settings.Default.MainWindowHeight;
            this.Width = Settings.Default.MainWindowWidth;
            this.Top = Settings.Default.MainWindowTop;
            this.Left = Settings.Default.MainWindowLeft;
            // Read here, and the constructor applies it afterwards.
            this.IsStreamMode = Settings.Default.IsStreamMode;
            
            // Each pop-out gets its saved width, position and background opacity. Height is not
            // restored.
            StatPopOut.Width = Settings.Default.StatPopOutWidth;
            StatPopOut.Top = Settings.Default.StatPopOutTop;
            StatPopOut.Left = Settings.Default.StatPopOutLeft;
            StatPopOut.SetBackgroundOpacity(Settings.Default.StatPopOutOpacity);
            RaidDpsPopOut.Width = Settings.Default.RaidDpsPopOutWidth;
            RaidDpsPopOut.Top = Settings.Default.RaidDpsPopOutTop;
            RaidDpsPopOut.Left = Settings.Default.RaidDpsPopOutLeft;
            RaidDpsPopOut.SetBackgroundOpacity(Settings.Default.RaidDpsPopOutOpacity);
            RaidHpsPopOut.Width = Settings.Default.RaidHpsPopOutWidth;
            RaidHpsPopOut.Top = Settings.Default.RaidHpsPopOutTop;
            RaidHpsPopOut.Left = Settings.Default.RaidHpsPopOutLeft;
            RaidHpsPopOut.SetBackgroundOpacity(Settings.Default.RaidHpsPopOutOpacity);

            RaidTpsPopOut.Width = Settings.Default.RaidTpsPopOutWidth;
            RaidTpsPopOut.Top = Settings.Default.RaidTpsPopOutTop;
            RaidTpsPopOut.Left = Settings.Default.RaidTpsPopOutLeft;
            RaidTpsPopOut.SetBackgroundOpacity(Settings.Default.RaidTpsPopOutOpacity);

            PvpStatsPopOut.Width = Settings.Default.PvpStatsPopOutWidth;
            PvpStatsPopOut.Top = Settings.Default.PvpStatsPopOutTop;
            PvpStatsPopOut.Left = Settings.Default.PvpStatsPopOutLeft;
            PvpStatsPopOut.SetBackgroundOpacity(Settings.Default.PvpStatsPopOutOpacity);

            //raid settings
            SetRaidReportTypeDropDownValue(Settings.Default.RaidDetailsSortKey);

            //load other settings
            this.Topmost = Settings.Default.MainTopMost;
            // Opacity is floored at 0.1, so a stored 0.05 becomes 0.1. The corrected value is
            // written into Settings.Default too.
            if (Settings.Default.MainOpacity < .1)
            {
                Settings.Default.MainOpacity = .1;
            }
            this.Opacity = Settings.Default.MainOpacity;

            //load raid groups and recents and signal for resave
            bool needsResave = false;
            if (!string.IsNullOrEmpty(Settings.Default.RaidGroups))
            {
                try
                {
                    // On failure the catch stores the serialization of the current list instead,
                    // which keeps later loads from failing the same way.
                    RaidGroups = Serializer.Deserialize<List<RaidGroup>>(Settings.Default.RaidGroups, false);
                }
                catch
                {
                    Settings.Default.RaidGroups = Serializer.Serialize<List<RaidGroup>>(RaidGroups);
                    needsResave = true;
                }
            }
            else
            {
                // No stored groups gives an empty list, never null, so BindRaidGroups can
                // enumerate it.
                RaidGroups = new List<RaidGroup>();
            }

            if (!string.IsNullOrEmpty(Settings.Default.LastUsedRaidKey))
            {
                // Matched ignoring case, as in btnRaidGroup_Clicked.
                var raidGroup = RaidGroups.FirstOrDefault(x => string.Compare(x.Name, Settings.Default.LastUsedRaidKey, true) == 0);
                if (raidGroup != null)
                {
                    CurrentRaidGroup = raidGroup;
                }
                else
                {
                    // A key naming a removed group is cleared and saved.
                    Settings.Default.LastUsedRaidKey = null;
                    needsResave = true;
                }
            }
            else
            {
                // No stored key means no current group.
                CurrentRaidGroup = new RaidGroup();
            }

            if (!string.IsNullOrEmpty(Settings.Default.RecentFiles))
            {
                try
                {
                    // An empty stored string leaves RecentFiles as it was.
                    RecentFiles = Serializer.Deserialize<List<String>>(Settings.Default.RecentFiles, false);
                }
                catch
                {
                    // Unreadable recent files are replaced by the current list.
                    Settings.Default.RecentFiles = Serializer.Serialize<List<String>>(RecentFiles);
                    needsResave = true;
                }
            }

            if (needsResave)
            {
                // Saved once, and only when something was repaired above.
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Rebuilds the group menu. There is one checkable item per group, checked when its name
        /// equals the current group's ignoring case, then a separator when any groups exist, and
        /// always a final "Manage" item. StaysOpenOnClick lets the user see the check move before
        /// the menu closes.
        /// </summary>
        public void BindRaidGroups()
        {
            // Old items are removed first, so repeated calls do not duplicate entries.
            menuRaidGroups.Items.Clear();
            // Names are compared ignoring case. An empty current name checks nothing.
            var raidGroups = RaidGroups.Select(x => new {Name = x.Name, IsChecked = string.Compare(x.Name, CurrentRaidGroup.Name, true) == 0}).ToList();
            foreach (var item in raidGroups)
            {
                var rg = new MenuItem() { IsChecked = item.IsChecked, Header = item.Name, StaysOpenOnClick = true };
                // Every group item uses the same click handler, which reads the item's header to
                // find the group.
                rg.Click += new RoutedEventHandler(btnRaidGroup_Clicked);
                menuRaidGroups.Items.Add(rg);
            }

            if (raidGroups.Count > 0)
            {
                // The separator is added only when groups exist.
                menuRaidGroups.Items.Add(new Separator());
            }

            // The "Manage" item always comes last and opens the group manager.
            var mg = new MenuItem() { Header = "Manage" };
            mg.Click += new RoutedEventHandler(btnManageGroups_Click);
            menuRaidGroups.Items.Add(mg);
        }

        /// <summary>
        /// Rebuilds the recent-logs menu newest first, because RecentFiles is stored oldest first.
        /// Each item's header is the file name when the date parsed from the name is today, or else
        /// that date formatted. The full path goes in the ToolTip, which btnRecentFile_Clicked
        /// reads. An empty list disables the menu.
        /// </summary>
        public void BindRecentFiles()
        {
            this.btnRecentLogs.Items.Clear();
            if (RecentFiles.Count > 0)
            {
                this.btnRecentLogs.IsEnabled = true;
                // The LINQ Reverse builds a reversed sequence and leaves RecentFiles in its stored
                // order.
                var recents = RecentFiles.Reverse<string>();
                foreach (string fileName in recents)
                {
                    var filePath = Path.GetFileName(fileName);
                    var fileDate = Parser.ParseDateFromFileName(filePath, true);
                    // Only files dated today keep their file name as the header.
                    if (fileDate.Date != DateTime.Today)
                    {
                        filePath = fileDate.ToString("dddd, MMM. d h:mm tt");
                    }
                    // The ToolTip carries the full path for the click handler.
                    var mnuItem = new MenuItem() { Header = filePath, ToolTip = fileName };
                    mnuItem.Click += new RoutedEventHandler(btnRecentFile_Clicked);
                    this.btnRecentLogs.Items.Add(mnuItem);
                }
            }
            else
            {
                // Nothing to show, so the menu is disabled.
                this.btnRecentLogs.IsEnabled = false;
            }
        }

        /// <summary>
        /// Syncs combat stats with raid service
        /// </summary>
        /// <param name="syncData"></param>
        private void SendRaidServerHeartBeat(CombatDetails currentFight, bool syncData, ref int requestedPollRate)
        {
            // A null fight is treated as an empty one, so every stat goes out as zero.
            if (currentFight == null)
            {
                currentFight = new CombatDetails();
            }

            // Every request carries the character name, so without it nothing is sent. The
            // exception reaches the caller's catch.
            if (string.IsNullOrEmpty(Log.CharacterName))
            {
                // The message is meant for the user, so it is worded for display.
                throw new Exception("You must be logged in to a character to connect to a raid group");
            }

            //prepare to call server
            var sync = new ParsecRaidParameters()
            {
                RaidGroup = CurrentRaidGroup.Name,
                RaidPassword = CurrentRaidGroup.Password,
                Statistics = new ParsecRaidUser()
                {
                    CharacterName = Log.CharacterName,
                    RaidUserId = Log.RaidUserId,
                    DamageOut = syncData ? currentFight.DamageOut : 0,
                    DamageIn = syncData ? currentFight.DamageIn : 0,
                    HealOut = syncData ? currentFight.HealOut : 0,
                    HealIn = syncData ? currentFight.HealIn : 0,
                    Threat = syncData ? currentFight.Threat : 0,
                    EffectiveHealOut = syncData ? currentFight.EffectiveHealOut : 0,
                    CombatTicks = syncData ? currentFight.CombatTimeSpan.Ticks : 0,
                    CombatStart = currentFight.StartCombat.ToUniversalTime(),
                    CombatEnd = currentFight.EndCombat.HasValue ? currentFight.EndCombat.Value.ToUniversalTime() : currentFight.EndCombat,
                    RaidEncounterId = syncData ? currentFight.RaidEncounterId : 0
                }
            };

            //get iterations
            var sw = DateTime.UtcNow;
            //sync stats with the raid server
            var result = syncData ? RaidService.SyncRaidStats(sync) : RaidService.GetRaidStats(sync);
            //get ms
            var ms = DateTime.UtcNow.Subtract(sw);

            // Keeps the last nine times and appends the new one, so at most ten remain. With ten
            // entries, Skip(1) leaves nine and the add makes ten again. With fewer than nine, the
            // negative skip keeps them all.
            LastTenSyncs = LastTenSyncs.Skip(LastTenSyncs.Count - 9).ToList();
            // Milliseconds measured from UtcNow before and after the call.
            LastTenSyncs.Add(Convert.ToInt32(ms.TotalMilliseconds));
            // The average of the kept times is shown, and the tooltip lists each one.
            txtSyncMs.Text = "Ping " + Convert.ToInt32(LastTenSyncs.Average()).ToString() + " ms";
            txtSyncMs.ToolTip = string.Join("\r\n", LastTenSyncs.Select(x => x.ToString() + " ms").ToArray());

            //record last sync
            if (syncData)
            {
                // Only a stats sync moves the inactivity timer.
                LastCombatRaidSync = DateTime.UtcNow;
            }
            // Updated even when the reply carries an error message, so a failing service is
            // retried only every 30 seconds once the earlier branches are closed.
            LastRaidSyncDate = DateTime.UtcNow;

            //check for errors
            if (string.IsNullOrEmpty(result.ErrorMessage))
            {
                //get polling rate update from server
                requestedPollRate = result.MinimumPollingRate;
                
                //detect a heart beat with no news so we don't
                //get stuck out of combat mode
                if (!result.LastUpdated.HasValue || result.LastUpdated != RaidLastUpdatedDate)
                {
                    // A null or changed LastUpdated resets the counter and stores the value. Each
                    // equal value adds one, and two equal replies in a row close the second sync
                    // branch in LogUpdatedHandler.
                    ConsecutiveRaidHeartBeatWithNoUpdate = 0;
                    RaidLastUpdatedDate = result.LastUpdated;
                }
                else
                {
                    // Counts a reply whose LastUpdated equals the stored one.
                    ConsecutiveRaidHeartBeatWithNoUpdate++;
                }

                // Once a fight has sent stats, its raid details keep updating from later
                // stats-less polls too. Users without a LastCombatUpdate are left out, because per
                // the comment below those rows are empty.
                if (syncData || currentFight.DataHasBeenSynced)
                {
                    //flag the data as active, no matter what sync says
                    currentFight.DataHasBeenSynced = true;

                    //save off raid details
                    //get the current users
                    currentFight.RaidDetails = result.Users.Where(x => x.LastCombatUpdate.HasValue) //empty records are bogus since they're created out of combat by poling syncs
                        .Select(x => new CombatStatistics() 
                        { 
                            CharacterName = x.CharacterName, 
                            DamageIn = x.DamageIn, 
                            DamageOut = x.DamageOut,
                            HealIn = x.HealIn, HealOut = x.HealOut, EffectiveHealOut = x.EffectiveHealOut,
                            Threat = x.Threat, 
                            CombatTicks = x.CombatTicks,
                            CombatTimeSpan = new TimeSpan(x.CombatTicks), 
                            StartCombat = x.CombatStart.HasValue ? x.CombatStart.Value : DateTime.MinValue,
                            EndCombat = x.CombatEnd,
                            RaidEncounterId = x.RaidEncounterId
                        }).ToList();
                }

                //resync character name to user
                var player = result.Users.FirstOrDefault(x => x.CharacterName == Log.CharacterName);
                // Matched by exact, case-sensitive name. The user id from the service is stored on
                // the log and sent with later requests.
                if (player != null)
                {
                    // Stored on the log, so a new CombatLog starts without it until the next
                    // reply.
                    Log.RaidUserId = player.RaidUserId;
                }

                //get the updated connected players
                ConnectedRaiders = result.Users.Where(x => x.IsConnected)
                    .Select(x => x.CharacterName).OrderBy(x => x).ToList();
            }
            else
            {
                // An error message becomes an exception, after the timing and sync dates above
                // have already been recorded.
                throw new Exception(result.ErrorMessage);
            }
        }

        /// <summary>
        /// Sends a disconnect for the given character to the current group's service. It clears the
        /// user id and the raiders list before checking the reply, so an error still leaves them
        /// cleared but throws before the raiders line is hidden. An empty name skips the service
        /// call and only hides the line.
        /// </summary>
        private void DisconnectFromRaid(string characterName)
        {
            if (!string.IsNullOrEmpty(characterName))
            {
                //prepare to call server
                var sync = new ParsecRaidParameters()
                {
                    RaidGroup = CurrentRaidGroup.Name,
                    RaidPassword = CurrentRaidGroup.Password,
                    Statistics = new ParsecRaidUser()
                    {
                        CharacterName = characterName
                    }
                };

                // Only the group, password and character name are sent.
                var result = RaidService.Disconnect(sync);

                // Cleared before the reply is checked, so local state is reset whatever the
                // service answers.
                Log.RaidUserId = 0;
                ConnectedRaiders.Clear();
                if (!string.IsNullOrEmpty(result.ErrorMessage))
                {
                    // The reply's error text is thrown for the caller's handler to show.
                    throw new Exception(result.ErrorMessage);
                }
            }

            //make sure connected raiders are hidden or clear
            BindConnectedRaiders(true);
        }

        /// <summary>
        /// Builds the raid report from the stats stored on a fight by the last heartbeat. Null
        /// clears the list and all three raid pop-outs. Every per-second value is guarded for a
        /// zero span. For example, 360,000 damage over 120 seconds gives 3,000 DPS. Rows are sorted
        /// by the selected report item, and with none selected they keep the service's order.
        /// </summary>
        private void BindRaidDetails(CombatDetails currentFight)
        {
            //bind values of connected users
            if (currentFight == null)
            {
                //clear the ui
                icRaidDetails.ItemsSource = new List<RaidDisplayItem>();
                // The three raid pop-outs are cleared whether or not they are open.
                RaidDpsPopOut.BindData(null);
                RaidHpsPopOut.BindData(null);
                RaidTpsPopOut.BindData(null);
            }
            else
            {
                // Projection is deferred until the ToList below, so the chosen sort applies before
                // any row is built.
                var statsData = currentFight.RaidDetails.Select(x => new RaidDisplayItem()
                    {
                        Name = x.CharacterName,
                        DamageOut = x.DamageOut,
                        DamageIn = x.DamageIn,
                        HealIn = x.HealIn,
                        HealOut = x.HealOut,
                        EffectiveHealOut = x.EffectiveHealOut,
                        Threat = x.Threat,
                        FightSeconds = x.CombatTimeSpan.TotalSeconds,
                        DpsIn = x.CombatTimeSpan.TotalSeconds > 0 ? (double)x.DamageIn / x.CombatTimeSpan.TotalSeconds : 0,
                        DpsOut = x.CombatTimeSpan.TotalSeconds > 0 ? (double)x.DamageOut / x.CombatTimeSpan.TotalSeconds : 0,
                        HpsIn = x.CombatTimeSpan.TotalSeconds > 0 ? (double)x.HealIn / x.CombatTimeSpan.TotalSeconds : 0,
                        HpsOut = x.CombatTimeSpan.TotalSeconds > 0 ? (double)x.HealOut / x.CombatTimeSpan.TotalSeconds : 0,
                        EhpsOut = x.CombatTimeSpan.TotalSeconds > 0 ? (double)x.EffectiveHealOut / x.CombatTimeSpan.TotalSeconds : 0,                        
                        Tps = x.CombatTimeSpan.TotalSeconds > 0 ? (double)x.Threat / x.CombatTimeSpan.TotalSeconds : 0,
                        EffectivePct = x.HealOut > 0 ? (double)x.EffectiveHealOut / x.HealOut * 100 : 0
                    });

                // Each report item in the drop-down maps to one sort column, always descending.
                if (cbiDamageDone.IsSelected)
                {
                    statsData = statsData.OrderByDescending(x => x.DamageOut);
                }
                else if (cbiDamageIn.IsSelected)
                {
                    statsData = statsData.OrderByDescending(x => x.DamageIn);
                }
                else if (cbiHealsDone.IsSelected)
                {
                    statsData = statsData.OrderByDescending(x => x.HealOut);
                }
                else if (cbiEffectiveOut.IsSelected)
                {
                    statsData = statsData.OrderByDescending(x => x.EffectiveHealOut);
                }
                else if (cbiThreat.IsSelected)
                {
                    statsData = statsData.OrderByDescending(x => x.Threat);
                }


                // Materialized once, so the list and every open pop-out share the same rows.
                var stats = statsData.ToList();
                
                
                //update the ui
                icRaidDetails.ItemsSource = stats;

                //update the dps out popup
                if (btnRaidDps.IsChecked)
                {
                    // Pop-outs are updated only while their toggle is on. Closed ones are filled
                    // when reopened.
                    RaidDpsPopOut.BindData(stats);
                }
                if (btnRaidHps.IsChecked)
                {
                    RaidHpsPopOut.BindData(stats);
                }
                if (btnRaidTps.IsChecked)
                {
                    RaidTpsPopOut.BindData(stats);
                }
            }
        }

        /// <summary>
        /// True hides the raiders line and clears its text. False shows the current
        /// ConnectedRaiders joined with commas. Callers pass true while an older fight is shown or
        /// after disconnecting.
        /// </summary>
        public void BindConnectedRaiders(bool clearRaiders)
        {
            if (!clearRaiders)
            {
                txtRaidGroupRaiders.Visibility = Visibility.Visible;
                // An empty ConnectedRaiders list shows an empty but visible line.
                txtRaidGroupRaiders.Text = string.Join(", ", ConnectedRaiders.ToArray());
            }
            else
            {
                txtRaidGroupRaiders.Visibility = Visibility.Collapsed;
                txtRaidGroupRaiders.Text = null;
            }
        }

        /// <summary>
        /// Central error reporting. A user message, with the exception text appended when there is
        /// one, replaces any open message window. Modal messages block in ShowDialog, while
        /// non-modal ones disable this window and return. A log message is written with or without
        /// the exception. If reporting itself fails, the failure is logged and a plain message box
        /// shows the log text.
        /// </summary>
        public void HandleError(string errorMessage, string logMessage, Exception ex, bool modalize)
        {
            try
            {
                //show the message
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    if (ex != null)
                    {
                        // The exception message is added on a new line below the user message.
                        errorMessage = errorMessage + Environment.NewLine + ex.Message;
                    }
                    
                    //close old window, wasn't closing correctlyz
                    if (MyMessageWindow != null)
                    {
                        // The previous message window is closed first, so there is never more than
                        // one.
                        MyMessageWindow.Close();
                    }

                    MyMessageWindow = new MessageWindow(errorMessage, true, false, false);
                    MyMessageWindow.ShowActivated = false;
                    // ShowActivated false keeps focus where it was, and Owner ties the message to
                    // this window.
                    MyMessageWindow.Owner = this;

                    //show the message
                    if (modalize)
                    {
                        //show over top
                        MyMessageWindow.ShowDialog();
                    }
                    else
                    {
                        //dim background
                        this.IsEnabled = false;
                        //show it
                        MyMessageWindow.Show();
                    }
                }

                //log it if message supplied
                if (!string.IsNullOrEmpty(logMessage))
                {
                    // The log entry includes the exception only when one was passed.
                    if (ex == null)
                    {
                        Logger.WriteError(logMessage);
                    }
                    else
                    {
                        Logger.WriteError(logMessage, ex);
                    }
                    
                }
            }
            catch (Exception criticalEx)
            {
                //show in log
                Logger.WriteError("Critical Error on Exception", criticalEx);

                //try to show a plain message box
                MessageBox.Show(logMessage);
            }
        }

        /// <summary>
        /// Moves or adds a path as the newest recent file and keeps five at most. An equal string
        /// is removed first, then only the last four are kept and the path is appended. For
        /// example, A,B,C,D,E plus F becomes B,C,D,E,F, and re-adding C to A,B,C,D,E gives
        /// A,B,D,E,C. Matching is by exact string, so the same file written with different casing
        /// counts twice.
        /// </summary>
        private void AddRecentFile(string filePath)
        {
            // Removing the old copy first means a reopened file moves to the end instead of
            // appearing twice.
            RecentFiles.Remove(filePath);
            int tookAway = 0;
            if (RecentFiles.Count > 4)
            {
                tookAway = RecentFiles.Count - 4;
            }
            RecentFiles = RecentFiles.Skip(tookAway).Take(4).ToList();
            RecentFiles.Add(filePath);
        }

        /// <summary>
        /// Shows the release notes modally over this window. Window_Loaded calls it once per
        /// version.
        /// </summary>
        public void ShowNotes()
        {
            //show the notes dialog
            var relNotes = new ReleaseNotes() { Owner = this };
            relNotes.ShowDialog();
        }
    }
}
