/*
 * Sends a form-encoded POST to a URL and turns a short JSON-like reply into a status code and a
 * message. RunURL clears and reuses the instance's 512-byte buffer on each call, so calls on one
 * instance share it. Only what the first Read returns, at most 512 bytes, is parsed.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace Control.STK
{
    public class ClsHJService
    {
        /// <summary>
        /// 接受数据的 byte 数组
        /// </summary>
        private byte[] rsByte = new byte[512];
        
        public ClsHJService()
        {         
        }

        /// <summary>
        /// 向指定的URL发送POST请求，并且带查询参数
        /// </summary>
        /// <param name="url">发送请求的URL</param>
        /// <param name="param">请求的参数集合</param>
        /// <param name="ref info">查询的结果</param>
        /// <returns>远程资源的响应结果</returns>
        public int RunURL(string url, string param, ref string info)
        {
            int ret = -1;
            
            // 将 byte 数组清 0 ，复位使用后的数组
            Array.Clear(rsByte, 0, rsByte.Length);

            // WebRequest.Create sits outside the try, so a malformed URL throws to the caller.
            // Failures while sending or receiving, including HTTP error statuses, return -1 with
            // the exception text in info.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "POST";           
            webRequest.ContentType = "application/x-www-form-urlencoded";

            HttpWebResponse httpResponse;
            try
            {
                if (param.Length > 0)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(param);

                    webRequest.ContentLength = bytes.Length;

                    Stream outstream = webRequest.GetRequestStream();
                    outstream.Write(bytes, 0, bytes.Length);
                    outstream.Close();
                }
                else
                {
                    webRequest.ContentLength = 0;
                }
                httpResponse = (HttpWebResponse)webRequest.GetResponse();
            }
            catch (WebException ex)
            {
                info = ex.ToString();
                return -1;
            }
            Stream responseStream = httpResponse.GetResponseStream();
            string retStr;

            try
            {
                // NULs, quotes and braces are dropped, and the text is split at the first comma.
                // For {"code":0,"info":"ok"} this gives code:0,info:ok. The part before the comma
                // supplies 0 as the return value, and the part after it loses its first five
                // characters, leaving ok.
                responseStream.Read(rsByte, 0, rsByte.Length);
                retStr = Encoding.UTF8.GetString(rsByte, 0, rsByte.Length).ToString();
                retStr = retStr.Replace("\0", "");

                retStr = retStr.Replace("\"", "");
                retStr = retStr.Replace("{", "");
                retStr = retStr.Replace("}", "");
                int pos = retStr.IndexOf(",");
                if (pos >= 0)
                {
                    info = retStr.Substring(pos + 1, retStr.Length - pos - 1);
                    // A message shorter than five characters throws here and ends as -1 through
                    // the outer catch. A missing number after the first colon ends as -2 instead.
                    info = info.Substring(5, info.Length - 5);
                    string[] values = retStr.Substring(0, pos).Split(':');
                    try
                    {
                        ret = int.Parse(values[1].Trim());
                    }
                    catch 
                    {
                        info = "回复数据格式不对！" + retStr;
                        ret = -2;
                    }
                }
                else
                {
                    info = "回复数据格式不对！" + retStr;
                    ret = -2;
                }
            }
            catch (Exception ex)
            {
                info = ex.ToString();

                ret = -1;
            }
            finally
            {
                responseStream.Close();
                httpResponse.Close();
            }

            return ret;
        }


    }
}
