namespace MachineMonitoringHub
{
    /// <summary>The view shown in the main window: the dashboard, a sensor's details or a settings page.</summary>
    public enum ActivePanelEnum
    {
        DashboardActive,
        ZRamPanelActive,
        VibrationPanelActive,
        TemperaturePanelActive,
        HumidityPanelActive,
        AirPressurePanelActive,
        LuminancePanelActive,
        SettingsPanelActive,
        HiddenSettingsActive
    }
}
