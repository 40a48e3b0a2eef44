/*
 * Draws one sensor's readings as a time chart on the right-hand Y axis, with lines for the warning
 * and critical limits and a large status label above the chart. CollectionType picks the sensor.
 * bindToCollectionType reads that sensor's table under the collection's lock and rebuilds the
 * curves, while refreshChart, reached through RefreshGraph, moves the X range and rebinds on a
 * timer. The shift and update methods move the shared window m_last_start..m_last_end, send it to
 * DataCollectionWrapperInterface as a history read range and switch its data mode, and
 * refreshChart then plots that window. Load must run first, because InitializeGraph styles the
 * pane and subscribes to the sensor settings that redraw the scale and limit marks.
 */
using CS_Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;
using DataCollectionWrapper;

namespace MachineMonitoringHub
{
    public partial class HistoryGraphZed : UserControl
    {
        private delegate void RefreshCallback(object sender, EventArgs e);

        /// <summary>
        /// Same shape as ZedGraphControl.ContextMenuBuilderEventHandler, which is the type
        /// InitializeGraph uses to hook zedGraphControl1_ContextMenuBuilder.
        /// </summary>
        public delegate void ContextMenuBuilderEventHandler(ZedGraphControl control,
                                                       ContextMenuStrip menuStrip,
                                                       Point mousePt,
                                                       ZedGraphControl.ContextMenuObjectState objState);

        enum Mode
        {
            STREAMING,
            PLAYINGBACK,
            ZOOM
        };

        /// <summary>
        /// Alpha out of 255 for the curve fills and the threshold boxes, so both stay see-through
        /// over the grid.
        /// </summary>
        private const int fillColorAlpha = 50;
        /// <summary>
        /// Upper limit on how many points each FilteredPointList passes to the renderer, applied
        /// through SetBounds in bindToCollectionType.
        /// </summary>
        private const int filterPoints = 5000;
        private const double chartMaxDouble = 9999;

        /// <summary>
        /// Start and end of the shown window as OLE Automation dates, counted in days with the time
        /// of day as the fraction, so one second is 1/86400. They begin as the last 300 seconds and
        /// are moved by the shift, update and live-switch methods. refreshChart uses them as the X
        /// range on every scale except one minute.
        /// </summary>
        private double m_last_start = DateTime.Now.AddSeconds(-300).ToOADate();
        private double m_last_end = DateTime.Now.ToOADate();

        /// <summary>
        /// Density sent with every history read range request; only set_scale_density changes it.
        /// </summary>
        private Enum_DataManager_Wrapper_Density m_current_scale = Enum_DataManager_Wrapper_Density.HEX_ALL_CS;

        private UnitType displayUnits = UnitType.VELOCITY;
        private TimeScale timeScaleSelected = TimeScale.SCALE_1m;
        private Color backgroundColor = Color.FromArgb(18, 46, 53);
        private Color lineColor = Color.White;
        private Color lineGradientColor = Color.White;
        private Color gridMajorColor = Color.FromArgb(55, 55, 55);
        private Color gridMinorColor = Color.FromArgb(158, 154, 145);
        private Color graphTitleColor = Color.White;
        private Color graphLabelColor = Color.White;
        /// <summary>
        /// Curve colors and their matching fills share an index. bindToCollectionType always picks
        /// index 0, so curves are drawn white.
        /// </summary>
        private Color[] lineColors = new Color[] { Color.White, Color.Green, Color.Blue, Color.Purple, Color.Red };
        /// <summary>
        /// Each fill is a 270 degree gradient from a dark tone to the curve color, with both ends
        /// at fillColorAlpha.
        /// </summary>
        private Fill[] fillColors = new Fill[]
        {
            new Fill(Color.FromArgb(fillColorAlpha, Color.FromArgb(27, 37, 39)), Color.FromArgb(fillColorAlpha, Color.White), 270f),
            new Fill(Color.FromArgb(fillColorAlpha, Color.FromArgb(27, 37, 39)), Color.FromArgb(fillColorAlpha, Color.Green), 270f),
            new Fill(Color.FromArgb(fillColorAlpha, Color.FromArgb(27, 37, 39)), Color.FromArgb(fillColorAlpha, Color.Blue), 270f),
            new Fill(Color.FromArgb(fillColorAlpha, Color.FromArgb(27, 37, 39)), Color.FromArgb(fillColorAlpha, Color.Purple), 270f),
            new Fill(Color.FromArgb(fillColorAlpha, Color.FromArgb(27, 37, 39)), Color.FromArgb(fillColorAlpha, Color.Red), 270f)
        };
        private DataCollection.SensorType collectionType = DataCollection.SensorType.ACCEL_RAM;
        /// <summary>
        /// Fraction of the span kept empty to the right of now in live view, and left uncovered at
        /// the right of DrawBox bands. With StreamingSeconds 300 the live X maximum is now plus 6
        /// seconds.
        /// </summary>
        private double rightScreenBuffer = 0.02;
        /// <summary>
        /// Measures the time since the last rebind; refreshChart compares it against
        /// filteredRefresh to space rebinds out. HistoryGraph_Load starts it.
        /// </summary>
        private Stopwatch filterTimer = new Stopwatch();
        /// <summary>
        /// Last result of usingFilteredData seen by refreshChart, and a change forces an immediate
        /// rebind. usingFilteredData returns true and this starts false, so the first refresh
        /// rebinds.
        /// </summary>
        private bool lastusingFilteredData = false;
        /// <summary>
        /// Number of data columns in the bound table, which is every column except the leading time
        /// column.
        /// </summary>
        private int _numberOfDataFields = 1;
        /// <summary>
        /// Collection for collectionType. The constructor sets it and each bind replaces it. The
        /// Converted threshold properties read it, so it must be set before they are used.
        /// </summary>
        private DataCollection _dataCollection;
        /// <summary>
        /// Milliseconds between rebinds, set by usingFilteredData. A value of -1 makes every
        /// refresh rebind, because ElapsedMilliseconds is never negative.
        /// </summary>
        private long filteredRefresh = -1;
        /// <summary>
        /// Chooses between lines and shaded boxes for the threshold marks in updateGraphObjs. It is
        /// only assigned here, so lines are drawn.
        /// </summary>
        private ColorBandEnum colorBandStyle = ColorBandEnum.LINE;


        /// <summary>
        /// Chosen span of the view. refreshChart and shift_graph_forward treat SCALE_1m as live
        /// view, and the other values show the stored window. bindToCollectionType picks the X
        /// label format from it.
        /// </summary>
        public enum TimeScale
        {
            SCALE_1m,
            SCALE_1h,
            SCALE_12h,
            SCALE_1d,
            SCALE_1w
        }

        private enum ColorBandEnum
        {
            LINE,BOX
        }

