// Stand-in for a Rooster device's meter ports (Base128 length prefixes): TCP 4992 answers each
// MeterEnableSetup with a MeterEnableResponse; TCP 4995 streams MeterData for the enabled meters
// with the refId of the last setup: three linear values per meter, as a HAL sends them: the level's power (mean square)
// and the amplitudes of its peak and peak decay, for a level rising from -60 dB to 0 dB and starting again (peak 3 dB and
// peak decay 1 dB above it).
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
            Connections.Start(_controlListener, _clients, client => Serve(client, ServeControl));
            _dataListener = new TcpListener(address, DATA_PORT);
            Connections.Start(_dataListener, _clients, client => Serve(client, ServeData));
        }

        public void Stop()
        {
            _running = false;
            Connections.Stop(_controlListener, _clients);
            Connections.Stop(_dataListener, _clients);
        }
        #endregion

        #region Connection handling
        private void Serve(TcpClient client, Action<NetworkStream> serve)
        {
            try
            {
                serve(client.GetStream());
            }
            catch (Exception)
            {
            }
            client.Close();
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
                float power = (float)Math.Pow(10, level / 10), peak = (float)Math.Pow(10, (level + 3f) / 20), decay = (float)Math.Pow(10, (level + 1f) / 20);
                lock (_lock)
                {
                    data.refId = _refId;
                    foreach (uint meterId in _meterIds)
                    {
                        var meter = new MeterData.Meter();
                        meter.meterId = meterId;
                        meter.values.Add(power);
                        meter.values.Add(peak);
                        meter.values.Add(decay);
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
