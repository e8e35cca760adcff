// The ElsalixLink Windows service: its start builds NorteVikrary (the discovery service) and starts browsing.
using System.ServiceProcess;

namespace Elsalix.NorteVik
{
    public class ElsalixLinkService : ServiceBase
    {
        #region Private Members

        private string _configFileName;
        private NorteVikrary _norteVikrary;

        #endregion

        public ElsalixLinkService(string configFileName)
        {
            ServiceName = "ElsalixLinkService";
            _configFileName = configFileName;
        }

        /// <summary>
        /// Lets Program run the service from a console, where the service control manager does not
        /// call OnStart.
        /// </summary>
        internal void StartService()
        {
            OnStart(new string[0]);
        }

        internal void StopService()
        {
            OnStop();
        }

        protected override void OnStart(string[] args)
        {
            // Each start builds a new NorteVikrary from the config path and the service's event
            // log, then begins browsing.
            _norteVikrary = new NorteVikrary(_configFileName, EventLog);
            _norteVikrary.StartBrowsing();
        }

        protected override void OnStop()
        {
            // Stopping is set before Stopped, so anything watching ElsalixLinkState sees both
            // steps in that order.
            _norteVikrary.ElsalixLinkState = NorteVikrary.State.Stopping;
            _norteVikrary.ElsalixLinkState = NorteVikrary.State.Stopped;
        }
    }
}
