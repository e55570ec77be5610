/*
 * Maps the ushort message types of binary packets to BaseRequest subclasses, in the same way
 * HttpMessageHandler does for HTTP ids. The static constructor scans this assembly once for
 * classes marked with MessagePortalAttribute. Handle then creates a new instance for a type id, or
 * logs and returns null when none is registered.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace E
{
   class MessageHandler
   {
      private static Dictionary<ushort, Type> Portals = new Dictionary<ushort, Type>();

      static MessageHandler()
      {
         foreach (Type type in typeof(MessageHandler).Assembly.GetTypes())
         {
            if (Attribute.IsDefined(type, typeof(MessagePortalAttribute)))
            {
               // A marked class that does not derive from BaseRequest is only logged; it is still
               // registered.
               if (!typeof(BaseRequest).IsAssignableFrom(type))
               {
                   TKLog.LogError("MsgType is Error");
               }

               MessagePortalAttribute attr =
                   (MessagePortalAttribute)
                   Attribute.GetCustomAttribute(type, typeof(MessagePortalAttribute));

               // On a repeated id the first type found is kept and the later ones are logged and
               // skipped.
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
      /// Each call builds a fresh instance through the parameterless constructor, so two packets
      /// never share decoded fields.
      /// </summary>
      public static BaseRequest Handle(ushort msgType)
      {
          BaseRequest info = null;
            Type t;
            if (Portals.TryGetValue(msgType, out t))
                info = (BaseRequest)Activator.CreateInstance(t);
            if (info == null)
            {
                TKLog.LogError(((EMsgType)msgType) + " . BaseRequest is Null");
                return null;
            }
         return info;
      }
   }


   [AttributeUsage(AttributeTargets.Class)]
   public class MessagePortalAttribute : Attribute
   {
      public ushort Portal;

      public MessagePortalAttribute(ushort portal)
      {
         this.Portal = portal;
      }
   }
}
