using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS_Tools;
using CS_Common_Controls;
using CS_PCDMIS_Automation;
using CS_PulseEC_Interface;

namespace MachineMonitoringHub
{
	/// <summary>
	/// Derived constructors call FinalizeConstructor once their own state is ready, because the
	/// base constructor never runs the abstract hooks.
	/// </summary>
	public abstract class SettingsBaseUserControl<TSettings> : UserControl
	{
		protected bool IgnoreSettingsUpdate = false;
		protected bool IgnoreGuiControlUpdate = false;
		#region Declarations
		protected LinkedNumericUpDown _LinkedNumericControls = new LinkedNumericUpDown();
		protected TSettings Settings = default(TSettings);

		public delegate void SettingsToControlsDelegate();
		#endregion

		#region Constructors
		public SettingsBaseUserControl()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();					//Required for Designer support
			SettingsManager.Settings.ConfigurationChanged += new SettingsManager.ConfigurationChangedDelegate(Settings_ConfigurationChanged);
		}
		protected void FinalizeConstructor()
		{
			InitializeControls();
			// Configuration may already be loaded before this point, in which case no
			// ConfigurationChanged event will fire, so the check runs here directly.
			Settings_ConfigurationChanged();
			SettingsToControls();
		}
		#endregion


		#region Settings Change Event Handlers
		private void Settings_ConfigurationChanged()
		{
			// Settings are assigned only once, and only after SettingsManager reports Initialized;
			// later configuration changes are ignored once Settings is non-null.
			if ((Settings == null) && SettingsManager.Settings.Initialized)
			{
				if (doAssignSettings())
				{
					SettingsToControls();
				}
			}
		}

		protected void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// This is set while controls are being written into settings, so those writes do not
			// echo back into the controls.
			if (IgnoreSettingsUpdate)
			{ return; }
			SettingsToControls();
		}
		#endregion

		#region Control Change Event Handlers
		private void _LinkedNumericControls_ValueChanged()
		{
			ControlsToSettings();
		}
		#endregion

		#region Control Initialization
		private void InitializeControls()
		{
			doInitializeControls();

			// A failed Initialize is only logged; ValueChanged is still wired up.
			if (!_LinkedNumericControls.Initialize())
			{
				Log.Global.DevErr("_TemperatureLimits.Initialize", "InitializeControls", Log.SourcePath(), Log.SourceLine());
			}
			_LinkedNumericControls.ValueChanged += _LinkedNumericControls_ValueChanged;
		}
		#endregion

		#region Synchronization with Settings
		private void ControlsToSettings()
		{
			//If we don't have settings we don't have to sync we just keep the controls as they currently are
			if (Settings == null)
				return;

			//Set an ignore flag so our sync does't cause extra sets.
			IgnoreSettingsUpdate = true;

			doControlsToSettings();

			IgnoreSettingsUpdate = false;
		}


		private void SettingsToControls()
		{
			if (this.InvokeRequired)
			{
				// Invoke blocks the calling thread until the sync has finished on the UI thread.
				this.Invoke(new SettingsToControlsDelegate(SettingsToControls));
				return;
			}

			//If we don't have settings there is no sync to do we just keep the controls as they currently are.
			if (Settings == null)
				return;

			//Set an ignore flag so our sync does't cause extra sets.
			_LinkedNumericControls.BeginInternalSet();
			// Derived handlers read this to ignore control events raised while the settings are
			// being copied into the controls.
			IgnoreGuiControlUpdate = true;

			doSettingsToControls();

			IgnoreGuiControlUpdate = false;
			_LinkedNumericControls.EndInternalSet();
		}
		public void SetDefaults()
		{
			//If we don't have settings there is no sync to do we just keep the controls as they currently are.
			if (Settings == null)
				return;

			//Set an ignore flag so our sync does't cause extra sets.
			IgnoreSettingsUpdate = true;
			doSetDefaults();
			IgnoreSettingsUpdate = false;
			
			// This runs after IgnoreSettingsUpdate is cleared, so the defaults reach the controls
			// in one pass.
			SettingsToControls();	//Only need to do this once all the Initialize stuff is complete.
		}
		#endregion

		#region Abstracted Settings Methods
		protected abstract void doInitializeControls();
		protected abstract bool doAssignSettings();
		protected abstract void doControlsToSettings();
		protected abstract void doSettingsToControls();
		protected abstract void doSetDefaults();
		#endregion

		#region Abstracted Properties for Setting Spin Controls
		public abstract int SensorID
		{
			get;
		}
		public abstract decimal DefaultValue
		{
			get;
		}
		public abstract int DecimalPlaces
		{
			get;
		}
		public abstract decimal Increment
		{
			get;
		}
		public abstract decimal Maximum
		{
			get;
		}
		public abstract decimal Minimum
		{
			get;
		}
		public abstract decimal Boundry
		{
			get;
		}
		#endregion

		//Template Dispose Function
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}



		#region Automatically Created Code for Design Support

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		#endregion

	}
}
