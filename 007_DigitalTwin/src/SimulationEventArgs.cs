/*
 * Event data holding one flag that says whether a simulation is running.
 */
using System;

namespace DigitalTwin
{
    public class SimulationEventArgs : EventArgs
    {
        public Boolean isSimulating;
    }
}
