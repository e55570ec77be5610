/*
 * Parses JSON HTTP replies into typed fields. A subclass overrides DecodeJson to read its fields
 * with the protected helpers and ProcessMsg to act on them. HttpNetworkManagerBase calls
 * DecodeJson and then ProcessMsg on an instance that HttpMessageHandler creates. Each scalar
 * helper turns json[key] into text and parses that, so a value sent as the JSON string "12" still
 * reads as 12. On any exception a helper logs the concrete type and the key and returns a default
 * value instead of throwing.
 */
using LitJson;
using UnityEngine;


namespace E
{
    public class BaseHttpResponse
    {
        public virtual void Decode(string res)
        {
        }

        public virtual void DecodeJson(JsonData res)
        {

        }

        public virtual void ProcessMsg()
        {
        }

        /// <summary>
        /// Text that int.Parse rejects, such as "3.5" from a JSON number, ends in the catch and
        /// returns 0, so without the log a caller cannot tell it from a real 0.
        /// </summary>
        protected int getInt(JsonData json, string key)
        {
            try
            {
                return int.Parse(json[key].ToString());
            }
            catch
            {
                Debug.Log(this.GetType() + "\t无法解析：" + key);
            }
            return 0;
        }

        protected bool getBool(JsonData json, string key)
        {
            try
            {
                return bool.Parse(json[key].ToString());
            }
            catch
            {
                Debug.Log(this.GetType() + "\t无法解析：" + key);
            }
            return false;
        }

        protected float getFloat(JsonData json, string key)
        {
            try
            {
                return float.Parse(json[key].ToString());
            }
            catch
            {
                Debug.Log(this.GetType() + "\t无法解析：" + key);
            }
            return 0.0f;
        }

        protected double getDouble(JsonData json, string key)
        {
            try
            {
                return double.Parse(json[key].ToString());
            }
            catch
            {
                Debug.Log(this.GetType() + "\t无法解析：" + key);
            }
            return 0;

        }

        protected long getLong(JsonData json, string key)
        {
            try
            {
                return long.Parse(json[key].ToString());
            }
            catch
            {
                Debug.Log(this.GetType() + "\t无法解析：" + key);
            }
            return 0;
        }

        protected string getStr(JsonData json, string key)
        {
            try
            {
                return json[key].ToString();
            }
            catch
            {
                Debug.Log(this.GetType() + "\t无法解析：" + key);
            }
            return string.Empty;
        }

        protected JsonData getJson(JsonData json, string key)
        {
            try
            {
                return json[key];
            }
            catch
            {
                Debug.Log(this.GetType() + "\t无法解析：" + key);
            }
            return null;
        }

        /// <summary>
        /// Unlike the other helpers this one has no catch, so any failure to look up the key or to
        /// parse an element reaches the caller; an empty array gives an empty result.
        /// </summary>
        protected int[] getIntArray(JsonData json, string key)
        {
            JsonData item = json[key];
            int[] ids = new int[item.Count];
            for (int i = 0; i < item.Count; i++)
            {
                ids[i] = int.Parse(item[i].ToString());
            }
            return ids;
        }
    }
}
