// What the device stand-in knows about itself, shared by its discovery and Ops parts: identity, version, addresses
// (link-local, static, DHCP), the one exclusive connection, health flags and the firmware update under way.
// Every change raises Changed, on which the discovery part sends the new HostRecord to its clients.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Elsalix.common.messages.discovery;

namespace RoosterDevice
{
    public class DeviceState
    {
        #region Constants

        /// <summary>
        /// Health flag of a firmware update under way (HOST_STATUS.HostFirmwareUpdate)
        /// </summary>
        public const uint HEALTH_FIRMWARE_UPDATE = 0x01;

        #endregion

        #region Fields

        private readonly object _lock = new object();
        private readonly List<string> _staticAddresses = new List<string>();
        private object _lockHolder;
        private IPAddress _lockHolderAddress;
        private int _clients;
        private bool _dhcpEnabled;
        private uint _health;
        /* major, minor, revision and build of the firmware it reports */
        private uint[] _version = { 1, 0, 0, 1 };

        #endregion

        public DeviceState(string mac, string name, int model, IPAddress address, uint[] version = null)
        {
            Mac = mac;
            Name = name;
            Model = model;
            Address = address;
            _version = version ?? _version;
        }

        public event Action Changed;

        #region Identity

        public string Mac { get; private set; }

        public string Name { get; private set; }

        public int Model { get; private set; }

        public IPAddress Address { get; private set; }

        public void Rename(string name)
        {
            lock (_lock)
            {
                Name = name;
            }
            raiseChanged();
        }

        /// <summary>
        /// A firmware package was installed: the device runs firmware 1.0.0 (the program's version) with the next build number
        /// </summary>
        public void NextBuild()
        {
            lock (_lock)
            {
                _version = new uint[] { 1, 0, 0, _version[3] + 1 };
            }
        }

        #endregion

        #region Addresses

        /// <summary>
        /// Takes a static address; refuses one it cannot take (not a unicast IPv4 address, or one it already has)
        /// </summary>
        public bool AddStaticAddress(string address)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(address ?? "", out ip) || ip.AddressFamily != AddressFamily.InterNetwork)
            {
                return false;
            }
            byte[] b = ip.GetAddressBytes();
            if (b[0] == 0 || b[0] == 127 || b[0] >= 224 || ip.Equals(Address))
            {
                return false;
            }
            lock (_lock)
            {
                if (_staticAddresses.Contains(ip.ToString()))
                {
                    return false;
                }
                _staticAddresses.Add(ip.ToString());
            }
            raiseChanged();
            return true;
        }

        public bool DeleteStaticAddress(string address)
        {
            lock (_lock)
            {
                if (!_staticAddresses.Remove(address ?? ""))
                {
                    return false;
                }
            }
            raiseChanged();
            return true;
        }

        public void SetDhcp(bool enabled)
        {
            lock (_lock)
            {
                _dhcpEnabled = enabled;
            }
            raiseChanged();
        }

        #endregion

        #region Connections and lock

        public void ClientConnected()
        {
            lock (_lock)
            {
                _clients++;
            }
            raiseChanged();
        }

        /// <summary>
        /// A client's Ops connection closed: its lock goes with it
        /// </summary>
        public void ClientDisconnected(object client)
        {
            lock (_lock)
            {
                _clients = Math.Max(0, _clients - 1);
                if (_lockHolder == client)
                {
                    _lockHolder = null;
                    _lockHolderAddress = null;
                }
            }
            raiseChanged();
        }

        /// <summary>
        /// Grants the exclusive connection to the client unless another one holds it; gives the holder's address
        /// </summary>
        public bool Lock(object client, IPAddress address, out IPAddress holder)
        {
            bool granted;
            lock (_lock)
            {
                if (_lockHolder == null || _lockHolder == client)
                {
                    _lockHolder = client;
                    _lockHolderAddress = address;
                }
                granted = _lockHolder == client;
                holder = _lockHolderAddress;
            }
            raiseChanged();
            return granted;
        }

        public void Unlock(object client)
        {
            lock (_lock)
            {
                if (_lockHolder != client)
                {
                    return;
                }
                _lockHolder = null;
                _lockHolderAddress = null;
            }
            raiseChanged();
        }

        /// <summary>
        /// Nobody holds the device, or this client does
        /// </summary>
        public bool MayWrite(object client)
        {
            lock (_lock)
            {
                return _lockHolder == null || _lockHolder == client;
            }
        }

        /// <summary>
        /// Rebooting drops every connection and the lock
        /// </summary>
        public void Reset()
        {
            lock (_lock)
            {
                _lockHolder = null;
                _lockHolderAddress = null;
                _clients = 0;
                _health &= ~HEALTH_FIRMWARE_UPDATE;
            }
        }

        #endregion

        #region Health

        public void SetHealth(uint flag, bool on)
        {
            lock (_lock)
            {
                _health = on ? _health | flag : _health & ~flag;
            }
            raiseChanged();
        }

        #endregion

        public HostRecord HostRecord()
        {
            HostRecord record = new HostRecord();
            lock (_lock)
            {
                record.mac = Mac;
                record.llAddress = Address.ToString();
                record.hostModel = Model;
                record.displayName = Name;
                record.hostName = "HAL-" + Mac.Replace(":", "");
                record.version = new Elsalix.common.messages.discovery.Version();
                record.version.major = _version[0];
                record.version.minor = _version[1];
                record.version.revision = _version[2];
                record.version.build = _version[3];
                record.staticAddresses.AddRange(_staticAddresses);
                record.dhcpEnabled = _dhcpEnabled;
                record.dhcpAddress = "";
                record.healthStatus = _health;
                if (_lockHolder != null)
                {
                    record.connectState = ConnectState.Exclusive;
                }
                else
                {
                    record.connectState = _clients > 0 ? ConnectState.NonExclusive : ConnectState.NotConnected;
                }
            }
            return record;
        }

        private void raiseChanged()
        {
            Action handler = Changed;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
