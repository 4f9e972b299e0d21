namespace PCR
{
    /// <summary>
    /// Tells whether the MelriNex host has sent anything to SocketServer yet. The flag is shared by
    /// every instance, because the window asks its own receiver while the server runs elsewhere.
    /// </summary>
    public class SocketReceiver
    {
        private static volatile bool mReceived = false;

        public bool IsReceived()
        {
            return mReceived;
        }

        internal static void MarkReceived()
        {
            mReceived = true;
        }
    }
}
