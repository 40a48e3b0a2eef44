/*
 * Keeps one sensor's samples and turns them into display data: status, colours, icons, labels,
 * threshold values and formatted text. Producers call Add, which only queues a row under a small
 * mutex. RefreshData later moves the queued rows into a DataTable of at most 10000 rows,
 * recomputes the status from SensorStatusError, and raises DataUpdated and StatusChanged. Columns
 * must be added between BeginInit and EndInit before any Add. Threshold and default lookups switch
 * on the sensor type given to the constructor, and defaults come from machine-type tables or
 * built-in values.
 */
using CS_Tools;
using CS_Common_Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static CS_Tools.CommonTools;
using MachineMonitoringHub.Properties;

namespace MachineMonitoringHub
{
	public class DataCollection
	{
		private struct Settings
		{
			public double CriticalHigh;
			public double CriticalLow;
			public double WarningHigh;
			public double WarningLow;
			public double[] Params;
		}


		/// <summary>
		/// Thresholds start at the widest bounds, -99999 and 99999, and keep them until a read in a
		/// threshold getter succeeds.
		/// </summary>
		private Settings _settings = new Settings { CriticalHigh = MaxSettingValue, CriticalLow = MinSettingValue, WarningHigh = MaxSettingValue, WarningLow = MinSettingValue };

		//Machine settings
		string loadedMachine = "";

		//boolean used to track when we have set ALL the values of the pulseEC to default and therefore, we don't need to do so anymore.
		bool _startupSettingsSent = false;
		//defaults key
		private const string _warningLowKey = "WarningLow";
		private const string _warningHighKey = "WarningHigh";
		private const string _criticalLowKey = "CriticalLow";
		private const string _criticalHighKey = "CriticalHigh";

		/// <summary>
		/// The meaning of each PARAMS entry depends on the sensor; getDefaultValue maps them, for
		/// example PARAMS0 of TEMPERATURE is the one-hour swing and PARAMS0 of PROXIMITY is the
		/// range.
		/// </summary>
		public enum SettingsEnum
		{
			CRITICAL_HIGH, CRITICAL_LOW, WARNING_HIGH, WARNING_LOW, PARAMS0, PARAMS1, PARAMS2, PARAMS3, PARAMS4, PARAMS5, PARAMS6, INSTALLED
		};

		/// <summary>
		/// The numeric value of each member indexes the twelve-entry static tables below, so
		/// members and table entries must stay in the same order.
		/// </summary>
		public enum SensorType
		{
			ACCEL_RAM,
			ACCEL_BASE,
			SLIDER,
			ERROR,
			STATUS,
			STACK_LIGHT,
			ILLUMINATION,
			HUMIDITY,
			PROXIMITY,
			TEMPERATURE,
			AIRPRESSURE,
			LUMINANCE
		}


		public delegate void DataUpdateEventHandler(SensorType sensor, List<object[]> newData);
		/// <summary>
		/// Called by RefreshData with only the rows moved into the table during that call, which
		/// may be an empty list.
		/// </summary>
		public DataUpdateEventHandler DataUpdated;

		public delegate void StatusChangedEventHandler(SensorType sensor, ErrorEnum sensorError, DateTime timeStamp);
		/// <summary>
		/// Called by RefreshData only when SensorStatusError differs from its value at the previous
		/// refresh.
		/// </summary>
		public StatusChangedEventHandler StatusChanged;

		private enum StatusColorIndex
		{
			GREEN,
			BLUE,
			ORANGE,
			RED,
			GREY
		}

		/// <summary>
		/// Members Idle to LostConnection share positions 0 to 4 with StatusColorIndex, which is
		/// how StatusRing and StatusLeds index their tables.
		/// </summary>
		public enum StatusEnum
		{
			Idle,
			Running,
			Warning,
			Critical,
			LostConnection,
			I2CError,
			I2CLockup
		}

		/// <summary>
		/// RefreshData drops the oldest row before adding one once the table holds this many, so
		/// the table never grows beyond 10000 rows.
		/// </summary>
		private const int MAX_TABLE_SIZE = 10000;

		public Bitmap StatusRing
		{
			get
			{
				Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_INFO, "StatusRing {0} sensor type {1}", _status, _sensor);
				// Indexed by the current status, so Idle shows the green ring and LostConnection
				// the grey one.
				return _statusRings[(int)_status];
			}
		}
		/// <summary>
		/// Entries follow StatusColorIndex order; entries 5 and 6 repeat the red and orange values
		/// so that I2CError and I2CLockup codes also have a colour.
		/// </summary>
		static Color[] _statusLeds = {
			Color.FromArgb(74, 160, 81),
			Color.FromArgb(24, 151, 187),
			Color.FromArgb(239, 197, 69),
			Color.FromArgb(219, 40, 48),
			Color.FromArgb(114, 114, 114),
			Color.FromArgb(219,  40,  48),
			Color.FromArgb(239, 197,  69),
			Color.FromArgb(219, 40, 48)
		};

