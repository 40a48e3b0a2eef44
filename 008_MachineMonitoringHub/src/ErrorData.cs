/*
 * Pairs an error code with its description text, both public fields set by the constructor.
 */
namespace MachineMonitoringHub
{
    public class ErrorData
    {
        public ErrorEnum Error;
        public string Description;

        public ErrorData(ErrorEnum error, string description)
        {
            Error = error;
            Description = description;
        }
    }
}
