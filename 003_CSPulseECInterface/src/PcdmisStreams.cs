/*
 * Declares the single PCDMIS_DATA Edge Client group and its four streams, registers them for a
 * client id, and fetches them back by the same names. CreateStreams creates the group, then adds
 * pulse_event, part_name, run_status and serial_number in that order, logging and returning false
 * at the first failure. The accessors pass the client id, the group and a stream constant to the
 * shared ECManager.
 */
using CS_Tools;

namespace CS_PulseEC_Interface
{
    public class PcdmisStreams
    {
        // IMPORTANT: The GroupNames and Stream names below must match the group and stream names in Pulse

        #region Streams

        #region PCDMIS_DATA Stream Names

        private const string GroupName = "PCDMIS_DATA";

        /// <summary>
        /// Singular 'pulse_event', distinct from the Hub group's 'pulse_events'.
        /// </summary>
        private const string StreamStrPulseEvent = "pulse_event";

        private const string StreamStrPartName = "part_name";

        private const string StreamStrRunStatus = "run_status";

        private const string StreamStrSerialNumber = "serial_number";
       

        #endregion

        #endregion

        #region PCDMIS_DATA Streams

        public static EdgeClientStream PartName(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrPartName);
        }

        public static EdgeClientStream PulseEvent(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrPulseEvent);
        }

        public static EdgeClientStream RunStatus(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrRunStatus);
        }

        public static EdgeClientStream SerialNumber(string clientId)
        {
            return ECSingletons.ECManager.GetStream(clientId, GroupName, StreamStrSerialNumber);
        }

        #endregion

        private static EdgeClientStream _dummyStream = new EdgeClientStream();
        
        /// <summary>
        /// Returns true only after the group and all four streams are added. A failure stops before
        /// the later streams, and the earlier ones stay registered.
        /// </summary>
        public static bool CreateStreams(string clientId)
        {
            #region PCDMIS_DATA

            if (!ECSingletons.ECManager.CreateGroup(clientId, GroupName))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Group PCDMIS_DATA!");
                return false;
            }

            #endregion

            #region PCDMIS_DATA Streams

            var streamName = StreamStrPulseEvent;
            var streamType = TypeCollectionEnum.PulseEvent;

            // Unlike the Hub streams, each PCDMIS stream passes true as the fourth AddStream
            // argument. The other trailing arguments match.
            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName)
                .AddStream(streamName, streamType, 0, true, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            streamName = StreamStrPartName;
            // part_name and serial_number both carry GenericString, and run_status carries
            // GenericInt32.
            streamType = TypeCollectionEnum.GenericString;

            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName)
                .AddStream(streamName, streamType, 0, true, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            streamName = StreamStrRunStatus;
            streamType = TypeCollectionEnum.GenericInt32;

            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName)
                .AddStream(streamName, streamType, 0, true, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }


            streamName = StreamStrSerialNumber;
            streamType = TypeCollectionEnum.GenericString;

            if (!ECSingletons.ECManager.GetGroup(clientId, GroupName)
                .AddStream(streamName, streamType, 0, true, false))
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to create Edge Client Stream " + streamName + "!");
                return false;
            }

            #endregion
            // Reached only when the group and all four AddStream calls succeeded.
            return true;
        }
    }


}
