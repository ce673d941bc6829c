// A stand-in for the studio's promo server: on 127.0.0.1, port from the argument, it answers
// every request under /GameManager/response/ with settings.txt and any other path with that file
// of the folder (stubs/promo, from the current directory), else 404. Targets may be plain paths
// or absolute addresses, as an HTTP proxy receives them (the game reaches it through http_proxy).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class PromoServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), "stubs/promo");
        Thread.Sleep(Timeout.Infinite);
    }

    public static TcpListener Start(int port, string folder)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
                using (TcpClient client = await listener.AcceptTcpClientAsync()) Answer(client.GetStream(), folder);
        });
        return listener;
    }

    static void Answer(NetworkStream stream, string folder)
    {
        var reader = new StreamReader(stream);
        string target = reader.ReadLine().Split(' ')[1];
        while (reader.ReadLine() != "") { }
        string path = new Uri(new Uri("http://promo.example"), target).AbsolutePath;
        string file = Path.Combine(folder, path.StartsWith("/GameManager/response/") ? "settings.txt" : path.TrimStart('/'));
        byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        string status = File.Exists(file) ? "200 OK" : "404 Not Found";
        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
        stream.Write(body);
    }
}