        /// <summary>
        /// Public redraw entry point. It moves the X range and rebinds if a rebind is due, updates
        /// the status label from the current reading, then repaints this control.
        /// </summary>
        public void RefreshGraph()
        {
            refreshChart();
            refreshLabels();
            Invalidate();
        }

        public UnitType DisplayUnits
        {
            get { return displayUnits; }
            set { displayUnits = value; }
        }

        /// <summary>
        /// Only stored here. It takes effect on the next refreshChart or bind, not at the moment it
        /// is set.
        /// </summary>
        public TimeScale TimeScaleSelected
        {
            get { return timeScaleSelected; }
            set { timeScaleSelected = value; }
        }

        /// <summary>
        /// The text is stored on the pane, but InitializeGraph hides the title, so it is not drawn.
        /// </summary>
        public string Title
        {
            get { return zedGraphControl1.GraphPane.Title.Text; }
            set { zedGraphControl1.GraphPane.Title.Text = value; }
        }

        /// <summary>
        /// Setting this rebinds at once: it fetches the new sensor's collection and rebuilds the
        /// curves, and the Converted threshold properties then read that collection.
        /// </summary>
        public DataCollection.SensorType CollectionType
        {
            get { return collectionType; }
            set { collectionType = value; bindToCollectionType(); }
        }

        /// <summary>
        /// Limits in display units. Air pressure limits are converted to the user's chosen pressure
        /// unit, and other sensors return their stored limits unchanged. Each read looks the unit
        /// setting up again, so a unit change applies on the next read; the three properties below
        /// follow the same rule.
        /// </summary>
        public double ConvertedCriticalLow
        {
            get
            {
                if (_dataCollection.Sensor == DataCollection.SensorType.AIRPRESSURE)
                {
                    return CommonTools.convertToAirPressureUnits(_dataCollection.CriticalLow, SettingsManager.Settings.User.AirPressureUnits);
                }
                else
                {
                    return (_dataCollection.CriticalLow);
                }
            }
        }

        public double ConvertedCriticalHigh
        {
            get
            {
                if (_dataCollection.Sensor == DataCollection.SensorType.AIRPRESSURE)
                {
                    return CommonTools.convertToAirPressureUnits(_dataCollection.CriticalHigh, SettingsManager.Settings.User.AirPressureUnits);
                }
                else
                {
                    return (_dataCollection.CriticalHigh);
                }
            }
        }

        public double ConvertedWarningLow
        {
            get
            {
                if (_dataCollection.Sensor == DataCollection.SensorType.AIRPRESSURE)
                {
                    return CommonTools.convertToAirPressureUnits(_dataCollection.WarningLow, SettingsManager.Settings.User.AirPressureUnits);
                }
                else
                {
                    return (_dataCollection.WarningLow);
                }
            }
        }

        public double ConvertedWarningHigh
        {
            get
            {
                if (_dataCollection.Sensor == DataCollection.SensorType.AIRPRESSURE)
                {
                    return CommonTools.convertToAirPressureUnits(_dataCollection.WarningHigh, SettingsManager.Settings.User.AirPressureUnits);
                }
                else
                {
                    return (_dataCollection.WarningHigh);
                }
            }
        }

        /// <summary>
        /// Fetches the default sensor's collection before Load so the threshold properties already
        /// work before any bind, and starts the label in the status green.
        /// </summary>
        public HistoryGraphZed()
        {
            InitializeComponent();

            _dataCollection = DataManager.getDataCollection(collectionType);
            unitsLabel.ForeColor = Tools.StatusGreen;
        }

        /// <summary>
        /// Sets the X range, rebinds when a rebind is due, then redraws. While the control is
        /// hidden it only invalidates.
        /// </summary>
        private void refreshChart()
        {
            // Every scale other than one minute shows the stored window that the shift and update
            // methods set.
            if (Visible == true && timeScaleSelected != TimeScale.SCALE_1m)
            {
                    zedGraphControl1.GraphPane.XAxis.Scale.Max = m_last_end;
                    zedGraphControl1.GraphPane.XAxis.Scale.Min = m_last_start;
                                

                    // A change in filter use rebinds at once and restarts the timer. Otherwise a
                    // rebind waits until filteredRefresh has passed. Example: StreamingSeconds
                    // 3600 gives 500 ms, so a refresh 300 ms after the last bind only redraws.
                    bool usingFilter = usingFilteredData();
                    if(lastusingFilteredData != usingFilter)
                    {
                        lastusingFilteredData = usingFilter;
                        filterTimer.Restart();
                        bindToCollectionType();
                    }
                    else
                    {
                        if (usingFilteredData()) //process if it is a filter else we just update from above
                            if (filterTimer.ElapsedMilliseconds > filteredRefresh) //only want to bind our filter at the time
                            {
                                filterTimer.Restart();
                                bindToCollectionType();                              
                            }   
                    }
                        // The redraw sits between the collection's paired lock and release calls,
                        // the same pairing bindToCollectionType uses around its table read. Each
                        // lock must be matched by a release.
                        _dataCollection.BindingSourceRefLock();
                        zedGraphControl1.Refresh();                 
                        zedGraphControl1.AxisChange();
                        _dataCollection.BindingSourceRefRelease();                
            }
            else if (Visible == true)//for live pull to 'now'
            {
                // Live view ends just after now. With StreamingSeconds 300 the range runs from now
                // minus 300 s to now plus 6 s (300 times 0.02).
                zedGraphControl1.GraphPane.XAxis.Scale.Max = (DateTime.Now).AddSeconds((Tools.StreamingSeconds) * rightScreenBuffer).ToOADate();
                zedGraphControl1.GraphPane.XAxis.Scale.Min = (DateTime.Now).AddSeconds(-Tools.StreamingSeconds).ToOADate();
              

                // Same rebind spacing as in the stored-window branch above.
                bool usingFilter = usingFilteredData();
                if (lastusingFilteredData != usingFilter)
                {
                    lastusingFilteredData = usingFilter;
                    filterTimer.Restart();
                    bindToCollectionType();
                }
                else
                {
                    if (usingFilteredData()) //process if it is a filter else we just update from above
                        if (filterTimer.ElapsedMilliseconds > filteredRefresh) //only want to bind our filter at the time
                        {
                            filterTimer.Restart();
                            bindToCollectionType();
                        }
                }

                // Here the axis layout is recomputed before the redraw, so the new live range is
                // used in the same paint.
                _dataCollection.BindingSourceRefLock();
                zedGraphControl1.AxisChange();
                zedGraphControl1.Refresh();                      
                _dataCollection.BindingSourceRefRelease();

            }

            this.Invalidate();
        }

        /// <summary>
        /// Redraws when visibility changes, because refreshChart skips the range update while the
        /// control is hidden.
        /// </summary>
        private void chart_VisibleChanged(object sender, EventArgs e)
        {
            refreshChart();
        }

