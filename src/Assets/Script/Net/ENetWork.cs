/*
 * Client network connection that passes its encryption and integrity-check flags to NetworkClient;
 * its connect, disconnect and receive overrides have empty bodies.
 */
using UnityEngine;
using E;

namespace E
{
	public class ENetwork : NetworkClient
	{
        public ENetwork(bool isEncrypted, bool isCheckIntegrity)
            : base(isEncrypted, isCheckIntegrity)
		{
		}

        protected override void OnConnected()
        {
        }

        protected override void OnDisconnected(NetworkClient.Reason reason)
        {
        }

        protected override void OnDataReceive(BaseRequest msg)
        {
        }
	}
}
