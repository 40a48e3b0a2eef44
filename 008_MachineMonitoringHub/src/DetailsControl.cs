/*
 * Shows one sensor collection as a compact row: a colored status strip, a details icon and a label
 * whose text and font size are refreshed on each paint. Setting CollectionType fetches the
 * collection from DataManager, subscribes to its DataUpdated event and copies its sensor name into
 * Title. Updates record the status and invalidate, and Paint pulls the LED color, icon and label
 * text from the collection. Clicking the label either raises OnStatusSelected or switches
 * DataManager.ActivePanel to the panel for the bound sensor type, and Active toggles a highlight
 * background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    public partial class DetailsControl : UserControl
    {
        static StringFormat formatTitle = new StringFormat();
        /// <summary>
        /// Static, but every Paint replaces it right before assigning it to its own label, so the
        /// shared value only matters between paints.
        /// </summary>
        static Font fontTitle = new Font("Open Sans", 10);
        const int border = 7;

        /// <summary>
        /// Raised only when the label is clicked while the bound sensor type is STATUS.
        /// </summary>
        public event EventHandler OnStatusSelected;

        public DataCollection.SensorType CollectionType
        {
            get { return _collectionType; }
            set 
            { 
                _collectionType = value;
                bindToCollectionType();
            }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        
        /// <summary>
        /// Replaced by the collection's SensorName each time CollectionType is set.
        /// </summary>
        private string _title = "Details Control";
        private DataCollection.StatusEnum _collectionStatus = DataCollection.StatusEnum.Idle;
        private DataCollection.SensorType _collectionType = DataCollection.SensorType.ACCEL_RAM;
        private DataCollection _dataCollection;
        private bool _active = false;



        public DetailsControl()
        {
            InitializeComponent();
            // Only the label is wired to child_Click, so clicks elsewhere on the control do not
            // change panels.
            label1.Click += new EventHandler(child_Click);
        }

        private void DetailsControl_Paint(object sender, PaintEventArgs e)
        {
            formatTitle.Alignment = StringAlignment.Near;
            formatTitle.LineAlignment = StringAlignment.Center;
            // The size is fitted to the text already in label1, which is replaced from
            // DetailsIconStrings a few lines later, so a changed string gets its fitted size on
            // the next paint.
            int fontSize = CS_Common_Controls.CommonControlTools.GetFontSizeToFitWidth(e, label1.ClientRectangle, "Open Sans", label1.Text, 12, 8);
            fontTitle = new Font("Open Sans", fontSize);
            label1.Font = fontTitle;

            // Centers the icon vertically with x fixed at 65. For example, a 32-pixel icon in the
            // 57-pixel row gives 28 - 16 = 12.
            int iconY = this.ClientRectangle.Height / 2 - _dataCollection.DetailsIcons.Height / 2;

            // The 8-pixel strip on the left edge takes the collection's StatusLeds color on every
            // paint.
            statusPanel.BackColor = _dataCollection.StatusLeds;
            e.Graphics.DrawImage(_dataCollection.DetailsIcons, new Point(65, iconY));
            label1.Text = _dataCollection.DetailsIconStrings;

        }

        private void bindToCollectionType()
        {
            _dataCollection = DataManager.getDataCollection(_collectionType);
            _dataCollection.DataUpdated += new DataCollection.DataUpdateEventHandler(dataCollection_DataUpdated);

            // set the title bar text
            _title = _dataCollection.SensorName;
        }

        public void dataCollection_DataUpdated(DataCollection.SensorType sensor, List<object[]> newData)
        {
            try
            {

                // Any exception while reading the status or invalidating is logged to the error
                // zone and swallowed, so it does not propagate to the code raising the event.
                _collectionStatus = _dataCollection.Status;              
                this.Invalidate();
            }
            catch (Exception ex)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "DataUpdated Error: " + ex.Message);
            }


        }

        private void DetailsControl_Load(object sender, EventArgs e)
        {

        }

        void child_Click(object sender, EventArgs e)
        {
            // Sensor types not listed here leave the click without effect.
            switch (_collectionType)
            {
                case DataCollection.SensorType.STATUS:
                    // for controls that don't have related data to display
                    if (OnStatusSelected != null)
                    {
                        OnStatusSelected(sender, e);
                    }
                    break;

                case DataCollection.SensorType.ACCEL_BASE:
                    DataManager.ActivePanel = ActivePanelEnum.VibrationPanelActive;
                    break;

                case DataCollection.SensorType.ACCEL_RAM:
                    DataManager.ActivePanel = ActivePanelEnum.ZRamPanelActive;
                    break;

                case DataCollection.SensorType.HUMIDITY:
                    DataManager.ActivePanel = ActivePanelEnum.HumidityPanelActive;
                    break;

                case DataCollection.SensorType.TEMPERATURE:
                    DataManager.ActivePanel = ActivePanelEnum.TemperaturePanelActive;
                    break;

                case DataCollection.SensorType.AIRPRESSURE:
                    DataManager.ActivePanel = ActivePanelEnum.AirPressurePanelActive;
                    break;

                case DataCollection.SensorType.LUMINANCE:
                    DataManager.ActivePanel = ActivePanelEnum.LuminancePanelActive;
                    break;
            }

        }

        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;

                if (_active)
                {
                    // Highlight color used while this row is the selected one.
                    this.BackColor = Color.FromArgb(24, 151, 187);
                }
                else
                {
                    // Matches the default background set at construction, so clearing Active
                    // restores the original look.
                    this.BackColor = Color.FromArgb(27, 61, 68);
                }
            }
        }
    }
}
