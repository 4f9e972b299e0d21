
/*
 * Exposes a process-wide Proxy through a static property, plus command-name strings. The static
 * proxyer field's initializer runs the constructor, which assigns Proxy; any later new Proxyer()
 * replaces it.
 */
namespace DigitalTwin
{
    public class Proxyer
    {
        public static readonly string TAddWeld = "addWeld";
        public static readonly string TAddSeriesWeld = "addSeriesWeld";
        public static readonly string TAddMultiWeld = "AddMultiWeld";
        public static readonly string TSelectFaceToAddWeld = "SelectFaceToAddWeldCommand";
        public static readonly string TEditWeld = "editWeld";
        private static Proxyer proxyer = new Proxyer();
        public static Proxy Proxy { get; set; }
        public Proxyer()
        {
            Proxy = new Proxy();
        }
    }
}
