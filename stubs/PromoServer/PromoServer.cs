// Stand-in for the promo server (AdsWL.Server) and its image host: a local HTTP server on
// 127.0.0.1 that runs reach as their HTTP proxy (absolute-URI requests). A POST is answered
// with {"rc":0,"msg":"ok","data":"<game>...</game>"} from the promo XML it holds; a GET of an
// image the XML names is answered with a small generated PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public sealed class PromoServer : IDisposable
{
    public const string ImageHost = "http://img.promo.example/";

    // Promo image file names and sizes (width, height), served under ImageHost.
    private static readonly Dictionary<string, int[]> Images = new Dictionary<string, int[]>
    {
        { "promo_racer.png", new[] { 40, 30 } },
        { "promo_site.png", new[] { 40, 30 } },
        { "promo_full.png", new[] { 200, 120 } },
    };

    private readonly string Xml =
        "<game><id>7</id><admobbannerid>none</admobbannerid><MenuShowPos>25,25</MenuShowPos>" +
        "<StoreShowPos>0,410</StoreShowPos><PlayShowPos>0,410</PlayShowPos><ExitShowPos>0,410</ExitShowPos><ads>" +
        Ad(0, "Promo Racer", "com.example.promoracer", "promo_racer.png", "<PlayShow>false</PlayShow>") +
        Ad(0, "Promo Site", "http://www.promo.example/site", "promo_site.png", "<PlayShow>true</PlayShow>") +
        Ad(1, "Promo Full", "com.example.promofull", "promo_full.png", "<showinterval>5</showinterval><showcount>2</showcount>") +
        "</ads></game>";

    public readonly List<string> Requests = new List<string>();

    private TcpListener listener;
    private CancellationTokenSource stop = new CancellationTokenSource();

    private static string Ad(int type, string name, string package, string file, string extra)
    {
        return "<ad><adtype>" + type + "</adtype><name>" + name + "</name><package>" + package + "</package><img>" +
            ImageHost + file + "</img><filename>" + file + "</filename><MenuShow>true</MenuShow><StoreShow>false</StoreShow>" +
            "<ExitShow>true</ExitShow>" + extra + "</ad>";
    }

    // Starts listening on a free port of 127.0.0.1 and returns it.
    public int Start()
    {
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(AcceptLoop);
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public void Stop()
    {
        stop.Cancel();
        if (listener != null)
        {
            listener.Stop();
        }
    }

    public void Dispose()
    {
        Stop();
    }

    private async Task AcceptLoop()
    {
        while (!stop.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync(stop.Token);
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Serve(client));
        }
    }

    private void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                string[] head = ReadHead(stream).Split("\r\n");
                string[] request = head[0].Split(' ');
                int length = 0;
                foreach (string line in head)
                {
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    {
                        length = int.Parse(line.Substring(15).Trim());
                    }
                }
                byte[] body = new byte[length];
                for (int read = 0; read < length;)
                {
                    int n = stream.Read(body, read, length - read);
                    if (n <= 0)
                    {
                        break;
                    }
                    read += n;
                }
                lock (Requests)
                {
                    Requests.Add(request[0] + " " + request[1]);
                }
                Respond(stream, request[0], new Uri(request[1]));
            }
            catch (Exception e)
            {
                Console.WriteLine("PromoServer: " + e.Message);
            }
        }
    }

    private static string ReadHead(Stream stream)
    {
        StringBuilder head = new StringBuilder();
        while (!head.ToString().EndsWith("\r\n\r\n"))
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                break;
            }
            head.Append((char)b);
        }
        return head.ToString();
    }

    private void Respond(Stream stream, string method, Uri uri)
    {
        string status = "200 OK", type = "application/json";
        byte[] content;
        string file = uri.AbsolutePath.TrimStart('/');
        if (method == "POST")
        {
            content = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { rc = 0, msg = "ok", data = Xml }));
        }
        else if (Images.ContainsKey(file))
        {
            type = "image/png";
            content = Png(Images[file][0], Images[file][1]);
        }
        else
        {
            status = "404 Not Found";
            type = "text/plain";
            content = Encoding.UTF8.GetBytes("not found");
        }
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " +
            content.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(content, 0, content.Length);
        stream.Flush();
    }

    // A real PNG: 8-bit RGB, a colour gradient, rows filtered with type 0, zlib-compressed.
    private static byte[] Png(int width, int height)
    {
        MemoryStream raw = new MemoryStream();
        for (int y = 0; y < height; y++)
        {
            raw.WriteByte(0);
            for (int x = 0; x < width; x++)
            {
                raw.WriteByte((byte)(255 * x / width));
                raw.WriteByte((byte)(255 * y / height));
                raw.WriteByte(160);
            }
        }
        MemoryStream packed = new MemoryStream();
        using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
        {
            raw.WriteTo(z);
        }
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        byte[] ihdr = new byte[13];
        BigEndian(ihdr, 0, (uint)width);
        BigEndian(ihdr, 4, (uint)height);
        ihdr[8] = 8;
        ihdr[9] = 2;
        Chunk(png, "IHDR", ihdr);
        Chunk(png, "IDAT", packed.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    private static void Chunk(Stream png, string type, byte[] data)
    {
        byte[] word = new byte[4];
        BigEndian(word, 0, (uint)data.Length);
        png.Write(word);
        byte[] typed = new byte[4 + data.Length];
        Encoding.ASCII.GetBytes(type).CopyTo(typed, 0);
        data.CopyTo(typed, 4);
        png.Write(typed);
        uint crc = 0xFFFFFFFF;
        foreach (byte b in typed)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
            {
                crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
        }
        BigEndian(word, 0, ~crc);
        png.Write(word);
    }

    private static void BigEndian(byte[] buffer, int at, uint value)
    {
        buffer[at] = (byte)(value >> 24);
        buffer[at + 1] = (byte)(value >> 16);
        buffer[at + 2] = (byte)(value >> 8);
        buffer[at + 3] = (byte)value;
    }
}
