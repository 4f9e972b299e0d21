/*
 * Holds a bumper's length and diameter, each defaulting to 50.
 */
namespace DigitalTwin
{
    public class BumperItem
    {
        public double Length { get; set; } = 50;
        public double Diameter { get; set; } = 50;
    }
}