        /// <summary>
        /// Styles the pane and binds once the control has loaded, then starts the timer that
        /// refreshChart uses to space rebinds.
        /// </summary>
        private void HistoryGraph_Load(object sender, EventArgs e)
        {
            InitializeGraph();
            filterTimer.Start();
        }

        /// <summary>
        /// One-time pane setup. updateGraphScale runs before updateGraphObjs because the BOX style
        /// sizes the upper band from Y2Axis.Scale.Max.
        /// </summary>
        private void InitializeGraph()
        {
            // Strips unwanted entries from the ZedGraph right-click menu each time the menu is
            // built.
            zedGraphControl1.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(zedGraphControl1_ContextMenuBuilder);

            GraphPane myPane = this.zedGraphControl1.GraphPane;

            //Other modifiers
            zedGraphControl1.MasterPane.Border.IsVisible = false;
            zedGraphControl1.GraphPane.Border.IsVisible = false;
            zedGraphControl1.GraphPane.Border.Color = backgroundColor;
            zedGraphControl1.GraphPane.Title.IsVisible = false;
            zedGraphControl1.GraphPane.Title.FontSpec.FontColor = graphTitleColor;
            zedGraphControl1.GraphPane.Title.FontSpec.Family = "Open Sans";
            zedGraphControl1.GraphPane.Title.FontSpec.Size = 30;


            myPane.YAxis.Title.Text = "";//Chart Types 
            myPane.XAxis.Title.Text = ""; //Datetime

            myPane.Margin.All = 0;

            //Legend appearance
            myPane.Legend.IsVisible = false;

            //Chart appearance
            myPane.Chart.Border.IsVisible = false;
            myPane.Chart.Border.Color = backgroundColor;

            // Fixed steps at setup; bindToCollectionType switches auto steps back on for the date
            // axis.
            myPane.XAxis.Scale.MajorStepAuto = false;
            myPane.XAxis.Scale.MinorStepAuto = false;
            //Grid Line Control
            myPane.XAxis.MajorTic.IsOutside = false;
            myPane.XAxis.MajorTic.IsInside = false;
            myPane.XAxis.MinorTic.IsOutside = false;
            myPane.XAxis.MinorTic.IsInside = false;

            myPane.Y2Axis.MajorTic.IsOutside = false;
            myPane.Y2Axis.MajorTic.IsInside = false;
            myPane.Y2Axis.MinorTic.IsOutside = false;
            myPane.Y2Axis.MinorTic.IsInside = false;

            myPane.XAxis.MajorTic.IsOpposite = false;
            myPane.XAxis.MinorTic.IsOpposite = false;
            myPane.Y2Axis.MajorTic.IsOpposite = false;
            myPane.Y2Axis.MinorTic.IsOpposite = false;

            // Data is plotted on the right axis only. Curves set IsY2Axis, and the threshold
            // objects use Y2 scale coordinates.
            myPane.YAxis.IsVisible = false;
            myPane.Y2Axis.IsVisible = true;

            //Background appearance
            zedGraphControl1.GraphPane.Fill = new Fill(backgroundColor);
            zedGraphControl1.GraphPane.Chart.Fill = new Fill(backgroundColor);

            // A DashOff of 0 leaves no gap in the dash pattern, so the grid lines are solid.
            myPane.XAxis.MajorGrid.DashOff = 0.0F;
            myPane.XAxis.MinorGrid.DashOff = 0.0F;
            myPane.Y2Axis.MajorGrid.DashOff = 0.0F;
            myPane.Y2Axis.MinorGrid.DashOff = 0.0F;

            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.Y2Axis.MajorGrid.IsVisible = true;

            myPane.XAxis.MajorGrid.Color = gridMajorColor;
            myPane.Y2Axis.MajorGrid.Color = gridMinorColor;

            myPane.XAxis.Scale.FontSpec.FontColor = graphTitleColor;
            myPane.Y2Axis.Scale.FontSpec.FontColor = graphTitleColor;

            myPane.XAxis.MinorGrid.IsVisible = true;
            myPane.XAxis.MinorGrid.Color = gridMinorColor;

            myPane.Y2Axis.Scale.Align = AlignP.Inside;

            // Sets the Y2 range from the thresholds before any curves exist.
            updateGraphScale();

            // Subscribes to every settings entry of each sensor kind. A change to any sensor, not
            // only this one, therefore recomputes the scale and the threshold marks.
            foreach (KeyValuePair<int, AccelSensorSettingsManager> item in SettingsManager.Settings.AccelSensors)
            {
                item.Value.PropertyChanged += Value_PropertyChanged;
            }
            foreach (KeyValuePair<int, HumiditySensorSettingsManager> item in SettingsManager.Settings.HumiditySensors)
            {
                item.Value.PropertyChanged += Value_PropertyChanged;
            }
            foreach (KeyValuePair<int, TemperatureSettingsManager> item in SettingsManager.Settings.TemperatureSensors)
            {
                item.Value.PropertyChanged += Value_PropertyChanged;
            }
            foreach (KeyValuePair<int, PressureSensorSettingsManager> item in SettingsManager.Settings.PressureSensors)
            {
                item.Value.PropertyChanged += Value_PropertyChanged;
            }
            foreach (KeyValuePair<int, LightSensorSettingsManager> item in SettingsManager.Settings.LightSensors)
            {
                item.Value.PropertyChanged += Value_PropertyChanged;
            }

            // Builds the curves first, then the threshold marks, then recomputes the axes so the
            // first paint is laid out.
            bindToCollectionType();
            updateGraphObjs();
            zedGraphControl1.AxisChange();
        }

        /// <summary>
        /// A threshold may have changed. The Y2 range is rebuilt first, then the marks that depend
        /// on it.
        /// </summary>
        private void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            updateGraphScale();
            updateGraphObjs();
        }

        /// <summary>
        /// Sets the Y2 range to the critical limits padded by 15 percent of their spread on each
        /// side. A low limit at or below DataCollection.MinSettingValue counts as unset; the spread
        /// is then measured from 0 and the axis starts just below 0. Example: low 20 and high 80
        /// give a spread of 60, padding of 9 and an axis from 11 to 89. An unset low with high 10
        /// gives padding of 1.5 and an axis from -0.005 to 11.5.
        /// </summary>
        private void updateGraphScale()
        {
            double bottom = 0f;
            if (ConvertedCriticalLow > DataCollection.MinSettingValue)
            {
                bottom = ConvertedCriticalLow;
            }
            double scaleBufferFactor = (ConvertedCriticalHigh - bottom) * 0.15;

            zedGraphControl1.GraphPane.Y2Axis.Scale.Max = ConvertedCriticalHigh + scaleBufferFactor;

            if (ConvertedCriticalLow > DataCollection.MinSettingValue)
            {
                zedGraphControl1.GraphPane.Y2Axis.Scale.Min = ConvertedCriticalLow - scaleBufferFactor;
            }
            else
            {
                zedGraphControl1.GraphPane.Y2Axis.Scale.Min = -0.005;//because 0 start is weird with log
            }
            this.Invalidate();
        }

