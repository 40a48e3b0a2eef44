/*
 * Carries one accelerometer reading as a vector value with x, y and z parts; DataManager stores
 * only the vector.
 */
namespace MachineMonitoringHub
{
    public class AccelData
    {
        public double vector;
        public double x;
        public double y;
        public double z;

        public AccelData(double vector, double x, double y, double z)
        {
            this.vector = vector;
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
