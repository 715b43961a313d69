using System;
using System.Net;

namespace LanvoLia.Tools
{
    public static class InternetTool
    {
        /// <summary>
        /// true when an HTTP request for url answers with success
        /// </summary>
        public static bool IsInternetAlive(string url)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Method = "HEAD";
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
