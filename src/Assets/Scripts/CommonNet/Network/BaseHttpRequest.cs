/*
 * Base for HTTP requests. A subclass sets action, writes its form fields in Encode through
 * AddFormDic, and either overrides Decode or supplies a response object to parse the reply text.
 * MsgBackAction is only stored here.
 */
using System;

namespace E
{
    /// <summary>
    /// HTTP请求基类: action为请求地址(GameIP之后的路径),Encode时按顺序填写表单字段
    /// </summary>
    public abstract class BaseHttpRequest
    {
        /// <summary>
        /// 请求地址
        /// </summary>
        public string action;

        /// <summary>
        /// 请求返回并处理完后的回调
        /// </summary>
        public Action MsgBackAction;

        /// <summary>
        /// 返回内容不是协议消息时,交给它解析
        /// </summary>
        public BaseHttpResponse response;

        /// <summary>
        /// 填写表单字段,没有参数的请求不用重写
        /// </summary>
        public virtual void Encode()
        {
        }

        public virtual void Decode(string res)
        {
            // Without a response object the reply text is ignored, unless a subclass overrides
            // Decode.
            if (response != null)
            {
                response.Decode(res);
            }
        }

        /// <summary>
        /// 添加一个表单字段,与uid、phonetype一起按添加顺序提交
        /// </summary>
        protected void AddFormDic(string key, string value)
        {
            HttpNetworkManager.Instance.GetFormDic(key, value);
        }

        /// <summary>
        /// 用户输入的文字按UTF-8转义后提交
        /// </summary>
        protected string WriteUTF(string value)
        {
            // Null or empty input gives an empty string. Any other text is percent-encoded as
            // UTF-8, so "a b" becomes "a%20b".
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return Uri.EscapeDataString(value);
        }
    }
}
