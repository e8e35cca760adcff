// Stand-in for a Rooster device's meter ports (Base128 length prefixes): TCP 4992 answers each
// MeterEnableSetup with a MeterEnableResponse; TCP 4995 streams MeterData for the enabled meters
// with the refId of the last setup.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elsalix.common.messages;
using ProtoBuf;

namespace RoosterDevice
{
    public class MeterService
    {
        #region Fields
        private const int CONTROL_PORT = 4992;
        private const int DATA_PORT = 4995;
        private const int DATA_INTERVAL = 50;

        private TcpListener _controlListener;
        private TcpListener _dataListener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private List<uint> _meterIds = new List<uint>();
        private int _refId;
        private volatile bool _running;
        private readonly object _lock = new object();
        #endregion

        #region Start / Stop
        public void Start(IPAddress address)
        {
            _running = true;
            _controlListener = new TcpListener(address, CONTROL_PORT);
            _controlListener.Start();
            _dataListener = new TcpListener(address, DATA_PORT);
            _dataListener.Start();
            new Thread(() => Accept(_controlListener, ServeControl)) { IsBackground = true }.Start();
            new Thread(() => Accept(_dataListener, ServeData)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _running = false;
            _controlListener.Stop();
            _dataListener.Stop();
            lock (_lock)
            {
                foreach (var client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
        }
        #endregion

        #region Connection handling
        private void Accept(TcpListener listener, Action<NetworkStream> serve)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (_lock)
                    {
                        _clients.Add(client);
                    }
                    new Thread(() =>
                    {
                        try
                        {
                            serve(client.GetStream());
                        }
                        catch (Exception)
                        {
                        }
                        client.Close();
                    }) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private void ServeControl(NetworkStream stream)
        {
            while (true)
            {
                MeterEnableSetup setup = Serializer.DeserializeWithLengthPrefix<MeterEnableSetup>(stream, PrefixStyle.Base128);
                if (setup == null)
                {
                    return;
                }
                lock (_lock)
                {
                    _refId = setup.refId;
                    _meterIds = new List<uint>(setup.meterIds);
                }
                var response = new MeterEnableResponse();
                response.refId = setup.refId;
                Serializer.SerializeWithLengthPrefix(stream, response, PrefixStyle.Base128);
            }
        }

        private void ServeData(NetworkStream stream)
        {
            float level = -60f;
            while (_running)
            {
                var data = new MeterData();
                lock (_lock)
                {
                    data.refId = _refId;
                    foreach (uint meterId in _meterIds)
                    {
                        var meter = new MeterData.Meter();
                        meter.meterId = meterId;
                        meter.values.Add(level);
                        data.meterData.Add(meter);
                    }
                }
                if (data.meterData.Count > 0)
                {
                    Serializer.SerializeWithLengthPrefix(stream, data, PrefixStyle.Base128);
                }
                level = level >= 0f ? -60f : level + 1f;
                Thread.Sleep(DATA_INTERVAL);
            }
        }
        #endregion
    }
}