        /// <summary>
        /// Rebuilds every curve from the current sensor's table. The table needs a first column
        /// named Time holding double OA dates, followed by data columns named Data1, Data2 and so
        /// on. Each data column becomes one step curve on Y2. Any exception, including the type
        /// check below, is logged, and the finally block releases the lock whatever happens.
        /// </summary>
        private void bindToCollectionType()
        {
            try 
            {
                _dataCollection = DataManager.getDataCollection(collectionType);
                // Shared X values. They are built on the pass for the first data column and reused
                // for every later column, because all columns share the Time column.
                double[] xAxis = null; //we only want to bind one time for the filter

                // Holds the collection's table until the finally block, so every path must reach
                // the release.
                DataTable t = _dataCollection.BindingSourceRefLock();

                zedGraphControl1.GraphPane.CurveList.Clear();

                zedGraphControl1.GraphPane.XAxis.Scale.MajorStepAuto = true;
                zedGraphControl1.GraphPane.XAxis.Scale.MinorStepAuto = true;

                // The label format follows the span: time of day for one minute, date and minute
                // for one hour up to one day, and date only for a week.
                switch (timeScaleSelected)
                {
                    case TimeScale.SCALE_1m:                        
                        zedGraphControl1.GraphPane.XAxis.Scale.Format = "HH:mm:ss";
                        break;
                    case TimeScale.SCALE_1h:
                        zedGraphControl1.GraphPane.XAxis.Scale.Format = "yyyy-MM-dd HH:mm";
                        break;
                    case TimeScale.SCALE_12h:
                    case TimeScale.SCALE_1d:
                        zedGraphControl1.GraphPane.XAxis.Scale.Format = "yyyy-MM-dd HH:mm";
                        break;
                    case TimeScale.SCALE_1w:
                        zedGraphControl1.GraphPane.XAxis.Scale.Format = "yyyy-MM-dd";
                        break;
                }

                zedGraphControl1.GraphPane.XAxis.Type = AxisType.Date;//nice little trick to create a time zone aware time axis

                // Example: columns Time, Data1 and Data2 give 2 data fields.
                _numberOfDataFields = t.Columns.Count - 1;//we are buidling a table with 'Time' and x number of 'Data' fields

                if (t.Columns[0].DataType != typeof(double))
                    throw new Exception("Collections fed to the HistoryGraph must have the timestamp in a double format from DateTime.ToOADate()");

                // One pass per data column; pass i reads the column named Data followed by i plus
                // 1.
                for (int i = 0; i < t.Columns.Count - 1; ++i)
                {
                    LineItem myCurve = null;
                    // Stays 0, so every curve takes the first line color and the first fill.
                    int fillIndex = 0; //avoid confusion add fill colors
                    string dataName = "Data" + (i + 1).ToString();

                    if (usingFilteredData())
                    {
                        if (xAxis == null)//If null used filtered Data to create. Else all information is on the same xes
                        {
                            // Row order is kept, so x[i] pairs with y[i] for every column.
                            xAxis = t.AsEnumerable().Select(row => row.Field<double>("Time")).ToArray();
                        }

                        double[] dataArray = t.AsEnumerable().Select(row => row.Field<double>(dataName)).ToArray();

                        // With fewer than two rows the loop stops and no curve is added. This also
                        // guards the order check below, which reads xAxis[1].
                        if (xAxis.Length <= 1)
                            break;

                        // FilteredPointList thins the points for drawing instead of passing every
                        // row to the renderer.
                        FilteredPointList filteredData = new FilteredPointList(xAxis, dataArray);

                        //possible line options SymbolType.Circle,SymbolType.HDash,SymbolType.Default,SymbolType.None,SymbolType.Plus,SymbolType.Diamond, 
                         //                        SymbolType.Triangle, SymbolType.VDash,SymbolType.XCross,
                        myCurve = zedGraphControl1.GraphPane.AddCurve(dataName, filteredData, lineColors[fillIndex], SymbolType.None);

                        //only needed for the filter debug
                        if ((double)xAxis.GetValue(0) > (double)xAxis.GetValue(1))
                        {
                            // When the first two timestamps run backwards, every timestamp is
                            // written to the general info log.
                            for (int ii=0; ii<xAxis.Length; ++ii)
                            {
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "Time {0}", xAxis.GetValue(ii));
                            }
                        
                        }
                        // Forward steps hold each reading flat until the next one instead of
                        // sloping between readings.
                        myCurve.Line.StepType = StepType.ForwardStep;
                        // Bounds far wider than any OA date keep every X value in range, so
                        // filterPoints is the only limit: at most 5000 points are drawn.
                        filteredData.SetBounds(-100000000000000000000.0, 100000000000000000000.0, filterPoints);
                    }
                    //Format myCurve linecolors, fills, and thickness of 'Lines' here
                    myCurve.Line.Width = 2.0f;

                    // Plots against the visible right axis, whose range updateGraphScale sets.
                    myCurve.IsY2Axis = true;
                    myCurve.Line.Fill = fillColors[fillIndex];

                    //Format myCurve labels here
                    myCurve.Label.IsVisible = false;
                }


            }
            catch
            {
                // Catches everything in the try block. After a failure the pane keeps whatever
                // curves were added before the exception.
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Collection not initialized");
            }
            finally
            {
                _dataCollection.BindingSourceRefRelease();
            }

            //uptodate colors and such just refresh the graph
            updateGraphObjs();
            // The limit marks and the redraw run outside the try block, so they still happen after
            // a failed bind.
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// Fixed X steps of 5 major and 2.5 minor. The auto steps set in bindToCollectionType
        /// replace them on the next bind.
        /// </summary>
        private void setGraphIntervals()
        {
            zedGraphControl1.GraphPane.XAxis.Scale.MajorStep = 5;
            zedGraphControl1.GraphPane.XAxis.Scale.MinorStep = 2.5; 
        }

        /// <summary>
        /// Always reports filtered data. As a side effect it sets the rebind interval from the
        /// streaming span: every refresh for 300 seconds or less, otherwise every 500 ms.
        /// </summary>
        private bool usingFilteredData()
        {
            if (Tools.StreamingSeconds <= 300)
            {
                filteredRefresh = -1;
            }
            else if (Tools.StreamingSeconds <= 3600)
            {
                filteredRefresh = 500; //ms
            }
            else
            {
                filteredRefresh = 500; //ms
            }

            return true;
        }

