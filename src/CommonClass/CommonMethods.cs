/*
 * Request-level helpers that depend on the hosting environment. GetIPAddress reads the client
 * address from HttpContext.Current. SaveFileAtServer decodes a base64 payload and writes it into a
 * per-site folder under a fixed hosting root. SaveFileAtServer reports rejected paths and thrown
 * errors through the same string "1".
 */
using System;
using System.IO;
using System.Web;

namespace BusinessLayer.CommonClass
{
    public class CommonMethods
    {
        /// <summary>
        /// Prefers the first entry of X-Forwarded-For and returns it as split, without trimming, so
        /// "A,B" gives "A". With no such header it falls back to REMOTE_ADDR.
        /// </summary>
        public static string GetIPAddress()
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (!string.IsNullOrEmpty(ipAddress))
            {
                string[] addresses = ipAddress.Split(',');
                if (addresses.Length != 0)
                {
                    return addresses[0];
                }
            }

            return context.Request.ServerVariables["REMOTE_ADDR"];
        }

        /// <summary>
        /// On success returns folderName + "/" + a new GUID + "." + extension, which is relative to
        /// the site folder. Returns "1" when the resolved location leaves the site folder or when
        /// any step throws, such as invalid base64 in imgStr.
        /// </summary>
        public string SaveFileAtServer(string folderName, string imgStr,string extension, string weburl)
        {
            var name = Guid.NewGuid().ToString();

            try
            {
               // Drops the first seven characters of weburl and then every '/', which turns the
               // rest into a single folder name. A weburl shorter than seven characters makes
               // Substring throw, and the method then returns "1".
               string strFolderstring= weburl.Substring(7);

                if (strFolderstring.Contains("/"))
                {
                    strFolderstring=strFolderstring.Replace("/", "");
                }

                string hostingRoot = Path.GetFullPath("C:/HostingSpaces/testingwebsites/");
                string siteRoot = Path.GetFullPath("C:/HostingSpaces/testingwebsites/" + strFolderstring + "/wwwroot/");
                string savepath = "C:/HostingSpaces/testingwebsites/"+ strFolderstring + "/wwwroot/"+ folderName + "/";
                string fullSavePath = Path.GetFullPath(savepath);
                string fullFilePath = Path.GetFullPath(Path.Combine(savepath, name + "." + extension));
                // After full-path resolution, three things must hold: the site folder lies under
                // the hosting root, the save folder lies under the site folder, and the file sits
                // directly in the save folder. A weburl remainder or folderName containing ".."
                // segments that climb out fails these checks.
                if (!siteRoot.StartsWith(hostingRoot, StringComparison.OrdinalIgnoreCase)
                    || !fullSavePath.StartsWith(siteRoot, StringComparison.OrdinalIgnoreCase)
                    || !string.Equals(Path.GetDirectoryName(fullFilePath), fullSavePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                {
                    return "1";
                }
                if (!Directory.Exists(savepath))
                {
                    Directory.CreateDirectory(savepath);
                }
                else
                {
                    string _filename = string.Empty;
                    var arrFilename = name.Split('_');

                    if (File.Exists(savepath + name + "." + extension))
                    {
                        File.Delete(savepath + name + "." + extension);
                    }
                }
                var filename = name + "." + extension;

                var path = Path.Combine(savepath, filename);
                byte[] imageBytes = Convert.FromBase64String(imgStr);
                File.WriteAllBytes(path, imageBytes);

                filename =folderName + "/"+ name + "." + extension;
                

                return filename;
            }
            catch (Exception ex)
            {
                return "1";
            }
        }
    }
}
