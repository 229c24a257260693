/*
 * Downloads one file over HTTP and writes its bytes to a local path, reporting the outcome as a
 * bool. DownFileFromUrl sends the request and hands the response to SaveBinaryFile only when the
 * status is 200 OK. SaveBinaryFile removes any existing file and copies the body across in
 * 1024-byte chunks. Exceptions raised while requesting are printed to the console and give false,
 * and any error while saving also gives false.
 */
using System;
using System.IO;
using System.Net;
namespace Update
{
    class LZ_DownFiles
    {
        /*********************下载函数****************************/
        /// <summary> 
        /// Loads a binary file using a given Request 
        /// </summary> 
        /// <param name="Url">Url of the file to download</param> 
        /// <param name="FileName">Full Path of the local file to be saved.</param> 
        public bool DownFileFromUrl(string Url, string FileName)
        {
            bool IsSuccess = false;
            try
            {
                //Create HTTPWebrequest 
                HttpWebRequest WebRequestObject = (HttpWebRequest)WebRequest.Create(Url);
                WebRequestObject.KeepAlive = true;
                HttpWebResponse WebResponseObject = (HttpWebResponse)WebRequestObject.GetResponse();
                // GetResponse throws a WebException for most error statuses, so those land in the
                // catch below rather than in the else branch.
                if (WebResponseObject.StatusCode == HttpStatusCode.OK)
                {
                    IsSuccess = SaveBinaryFile(WebResponseObject, FileName);
                }
                else
                {
                    return IsSuccess;
                }
            }
            catch (Exception e) 
            {
                Console.WriteLine(e.ToString());
            }
            return IsSuccess;
        }
        private bool SaveBinaryFile(WebResponse response, string FileName)
        {
            bool IsSaved = true;
            byte[] buffer = new byte[1024];

            try
            {
                // The old copy is removed before writing, so the file that results holds only the
                // new download.
                if (File.Exists(FileName))
                    File.Delete(FileName);
                Stream outStream = System.IO.File.Create(FileName);
                Stream inStream = response.GetResponseStream();

                int l;
                do
                {
                    // Read returns 0 only at end of stream, and only the bytes actually read are
                    // written. For example, a 2500-byte body is written as 1024, 1024 and then 452
                    // bytes.
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                        outStream.Write(buffer, 0, l);
                }
                while (l > 0);

                outStream.Close();
                inStream.Close();
            }
            catch
            {
                IsSaved = false;
            }
            return IsSaved;
        }
    }
}
