/*
 * Event data that carries the index of a selected weld.
 */
using Newtonsoft.Json;
using System;

namespace DigitalTwin
{
    public class SelectWeldEventArgs : EventArgs
    {
        public int SelectWeldIdx;
    }
}