        /// <summary>
        /// Formats a reading for the status label, adding the unit suffix when units is true. The
        /// number of decimals depends on the unit: 12.345 as velocity gives 12.35mm/s, as
        /// millimeters 12mm, and 1.5 as pressure in bars gives 1.50bars. Humidity keeps its percent
        /// sign in both cases.
        /// </summary>
        private string formatLabel(double value, bool units)
        {
            switch (displayUnits)
            {
                case UnitType.CELCIUS:
                    if (units)
                    {
                        return (String.Format("{0:0.0}C", value));
                        
                    }
                    else
                        return (String.Format("{0:0.0}", value));
                case UnitType.FARENHEIT:
                    if (units)
                    {
                        return (String.Format("{0:0.0}F", value));
                        
                    }
                    else
                        return (String.Format("{0:0.0}", value));
                case UnitType.MILLIMETERS:
                    if (units)
                    {
                        return (String.Format("{0:0}mm", value));
                    }
                    else
                        return (String.Format("{0:0}", value));
                case UnitType.HUMIDITY:
                    if (units)
                    {
                        return (String.Format("{0:0.0}%", value));
                    }
                    else
                        return (String.Format("{0:0.0}%", value));
                case UnitType.PRESSURE:
                    if (units)
                    {
                        // The pressure suffix follows the user's pressure unit. An unknown unit is
                        // logged as a developer error and shown as psi.
                        switch (SettingsManager.Settings.User.AirPressureUnits)
                        {
                            case CommonTools.AirPressureUnitsEnum.PSIUnits:
                                return (String.Format("{0:0.0}psi", value));
                            case CommonTools.AirPressureUnitsEnum.BarsUnits:
                                return (String.Format("{0:0.00}bars", value));
                            case CommonTools.AirPressureUnitsEnum.MPascalUnits:
                                return (String.Format("{0:0.000}MPa", value));
                            default:
                                CS_Tools.Log.Global.DevErr("Unhandled AirPressureUnits " + SettingsManager.Settings.User.AirPressureUnits.ToString());
                                return (String.Format("{0:0.0}psi", value));
                        }
                    }
                    else
                        return (String.Format("{0:0.0}", value));
                case UnitType.LUMEN:
                    if (units)
                    {
                        return (String.Format("{0:0.0} lm", value));
                    }
                    else
                        return (String.Format("{0:0.0}", value));
                case UnitType.VELOCITY:
                        if (units)
                        {
                            return (String.Format("{0:0.00}mm/s", value)); 
                        }
                        else
                            return (String.Format("{0:0.00}", value));
                default:
                    if (units)
                    {
                        return (String.Format("{0:0.00}", value)); 
                    }
                    else
                        return (String.Format("{0:0.00}", value));
            }
        }

        /// <summary>
        /// Unit name for the current displayUnits, taken from the resource strings. An unlisted
        /// value gives an empty string.
        /// </summary>
        private string formatUnits()
        {
            switch (displayUnits)
            {
                case UnitType.CELCIUS:
                    return Properties.Resources.UnitCelsiusStr;
                case UnitType.FARENHEIT:
                    return Properties.Resources.UnitFahrenheitStr;
                case UnitType.MILLIMETERS:                    
                    return Properties.Resources.UnitsmmStr;
                case UnitType.HUMIDITY:                    
                    return Properties.Resources.UnitPercentStr;
                case UnitType.VELOCITY:                    
                    return Properties.Resources.UnitsVelocityStr;
                case UnitType.PRESSURE:                    
                    return Properties.Resources.UnitPressureStr;
                case UnitType.LUMEN:
                    return Properties.Resources.UnitLuminanceStr;
                default:
                    return "";
            }
        }


        /// <summary>
        /// Unit of the displayed reading. It picks the number format in formatLabel and the unit
        /// name in formatUnits.
        /// </summary>
        public enum UnitType
        {

            CELCIUS,
            FARENHEIT,
            MILLIMETERS,
            HUMIDITY,
            VELOCITY,
            PRESSURE,
            LUMEN
        }

