// Stand-in for the game's HTTP server: on 127.0.0.1 it takes the requests the code sends (as the HTTP proxy they go through),
// prints each one on one line and answers with the reply file for its path from a folder, or 404 when there is none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
    public class GameServer
    {
        public string RepliesFolder;
        public int Port { get; private set; }

        TcpListener listener;

        public GameServer(string repliesFolder, int port = 0)
        {
            RepliesFolder = repliesFolder;
            Port = port;
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "server" }.Start();
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                RequestReader reader = new RequestReader(stream);
                while (Handle(reader, stream))
                {
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            client.Close();
        }

        // Reads one request and answers it; false when the connection is to be closed.
        bool Handle(RequestReader reader, Stream stream)
        {
            string requestLine = reader.ReadLine();
            if (requestLine == null)
            {
                return false;
            }
            if (requestLine.Length == 0)
            {
                return true;
            }
            string[] parts = requestLine.Split(' ');
            if (parts.Length < 3)
            {
                return false;
            }
            string method = parts[0];
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            if (line == null)
            {
                return false;
            }
            byte[] body = ReadBody(reader, headers);

            string path = PathOf(parts[1]);
            string query = "";
            int mark = path.IndexOf('?');
            if (mark >= 0)
            {
                query = path.Substring(mark + 1);
                path = path.Substring(0, mark);
            }
            List<string> fields = new List<string>();
            ParseUrlEncoded(query, fields);
            string contentType = Header(headers, "Content-Type");
            if (contentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                ParseUrlEncoded(Encoding.UTF8.GetString(body), fields);
            }
            else if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                string boundary = Parameter(contentType, "boundary");
                if (boundary != null)
                {
                    ParseMultipart(body, boundary, fields);
                }
            }
            StringBuilder printed = new StringBuilder("request: " + method + " " + path);
            foreach (string field in fields)
            {
                printed.Append(' ').Append(field);
            }
            Console.WriteLine(printed.ToString());

            string file = ReplyFile(path);
            byte[] reply = file != null ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
            string status = file != null ? "200 OK" : "404 Not Found";
            string type = file != null ? ContentType(file) : "text/plain";
            bool close = Header(headers, "Connection").Equals("close", StringComparison.OrdinalIgnoreCase)
                || Header(headers, "Proxy-Connection").Equals("close", StringComparison.OrdinalIgnoreCase)
                || parts[2] == "HTTP/1.0";
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + reply.Length
                + "\r\nConnection: " + (close ? "close" : "keep-alive") + "\r\n\r\n";
            Write(stream, Encoding.ASCII.GetBytes(head));
            if (method != "HEAD")
            {
                Write(stream, reply);
            }
            return !close;
        }

        static string Header(Dictionary<string, string> headers, string name)
        {
            string value;
            return headers.TryGetValue(name, out value) ? value : "";
        }

        static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        static byte[] ReadBody(RequestReader reader, Dictionary<string, string> headers)
        {
            int length;
            if (int.TryParse(Header(headers, "Content-Length"), out length) && length > 0)
            {
                return reader.ReadBytes(length);
            }
            return new byte[0];
        }

        // The path of a request target: absolute form "http://host:port/path?q" as a proxy receives it, or origin form "/path?q".
        static string PathOf(string target)
        {
            int scheme = target.IndexOf("://", StringComparison.Ordinal);
            if (scheme < 0)
            {
                return target;
            }
            int slash = target.IndexOf('/', scheme + 3);
            return slash < 0 ? "/" : target.Substring(slash);
        }

        string ReplyFile(string path)
        {
            string relative = Uri.UnescapeDataString(path).TrimStart('/');
            if (relative.Length == 0 || Array.IndexOf(relative.Split('/'), "..") >= 0)
            {
                return null;
            }
            string file = Path.Combine(RepliesFolder, relative);
            return File.Exists(file) ? file : null;
        }

        static string ContentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                    return "image/png";
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                case ".wav":
                    return "audio/wav";
                case ".html":
                case ".htm":
                    return "text/html";
                default:
                    return "application/json";
            }
        }

        static void ParseUrlEncoded(string text, List<string> fields)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int equals = pair.IndexOf('=');
                string name = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? "" : pair.Substring(equals + 1);
                fields.Add(Unescape(name) + "=" + OneLine(Unescape(value)));
            }
        }

        static string Unescape(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        static string OneLine(string text)
        {
            return text.Replace("\r", "").Replace("\n", "\\n");
        }

        // A parameter of a header value such as: form-data; name="doc1"; filename="image0.png"
        static string Parameter(string headerValue, string name)
        {
            foreach (string part in headerValue.Split(';'))
            {
                int equals = part.IndexOf('=');
                if (equals > 0 && part.Substring(0, equals).Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(equals + 1).Trim().Trim('"');
                }
            }
            return null;
        }

        static void ParseMultipart(byte[] body, string boundary, List<string> fields)
        {
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int position = IndexOf(body, delimiter, 0);
            while (position >= 0)
            {
                int start = position + delimiter.Length;
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
                {
                    return;
                }
                int next = IndexOf(body, delimiter, start);
                int headersEnd = IndexOf(body, headerEnd, start);
                if (next < 0 || headersEnd < 0 || headersEnd > next)
                {
                    return;
                }
                string partHeaders = Encoding.UTF8.GetString(body, start, headersEnd - start);
                int dataStart = headersEnd + headerEnd.Length;
                int dataLength = Math.Max(0, next - 2 - dataStart);
                string name = null;
                string fileName = null;
                foreach (string headerLine in partHeaders.Split('\n'))
                {
                    if (headerLine.TrimStart().StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase))
                    {
                        name = Parameter(headerLine.Trim(), "name");
                        fileName = Parameter(headerLine.Trim(), "filename");
                    }
                }
                if (fileName != null)
                {
                    fields.Add("file=" + name + ":" + fileName + "(" + dataLength + " bytes)");
                }
                else if (name != null)
                {
                    fields.Add(name + "=" + OneLine(Encoding.UTF8.GetString(body, dataStart, dataLength)));
                }
                position = next;
            }
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    // Buffered reading of lines and byte counts from a connection.
    class RequestReader
    {
        readonly Stream stream;
        readonly byte[] buffer = new byte[8192];
        int start;
        int end;

        public RequestReader(Stream stream)
        {
            this.stream = stream;
        }

        bool Fill()
        {
            if (start < end)
            {
                return true;
            }
            start = 0;
            end = stream.Read(buffer, 0, buffer.Length);
            return end > 0;
        }

        // One line without its CR LF; null at the end of the connection.
        public string ReadLine()
        {
            MemoryStream line = new MemoryStream();
            while (Fill())
            {
                byte b = buffer[start++];
                if (b == '\n')
                {
                    return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
                }
                line.WriteByte(b);
            }
            return line.Length > 0 ? Encoding.UTF8.GetString(line.ToArray()) : null;
        }

        public byte[] ReadBytes(int count)
        {
            byte[] result = new byte[count];
            int got = 0;
            while (got < count)
            {
                if (!Fill())
                {
                    throw new IOException("connection closed in a body");
                }
                int n = Math.Min(count - got, end - start);
                Buffer.BlockCopy(buffer, start, result, got, n);
                start += n;
                got += n;
            }
            return result;
        }
    }
}
