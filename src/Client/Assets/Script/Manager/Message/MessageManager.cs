/*
 * Lazily created singleton: Instance builds the one MessageManager on first access, and the
 * private constructor leaves Instance as the only way to get it. Open and Close have empty bodies.
 */
using UnityEngine;
using E;

namespace E
{
    public class MessageManager
    {
        private static MessageManager _instance;
        private MessageManager() {}
        public static MessageManager Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new MessageManager();
                }
                return _instance;
            }
        }

        public void Open()
        {
        }

        public void Close()
        {
        }
    }
}
