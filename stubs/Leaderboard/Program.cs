// Stand-in for the game's leaderboard server, which can't be had here: it listens on 127.0.0.1
// only (port 8089, or the first argument), prints the path and query of each request it gets and
// answers 200. The game reaches it as its HTTP proxy (http_proxy=http://127.0.0.1:8089).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"leaderboard stand-in on 127.0.0.1:{port}");
while (true)
{
    using var client = listener.AcceptTcpClient();
    using var stream = client.GetStream();
    var reader = new StreamReader(stream, Encoding.ASCII);
    var target = reader.ReadLine()?.Split(' ')[1];
    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
    if (target != null) Console.WriteLine(new Uri(new Uri("http://127.0.0.1/"), target).PathAndQuery);
    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nOK"));
}
