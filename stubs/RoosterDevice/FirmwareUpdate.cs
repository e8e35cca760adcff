// The device stand-in taking a firmware package (HostFirmwareUpdate messages on its Ops connection):
// "Upload" {package name} starts, "Data" {package: a base64 piece} adds to it, "Install" checks and installs it,
// reporting progress to "Status" requests, then the device reboots with the next build number.
using System;
using System.IO;
using System.Threading;
using Elsalix.common.messages.hostcontrol;

namespace RoosterDevice
{
    public class FirmwareUpdate
    {
        #region Constants

        public const string UPLOAD = "Upload";
        public const string DATA = "Data";
        public const string INSTALL = "Install";
        public const string STATUS = "Status";
        public const string UPLOADING = "Uploading";
        public const string INSTALLING = "Installing";
        public const string REBOOTING = "Rebooting";
        public const string FAILED = "Failed";
        public const string IDLE = "Idle";

        private const int INSTALL_STEP = 150;

        #endregion

        #region Fields

        private readonly object _lock = new object();
        private readonly DeviceState _state;
        private MemoryStream _package;
        private string _name = "";
        private string _action = IDLE;
        private float _progress;

        #endregion

        public FirmwareUpdate(DeviceState state)
        {
            _state = state;
        }

        /// <summary>
        /// The package is installed: the device must reboot
        /// </summary>
        public event Action Installed;

        /// <summary>
        /// Answers a request; error is set when the device refuses it
        /// </summary>
        public HostFirmwareUpdate Handle(HostFirmwareUpdate request, out string error)
        {
            error = null;
            lock (_lock)
            {
                switch (request.action)
                {
                    case UPLOAD:
                        if (_action == INSTALLING)
                        {
                            error = "A firmware update is being installed";
                            break;
                        }
                        _package = new MemoryStream();
                        _name = request.package;
                        _action = UPLOADING;
                        _progress = 0;
                        Console.WriteLine("firmware upload " + _name);
                        break;
                    case DATA:
                        if (_action != UPLOADING)
                        {
                            error = "No firmware upload was started";
                            break;
                        }
                        try
                        {
                            byte[] piece = Convert.FromBase64String(request.package);
                            _package.Write(piece, 0, piece.Length);
                            _progress = request.progress;
                        }
                        catch (FormatException)
                        {
                            error = "The firmware package is damaged";
                            _action = FAILED;
                        }
                        break;
                    case INSTALL:
                        if (_action != UPLOADING || _package.Length == 0)
                        {
                            error = "There is no firmware package to install";
                            _action = FAILED;
                            break;
                        }
                        _action = INSTALLING;
                        _progress = 0;
                        Console.WriteLine("firmware install " + _name + ", " + _package.Length + " bytes");
                        _state.SetHealth(DeviceState.HEALTH_FIRMWARE_UPDATE, true);
                        new Thread(install) { IsBackground = true }.Start();
                        break;
                    case STATUS:
                        break;
                    default:
                        error = "Unknown firmware action " + request.action;
                        break;
                }
                return status();
            }
        }

        #region Private methods

        private HostFirmwareUpdate status()
        {
            HostFirmwareUpdate reply = new HostFirmwareUpdate();
            reply.action = _action;
            reply.progress = _progress;
            reply.package = _name;
            return reply;
        }

        private void install()
        {
            for (int step = 1; step <= 10; step++)
            {
                Thread.Sleep(INSTALL_STEP);
                lock (_lock)
                {
                    _progress = step * 10;
                }
            }
            lock (_lock)
            {
                _action = REBOOTING;
                _package = null;
            }
            _state.NextBuild();
            Console.WriteLine("firmware installed");
            // let the PC read the last status before the connections drop
            Thread.Sleep(2 * INSTALL_STEP);
            lock (_lock)
            {
                _action = IDLE;
            }
            Action handler = Installed;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion
    }
}
