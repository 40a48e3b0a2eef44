/*
 * Draws a dashboard tile for one sensor collection: a centered value string, a status ring image,
 * a sensor icon, a status label and an optional unit image. Setting CollectionType fetches the
 * collection from DataManager and subscribes to its DataUpdated event. Each update reformats the
 * value, picks the value font and whether to hide units, then invalidates so Paint redraws. Paint
 * reads images and label text straight from the bound collection, so CollectionType must be set
 * before the control first paints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    public partial class DashBoardControl : UserControl
    {
        /// <summary>
        /// Static, so every instance shares one StringFormat, and Paint resets its alignment before
        /// each use.
        /// </summary>
        private static StringFormat formatValue = new StringFormat();
        private const int border = 7;
        private const int titleUnitWidth = 50;
        
        /// <summary>
        /// Starts at 24 points and is replaced with 14 or 20 points on the first data update, so
        /// the initial "0.00" is drawn larger than any later value.
        /// </summary>
        private Font fontValue = new Font("Open Sans", 24);

        private string _value = "0.00";
        private bool hideUnits = false;
        private DataCollection.StatusEnum collectionStatus = DataCollection.StatusEnum.Idle;
        private DataCollection.SensorType collectionType = DataCollection.SensorType.ACCEL_RAM;
        private DataCollection _dataCollection;
        
        public DataCollection.SensorType CollectionType
        {
            get { return collectionType; }
            set 
            { 
                collectionType = value;
                // Each assignment fetches the collection again and subscribes this control's
                // handler to it.
                bindToCollectionType();
            }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public DashBoardControl()
        {
            InitializeComponent();
        }

        private void DashBoardControl_Paint(object sender, PaintEventArgs e)
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DASHBOARDVIEW_INFO, "DashBoardControl_Paint Collection Type {0} font {1}", collectionType, fontValue.SizeInPoints);
            formatValue.Alignment = StringAlignment.Center;
            formatValue.LineAlignment = StringAlignment.Center;

            int valueWidth = 170;

            // The box is 170 wide and centered, so on the default 162-pixel width it starts at 81
            // - 85 = -4 and spills 4 pixels past each side. Its top at 125 puts the value near the
            // bottom of the 172-pixel tile.
            Rectangle valueRect = new Rectangle(this.Width / 2 - valueWidth / 2, 125, valueWidth, 48);

            e.Graphics.DrawString(_value, fontValue, Brushes.White, valueRect, formatValue);
            
            // Positions come from each image's own size plus fixed nudges (+1 and -6 for the ring,
            // +10 and +3 for the icon, then +7 more on the icon). The images are then drawn scaled
            // to 97 x 84 and 40 x 40.
            int iconX = this.Width / 2 - _dataCollection.StatusRing.Width/2+1;
            int iconY = this.Height / 2 - _dataCollection.StatusRing.Height / 2 - 6;

            int iconX2 = this.Width / 2 - _dataCollection.SensorIcon.Width / 2 + 10;
            int iconY2 = this.Height / 2 - _dataCollection.SensorIcon.Height / 2 + 3;

            e.Graphics.DrawImage(_dataCollection.StatusRing, iconX, iconY, 97, 84);
            

            e.Graphics.DrawImage(_dataCollection.SensorIcon, iconX2, iconY2+7, 40, 40);

            int LL = _dataCollection.StatusLabel.Length;

            // draw status label text below the round light
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Near;
            stringFormat.Alignment = StringAlignment.Center;

            Font fontText = new Font("Open Sans", 12);

            // Near line alignment inside DisplayRectangle places the label at the top of the tile,
            // centered horizontally.
            e.Graphics.DrawString(_dataCollection.StatusLabel, fontText, Brushes.White, this.DisplayRectangle, stringFormat);

            if (_dataCollection.StatusValueUnit != null)
            {
                if (!hideUnits)
                {
                    // Drawn at x = Width / 2 + 30, which is 111 on the default width, level with
                    // the value. It is skipped when the collection has no unit image or the update
                    // set hideUnits.
                    e.Graphics.DrawImage(_dataCollection.StatusValueUnit, this.Width / 2 + 30, 135);
                }
            }
        }

        private void bindToCollectionType()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DASHBOARDVIEW_INFO, "bindToCollection CollectionType {0}", collectionType);
            _dataCollection = DataManager.getDataCollection(collectionType);
            _dataCollection.DataUpdated += new DataCollection.DataUpdateEventHandler(dataCollection_DataUpdated);
        }

        public void dataCollection_DataUpdated(DataCollection.SensorType sensor, List<object[]> newData)
        {
                collectionStatus = _dataCollection.Status;
                _value = _dataCollection.formatCurrent();

                hideUnits = false;
                // For example, "1013.2500" has 9 characters, so it gets 14 points, and for
                // humidity, temperature, air pressure or luminance the unit image is also hidden
                // to make room. "12.34" has 5 characters and gets 20 points.
                if (_value.Length > 7)
                {
                    fontValue = new Font("Open Sans", 14);
                    switch (sensor)
                    {
                        case DataCollection.SensorType.HUMIDITY:
                        case DataCollection.SensorType.TEMPERATURE:
                        case DataCollection.SensorType.AIRPRESSURE:
                        case DataCollection.SensorType.LUMINANCE:
                            hideUnits = true;
                            break;
                    }
                }
                else
                {
                    fontValue = new Font("Open Sans", 20);
                }

                // This only queues a repaint, and Paint then uses the new value, font and unit
                // flag.
                this.Invalidate();
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DASHBOARDVIEW_INFO, "DashBoard Control dataCollection_DataUpdated sensor = {0} Collection Type {1} value={2} font={3}", sensor, collectionType, _value, fontValue.SizeInPoints);
        }

        private void DashBoardControl_MouseEnter(object sender, EventArgs e)
        {
            Color color = default(Color);

            // Lighter than the default background to show hover; MouseLeave restores the default
            // 28, 61, 68.
            color = Color.FromArgb(255, 32, 65, 72);

            this.BackColor = color;

            this.Invalidate();
        }

        private void DashBoardControl_MouseLeave(object sender, EventArgs e)
        {
            Color color = default(Color);

            color = Color.FromArgb(255, 28, 61, 68);

            this.BackColor = color;

            this.Invalidate();
        }
    }
}
