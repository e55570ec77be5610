/*
 * Opens an outgoing TCP connection asynchronously for a NetworkTcpSocket subclass. BeginConnect
 * checks the target and the current state, marks the connection as connecting and starts
 * TcpClient.BeginConnect. RequestCallback then completes the connect, hands the client to
 * InitTcpClient and marks it connected. Failures in the callback go to HandleError. The callback
 * runs on a thread-pool thread, not on the thread that called BeginConnect.
 */
using System;
using System.Net.Sockets;

namespace E
{
    public abstract class NetworkClient : NetworkTcpSocket
    {
        protected string _ip;
        protected int _port;

        protected NetworkClient(bool isEncrypted, bool isCheckIntegrity) : base(isEncrypted, isCheckIntegrity)
        {

        }

        public bool BeginConnect(string ip, int port)
        {
            // Stored before the checks so that ToString, used in the failure logs, shows the
            // address that was tried.
            _ip = ip;
            _port = port;

            if (string.IsNullOrEmpty(_ip))
            {
                TKLog.LogError("BeginConnect Failed Ip IsNullOrEmpty." + ToString());
                return false;
            }

            if (_tcpClient != null && _tcpClient.Connected)
            {
                TKLog.LogError("BeginConnect Failed TcpClient is Connected." + ToString());
                return false;
            }

            // A connect that is already under way also refuses a second call, since a new
            // TcpClient would replace the one in progress.
            if (IsConnecting() || IsConnected())
            {
                TKLog.LogWarning("BeginConnect Failed because:" + ToString());
                return false;
            }

            // The state moves to Connecting before the async call, so a call that arrives before
            // the callback is refused by the check above.
            SetConnectionState(ConnectionState.Connecting, Reason.None);
            _tcpClient = new TcpClient();
            _tcpClient.BeginConnect(_ip, _port, RequestCallback, null);
            return true;
        }

        /// <summary>
        /// EndConnect throws when the connection fails. Every exception is caught and passed to
        /// HandleError with its message, so none leaves the callback.
        /// </summary>
        private void RequestCallback(IAsyncResult ar)
        {
            if (!ar.IsCompleted)
            {
                HandleError("RequestCallback Failed : IAsyncResult is not Completed");
                return;
            }
            try
            {
                _tcpClient.EndConnect(ar);
                // The socket is set up before the state turns Connected, so code that reacts to
                // Connected finds it ready.
                InitTcpClient(_tcpClient);
                SetConnectionState(ConnectionState.Connected, Reason.None);
            }
            catch (SocketException se)
            {
                HandleError("RequestCallback Failed SocketException: " + se.Message + " " + se.StackTrace + se.SocketErrorCode);
            }
            catch (Exception e)
            {
                HandleError("RequestCallback Failed Exception: " + e.Message + " " + e.StackTrace);
            }
        }

        public override string ToString()
        {
            return $"{GetType().Name} {_ip} {_port} {_connectionState}";
        }
    }
}