        /// <summary>
        /// Sets the large status label. The color comes from the collection status. The text comes
        /// from the status for the two acceleration sensors and from the latest reading for the
        /// others. Errors are logged, and the label keeps its last state.
        /// </summary>
        private void refreshLabels()
        {
            try
            {
                DataRow row = DataManager.getCurrent(collectionType);

                // LostConnection is not in this switch, so on a lost connection the color stays as
                // it was.
                switch (_dataCollection.Status)
                {
                    case DataCollection.StatusEnum.Idle:
                        unitsLabel.ForeColor = Tools.StatusGreen;
                        break;
                    case DataCollection.StatusEnum.Running:
                        unitsLabel.ForeColor = Tools.StatusGreen;
                        break;
                    case DataCollection.StatusEnum.Warning:
                        unitsLabel.ForeColor = Tools.StatusYellow;
                        break;
                    case DataCollection.StatusEnum.Critical:
                        unitsLabel.ForeColor = Tools.StatusRed;
                        break;
                }


                // Lost connection takes priority over the sensor-specific text below.
                if (_dataCollection.Status == DataCollection.StatusEnum.LostConnection)
                {
                    unitsLabel.Text = "N/A";
                }
                else
                {

                    switch (collectionType)
                    {
                        // Base acceleration shows a level word rather than a number.
                        case DataCollection.SensorType.ACCEL_BASE:
                            switch (_dataCollection.Status)
                            {
                                case DataCollection.StatusEnum.Idle:
                                    unitsLabel.Text = Properties.Resources.LowStr;
                                    break;
                                case DataCollection.StatusEnum.Running:
                                    unitsLabel.Text = Properties.Resources.LowStr;
                                    break;
                                case DataCollection.StatusEnum.Warning:
                                    unitsLabel.Text = Properties.Resources.MediumStr;
                                    break;
                                case DataCollection.StatusEnum.Critical:
                                    unitsLabel.Text = Properties.Resources.HighStr;
                                    break;
                            }

                            break;
                        // RAM acceleration shows a state word for each status.
                        case DataCollection.SensorType.ACCEL_RAM:
                            switch (_dataCollection.Status)
                            {
                                case DataCollection.StatusEnum.Idle:
                                    unitsLabel.Text = Properties.Resources.ClearStr;
                                    break;
                                case DataCollection.StatusEnum.Running:
                                    unitsLabel.Text = Properties.Resources.RunningStr;
                                    break;
                                case DataCollection.StatusEnum.Warning:
                                    unitsLabel.Text = Properties.Resources.BumpStr;
                                    break;
                                case DataCollection.StatusEnum.Critical:
                                    unitsLabel.Text = Properties.Resources.CrashStr;
                                    break;
                            }

                            break;

                        // Other sensors show the first data column of the latest row with its
                        // unit. A null row leaves the old text, and any exception while reading or
                        // formatting shows N/A.
                        default:
                            try
                            {
                                if (row != null)
                                    unitsLabel.Text = formatLabel(CommonTools.objToDouble(row["data1"]), true);
                            }
                            catch
                            {
                                unitsLabel.Text = "N/A";
                            }
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, ex.Message);
            }

            this.Invalidate();
        }

        /// <summary>
        /// Adds a shaded band from low up to high. X is a fraction of the chart width, from 0 to
        /// 0.98 so rightScreenBuffer stays clear. Y is in Y2 units, with high as the top edge and
        /// high minus low as the height. The band is drawn behind the curves and clipped to the
        /// chart.
        /// </summary>
        private void DrawBox(double high, double low, Color boxColor)
        {
            BoxObj boxObj = new BoxObj(0.0, high, 1.0 - rightScreenBuffer, high - low, Color.Empty, Color.FromArgb(fillColorAlpha, boxColor));

            boxObj.ZOrder = ZOrder.E_BehindCurves;

            //Attributes
            boxObj.IsClippedToChartRect = true;
            boxObj.Location.CoordinateFrame = CoordType.XChartFractionY2Scale;

            zedGraphControl1.GraphPane.GraphObjList.Add(boxObj);
        }

        /// <summary>
        /// Adds a 3-pixel horizontal line across the full chart width at value, in Y2 units.
        /// </summary>
        private void DrawLine(double value, Color boxColor)
        {

            var line = new LineObj(boxColor, 0.0, value, 1.0, value);

            line.Location.CoordinateFrame = CoordType.XChartFractionY2Scale;
            line.IsClippedToChartRect = true;
            line.Line.Style = DashStyle.Solid;
            line.Line.Width = 3.0f;

            zedGraphControl1.GraphPane.GraphObjList.Add(line);
        }

        /// <summary>
        /// Adds a white line at chart fraction value, spanning Y2 values -100 to 100. Any part
        /// outside the Y2 range is clipped.
        /// </summary>
        private void DrawVLine(double value)
        {

            var line = new LineObj(Color.White, value, -100.0, value, 100.0);

            line.Location.CoordinateFrame = CoordType.XChartFractionY2Scale;
            line.IsClippedToChartRect = true;
            line.Line.Style = DashStyle.Solid;
            line.Line.Width = 3.0f;

            zedGraphControl1.GraphPane.GraphObjList.Add(line);
        }

        /// <summary>
        /// Draws four white lines along the four edges of the chart rectangle, in chart fractions
        /// and in front of everything else.
        /// </summary>
        private void DrawYLineCovers()
        {
            var line1 = new LineObj(Color.White, 0.0, 0.0, 1.0, 0.0);
            var line2 = new LineObj(Color.White, 0.0, 1.0, 1.0, 1.0);
            var line3 = new LineObj(Color.White, 0.0, 0.0, 0.0, 1.0);
            var line4 = new LineObj(Color.White, 1.0, 0.0, 1.0, 1.0);

            line1.ZOrder = ZOrder.A_InFront;
            line1.Location.CoordinateFrame = CoordType.ChartFraction; 
            line1.IsClippedToChartRect = true;
            line2.ZOrder = ZOrder.A_InFront;
            line2.Location.CoordinateFrame = CoordType.ChartFraction; 
            line2.IsClippedToChartRect = true;
            line3.ZOrder = ZOrder.A_InFront;
            line3.Location.CoordinateFrame = CoordType.ChartFraction; 
            line3.IsClippedToChartRect = true;
            line4.ZOrder = ZOrder.A_InFront;
            line4.Location.CoordinateFrame = CoordType.ChartFraction; 
            line4.IsClippedToChartRect = true;

            line1.Line.Style = DashStyle.Solid;
            line1.Line.Width = 3.0f;
            line2.Line.Style = DashStyle.Solid;
            line2.Line.Width = 3.0f;
            line3.Line.Style = DashStyle.Solid;
            line3.Line.Width = 3.0f;
            line4.Line.Style = DashStyle.Solid;
            line4.Line.Width = 3.0f;


            zedGraphControl1.GraphPane.GraphObjList.Add(line1);
            zedGraphControl1.GraphPane.GraphObjList.Add(line2);
            zedGraphControl1.GraphPane.GraphObjList.Add(line3);
            zedGraphControl1.GraphPane.GraphObjList.Add(line4);


        }

        /// <summary>
        /// Rebuilds every threshold mark from scratch, so repeated calls never leave duplicates.
        /// Double.MinValue and Double.MaxValue act as unset limits and skip their mark. A warning
        /// limit is drawn only when it lies strictly inside its critical limit; for example,
        /// warning low 5 with critical low 5 gives just the red line.
        /// </summary>
        public void updateGraphObjs()
        {
            zedGraphControl1.GraphPane.GraphObjList.Clear();

            //draw corners I noticed some of our black Character lines are longer then the thin ones by about a pixel
            DrawYLineCovers();
            if (ConvertedCriticalLow != Double.MinValue)
            {
                switch(colorBandStyle)
                {
                    case ColorBandEnum.BOX:
                        // The box runs from the critical low down to the lowest double and is
                        // clipped to the chart.
                        DrawBox(ConvertedCriticalLow, Double.MinValue, Tools.StatusRed);
                        break;
                    case ColorBandEnum.LINE:
                        DrawLine(ConvertedCriticalLow, Tools.StatusRed);
                        break;
                }

                
            }
            if (ConvertedWarningLow != Double.MinValue && ConvertedWarningLow > ConvertedCriticalLow)
            {
                switch (colorBandStyle)
                {
                    case ColorBandEnum.BOX:
                        DrawBox(ConvertedWarningLow, ConvertedCriticalLow, Tools.StatusYellow);
                        break;
                    case ColorBandEnum.LINE:
                        DrawLine(ConvertedWarningLow, Tools.StatusYellow);
                        break;
                }
            }
            if (ConvertedCriticalHigh != Double.MaxValue)
            {
                switch (colorBandStyle)
                {
                    case ColorBandEnum.BOX:
                        // The upper red band reaches the Y2 maximum that updateGraphScale sets, so
                        // updateGraphScale must run first.
                        DrawBox(zedGraphControl1.GraphPane.Y2Axis.Scale.Max, ConvertedCriticalHigh, Tools.StatusRed);
                        break;
                    case ColorBandEnum.LINE:
                        DrawLine(ConvertedCriticalHigh, Tools.StatusRed);
                        break;
                }
            }
            if(ConvertedWarningHigh != Double.MaxValue && ConvertedWarningHigh < ConvertedCriticalHigh)
            {
                switch (colorBandStyle)
                {
                    case ColorBandEnum.BOX:
                        DrawBox(ConvertedCriticalHigh, ConvertedWarningHigh, Tools.StatusYellow);
                        break;
                    case ColorBandEnum.LINE:
                        DrawLine(ConvertedWarningHigh, Tools.StatusYellow);
                        break;
                }
            }
            

            this.Invalidate();
        }

        private void HistoryGraphZed_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Requests the window one span earlier. Curves and marks are cleared, and the data mode is
        /// set to none while the range changes. The mode becomes history once the new range has
        /// been sent.
        /// </summary>
        public void shift_graph_back()
        {

            DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.NO_DATA_MODE;

            zedGraphControl1.GraphPane.CurveList.Clear();
            zedGraphControl1.GraphPane.GraphObjList.Clear();


            string sn = SettingsManager.Settings.System.MachineSerial;
            string begin_date = "";
            string end_date = "";
            uint sensor_id = 0;
            Enum_DataManager_Wrapper_Collection_Type data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS;

            // Maps the sensor to the wrapper's request. Base acceleration uses sensor 1. RAM
            // acceleration and any unlisted sensor use sensor 0 with the acceleration type. The
            // remaining sensors keep sensor 0 with their own type.
            if (collectionType == DataCollection.SensorType.ACCEL_BASE)
            sensor_id = 1;
            else if (collectionType == DataCollection.SensorType.TEMPERATURE)
            data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS;
            else if (collectionType == DataCollection.SensorType.HUMIDITY)
            data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS;
            else if (collectionType == DataCollection.SensorType.AIRPRESSURE)
            data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS;
            else if (collectionType == DataCollection.SensorType.LUMINANCE)
            data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS;

            // In live mode the new window is the span before the last span. For example, with 300
            // s at 10:10 the window becomes 10:00 to 10:05.
            if (DataCollectionWrapperInterface.dataMode == DataCollectionWrapperInterface.Data_Mode.LIVE_DATA_MODE)
            {
                DateTime bd = DateTime.Now;
                double time_in_seconds = Tools.StreamingSeconds;
                bd = bd.AddSeconds(-time_in_seconds * 2);
                m_last_start = bd.ToOADate();

                DateTime ed = DateTime.Now;
                ed = ed.AddSeconds(-time_in_seconds);
                m_last_end = ed.ToOADate();
            }
            else
            {
                // Otherwise the window slides back by one span: 10:05 to 10:10 becomes 10:00 to
                // 10:05.
                m_last_end = m_last_start;
                DateTime bd2 = DateTime.FromOADate(m_last_start);
                double time_in_seconds = Tools.StreamingSeconds;
                bd2 = bd2.AddSeconds(-time_in_seconds);
                m_last_start = bd2.ToOADate();
            }

            DateTime end_d = DateTime.FromOADate(m_last_end);
            // Escaped separators keep literal dashes and colons whatever the current culture is.
            end_date = end_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

            DateTime begin_d = DateTime.FromOADate(m_last_start);
            begin_date = begin_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

            // The range is sent together with the current density, and the mode is set to history
            // only after the range has been sent.
            DataCollectionWrapperInterface.setHistoryReadRange(sn, sensor_id, data_type, begin_date, end_date, m_current_scale);

            DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;           

        }

        /// <summary>
        /// Requests the window one span later, clamped so it never ends after now. Unlike the other
        /// shift methods, it does not set the data mode to none before sending the new range.
        /// </summary>
        public void shift_graph_forward()
        {
            zedGraphControl1.GraphPane.CurveList.Clear();
            zedGraphControl1.GraphPane.GraphObjList.Clear();

            string sn = SettingsManager.Settings.System.MachineSerial;
            string begin_date = "";
            string end_date = "";
            uint sensor_id = 0;
            Enum_DataManager_Wrapper_Collection_Type data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS;

            if (collectionType == DataCollection.SensorType.ACCEL_BASE)
                sensor_id = 1;
            else if (collectionType == DataCollection.SensorType.TEMPERATURE)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS;
            else if (collectionType == DataCollection.SensorType.HUMIDITY)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS;
            else if (collectionType == DataCollection.SensorType.AIRPRESSURE)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS;
            else if (collectionType == DataCollection.SensorType.LUMINANCE)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS;

            // The one-minute live view is left as it is, although the curves and marks have
            // already been cleared.
            if (TimeScaleSelected == TimeScale.SCALE_1m)
            {
                return; // for safety live view shall not be touched
            }

            // Example with 300 s: 10:00 to 10:05 becomes 10:05 to 10:10. If it is only 10:08,
            // 10:10 is past now, so the window becomes 10:03 to 10:08.
            m_last_start = m_last_end;
            DateTime bd = DateTime.FromOADate(m_last_end);
            bd = bd.AddSeconds(Tools.StreamingSeconds);
            m_last_end = bd.ToOADate();

            if (m_last_end > DateTime.Now.ToOADate())
            {
                DateTime bd2 = DateTime.Now;
                bd2 = bd2.AddSeconds(-Tools.StreamingSeconds);
                m_last_start = bd2.ToOADate();

                DateTime ed2 = DateTime.Now;
                m_last_end = ed2.ToOADate();
            }

            DateTime end_d = DateTime.FromOADate(m_last_end);
            end_date = end_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

            DateTime begin_d = DateTime.FromOADate(m_last_start);
            begin_date = begin_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

            DataCollectionWrapperInterface.setHistoryReadRange(sn, sensor_id, data_type, begin_date, end_date, m_current_scale);

            DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;
        }

        /// <summary>
        /// Jumps the window to the last span ending now and requests it as a history read.
        /// </summary>
        public void shift_graph_now()
        {
            DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.NO_DATA_MODE;
            zedGraphControl1.GraphPane.CurveList.Clear();
            zedGraphControl1.GraphPane.GraphObjList.Clear();

            string sn = SettingsManager.Settings.System.MachineSerial;
            string begin_date = "";
            string end_date = "";
            uint sensor_id = 0;
            Enum_DataManager_Wrapper_Collection_Type data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS;


            if (collectionType == DataCollection.SensorType.ACCEL_BASE)
                sensor_id = 1;
            else if (collectionType == DataCollection.SensorType.TEMPERATURE)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS;
            else if (collectionType == DataCollection.SensorType.HUMIDITY)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS;
            else if (collectionType == DataCollection.SensorType.AIRPRESSURE)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS;
            else if (collectionType == DataCollection.SensorType.LUMINANCE)
                data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS;

            DateTime bd = DateTime.Now;
            double time_in_seconds = Tools.StreamingSeconds;
            bd = bd.AddSeconds(-time_in_seconds);
            m_last_start = bd.ToOADate();

            DateTime ed = DateTime.Now;
            m_last_end = ed.ToOADate();

            DateTime end_d = DateTime.FromOADate(m_last_end);
            end_date = end_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

            DateTime begin_d = DateTime.FromOADate(m_last_start);
            begin_date = begin_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

            DataCollectionWrapperInterface.setHistoryReadRange(sn, sensor_id, data_type, begin_date, end_date, m_current_scale);

            DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;
        }

        /// <summary>
        /// Reloads the current span. A span of exactly 300 s counts as live: the last 300 s are
        /// requested, the calling thread waits for the wrapper to report the read as done, and live
        /// mode is switched on. Any other span re-requests the span ending at the stored end. Both
        /// paths then refresh the Y2 range.
        /// </summary>
        public void update_graph()
        {
            // Live View
            if (Tools.StreamingSeconds == 300)
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "update_graph() Live View");

                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.NO_DATA_MODE;
                zedGraphControl1.GraphPane.CurveList.Clear();
                zedGraphControl1.GraphPane.GraphObjList.Clear();


                string sn = SettingsManager.Settings.System.MachineSerial;
                string begin_date = "";
                string end_date = "";
                uint sensor_id = 0;
                Enum_DataManager_Wrapper_Collection_Type data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS;
                if (collectionType == DataCollection.SensorType.ACCEL_BASE)
                    sensor_id = 1;
                else if (collectionType == DataCollection.SensorType.TEMPERATURE)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS;
                else if (collectionType == DataCollection.SensorType.HUMIDITY)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS;
                else if (collectionType == DataCollection.SensorType.AIRPRESSURE)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS;
                else if (collectionType == DataCollection.SensorType.LUMINANCE)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS;


                DateTime bd = DateTime.Now;
                double time_in_seconds = Tools.StreamingSeconds;
                bd = bd.AddSeconds(-time_in_seconds);
                m_last_start = bd.ToOADate();

                DateTime ed = DateTime.Now;
                m_last_end = ed.ToOADate();


                DateTime end_d = DateTime.FromOADate(m_last_end);
                end_date = end_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

                DateTime begin_d = DateTime.FromOADate(m_last_start);
                begin_date = begin_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

                DataCollectionWrapperInterface.setHistoryReadRange(sn, sensor_id, data_type, begin_date, end_date, m_current_scale);

                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;

                // Polls every 5 ms and blocks the calling thread meanwhile. After
                // Tools.HistoryReadCompleteTimeout ms it logs an error and switches to live mode
                // anyway.
                var sw = new Stopwatch();
                sw.Start();
                while (DataCollectionWrapperInterface.historyReadCompleted == false)
                {
                    System.Threading.Thread.Sleep(5);

                    if (sw.ElapsedMilliseconds > Tools.HistoryReadCompleteTimeout)
                    {
                        CS_Tools.Log.Global.DevErr("Timed out waiting for historyReadCompleted");
                        break;
                    }
                }

                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.LIVE_DATA_MODE;
            }
            else // HISTORY VIEW
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "update_graph() History View");
                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.NO_DATA_MODE;
                zedGraphControl1.GraphPane.CurveList.Clear();
                zedGraphControl1.GraphPane.GraphObjList.Clear();


                string sn = SettingsManager.Settings.System.MachineSerial;
                string begin_date = "";
                string end_date = "";
                uint sensor_id = 0;
                Enum_DataManager_Wrapper_Collection_Type data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS;
                if (collectionType == DataCollection.SensorType.ACCEL_BASE)
                    sensor_id = 1;
                else if (collectionType == DataCollection.SensorType.TEMPERATURE)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS;
                else if (collectionType == DataCollection.SensorType.HUMIDITY)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS;
                else if (collectionType == DataCollection.SensorType.AIRPRESSURE)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS;
                else if (collectionType == DataCollection.SensorType.LUMINANCE)
                    data_type = Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS;


                // Keeps the stored end and recomputes the start from the current span, so changing
                // the span keeps the right edge fixed. Example: end 10:00 with a span of 3600 s
                // gives 09:00 to 10:00.
                double time_in_seconds = Tools.StreamingSeconds;
                m_last_start = DateTime.FromOADate(m_last_end).AddSeconds(-time_in_seconds).ToOADate();


                DateTime end_d = DateTime.FromOADate(m_last_end);
                end_date = end_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

                DateTime begin_d = DateTime.FromOADate(m_last_start);
                begin_date = begin_d.ToString(@"yyyy\-MM\-dd HH\:mm\:ss");

                DataCollectionWrapperInterface.setHistoryReadRange(sn, sensor_id, data_type, begin_date, end_date, m_current_scale);

                DataCollectionWrapperInterface.dataMode = DataCollectionWrapperInterface.Data_Mode.HISTORY_DATA_MODE;
            }

            updateGraphScale();
        }

    /// <summary>
    /// In live mode only, moves the stored window to the last span ending now, so the shift methods
    /// start from the present.
    /// </summary>
    public void check_live_switch()
    {
            if (DataCollectionWrapperInterface.dataMode != DataCollectionWrapperInterface.Data_Mode.LIVE_DATA_MODE)
                return;


            DateTime t_live_start = DateTime.Now;
            double time_in_seconds = Tools.StreamingSeconds;
            t_live_start = t_live_start.AddSeconds(-time_in_seconds);
            m_last_start = t_live_start.ToOADate();

            DateTime ed = DateTime.Now;
            m_last_end = ed.ToOADate();
        }


        // m_current_scale
        public void set_scale_density(Enum_DataManager_Wrapper_Density t_density)
        {
            // Used by the next range request; setting it does not send a request.
            m_current_scale = t_density;
        }

        /// <summary>
        /// Removes menu items by their Tag. Matching items are gathered first and removed
        /// afterwards, because removing items inside the foreach would break the enumeration.
        /// </summary>
        private void zedGraphControl1_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            List<ToolStripMenuItem> menuItemList = new List<ToolStripMenuItem>();
            foreach (ToolStripMenuItem menuItem in menuStrip.Items)
            {
                if (((string)menuItem.Tag == "set_default") ||
                    ((string)menuItem.Tag == "save_as") ||
                    ((string)menuItem.Tag == "page_setup") ||
                    ((string)menuItem.Tag == "print") ||
                    ((string)menuItem.Tag == "undo_all") ||
                    ((string)menuItem.Tag == "show_val"))

                    menuItemList.Add(menuItem);
            }
            for (int x = 0; x < menuItemList.Count; x++)
                menuStrip.Items.Remove(menuItemList[x]);
        }

        /// <summary>
        /// Hands the export to the wrapper; this control adds no data of its own.
        /// </summary>
        protected void ExportCSV(object sender, EventArgs e)
        {
            DataCollectionWrapperInterface.export_data();
        }

        private void zedGraphControl1_MouseHover(object sender, EventArgs e)
        {
        }
    }
}
