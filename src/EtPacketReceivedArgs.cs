/*
 * Carries one received EtPacket from EtSocket's reader thread to PacketReceived handlers and
 * exposes it read-only after construction.
 */
using System;

namespace Alea.Api
{
    /// <summary>
    /// Eventhandler to provide events to external
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EtPacketReceivedArgs : EventArgs
    {
        /// <summary>
        /// Every handler subscribed to the same event receives this one packet instance.
        /// </summary>
        private EtPacket _packet;

        /// <summary>
        /// event arguments are passed to the even before its unhooked
        /// </summary>
        /// <param name="packet">packet to pass</param>
        public EtPacketReceivedArgs(EtPacket packet)
        {
            this._packet = packet;
        }

        /// <summary>
        /// event argument to access outside
        /// </summary>
        public EtPacket Packet
        {
            get
            {
                return this._packet;
            }
        }
    }
}
