/*
 * A lazily created shared throttle that reports whether enough time has passed since the last
 * accepted call. Callers can use it to drop repeated triggers that arrive too close together.
 */
using System;
namespace DigitalTwin
{
    public class SortResponseController
    {
        private static SortResponseController _instance;
        public static SortResponseController Instance
        {
            get
            {
                return _instance ?? (_instance = new SortResponseController());
            }
        }  
        private DateTime _lasttime = DateTime.MinValue;
        /// <summary>
        /// Returns false while under 500 ms have passed since the last accepted call, and only
        /// accepted calls move the timestamp. For example, calls at 0, 300 and 600 ms give true,
        /// false, true, because 600 − 0 ≥ 500. The MinValue start means the first call always
        /// passes.
        /// </summary>
        public bool CanExecute()
        {
            DateTime now = DateTime.Now;

            if(now.Subtract(_lasttime) < TimeSpan.FromMilliseconds(500))
            {
                return false;
            }
            _lasttime = now;
            return true;

        }
    }
}