		public Color StatusLeds
		{
			get
			{
				// The STATUS sensor takes its colour from the code in the newest row, while every
				// other sensor uses its computed status.
				if (_sensor == SensorType.STATUS)
				{
					DataRow row = Current;
					if (row != null)
					{
						StatusEnum statusCode = (StatusEnum)CS_Tools.CommonTools.objToInt32(row["data1"]);
						// Idle and Running swap their places here, so an idle machine shows blue
						// and a running one green; any other code indexes the table directly, for
						// example Warning (2) gives entry 2.
						if (statusCode == StatusEnum.Idle)
						{
							return _statusLeds[1];
						}
						else if (statusCode == StatusEnum.Running)
						{
							return _statusLeds[0];
						}
						else
						{
							return _statusLeds[(int)statusCode];
						}
					}
					else
					{
						// Before any row has arrived the STATUS sensor shows the idle colour.
						return _statusLeds[1];
					}
				}
				else
				{
					// For a non-STATUS sensor Idle gives entry 0, so a sensor with no error shows
					// green.
					return _statusLeds[(int)_status];
				}
			}
		}
		static Bitmap[] _statusRings = { new Bitmap(Properties.Resources.Green_Status_Ring), new Bitmap(Properties.Resources.Blue_Status_Ring), new Bitmap(Properties.Resources.Yellow_Status_Ring), new Bitmap(Properties.Resources.Red_Status_Ring), new Bitmap(Properties.Resources.Grey_Status_Ring) };
		static string[] _statusLabels = { new string(Resources.StatusLabelZRamStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), new string(Resources.StatusLabelHumidityStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), new string(Resources.StatusLabelTemperatureStr.ToCharArray()), new string(Resources.StatusLabelAirPressureStr.ToCharArray()), new string(Resources.StatusLabelLuminanceStr.ToCharArray()) };
		/// <summary>
		/// Only the humidity and temperature positions hold a unit image; the other sensors get
		/// null.
		/// </summary>
		static Bitmap[] _statusLabelUnits = new Bitmap[12] { null, null, null, null, null, null, null, new Bitmap(Resources.StatusLabelUnitHumidity), null, new Bitmap(Resources.StatusLabelUnitTemperature), null, null };

		public string StatusLabel
		{
			get
			{
				return _statusLabels[(int)_sensor];
			}
		}
		public Bitmap StatusLabelUnit
		{
			get
			{
				return _statusLabelUnits[(int)_sensor];
			}
		}

		/// <summary>
		/// Only sensors with a graph have a label; the others get null.
		/// </summary>
		static string[] _graphLabels = { new string(Resources.StatusLabelZRamStr.ToCharArray()), new string(Resources.StatusLabelVibrationStr.ToCharArray()), null, null, null, null, null, new string(Resources.StatusLabelHumidityStr.ToCharArray()), null, new string(Resources.StatusLabelTemperatureStr.ToArray()), new string(Resources.StatusLabelAirPressureStr.ToCharArray()), new string(Resources.StatusLabelLuminanceStr.ToCharArray()) };
		public string GraphLabel
		{
			get
			{
				return _graphLabels[(int)_sensor];
			}
		}

		static Bitmap[] _statusValueUnits = new Bitmap[12] { null, null, null, null, null, null, null, new Bitmap(Resources.StatusLabelUnitHumidity), null, new Bitmap(Resources.StatusLabelUnitTemperature), null, null };
		public Bitmap StatusValueUnit
		{
			get
			{
				return _statusValueUnits[(int)_sensor];
			}
		}

		static Bitmap[] _sensorIcons = { new Bitmap(Resources.ZRam), new Bitmap(Resources.Vibration), new Bitmap(Resources.Slider), new Bitmap(Resources.Status), new Bitmap(Resources.Error), new Bitmap(Resources.StackLight), new Bitmap(Resources.Illumination), new Bitmap(Resources.Humidity), new Bitmap(Resources.Proximity), new Bitmap(Resources.Temperature), new Bitmap(Resources.AirPressure), new Bitmap(Resources.Luminance) };
		static Bitmap[] _detailsIcons = { new Bitmap(Resources.DetailsZRamIcon), new Bitmap(Resources.DetailsVibrationIcon), new Bitmap(Resources.DetailsSliderIcon), new Bitmap(Resources.DetailsErrorIcon), new Bitmap(Resources.DetailsStatusIcon), new Bitmap(Resources.DetailsStackLightIcon), new Bitmap(Resources.DetailsIlluminationIcon), new Bitmap(Resources.DetailsHumidityIcon), new Bitmap(Resources.DetailsProximityIcon), new Bitmap(Resources.DetailsTemperatureIcon), new Bitmap(Resources.DetailsAirPressureIcon), new Bitmap(Resources.DetailsLuminanceIcon) };
		static String[] _detailsIconStrings = { new string(Resources.DetailsTabCrash.ToCharArray()), new string(Resources.DetailsTabVibration.ToCharArray()), new string("".ToCharArray()), new string("".ToCharArray()), new string(Resources.DetailsTabStatus.ToCharArray()), new string("".ToCharArray()), new string("".ToCharArray()), new string(Resources.DetailsTabHumidity.ToCharArray()), new string("".ToCharArray()), new string(Resources.DetailsTabTemperature.ToCharArray()), new string(Resources.DetailsTabAirPressure.ToCharArray()), new string(Resources.DetailsTabLuminance.ToCharArray()) };
		public Bitmap SensorIcon
		{
			get
			{
				return _sensorIcons[(int)_sensor];
			}
		}

