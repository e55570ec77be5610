/*
 * Serializable data object deriving from DataBase; its Clear override resets nothing.
 */
using UnityEngine;
using E;

namespace E
{
    [System.Serializable]
    public class MessageData : DataBase
    {
        public MessageData()
        {
        }

        public override void Clear()
        {

        }
    }
}
