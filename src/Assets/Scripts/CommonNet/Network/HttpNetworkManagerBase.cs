/*
 * Sends HTTP form requests through Unity's WWW and dispatches their JSON replies. SendHttpRequest
 * only queues a request; Update sends the head of the queue at most once every 0.2 seconds, in a
 * form built from parallel key and value lists that includes uid and phonetype. A reply that
 * parses as JSON is split into messages, and each one is routed by its protocolId through
 * HttpMessageHandler to a BaseHttpResponse. Text that does not parse as JSON goes to the request's
 * own Decode. The request's MsgBackAction runs after both failed and successful replies.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


namespace E
{
    public abstract class HttpNetworkManagerBase : MonoBehaviour
    {

        protected string _uid;

        public delegate void DataBackDelegate(string data);

        private bool intervalSwitch = true;

        private string httpFullUrl = string.Empty;

        private Dictionary<string, List<string>> formDic = new Dictionary<string, List<string>>();

        private List<string> field = new List<string>();
        private List<string> content = new List<string>();

        /// <summary>
        /// Time of the last no-network tip, in realtimeSinceStartup seconds. Starting at -300 means
        /// the first failure at any time after zero shows the tip, since the gap is then over 300
        /// seconds.
        /// </summary>
        private float networkTipTime = -300;

        protected HttpNetworkManagerBase()
        {

        }

        /// <summary>
        /// A cached local id takes priority over the device identifier. Until this runs _uid is
        /// null, and SendFormUrl then sends uid as an empty value.
        /// </summary>
        protected void GetUID()
        {
            string localUUid = LocalCacheManager.GetLocalInfo("UUIDPHone", true);
            if (!string.IsNullOrEmpty(localUUid))
                _uid = localUUid;
            else
            {
                _uid = SystemInfo.deviceUniqueIdentifier;
            }
        }

        /// <summary>
        /// The queue is static, so every manager instance shares it, while intervalSwitch belongs
        /// to each instance; any instance whose switch is open can take the head item in its own
        /// Update.
        /// </summary>
        static List<BaseHttpRequest> _requestList = new List<BaseHttpRequest>();
        public void Update()
        {
            // Sending one request and closing the switch until IntervalSendHttp reopens it 0.2 s
            // later spaces the sends out: five queued requests take at least about 0.8 seconds to
            // leave.
            if (_requestList.Count > 0 && intervalSwitch)
            {
                SendRequest(_requestList[0]);
                _requestList.RemoveAt(0);
                intervalSwitch = false;
                AppManager.Instance.StartCoroutine(IntervalSendHttp());
            }
        }

        private IEnumerator IntervalSendHttp()
        {
            yield return new WaitForSeconds(0.2f);
            intervalSwitch = true;
        }

        public void SendHttpRequest(BaseHttpRequest request)
        {
            _requestList.Add(request);
        }

        /// <summary>
        /// 发送一个HTTP请求
        /// </summary>
        void SendRequest(BaseHttpRequest request)
        {
            // uid and phonetype are added before Encode runs, so any fields that Encode adds
            // through GetFormDic come after them in the same form.
            GetFormDic("uid", _uid);
            GetFormDic("phonetype", "1");

            request.Encode();
            //拼接完整的请求链接
            System.Text.StringBuilder sbBuilder = new System.Text.StringBuilder(AppManager.Instance.GameIP);
            sbBuilder.Append("/");
            sbBuilder.Append(request.action);
            // StartCoroutine runs SendFormUrl at once up to its first yield, and the form is built
            // from formDic before that yield. That is why clearing the shared lists on the next
            // line does not empty this request's form; if form building moved after a yield, the
            // form would lose its fields.
            AppManager.Instance.StartCoroutine(SendFormUrl(sbBuilder.ToString(), formDic, request));
            ClearFormDic();
        }
        public void ClearFormDic()
        {
            formDic.Clear();
            field.Clear();
            content.Clear();
        }


        /// <summary>
        /// Keys and values go into two parallel lists stored under two fixed dictionary keys, so
        /// the i-th key pairs with the i-th value. The same two list objects are added back after
        /// each ClearFormDic.
        /// </summary>
        public void GetFormDic(string key, string value)
        {
            if (formDic.ContainsKey("字段"))
                field.Add(key);
            else
            {
                field.Add(key);
                formDic.Add("字段", field);
            }
            if (formDic.ContainsKey("值"))
                content.Add(value);
            else
            {
                content.Add(value);
                formDic.Add("值", content);
            }
        }


        /// <summary>
        /// HTTP 请求
        /// </summary>
        /// <param name="url">请求url</param>
        /// <param name="dic">向服务器端提交的表单数据码值对</param>
        /// <param name="request">请求对象，用于处理返回数据</param>
        /// <returns></returns>
        private IEnumerator SendFormUrl(string url, Dictionary<string, List<string>> dic, BaseHttpRequest request)
        {
            httpFullUrl = url;
            WWWForm form = new WWWForm();
            int count = 0;
            if (dic.ContainsKey("字段"))
            {
                count = dic["字段"].Count;
            }

            // An empty field is added when there are no entries, so the form is never empty.
            if (count == 0)
            {
                form.AddField("", "");
            }

            for (int i = 0; i < count; i++)
            {
                string addkey = "";
                string addvalues = "";
                try
                {
                    addkey = dic["字段"][i];
                    addvalues = dic["值"][i];
                }
                catch
                {
                    Debug.Log("上传表单出错");
                }
                // If the value list is shorter, the catch leaves the value empty while keeping the
                // key read before it. Null entries become empty strings, so every listed key still
                // produces a field.
                addkey = addkey == null ? string.Empty : addkey;
                addvalues = addvalues == null ? string.Empty : addvalues;
                form.AddField(addkey, addvalues);
            }
            WWW data = new WWW(url, form);
            yield return data;
            if (data.error != null)
            {
                // A tip appears only when the device has no network at all, and at most once every
                // 300 seconds; other errors show nothing.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    if (Time.realtimeSinceStartup - networkTipTime > 5 * 60)
                    {
                        networkTipTime = Time.realtimeSinceStartup;
                        UITipsManager.Instance.ShowNetWorkTips();
                    }
                }
            }
            else
            {
                // A successful reply resets the timer, so the next loss of network shows its tip
                // at once.
                networkTipTime = -300;
                // 请求回了数据
                // 如果数据回来了，就解析，并调用回调函数处理数据
                if (!string.IsNullOrEmpty(data.text))
                {
                    // Once the text parses as JSON, Decode is skipped, even when no message in it
                    // had an integer protocolId. Only a JsonException sends the raw text to
                    // request.Decode.
                    bool handleMsg = HandleResponseMsg(data.text, url);
                    if (!handleMsg)
                    {
                        if (request != null)
                            request.Decode(data.text);
                    }
                }
            }
            // This runs on both the error path and the success path, so the callback cannot assume
            // the reply was decoded.
            if (request != null && request.MsgBackAction != null)
                request.MsgBackAction();
        }

        public void SendHttpUrl(string url, System.Action<string> resp)
        {
            StartCoroutine(SendHttpUrlProcess(url, resp));
        }

        /// <summary>
        /// Plain GET with no form and no queue spacing. Errors and empty replies are dropped
        /// without calling response, and the coroutine runs on this component rather than on
        /// AppManager.
        /// </summary>
        private IEnumerator SendHttpUrlProcess(string url, System.Action<string> response)
        {
            WWW data = new WWW(url);
            Debug.Log(url);
            yield return data;
            if (data.error != null)
            {
            }
            else
            {
                if (!string.IsNullOrEmpty(data.text))
                {
                    if (response != null)
                        response(data.text);
                }
            }
        }

        private bool HandleResponseMsg(string res, string url)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(res);
                if (jsonData.IsArray)
                {
                    for (int i = 0; i < jsonData.Count; i++)
                    {
                       HandlerOneMessage(jsonData[i], url);
                    }
                }
                else
                   HandlerOneMessage(jsonData, url);

                return true;
            }
            catch (JsonException e)
            {
                Debug.Log(e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// DecodeJson always runs before ProcessMsg. A protocolId that is not an integer is
        /// skipped; an integer id with no registered class makes Handle log and return null, and
        /// that message is skipped too. HandleResponseMsg ignores the return value.
        /// </summary>
        private bool HandlerOneMessage(JsonData data,string url)
        {
            JsonData item = data["protocolId"];
            if (item.IsInt)
            {
                int msgType = int.Parse(item.ToString());
                BaseHttpResponse response = HttpMessageHandler.Handle(msgType);

                if (response != null)
                {
                    response.DecodeJson(data);
                    response.ProcessMsg();
                }
                return true;
            }
            return false;
        }
    }

}