		public Bitmap DetailsIcons
		{
			get
			{
				return _detailsIcons[(int)_sensor];
			}
		}

		public string DetailsIconStrings
		{
			get
			{
				return _detailsIconStrings[(int)_sensor];
			}
		}
		public StatusEnum Status
		{
			get
			{
				return _status;
			}
		}
		public ErrorEnum SensorStatusError
		{
			get
			{
				return _sensorStatusError;
			}
			// Only stores the value; Status and the StatusChanged event follow at the next
			// RefreshData.
			set
			{
				_sensorStatusError = value;
			}
		}

		/// <summary>
		/// Null until getDefaultValue or SetDefaultDefaults fills it.
		/// </summary>
		MachineDefaults.DefaultValues defaultValues;

		/// <summary>
		/// Fills the built-in defaults, for example a temperature warning band of 15 to 35 and a
		/// critical band of 10 to 40. Accelerometer lows use MinSettingValue, so in effect they
		/// have no lower limit.
		/// </summary>
		private void SetDefaultDefaults()
		{
			defaultValues = new MachineDefaults.DefaultValues();

			defaultValues.TempCriticalHigh = 40;
			defaultValues.TempCriticalLow = 10;
			defaultValues.TempWarningHigh = 35;
			defaultValues.TempWarningLow = 15;
			defaultValues.TempSwing1hr = 2;
			defaultValues.TempSwing24hr = 10;
			defaultValues.TempReportFreq = 30;

			defaultValues.AirPressureWarningLow = 10;
			defaultValues.AirPressureWarningHigh = 60;
			defaultValues.AirPressureCriticalHigh = 70;
			defaultValues.AirPressureCriticalLow = 5;
			defaultValues.AirPressureReportFreq = 5;
			defaultValues.AirPressureInstalled = false;

			defaultValues.LuminanceWarningLow = 10;
			defaultValues.LuminanceWarningHigh = 60;
			defaultValues.LuminanceCriticalHigh = 70;
			defaultValues.LuminanceCriticalLow = 5;
			defaultValues.LuminanceReportFreq = 5;
			defaultValues.LuminanceInstalled = false;


			defaultValues.HumidityWarningLow = 10;
			defaultValues.HumidityWarningHigh = 60;
			defaultValues.HumidityCriticalHigh = 70;
			defaultValues.HumidityCriticalLow = 5;
			defaultValues.HumidityReportFreq = 30;

			defaultValues.AccelBaseCriticalHigh = 0.06;
			defaultValues.AccelBaseCriticalLow = MinSettingValue;

			defaultValues.AccelBaseWarningHigh = 0.03;
			defaultValues.AccelBaseWarningLow = MinSettingValue;

			defaultValues.AccelZRamCriticalHigh = 0.45;
			defaultValues.AccelZRamCriticalLow = MinSettingValue;

			defaultValues.AccelZRamWarningHigh = 0.40;
			defaultValues.AccelZRamWarningLow = MinSettingValue;

			defaultValues.AccelZRamSettleTime = 1.0;
			defaultValues.AccelZRamReportFreq = 1.0;
			defaultValues.AccelZRamFilter = 10.0;
			defaultValues.ZramInstalled = true;

			defaultValues.ProximityRange = 24.0;
			defaultValues.ProximityTimeout = 180.0;
			defaultValues.ProximityInstalled = true;

			// Records the current machine type as loaded, so getDefaultValue does not try to load
			// the machine tables again until the type changes.
			loadedMachine = SettingsManager.Settings.System.MachineType;
		}


		/// <summary>
		/// Static, so the missing-machine-type message appears at most once for all instances
		/// together.
		/// </summary>
		static bool defaultsMessageDisplayed;

