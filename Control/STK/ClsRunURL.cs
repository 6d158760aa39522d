/*
 * Posts an empty request to a URL and reads a short reply to decide whether it reported success.
 * RunURL clears and reuses the instance's 64-byte buffer and parses only what one Read returns.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace Control.STK
{
    public class ClsRunURL
    {
        /// <summary>
        /// 接受数据的 byte 数组
        /// </summary>
        private byte[] rsByte = new byte[64];
        
        public ClsRunURL()
        {
        }

        public int RunURL(string url,ref string info)
        {
            int ret = -1;
            // 将 byte 数组清 0 ，复位使用后的数组
            Array.Clear(rsByte, 0, rsByte.Length);

            HttpWebResponse httpResponse = null;
            Stream responseStream = null;
            string retStr;

            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

                webRequest.Accept = "text/html, application/xhtml+xml, */*";
                webRequest.Method = "POST";

                httpResponse = (HttpWebResponse)webRequest.GetResponse();
                responseStream = httpResponse.GetResponseStream();
                responseStream.Read(rsByte, 0, rsByte.Length);
                retStr = Encoding.UTF8.GetString(rsByte, 0, rsByte.Length).ToString();
                retStr = retStr.Replace("\0", "");

                retStr = retStr.Replace("\"", "");
                retStr = retStr.Replace("{", "");
                retStr = retStr.Replace("}", "");
                // After quotes and braces are dropped, the reply is split on every colon and the
                // second piece is the status. {"result":"success"} becomes result:success and
                // gives 0, and any other status gives 1. With more fields the second piece also
                // holds the next key, so a:b,c:d yields b,c. A reply with no colon gives -2 and
                // replaces info.
                string[] values = retStr.Split(':');
                if (values.Length > 1)
                {
                    // The status is appended to info with a trailing space instead of replacing
                    // it, so a caller that reuses the same string collects one status per call.
                    info = info + values[1] + " ";
                    if (values[1].ToLower().Equals("success"))
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 1;
                    }
                }
                else
                {
                    info = "回复数据格式不对！";
                    ret = -2;
                }
            }
            catch (Exception err)
            {
                // Any exception, including an HTTP error status, is logged and returns -1, with
                // the exception text replacing info.
                Boundary.EAI.ClsFormInfo.LogError(err);
                info = err.ToString();
                ret = -1;
            }
            finally 
            {
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpResponse != null)
                {
                    httpResponse.Close();
                }
            }

            return ret;
        }
    }
}
