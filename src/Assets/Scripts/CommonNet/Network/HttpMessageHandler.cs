/*
 * Maps the integer protocol ids found in HTTP JSON replies to response classes. The static
 * constructor scans this assembly once for classes marked with HttpMessagePortalAttribute and
 * records each id with its type. Handle then builds an instance for a given id.
 * HttpNetworkManagerBase supplies that id from the protocolId field of each message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace E
{
    class HttpMessageHandler
    {
        private static Dictionary<int, Type> Portals = new Dictionary<int, Type>();

        static HttpMessageHandler()
        {
            foreach (Type type in typeof(HttpMessageHandler).Assembly.GetTypes())
            {
                if (Attribute.IsDefined(type, typeof(HttpMessagePortalAttribute)))
                {
                    // A marked class that does not derive from BaseHttpResponse is only logged; it
                    // is still registered.
                    if (!typeof(BaseHttpResponse).IsAssignableFrom(type))
                    {
                        TKLog.LogError("MsgType is Error");
                    }

                    HttpMessagePortalAttribute attr =
                        (HttpMessagePortalAttribute)
                        Attribute.GetCustomAttribute(type, typeof(HttpMessagePortalAttribute));

                    // When two classes share an id, the first one found is kept and the later ones
                    // are logged and skipped. GetTypes returns types in no set order, so this code
                    // does not fix which class wins.
                    if (Portals.ContainsKey(attr.Portal))
                    {
                        TKLog.LogError("attr.MsgType is exist" + attr.Portal);
                        continue;
                    }
                    Portals.Add(attr.Portal, type);
                }
            }
        }

        /// <summary>
        /// Returns a new instance on each call, built through the parameterless constructor, so
        /// decoded state never carries over between messages. An id with no registered class logs
        /// its EMsgType name and returns null.
        /// </summary>
        public static BaseHttpResponse Handle(int msgType)
        {
            BaseHttpResponse info = null;

            Type t;
            if (Portals.TryGetValue(msgType, out t))
            {
                info = (BaseHttpResponse)Activator.CreateInstance(t);
            }

            if (info == null)
            {
                TKLog.LogError(((EMsgType)msgType) + " . BaseHttpResponse is Null");
                return null;
            }


            return info;
        }
    }


    [AttributeUsage(AttributeTargets.Class)]
    public class HttpMessagePortalAttribute : Attribute
    {
        private int portalId;

        public HttpMessagePortalAttribute(int portal)
        {
            this.portalId = portal;
        }

        public int Portal
        {
            get { return portalId; }
        }
    }
}
