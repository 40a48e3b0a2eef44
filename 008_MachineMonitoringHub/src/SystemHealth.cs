using CS_PCDMIS_Automation;

namespace MachineMonitoringHub
{
    /// <summary>
    /// The machine's overall health, rebuilt by the read thread on every pass: the hub
    /// connection, the worst sensor error, the hub's own status bits and whether the measuring
    /// program is running.
    /// </summary>
    public class SystemHealth
    {
        /// <summary>The order indexes StatusControl's icon and label arrays.</summary>
        public enum HealthStatus
        {
            HealthUnknown,
            IdleHealthy,
            IdleWarning,
            IdleCritical,
            RunningHealthy,
            RunningWarning,
            RunningCritical
        }

        private const int LevelHealthy = 0, LevelWarning = 1, LevelCritical = 2;

        // Hub system status bits (the sensor warning/critical bits 0 and 1 are shared).
        private const int HubWarningBits = (1 << 0) | (1 << 4);
        private const int HubCriticalBits = (1 << 1) | (1 << 5) | (1 << 6);

        private int _level = LevelHealthy;

        public bool HubConnected { get; private set; }

        public PcdmisTypes.RunStatus PcdmisRunStatus { get; set; } = PcdmisTypes.RunStatus.PCD_STAT_NOT_RUNNING;

        /// <summary>Clears the error level; the connection and run status are kept.</summary>
        public void ResetStatus()
        {
            _level = LevelHealthy;
        }

        public void ApplyConnected(bool connected)
        {
            HubConnected = connected;
        }

        /// <summary>
        /// Raises the level to warning or critical. A lost sensor does not count: sensors that
        /// are not installed read as lost.
        /// </summary>
        public void ApplyError(ErrorEnum error)
        {
            if ((error >= ErrorEnum.TEMP_SWING_1_HR_CRITICAL && error <= ErrorEnum.GENERIC_CRITICAL) ||
                error == ErrorEnum.I2C_ERROR || error == ErrorEnum.I2C_LOCKUP_ERROR)
                Raise(LevelCritical);
            else if (error >= ErrorEnum.ZRAM_WARNING && error <= ErrorEnum.GENERIC_WARNING)
                Raise(LevelWarning);
        }

        public void ApplyHubSystemStatus(int status)
        {
            if ((status & HubCriticalBits) != 0)
                Raise(LevelCritical);
            else if ((status & HubWarningBits) != 0)
                Raise(LevelWarning);
        }

        public HealthStatus Status
        {
            get
            {
                if (!HubConnected)
                    return HealthStatus.HealthUnknown;
                bool running = PcdmisRunStatus == PcdmisTypes.RunStatus.PCD_STAT_RUNNING;
                return (running ? HealthStatus.RunningHealthy : HealthStatus.IdleHealthy) + _level;
            }
        }

        private void Raise(int level)
        {
            if (level > _level) _level = level;
        }
    }
}
