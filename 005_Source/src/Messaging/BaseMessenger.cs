/*
 * Routes each message through WPFThreadingHelper.InvokeIfRequired, so the base MvvmLight Messenger
 * delivers it on the thread that helper picks rather than always on the caller's thread.
 * CommonWinMessenger keeps that behaviour and only adds string constants for common window
 * requests.
 */
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Messaging {

    public class BaseMessenger : Messenger {
        #region Methods (Send)
        // These override the default MvvmLight Messenger's Send() methods to ensure that thread
        // affinitity is respected.

        public override void Send<TMessage>( TMessage message ) {
            WPFThreadingHelper.InvokeIfRequired( () => { base.Send( message ); } );
        }

        public override void Send<TMessage, TTarget>( TMessage message ) {
            // The explicit type arguments are needed here, since base.Send(message) would infer
            // only TMessage and call the single-argument overload, losing the TTarget filter.
            WPFThreadingHelper.InvokeIfRequired( () => { base.Send<TMessage, TTarget>( message ); } );
        }

        public override void Send<TMessage>( TMessage message, object token ) {
            WPFThreadingHelper.InvokeIfRequired( () => { base.Send( message, token ); } );
        }

        #endregion
    }

    public class CommonWinMessenger : BaseMessenger {
        #region Constants

        public const string MSG_WIN_COMMON_OPENCONFIG = "Open Configuration Window";
        public const string MSG_WIN_COMMON_LOADCONFIG = "Load Configuration Window";
        public const string MSG_WIN_COMMON_SAVECONFIGAS = "Save Configuration As Window";
        public const string MSG_WIN_COMMON_BACKUPCONFIG = "Backup Configuration Window";
        public const string MSG_WIN_COMMON_BROWSEFORFILE = "Browse For File Window";
        public const string MSG_WIN_COMMON_SAVEDEVICELABEL = "Open Device Label Window";

        #endregion
    }

}
