/*
 * Builds the sensor views, wires their events, then connects to the service through the
 * data-collection wrapper. If that fails, it shows the console messages gathered meanwhile and
 * stops before the settings pages, burger menu and timer exist. After a good start it sets the UI
 * culture from the advanced settings and builds the settings pages. It then starts a half-second
 * timer that pulls queued sensor rows into their tables and repaints the panels. ShowView switches
 * views by showing one and hiding the rest. The burger menu's width doubles as the flag telling
 * whether a settings page is open.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>
    /// The program's main window. It connects to the service, then shows one view at a time: the
    /// dashboard, a sensor's details, the event log, the settings pages behind the burger menu or,
    /// in a small borderless window, the mini view.
    /// </summary>
    public class MainHub : Form
    {
        /// <summary>
        /// Closed width of the burger menu. The burger click and CloseSettings compare Width with
        /// it to decide whether settings are open.
        /// </summary>
        private const int MenuWidth = 50;
        /// <summary>
        /// Width of the burger menu while a settings page shows. Pages are placed 20 pixels to its
        /// right.
        /// </summary>
        private const int OpenMenuWidth = 140;

        private readonly DashboardView dashboardView;
        private readonly DetailsView detailsView;
        private readonly ExpandedHistoryControl expandedHistoryControl;
        private readonly MiniView miniView;
        private readonly BurgerMenu burgerMenu;
        private readonly SettingsMenuControl settingsMenu;
        private readonly AlertsPanel alertsPanel;
        private readonly AdvancedSettingsControl advancedSettingsControl;
        /// <summary>
        /// Everything ShowView switches between. The burger menu is not in it, so switching views
        /// never hides the menu.
        /// </summary>
        private readonly Control[] views;
        private readonly System.Windows.Forms.Timer refreshTimer;
        /// <summary>
        /// Set by ShowView before it hides the other views. The details view's VisibleChanged
        /// handler uses it to tell its own Home click from a switch to another view.
        /// </summary>
        private Control currentView;
        /// <summary>
        /// The page the burger button reopens. It starts as the sensor settings page and follows
        /// the last page shown.
        /// </summary>
        private Control currentSettingsPage;
        /// <summary>
        /// Mouse position where a drag of the borderless mini window began.
        /// </summary>
        private Point dragStart;

        /// <summary>False when the service could not be reached; the reasons have been shown.</summary>
        public bool Started { get; private set; }

        public MainHub()
        {
            Text = Properties.Resources.HeadePulseStr;
            BackColor = Color.FromArgb(18, 46, 53);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            // 1290 pixels for the views plus the closed menu. ShowFullView restores the same size.
            ClientSize = new Size(MenuWidth + 1290, 630);

            // The views the read thread feeds are made before the data collection starts. The
            // history panel draws only the entries that come once its handle exists.
            dashboardView = new DashboardView { Location = new Point(MenuWidth + 20, 20) };
            dashboardView.statusControl1.miniview_toggle = false;
            // Selecting any panel opens the details view; the panel argument is not used here.
            dashboardView.PanelSelected += panel => ShowView(detailsView);
            dashboardView.OnChildMiniViewToggled += (sender, e) => ShowMiniView();
            dashboardView.OnChildExit += (sender, e) => Close();
            dashboardView.OnChildMaximize += (sender, e) => ShowFullView(dashboardView);
            dashboardView.OnHistoryLogClicked += (sender, e) => ShowView(expandedHistoryControl);
            // Reading Handle creates the history control's window handle now, ahead of Initialize.
            IntPtr historyHandle = dashboardView.historyControl1.Handle;

            detailsView = new DetailsView { Location = new Point(MenuWidth, 20) };
            // Its Home button only hides it.
            detailsView.VisibleChanged += (sender, e) =>
            {
                // When ShowView hides the details view during a switch, currentView already names
                // the new view, so only a Home click comes back to the dashboard.
                if (!detailsView.Visible && currentView == detailsView) ShowView(dashboardView);
            };

            expandedHistoryControl = new ExpandedHistoryControl { Location = new Point(MenuWidth, 0) };
            expandedHistoryControl.OnStatusButtonClick += (sender, e) => ShowView(dashboardView);
            dashboardView.historyControl1.ExpandedHistoryLogReference = expandedHistoryControl;

            miniView = new MiniView { Location = new Point(0, 0) };
            miniView.OnChildDrag += (sender, e) => dragStart = e.Location;
            miniView.statusControl1.MouseMove += (sender, e) =>
            {
                // Moves the window by the mouse's offset from the press point. For example,
                // pressed at (10,5) and now at (30,8), the window moves 20 right and 3 down.
                if (e.Button == MouseButtons.Left)
                    Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
            };
            miniView.statusControl1.OnChildMaximize += (sender, e) => ShowFullView(dashboardView);
            // Each sensor button on the mini view reopens the full window on that sensor's
            // details.
            miniView.OnChildMaxToCrash += (sender, e) => ShowSensor(ActivePanelEnum.ZRamPanelActive);
            miniView.OnChildMaxToVibe += (sender, e) => ShowSensor(ActivePanelEnum.VibrationPanelActive);
            miniView.OnChildMaxToTemp += (sender, e) => ShowSensor(ActivePanelEnum.TemperaturePanelActive);
            miniView.OnChildMaxToHumid += (sender, e) => ShowSensor(ActivePanelEnum.HumidityPanelActive);
            miniView.OnChildMaxToPres += (sender, e) => ShowSensor(ActivePanelEnum.AirPressurePanelActive);
            miniView.OnChildMaxToLumin += (sender, e) => ShowSensor(ActivePanelEnum.LuminancePanelActive);

            StringBuilder reasons = new StringBuilder();
            // Console messages logged during Initialize are collected here, so a failed start can
            // show them.
            CS_Tools.Log.UserConsole.OnConsoleMessage += message => reasons.AppendLine(message);
            DataCollectionWrapperInterface.setMainWinformHandle(this);
            if (!DataCollectionWrapperInterface.Initialize())
            {
                MessageBox.Show(reasons.ToString(), Properties.Resources.HeadePulseStr, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Returning leaves Started false, the timer unstarted and no closing handler
                // attached; Program then exits without running the form.
                return;
            }
            Started = true;

            // The settings pages are filled from the service's settings, which Initialize has read.
            string cultureName = SettingsManager.Settings.Advanced.Language;
            // An empty value, a lone NUL character or "us" falls back to English. Any other value
            // must be a culture name .NET knows, or GetCultureInfo throws.
            if (cultureName.Equals("") || cultureName.Equals("\0") || cultureName.Equals("us"))
            {
                cultureName = "en";
            }
            // This sets the UI culture of this thread only. Resources looked up on it from here
            // on, such as the settings pages built below, use the chosen language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(cultureName);
            LogManager.Instance.Prime();

            Point pageLocation = new Point(OpenMenuWidth + 20, 20);
            // Width 1290 + 50 − 140 − 20 = 1180. The page therefore runs from x 160 to the
            // window's right edge at 1340.
            settingsMenu = new SettingsMenuControl { Location = pageLocation, Size = new Size(1290 + MenuWidth - OpenMenuWidth - 20, 600) };
            // Both OK and Cancel on the system page close the settings and return to the
            // dashboard.
            settingsMenu.SystemSettings.OnOkButtonClicked += (sender, e) => CloseSettings();
            settingsMenu.SystemSettings.OnCancelButtonClicked += (sender, e) => CloseSettings();
            alertsPanel = new AlertsPanel { Location = pageLocation };
            advancedSettingsControl = new AdvancedSettingsControl { Location = pageLocation };
            currentSettingsPage = settingsMenu.SensorSettings;

            burgerMenu = new BurgerMenu { Location = new Point(0, 0), Size = new Size(MenuWidth, 80) };
            burgerMenu.OnBurgerButtonClick += (sender, e) =>
            {
                // A closed menu opens the last settings page; an open one closes it and returns to
                // the dashboard.
                if (burgerMenu.Width == MenuWidth) ShowSettingsPage(currentSettingsPage);
                else CloseSettings();
            };
            burgerMenu.OnSensorButtonClick += (sender, e) => ShowSettingsPage(settingsMenu.SensorSettings);
            burgerMenu.OnSystemButtonClick += (sender, e) => ShowSettingsPage(settingsMenu.SystemSettings);
            burgerMenu.OnAlertsButtonClick += (sender, e) => ShowSettingsPage(alertsPanel);
            burgerMenu.OnAdvancedButtonClick += (sender, e) => ShowSettingsPage(advancedSettingsControl);
            burgerMenu.OnAboutButtonClick += (sender, e) => MessageBox.Show(Application.ProductName + " " + GetType().Assembly.GetName().Version,
                Properties.Resources.HeadePulseStr, MessageBoxButtons.OK, MessageBoxIcon.Information);

            views = new Control[] { dashboardView, detailsView, expandedHistoryControl, miniView, settingsMenu, alertsPanel, advancedSettingsControl };
            Controls.Add(burgerMenu);
            // Every view starts hidden, so the ShowView call below leaves only the dashboard
            // showing, with the burger menu beside it.
            foreach (Control view in views)
            {
                view.Visible = false;
                Controls.Add(view);
            }
            ShowView(dashboardView);

            // Subscribes to every sensor type, so an error on any sensor can bring up the mini
            // view.
            foreach (DataCollection.SensorType sensor in Enum.GetValues(typeof(DataCollection.SensorType)))
            {
                DataManager.getDataCollection(sensor).StatusChanged += OnSensorStatusChanged;
            }

            // A Windows Forms timer ticks on the UI thread, so the table refreshes and repaints
            // run on the thread that owns the controls.
            refreshTimer = new System.Windows.Forms.Timer { Interval = 500 };
            refreshTimer.Tick += RefreshTimer_Tick;
            refreshTimer.Start();
            FormClosing += (sender, e) =>
            {
                // The timer is stopped before the service connection and settings managers are
                // disposed.
                refreshTimer.Stop();
                DataCollectionWrapperInterface.Dispose();
                SettingsManager.Settings.Dispose();
            };
        }

        /// <summary>
        /// Moves the rows the read thread queued into the tables, and repaints what shows them. The
        /// history panel lays out its entries only in paints after the start's event-log read.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // Every sensor type's collection is refreshed on each tick, whichever view is showing.
            foreach (DataCollection.SensorType sensor in Enum.GetValues(typeof(DataCollection.SensorType)))
            {
                DataManager.getDataCollection(sensor).RefreshData();
            }
            // The details view refreshes only while visible. The status and history panels are
            // invalidated on every tick whether shown or not.
            if (detailsView.Visible)
            {
                detailsView.RefreshDetails();
            }
            dashboardView.statusControl1.Invalidate();
            miniView.statusControl1.Invalidate();
            dashboardView.historyControl1.Invalidate();
        }

        /// <summary>A sensor leaving the normal state brings the minimised program back as the mini view, if the advanced settings ask for it.</summary>
        private void OnSensorStatusChanged(DataCollection.SensorType sensor, ErrorEnum sensorError, DateTime timeStamp)
        {
            // Acts only when the window is minimised and the new status is an error. A return to
            // NO_ERROR, or a window already showing, changes nothing. The mini view is set up
            // before the window is restored, so it reappears small and topmost.
            if (sensorError != ErrorEnum.NO_ERROR && WindowState == FormWindowState.Minimized &&
                SettingsManager.Settings.Advanced.EnableMiniviewPopup)
            {
                ShowMiniView();
                WindowState = FormWindowState.Normal;
            }
        }

        private void ShowView(Control view)
        {
            currentView = view;
            foreach (Control other in views)
            {
                // Each view but the chosen one is hidden, then the chosen one is shown and raised
                // above the others.
                if (other != view) other.Visible = false;
            }
            view.Visible = true;
            view.BringToFront();
            if (view == expandedHistoryControl)
            {
                // The expanded log's combo box is reset each time that view is shown.
                expandedHistoryControl.ResetComboBox();
            }
        }

        private void ShowMiniView()
        {
            // Settings are closed first so the burger menu shrinks back. The border is then
            // dropped, the window takes the mini view's size and stays on top.
            CloseSettings();
            FormBorderStyle = FormBorderStyle.None;
            ClientSize = miniView.Size;
            TopMost = true;
            burgerMenu.Visible = false;
            ShowView(miniView);
        }

        private void ShowFullView(Control view)
        {
            // Undoes ShowMiniView's window changes: not topmost, normal border, full size, burger
            // menu shown again.
            TopMost = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ClientSize = new Size(MenuWidth + 1290, 630);
            burgerMenu.Visible = true;
            ShowView(view);
        }

        /// <summary>From the mini view to the sensor's details, on the history range its button set.</summary>
        private void ShowSensor(ActivePanelEnum panel)
        {
            // ActivePanel is set before the details view appears and picks which sensor it shows;
            // set_history_mode runs once the view is visible.
            DataManager.ActivePanel = panel;
            ShowFullView(detailsView);
            detailsView.set_history_mode();
        }

        private void ShowSettingsPage(Control page)
        {
            currentSettingsPage = page;
            // The open menu stretches to the window's full height.
            burgerMenu.Size = new Size(OpenMenuWidth, ClientSize.Height);
            // The sensor and system pages both live inside settingsMenu. One of them is made
            // visible inside it, and the container is what ShowView shows.
            if (page == settingsMenu.SensorSettings || page == settingsMenu.SystemSettings)
            {
                settingsMenu.SensorSettings.Visible = page == settingsMenu.SensorSettings;
                settingsMenu.SystemSettings.Visible = page == settingsMenu.SystemSettings;
                page = settingsMenu;
            }
            ShowView(page);
        }

        private void CloseSettings()
        {
            // A menu at closed width means no settings page is open, so the current view stays.
            // ShowMiniView can therefore call this whether or not settings are open.
            if (burgerMenu.Width == MenuWidth) return;
            burgerMenu.Size = new Size(MenuWidth, 80);
            ShowView(dashboardView);
        }
    }
}
