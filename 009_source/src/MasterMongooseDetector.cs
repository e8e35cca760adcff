// Handles the detection of mongooses: one MongooseDetector for each available NIC, like MasterRoosterDetector.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Elsalix.common.messages.discovery;

namespace Elsalix.NorteVik
{
    /// <summary>
    /// Owns one MongooseDetector per qualifying network interface and forwards each detector's
    /// detected, added and lost events to its own events, so callers subscribe once. Detectors are
    /// created in the constructor but only run after StartDetecting. Restart rebuilds them from the
    /// current interfaces.
    /// </summary>
    internal class MasterMongooseDetector
    {
        #region Delegates and Events

        /// <summary>
        /// The handler's answer is returned to the detector that asked.
        /// </summary>
        internal delegate bool DetectMongooseEventHandler(String mac, String address, NetworkInterface NIC);
        internal event DetectMongooseEventHandler OnDetectMongoose;

        internal delegate void AddMongooseEventHandler(HostRecord mongoose, NetworkInterface NIC);
        internal event AddMongooseEventHandler OnAddMongoose;

        internal delegate void RemoveMongooseEventHandler(String MAC);
        internal event RemoveMongooseEventHandler OnRemoveMongoose;

        #endregion

        private List<MongooseDetector> _mongooseDetectors = new List<MongooseDetector>();

        /// <summary>
        /// Creates the detectors without starting them.
        /// </summary>
        internal MasterMongooseDetector()
        {
            CreateMongooseDetectors();
        }

        internal void StartDetecting()
        {
            NorteVikrary.log(false, "MasterMongooseDetector.StartDetecting: {0} detectors", _mongooseDetectors.Count.ToString());
            foreach (MongooseDetector md in _mongooseDetectors)
            {
                md.StartDetecting();
            }
        }

        /// <summary>
        /// The old detectors are shut down and dropped before the interfaces are read again, so
        /// added or vanished interfaces are picked up. The new set is then started.
        /// </summary>
        internal void Restart()
        {
            NorteVikrary.log(false, "MasterMongooseDetector.Restart");
            ClearMongooseDetectors();
            CreateMongooseDetectors();
            StartDetecting();
        }

        /// <summary>
        /// Passed to every detector, without picking an interface.
        /// </summary>
        internal void ClientRemovedMongoose(string mac)
        {
            foreach (MongooseDetector md in _mongooseDetectors)
            {
                md.ClientRemovedMongoose(mac);
            }
        }

        #region Private methods

        private void ClearMongooseDetectors()
        {
            foreach (MongooseDetector md in _mongooseDetectors)
            {
                // Each detector is shut down and unhooked so none of its events reach this object
                // after a restart.
                md.Shutdown();
                md.OnMongooseDetected -= md_OnMongooseDetected;
                md.OnMongooseAdded -= md_OnMongooseAdded;
                md.OnMongooseLost -= md_OnMongooseLost;
            }
            _mongooseDetectors.Clear();
        }

        private void CreateMongooseDetectors()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Only interfaces that are up and support multicast qualify, and loopback and
                // tunnel interfaces are excluded.
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                    ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                    ni.OperationalStatus == OperationalStatus.Up &&
                    ni.SupportsMulticast)
                {
                    foreach (UnicastIPAddressInformation uipai in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (uipai.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            MongooseDetector md = new MongooseDetector(ni, uipai.Address);
                            md.OnMongooseDetected += md_OnMongooseDetected;
                            md.OnMongooseAdded += md_OnMongooseAdded;
                            md.OnMongooseLost += md_OnMongooseLost;
                            _mongooseDetectors.Add(md);
                            // Only the first IPv4 address is used. An interface therefore gets at
                            // most one detector, and one with no IPv4 address gets none.
                            break;
                        }
                    }
                }
            }
        }

        private bool md_OnMongooseDetected(string mac, string address, NetworkInterface NIC)
        {
            // Returns false when nobody subscribed; with several subscribers, the last one's
            // result is returned.
            return OnDetectMongoose != null && OnDetectMongoose(mac, address, NIC);
        }

        private void md_OnMongooseAdded(HostRecord mongoose, NetworkInterface NIC)
        {
            if (OnAddMongoose != null)
            {
                OnAddMongoose(mongoose, NIC);
            }
        }

        private void md_OnMongooseLost(string MAC)
        {
            if (OnRemoveMongoose != null)
            {
                OnRemoveMongoose(MAC);
            }
        }

        #endregion
    }
}
