/*
 * Blocking HTTP helpers built on WebRequest. Each helper opens a response, hands its stream to a
 * callback or reader, and disposes both when it is done. The url overloads wrap the stream
 * overloads, so line reading and file saving share one request path. ResponseToFile appends to its
 * target file, which lets a caller resume a partial download by requesting only the remaining
 * bytes.
 */
using System;
using System.IO;
using System.Net;

namespace JALRITIA.DORVITEC.LiveUpdate
{
    class HttpUtils
    {
        public static string Request(string url)
        {
            using (HttpWebResponse ret = WebRequest.Create(url).GetResponse() as HttpWebResponse)
            {
                using (Stream stream = ret.GetResponseStream())
                    return new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>
        /// The stream is only valid inside responseBack. It is disposed as soon as the callback
        /// returns, so all reading must finish inside it.
        /// </summary>
        public static void Request(string url, Action<Stream> responseBack)
        {
            using (HttpWebResponse ret = WebRequest.Create(url).GetResponse() as HttpWebResponse)
            {
                using (Stream stream = ret.GetResponseStream())
                    responseBack(stream);
            }
        }

        /// <summary>
        /// Disposing the reader also closes the stream that was passed in, so that stream can't be
        /// read again after this returns.
        /// </summary>
        public static void ReadResponseLines(Stream stream, Action<string> lineBack)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                String line;
                while ((line = reader.ReadLine()) != null)
                    lineBack(line);
            }

        }

        public static void ReadResponseLines(string url, Action<string> lineBack)
        {
            Request(url, s =>
            {
                ReadResponseLines(s, lineBack);
            });
        }

        public static void ResponseToFile(Stream stream, Int32 readBufferSize, FileInfo toFile, Action<long> callback)
        {
            if (!toFile.Directory.Exists)
                toFile.Directory.Create();

            // Append mode keeps the bytes already on disk, so a resumed download continues after
            // them. FileShare.ReadWrite lets others open the file while it is being written.
            using (Stream file = new FileStream(toFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                // A buffer size of 0 selects the 40960-byte default.
                Byte[] buffer = new Byte[readBufferSize == 0 ? 40960 : readBufferSize];
                Int32 len;
                while ((len = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, len);
                    // The callback gets the size of this chunk, not a running total. For example,
                    // chunks of 40960 and 1200 bytes report 40960 and then 1200.
                    callback(len);
                }
            }
        }

        public static void ResponseToFile(string url, Int32 readBufferSize, FileInfo toFile, Action<long> callback)
        {
            Request(url, s => ResponseToFile(s, readBufferSize, toFile, callback));
        }

        /// <summary>
        /// Same as the buffered overload, using the default buffer size.
        /// </summary>
        public static void ResponseToFile(string url, FileInfo toFile, Action<long> callback)
        {
            ResponseToFile(url, 0, toFile, callback);
        }
    }
}
