/*
 * Watches WMI for USB hubs appearing or disappearing and tells the data collection interface when
 * a matching composite device comes or goes. Initialize starts a background thread that registers
 * two event watchers, which poll every 2 seconds, and then sleeps indefinitely. Each event handler
 * takes the target instance and cuts the vendor and product part out of its DeviceID. When both
 * that part and the Description match, it calls HUBControllerUSBAttached or
 * HUBControllerUSBDetached.
 */
using System;
using System.Linq;
using System.Windows;
using System.Management;
using SysTools = System.Management;
using CS_Tools;

namespace PulseWindowsService
{
    internal class USBInsertRemoveDetection
    {
        /// <summary>
        /// Calling Initialize again replaces this reference and starts a second thread, which
        /// registers a second pair of watchers.
        /// </summary>
        private static System.Threading.Thread USBdeviceInsertRemoveDetectThread = null;

        public static void Initialize()
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "USBInsertRemoveDetection Initialize Entry");
            USBdeviceInsertRemoveDetectThread = new System.Threading.Thread(USBConnectDisconnectWatcher) { IsBackground = true };
            USBdeviceInsertRemoveDetectThread.Start();
        }

        private static void DeviceInsertedEvent(object sender, EventArrivedEventArgs e)
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "Pulse: USB Device Inserted");
            string strVidPidInserted;
            // TargetInstance holds the Win32_USBHub object that was created; the loop scans all of
            // its properties for DeviceID.
            ManagementBaseObject mbo = (ManagementBaseObject)e.NewEvent["TargetInstance"];
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_MID, "properties count: {0}, description: {1}", mbo.Properties.Count, mbo.Properties.ToString());
            foreach (PropertyData pd in mbo.Properties)
            {
                if (pd.Name == "DeviceID")
                {
                    strVidPidInserted = pd.Value.ToString();
                    // Takes 17 characters starting at index 4. For a DeviceID such as
                    // "USB\VID_1D6B&PID_0104\..." this skips "USB\" and yields exactly
                    // "VID_1D6B&PID_0104". Substring needs at least 21 characters here and throws
                    // on a shorter ID.
                    strVidPidInserted = strVidPidInserted.Substring(4, 17);
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_MID, "VID and PID = {0}", strVidPidInserted);

                    if (strVidPidInserted == "VID_1D6B&PID_0104")
                    {
                        // The properties are scanned a second time for Description, so the
                        // callback fires only when both the ID and the description match.
                        foreach (PropertyData pd2 in mbo.Properties)
                        {
                            if (pd2.Name == "Description")
                            {
                                if (pd2.Value.ToString() == "USB Composite Device")
                                {
                                    DataCollectionWrapperInterface.HUBControllerUSBAttached();
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void DeviceRemovedEvent(object sender, EventArrivedEventArgs e)
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "Pulse: USB Device Removed");
            string strVidPidRemoved;
            ManagementBaseObject mbo = (ManagementBaseObject)e.NewEvent["TargetInstance"];
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_MID, "properties count: {0}, description: {1}", mbo.Properties.Count, mbo.Properties.ToString());
            foreach (PropertyData pd in mbo.Properties)
            {
                if (pd.Name == "DeviceID")
                {
                    strVidPidRemoved = pd.Value.ToString();
                    // Uses the same extraction and matching as the insertion handler but ends in
                    // the detach callback.
                    strVidPidRemoved = strVidPidRemoved.Substring(4, 17);
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_MID, "VID and PID = {0}", strVidPidRemoved);
                    if (strVidPidRemoved == "VID_1D6B&PID_0104")
                    {
                        foreach (PropertyData pd2 in mbo.Properties)
                        {
                            if (pd2.Name == "Description")
                            {
                                if (pd2.Value.ToString() == "USB Composite Device")
                                {
                                    DataCollectionWrapperInterface.HUBControllerUSBDetached();
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void USBConnectDisconnectWatcher()
        {
            // Insertion events
            WqlEventQuery insertQuery = new WqlEventQuery("SELECT * " + "FROM __InstanceCreationEvent " + "WITHIN 2 " + "WHERE TargetInstance ISA 'Win32_USBHub'");
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_GENERAL_INFO, "Pulse: USBConnectDisconnectWatcher Thread Started");
            // WITHIN 2 makes WMI poll every 2 seconds, so an event can arrive up to that long
            // after the device changes.
            ManagementEventWatcher insertWatcher = new ManagementEventWatcher(insertQuery);
            insertWatcher.EventArrived += new EventArrivedEventHandler(DeviceInsertedEvent);
            insertWatcher.Start();

            // Removal events
            WqlEventQuery removeQuery = new WqlEventQuery("SELECT * " + "FROM __InstanceDeletionEvent " + "WITHIN 2 " + "WHERE TargetInstance ISA 'Win32_USBHub'");
            ManagementEventWatcher removeWatcher = new ManagementEventWatcher(removeQuery);
            removeWatcher.EventArrived += new EventArrivedEventHandler(DeviceRemovedEvent);
            removeWatcher.Start();

            // The loop keeps the watchers referenced so they are not collected. The thread is a
            // background thread, so it ends with the process after OnStop.
            while (true)
            {
                // 20,000,000 ms is roughly 5.5 hours; the exact length does not matter, because
                // each sleep only idles the thread before the loop repeats.
                System.Threading.Thread.Sleep(20000000);
            }
        }
    }
}
