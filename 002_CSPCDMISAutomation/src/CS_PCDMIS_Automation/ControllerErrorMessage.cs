/*
 * Parses a controller error text into a ControllerErrorMessage whose codes are cut from fixed
 * positions. TryParse collapses whitespace and splits on commas; when exactly four fields result,
 * it takes the layer code and the specific code from the fourth field and sets EStopFlag for
 * specific code "40". The object comes back through the out parameter whether or not parsing
 * succeeded, so callers must check the returned bool before trusting the codes.
 */
using System;
using System.Text.RegularExpressions;
using CS_Tools;

namespace CS_PCDMIS_Automation
{
    public class ControllerErrorMessage
    {
        private string _FullMessage = "";
        public string FullMessage
        {
            get
            {
                return _FullMessage;
            }
            private set
            {
                _FullMessage = value;
            }
        }

        private string _ErrorLayerCode = "";
        public string ErrorLayerCode
        {
            get
            {
                return _ErrorLayerCode;
            }
            private set
            {
                _ErrorLayerCode = value;
            }
        }

        private string _SpecificErrorCode = "";
        public string SpecificErrorCode
        {
            get
            {
                return _SpecificErrorCode;
            }
            private set
            {
                _SpecificErrorCode = value;
            }
        }

        private bool _StopFlag = false;
        public bool EStopFlag
        {
            get
            {
                return _StopFlag;
            }
            set
            {
                _StopFlag = value;
            }
        }

        /// <summary>
        /// Parse problems never escape: any exception is logged and turned into a false return.
        /// </summary>
        public static bool TryParse(string fullMessage, out ControllerErrorMessage controllerError)
        {
            ControllerErrorMessage error = new ControllerErrorMessage();
            bool retVal = false;

            try
            {
                error.FullMessage = fullMessage;
                // These placeholders stay whenever a code is not read, so a failed parse leaves
                // "????" and "??". If the fourth field has 4 to 9 characters, the layer code is
                // set before the specific-code Substring throws.
                error.SpecificErrorCode = "??";
                error.ErrorLayerCode = "????";
                Log.Zone(ConfigPcdmis.ZoneId).DevDbg(fullMessage);

                string trimmed = Regex.Replace(fullMessage, @"\s+", " ");
                string[] splits = trimmed.Split(',');
                if (splits.Length == 4)
                {
                    // Positions count from the start of the fourth field after whitespace is
                    // collapsed, including any leading space. For "ABCD-XY-40" the layer code is
                    // "ABCD", and characters 8 and 9 give "40".
                    error.ErrorLayerCode = splits[3].Substring(0, 4);
                    error.SpecificErrorCode = splits[3].Substring(8, 2);
                    switch (error.SpecificErrorCode)
                    {
                        case "40": // EStop
                            error.EStopFlag = true;
                            break;
                        default:
                            break;
                    }
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }

            }
            catch (Exception e)
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevErr(e.Message);
                retVal = false;
            }
            finally
            {
                // Assigning here guarantees the out parameter is set on every path, including the
                // catch.
                controllerError = error;
                Log.Zone(ConfigPcdmis.ZoneId).DevDbg(
                    "Error Message" + Environment.NewLine
                    + "    FullMessage: " + controllerError.FullMessage + Environment.NewLine
                    + "    ErrorLayerCode: " + controllerError.ErrorLayerCode + Environment.NewLine
                    + "    SpecificErrorCode: " + controllerError.SpecificErrorCode + Environment.NewLine);
            }

            return retVal;
        }
    }
}