		/// <summary>
		/// Reads defaultValues as it stands without loading it, so it relies on an earlier
		/// getDefaultValue call. Only AIRPRESSURE, LUMINANCE, ACCEL_RAM and PROXIMITY have an
		/// installed flag, and every other sensor or setting gives false.
		/// </summary>
		public bool getInstalledDefaultValue(SettingsEnum setting)
		{
			bool retval = false;
			switch (_sensor)
			{
				case SensorType.AIRPRESSURE:
					switch (setting)
					{

						case SettingsEnum.INSTALLED:
							retval = defaultValues.AirPressureInstalled;
							break;

						default:
							break;
					}
					break;
				case SensorType.LUMINANCE:
					switch (setting)
					{
						case SettingsEnum.INSTALLED:
							retval = defaultValues.LuminanceInstalled;
							break;

						default:
							break;
					}
					break;
				case SensorType.ACCEL_RAM:
					switch (setting)
					{
						case SettingsEnum.INSTALLED:
							retval = defaultValues.ZramInstalled;
							break;

						default:
							break;
					}
					break;
				case SensorType.PROXIMITY:
					switch (setting)
					{
						case SettingsEnum.INSTALLED:
							retval = defaultValues.ProximityInstalled;
							break;

						default:
							break;
					}
					break;

			}
			return retval;
		}
		/// <summary>
		/// Makes sure defaultValues matches the configured machine type, then returns the value for
		/// this sensor and setting. Any pair without a case returns 0.
		/// </summary>
		public double getDefaultValue(SettingsEnum setting)
		{
			// With no machine type set, the built-in defaults are rebuilt on every call and the
			// warning is shown only the first time.
			if (SettingsManager.Settings.System.MachineType.Equals(""))
			{
				if (!defaultsMessageDisplayed)
				{
					defaultsMessageDisplayed = true;
					MessageBox.Show(Resources.MachineTypeNotSetErrorStr, Resources.HeadePulseStr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				SetDefaultDefaults();
			}
			else
			{
				// Try-catch on this loading of the machine values. If the machine name is incorrect, we do not want to throw an exception;
				// the built-in defaults are used instead.
				try
				{
					// Loads the machine tables only when the type differs from the last one
					// loaded; the first call always loads because loadedMachine starts empty.
					if (!loadedMachine.Equals(SettingsManager.Settings.System.MachineType))
					{
						defaultValues = MachineDefaults.GetMachineDefaults(SettingsManager.Settings.System.MachineType);
						loadedMachine = SettingsManager.Settings.System.MachineType;
					}
				}
				catch (Exception)
				{
					// SetDefaultDefaults also stores the failing type in loadedMachine, so later
					// calls keep the built-in values instead of retrying the load.
					defaultsMessageDisplayed = true;
					SetDefaultDefaults();
				}

			}

			switch (_sensor)
			{
				case SensorType.ACCEL_BASE:
					switch (setting)
					{
						case SettingsEnum.CRITICAL_HIGH:
							return defaultValues.AccelBaseCriticalHigh;

						case SettingsEnum.CRITICAL_LOW:
							return defaultValues.AccelBaseCriticalLow;

						case SettingsEnum.WARNING_HIGH:
							return defaultValues.AccelBaseWarningHigh;

						case SettingsEnum.WARNING_LOW:
							return defaultValues.AccelBaseWarningLow;

						default:
							break;
					}
					break;

				case SensorType.ACCEL_RAM:
					switch (setting)
					{
						case SettingsEnum.CRITICAL_HIGH:
							return defaultValues.AccelZRamCriticalHigh;

						case SettingsEnum.CRITICAL_LOW:
							return defaultValues.AccelZRamCriticalLow;

						case SettingsEnum.WARNING_HIGH:
							return defaultValues.AccelZRamWarningHigh;

						case SettingsEnum.WARNING_LOW:
							return defaultValues.AccelZRamWarningLow;

						case SettingsEnum.PARAMS0:
							return defaultValues.AccelZRamSettleTime;

						case SettingsEnum.PARAMS1:
							return defaultValues.AccelZRamReportFreq;

						case SettingsEnum.PARAMS2:
							return defaultValues.AccelZRamFilter;

						default:
							break;
					}
					break;

				case SensorType.TEMPERATURE:
					switch (setting)
					{
						case SettingsEnum.CRITICAL_HIGH:
							return defaultValues.TempCriticalHigh;

						case SettingsEnum.CRITICAL_LOW:
							return defaultValues.TempCriticalLow;

						case SettingsEnum.WARNING_HIGH:
							return defaultValues.TempWarningHigh;

						case SettingsEnum.WARNING_LOW:
							return defaultValues.TempWarningLow;

						case SettingsEnum.PARAMS0:
							return defaultValues.TempSwing1hr;

						case SettingsEnum.PARAMS1:
							return defaultValues.TempSwing24hr;

						case SettingsEnum.PARAMS2:
							return defaultValues.TempReportFreq;

						default:
							break;
					}
					break;

				case SensorType.HUMIDITY:
					switch (setting)
					{
						case SettingsEnum.CRITICAL_HIGH:
							return defaultValues.HumidityCriticalHigh;

						case SettingsEnum.CRITICAL_LOW:
							return defaultValues.HumidityCriticalLow;

						case SettingsEnum.WARNING_HIGH:
							return defaultValues.HumidityWarningHigh;

						case SettingsEnum.WARNING_LOW:
							return defaultValues.HumidityWarningLow;

						case SettingsEnum.PARAMS0:
							return defaultValues.HumidityReportFreq;

						default:
							break;
					}
					break;

				case SensorType.AIRPRESSURE:
					switch (setting)
					{
						case SettingsEnum.CRITICAL_HIGH:
							return defaultValues.AirPressureCriticalHigh;

						case SettingsEnum.CRITICAL_LOW:
							return defaultValues.AirPressureCriticalLow;

						case SettingsEnum.WARNING_HIGH:
							return defaultValues.AirPressureWarningHigh;

						case SettingsEnum.WARNING_LOW:
							return defaultValues.AirPressureWarningLow;

						case SettingsEnum.PARAMS0:
							return defaultValues.AirPressureReportFreq;

						default:
							break;
					}
					break;

				case SensorType.LUMINANCE:
					switch (setting)
					{
						case SettingsEnum.CRITICAL_HIGH:
							return defaultValues.LuminanceCriticalHigh;

						case SettingsEnum.CRITICAL_LOW:
							return defaultValues.LuminanceCriticalLow;

						case SettingsEnum.WARNING_HIGH:
							return defaultValues.LuminanceWarningHigh;

						case SettingsEnum.WARNING_LOW:
							return defaultValues.LuminanceWarningLow;

						case SettingsEnum.PARAMS0:
							return defaultValues.LuminanceReportFreq;

						default:
							break;
					}
					break;

				// Stack light values are fixed here and do not depend on the machine type.
				case SensorType.STACK_LIGHT:
					switch (setting)
					{
						case SettingsEnum.CRITICAL_HIGH:
							return 5000;

						case SettingsEnum.WARNING_HIGH:
							return 0.05;

						default:
							break;
					}
					break;

				case SensorType.PROXIMITY:
					switch (setting)
					{
						case SettingsEnum.PARAMS0:
							return defaultValues.ProximityRange;

						case SettingsEnum.PARAMS1:
							return defaultValues.ProximityTimeout;

						default:
							break;
					}
					break;
			}
			return 0;
		}


		/// <summary>
		/// Can only be switched on: assigning false leaves the flag unchanged, so once true it
		/// stays true.
		/// </summary>
		public bool StartupSettingsSent { get { return _startupSettingsSent; } set { if (value) _startupSettingsSent = value; } }


		/// <summary>
		/// Each threshold getter rereads its value by key and sensor name on every call and caches
		/// it in _settings; when the read throws, the last cached value is returned, which starts
		/// at -99999 or 99999.
		/// </summary>
		public double WarningLow
		{
			get
			{
				try
				{
					_settings.WarningLow = Tools.GetSensorValue(_warningLowKey, Sensor.ToString());
				}
				catch { }
				return _settings.WarningLow;
			}
		}

		public double WarningHigh
		{
			get
			{
				try
				{
					_settings.WarningHigh = Tools.GetSensorValue(_warningHighKey, Sensor.ToString());
				}
				catch { }
				return _settings.WarningHigh;
			}
		}

		public double CriticalLow
		{
			get
			{
				try
				{
					_settings.CriticalLow = Tools.GetSensorValue(_criticalLowKey, Sensor.ToString());
				}
				catch { }
				return _settings.CriticalLow;
			}
		}

		public double CriticalHigh
		{
			get
			{
				try
				{
					_settings.CriticalHigh = Tools.GetSensorValue(_criticalHighKey, Sensor.ToString());
				}
				catch { }
				return _settings.CriticalHigh;
			}
		}

		public string SensorName
		{
			get { return _sensorName; }
		}
		public SensorType Sensor
		{
			get { return _sensor; }
		}

		SensorType _sensor = SensorType.ACCEL_BASE;
		StatusEnum _status;
		ErrorEnum lastSensorStatusError;
		/// <summary>
		/// Public and static, so a change applies to every instance and to any threshold that has
		/// not yet been read.
		/// </summary>
		public static double MinSettingValue = -99999;
		public static double MaxSettingValue = 99999;

		private ErrorEnum _sensorStatusError;
		private string _sensorName;

		/// <summary>
		/// Guards _tableData. Because a Mutex belongs to the thread that took it, the same thread
		/// must release it.
		/// </summary>
		private Mutex _tableDataMutex;
		private DataTable _tableData;

		/// <summary>
		/// Separate from the table lock, so Add only waits for other queue users and never for code
		/// reading the table.
		/// </summary>
		private Mutex _pendingAddMutex = new Mutex();
		private List<object[]> _pendingAdd = new List<object[]>();

		/// <summary>
		/// Creates an empty table named after the sensor; columns are added later through
		/// BeginInit, ColumnsAdd and EndInit. numberOfParams sets the length of Params.
		/// </summary>
		public DataCollection(SensorType sensor, string name, int numberOfParams)
		{
			_sensor = sensor;
			_sensorName = name;
			_tableDataMutex = new Mutex();

			_tableData = new System.Data.DataTable(name);
			_settings.Params = new double[numberOfParams];
		}

		/// <summary>
		/// Starts at 0, so for a non-STATUS sensor a first sample stamped 0 counts as a repeat and
		/// is dropped.
		/// </summary>
		double last_time_stamp = 0;

		/// <summary>
		/// values must follow the column order, and values[0] must be a boxed double timestamp
		/// because of the cast. Rows are only queued here; they reach the table at the next
		/// RefreshData.
		/// </summary>
		public void Add(params object[] values)
		{
			if (_isInitializing)
			{
				throw new Exception("Attempt to add points to DataCollection during initialization");
			}
			// A repeated timestamp is logged and dropped, except for the STATUS sensor, which can
			// send several rows with the same stamp.
			if (last_time_stamp == (double)values[0] && _sensor != SensorType.STATUS)
			{
				Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_DATA_COLLECTION_INFO, "DataCollection Add() sensor {0} same timestamp!", _sensor);
			}
			else
			{
				last_time_stamp = (double)values[0];
				_pendingAddMutex.WaitOne();
				_pendingAdd.Add(values);
				_pendingAddMutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Works out _status from SensorStatusError for the current sensor type. It never sets
		/// Running or an I2C value, and PROXIMITY, SLIDER, STATUS and the other types without a
		/// case always end as Idle.
		/// </summary>
		private void setStatus()
		{
			_status = StatusEnum.Idle;
			switch (_sensor)
			{
				case SensorType.ACCEL_BASE:
					if (_sensorStatusError == ErrorEnum.BASE_CRITICAL)
					{
						_status = StatusEnum.Critical;
					}
					else if (_sensorStatusError == ErrorEnum.BASE_WARNING)
					{
						_status = StatusEnum.Warning;
					}
					else if (_sensorStatusError == ErrorEnum.BASE_DISCONNECTED)
					{
						_status = StatusEnum.LostConnection;
					}
					break;

				case SensorType.ACCEL_RAM:
					if (_sensorStatusError == ErrorEnum.ZRAM_CRITICAL)
					{
						_status = StatusEnum.Critical;
					}
					else if (_sensorStatusError == ErrorEnum.ZRAM_WARNING)
					{
						_status = StatusEnum.Warning;
					}
					else if (_sensorStatusError == ErrorEnum.ZRAM_DISCONNECTED)
					{
						_status = StatusEnum.LostConnection;
					}
					break;

				case SensorType.HUMIDITY:
					if (_sensorStatusError == ErrorEnum.HUMIDITY_CRITICAL)
					{
						_status = StatusEnum.Critical;
					}
					else if (_sensorStatusError == ErrorEnum.HUMIDITY_WARNING)
					{
						_status = StatusEnum.Warning;
					}
					else if (_sensorStatusError == ErrorEnum.HUMIDITY_DISCONNECTED)
					{
						_status = StatusEnum.LostConnection;
					}
					break;

				case SensorType.TEMPERATURE:
					if ((_sensorStatusError == ErrorEnum.TEMP_HIGH_CRITICAL) ||
						(_sensorStatusError == ErrorEnum.TEMP_LOW_CRITICAL) ||
						(_sensorStatusError == ErrorEnum.TEMP_SWING_24_HR_CRITICAL) ||
						(_sensorStatusError == ErrorEnum.TEMP_SWING_1_HR_CRITICAL))
					{
						_status = StatusEnum.Critical;
					}
					else if ((_sensorStatusError == ErrorEnum.TEMP_LOW_WARNING) ||
						(_sensorStatusError == ErrorEnum.TEMP_HIGH_WARNING))
					{
						_status = StatusEnum.Warning;
					}
					else if (_sensorStatusError == ErrorEnum.TEMP_DISCONNECTED)
					{
						_status = StatusEnum.LostConnection;
					}
					break;

				case SensorType.AIRPRESSURE:
					if (_sensorStatusError == ErrorEnum.AIRPRESSURE_HIGH_CRITICAL ||
						(_sensorStatusError == ErrorEnum.AIRPRESSURE_LOW_CRITICAL))
					{
						_status = StatusEnum.Critical;
					}
					else if (_sensorStatusError == ErrorEnum.AIRPRESSURE_LOW_WARNING ||
						(_sensorStatusError == ErrorEnum.AIRPRESSURE_HIGH_WARNING))
					{
						_status = StatusEnum.Warning;
					}
					else if (_sensorStatusError == ErrorEnum.AIRPRESSURE_DISCONNECTED)
					{
						_status = StatusEnum.LostConnection;
					}
					break;

				case SensorType.LUMINANCE:
					if (_sensorStatusError == ErrorEnum.LUMINANCE_HIGH_CRITICAL ||
						(_sensorStatusError == ErrorEnum.LUMINANCE_LOW_CRITICAL))
					{
						_status = StatusEnum.Critical;
					}
					else if (_sensorStatusError == ErrorEnum.LUMINANCE_LOW_WARNING ||
						(_sensorStatusError == ErrorEnum.LUMINANCE_HIGH_WARNING))
					{
						_status = StatusEnum.Warning;
					}
					else if (_sensorStatusError == ErrorEnum.LUMINANCE_DISCONNECTED)
					{
						_status = StatusEnum.LostConnection;
					}
					break;


				case SensorType.PROXIMITY:
					break;
			}
		}

		/// <summary>
		/// Must run after samples are added for them to show. It takes the table lock and then the
		/// queue lock, the same order Clear uses.
		/// </summary>
		public void RefreshData()
		{
			_tableDataMutex.WaitOne();
			_pendingAddMutex.WaitOne();
			foreach (var vals in _pendingAdd)
			{
				// Removes the oldest row first, so with 10000 rows and 3 queued the table keeps
				// 10000 rows and loses its 3 oldest.
				if (_tableData.Rows.Count >= MAX_TABLE_SIZE)
				{
					_tableData.Rows.RemoveAt(0);
				}
				_tableData.Rows.Add(vals);
			}

			// Copies the batch before clearing the queue, because the handlers receive it after
			// the locks are released.
			List<object[]> newData = new List<object[]>(_pendingAdd);
			_pendingAdd.Clear();
			_tableDataMutex.ReleaseMutex();
			_pendingAddMutex.ReleaseMutex();

			// Status is recomputed outside the locks, from the last value assigned to
			// SensorStatusError.
			setStatus();

			if (DataUpdated != null)
			{
				DataUpdated(_sensor, newData);
			}
			if (StatusChanged != null)
			{
				if (_sensorStatusError != lastSensorStatusError)
				{
					DateTime timeStamp = DateTime.Now;
					StatusChanged(_sensor, _sensorStatusError, timeStamp);
				}
			}

			// Updated even when there is no StatusChanged handler, so attaching a handler later
			// does not report an old change.
			lastSensorStatusError = _sensorStatusError;
		}

		/// <summary>
		/// Returns the table with its mutex held; the caller must call BindingSourceRefRelease on
		/// the same thread, or RefreshData, Current, Clear and ColumnsAdd will block.
		/// </summary>
		public DataTable BindingSourceRefLock()
		{
			_tableDataMutex.WaitOne();
			return _tableData;
		}

		public void BindingSourceRefRelease()
		{
			_tableDataMutex.ReleaseMutex();
		}

		/// <summary>
		/// Returns the newest row, or null when the table is empty. The row is read under the lock
		/// but used after the lock is released.
		/// </summary>
		public System.Data.DataRow Current
		{
			get
			{
				DataRow row = null;
				_tableDataMutex.WaitOne();
				if (_tableData.Rows.Count > 0)
				{
					row = _tableData.Rows[_tableData.Rows.Count - 1];
				}
				_tableDataMutex.ReleaseMutex();
				return row;
			}
		}

		private bool _isInitializing = false;

		/// <summary>
		/// Sets a flag that makes ColumnsAdd legal and Add throw until EndInit is called.
		/// </summary>
		public void BeginInit()
		{
			_isInitializing = true;
		}

		public void EndInit()
		{
			_isInitializing = false;
		}

		/// <summary>
		/// Columns define the order that Add's value arrays must follow, for example a double
		/// timestamp first and then data1 and so on.
		/// </summary>
		public void ColumnsAdd(string name, Type type)
		{
			if (_isInitializing)
			{
				_tableDataMutex.WaitOne();
				_tableData.Columns.Add(name, type);
				_tableDataMutex.ReleaseMutex();
			}
			else
			{
				throw new Exception("Call BeginInit() to add columns");
			}
		}

		/// <summary>
		/// This takes both mutexes, table first and then pending.
		/// </summary>
		public void Clear()
		{
			_tableDataMutex.WaitOne();
			_pendingAddMutex.WaitOne();
			try
			{
				// Clears stored rows and queued rows together, so the next RefreshData cannot
				// bring back samples queued before the clear.
				_tableData.Clear();
				_pendingAdd.Clear();
			}
			catch (System.Data.DataException e)
			{
				// Only DataException is caught and logged; any other exception propagates after
				// finally has released both mutexes.
				Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Exception of type {0} occurred.", e.GetType());
			}
			finally
			{
				_pendingAddMutex.ReleaseMutex();
				_tableDataMutex.ReleaseMutex();
			}
		}

		public string formatStatus()
		{
			return formatStatus(_status);
		}

		/// <summary>
		/// Warning gives the low text and Critical the high text; I2CError, I2CLockup and any other
		/// value give an empty string.
		/// </summary>
		private static string formatStatus(StatusEnum status)
		{
			switch (status)
			{
				case StatusEnum.Idle:
					return Resources.ClearStr;
				case StatusEnum.Running:
					return Resources.RunningStr;
				case StatusEnum.Warning:
					return Resources.LowStr;
				case StatusEnum.Critical:
					return Resources.HighStr;
				case StatusEnum.LostConnection:
					return Resources.StatusLostConnectionStr;
				default:
					break;
			}
			return "";
		}
		/// <summary>
		/// Formats the newest row for display. With no rows yet it shows lost connection, and it
		/// returns an empty string when an accelerometer status has no case.
		/// </summary>
		public string formatCurrent()
		{
			DataRow row = Current;
			if (row != null)
			{
				switch (_sensor)
				{
					case SensorType.ACCEL_RAM:
						// The RAM accelerometer reports clear, bump or crash, while the base one
						// below reports low, medium or high.
						switch (_status)
						{
							case StatusEnum.Idle:
								return Resources.ClearStr;
							case StatusEnum.Running:
								return Resources.ClearStr;
							case StatusEnum.Warning:
								return Resources.BumpStr;
							case StatusEnum.Critical:
								return Resources.CrashStr;
							case StatusEnum.LostConnection:
								return Resources.StatusLostConnectionStr;
							default:
								break;
						}
						break;
					case SensorType.ACCEL_BASE:
						switch (_status)
						{
							case StatusEnum.Idle:
								return Resources.LowStr;
							case StatusEnum.Running:
								return Resources.LowStr;
							case StatusEnum.Warning:
								return Resources.MediumAbbreviationStr;
							case StatusEnum.Critical:
								return Resources.HighStr;
							case StatusEnum.LostConnection:
								return Resources.StatusLostConnectionStr;
							default:
								break;
						}
						break;
					case SensorType.STATUS:
						// The newest row's code, as StatusLeds reads it; a code with no text of its
						// own shows the text of _status.
						string statusText = formatStatus((StatusEnum)CS_Tools.CommonTools.objToInt32(row["data1"]));
						return statusText != "" ? statusText : formatStatus();
					case SensorType.SLIDER:
						// The cast to int truncates, so 12.9 shows as 12.
						return string.Format("{0}", (int)CS_Tools.CommonTools.objToDouble(row["data1"]));
					case SensorType.ERROR:
						{
							ErrorEnum errorType = (ErrorEnum)CS_Tools.CommonTools.objToInt32(row["data1"]);
							// Reads the Error and Description columns, so an ERROR table needs
							// them, and shows the error name followed by the description in square
							// brackets.
							return string.Format("{0}[{1}]", (ErrorEnum)CS_Tools.CommonTools.objToInt32(row["Error"]), CS_Tools.CommonTools.objToString(row["Description"]));
						}
					case SensorType.STACK_LIGHT:
						// Each of the three values is written as two hex digits, for example 255,
						// 128 and 0 give FF8000.
						return string.Format("{0:X2}{1:X2}{2:X2}", CS_Tools.CommonTools.objToInt32(row["data1"]), CS_Tools.CommonTools.objToInt32(row["data2"]), CS_Tools.CommonTools.objToInt32(row["data3"]));
					case SensorType.ILLUMINATION:
						return string.Format("{0}", (int)CS_Tools.CommonTools.objToDouble(row["data1"]));
					case SensorType.PROXIMITY:
						return string.Format("{0}", (int)CS_Tools.CommonTools.objToDouble(row["data1"]));
					case SensorType.HUMIDITY:
					case SensorType.TEMPERATURE:
					case SensorType.LUMINANCE:
						if (_status == StatusEnum.LostConnection)
						{
							return Resources.StatusLostConnectionStr;
						}
						// One decimal, so 23.46 shows as 23.5.
						return string.Format("{0:0.0}", CS_Tools.CommonTools.objToDouble(row["data1"]));
					case SensorType.AIRPRESSURE:
						if (_status == StatusEnum.LostConnection)
						{
							return Resources.StatusLostConnectionStr;
						}
						// The number of decimals depends on the unit, for example 1.5 shows as
						// "1.5" in PSI, "1.50" in bar and "1.500" in MPa. An unknown unit is
						// logged and falls back to one decimal.
						switch (SettingsManager.Settings.User.AirPressureUnits)
						{
							case AirPressureUnitsEnum.PSIUnits:
								return string.Format("{0:0.0}", CS_Tools.CommonTools.objToDouble(row["data1"]));
							case AirPressureUnitsEnum.BarsUnits:
								return string.Format("{0:0.00}", CS_Tools.CommonTools.objToDouble(row["data1"]));
							case AirPressureUnitsEnum.MPascalUnits:
								return string.Format("{0:0.000}", CS_Tools.CommonTools.objToDouble(row["data1"]));
							default:
								CS_Tools.Log.Global.DevErr("Unhandled case" + SettingsManager.Settings.User.AirPressureUnits.ToString());
								return string.Format("{0:0.0}", CS_Tools.CommonTools.objToDouble(row["data1"]));
						}

					default:
						// Any other sensor, such as the base accelerometer falling through its
						// status switch, is never reached here; this branch covers types without a
						// case and uses two decimals.
						return string.Format("{0:0.00}", CS_Tools.CommonTools.objToDouble(row["data1"]));
				}
			}
			else
			{
				return Resources.StatusLostConnectionStr;
			}
			return "";
		}
	}
}
