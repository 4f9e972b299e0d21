/*
 * Exposes one shared Proxy through a static property, plus string keys that scripts can reference.
 */
using System.Security.Cryptography;

namespace ScriptTester
{
    public class Proxyer
    {
        /// <summary>
        /// Initializing this runs the constructor, so Proxyer.Proxy is set before first use; every
        /// new Proxyer() replaces it.
        /// </summary>
        private static Proxyer proxyer = new Proxyer();
        public Proxyer()
        {
            Proxy = new Proxy();
        }

        public static readonly string TAddWeld = "addWeld";
        public static readonly string TAddSeriesWeld = "addSeriesWeld";
        public static readonly string TAddMultiWeld = "AddMultiWeld";
        public static readonly string TSelectFaceToAddWeld = "SelectFaceToAddWeldCommand";
        public static readonly string TEditWeld = "editWeld";

        public static Proxy Proxy
        {
            get;
            set;
        }
    }
}
