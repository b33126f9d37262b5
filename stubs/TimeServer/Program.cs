// Stand-in for the network-time service that GiftManager asks: on 127.0.0.1, it answers any HTTP GET
// (also one sent to it as a proxy) with "0=" and the current Unix time in milliseconds. It prints the
// port it listens on, then serves until it is stopped.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

var listener = new TcpListener(IPAddress.Loopback, 0);
listener.Start();
Console.WriteLine(((IPEndPoint)listener.LocalEndpoint).Port);
while (true)
{
    using var client = listener.AcceptTcpClient();
    using var stream = client.GetStream();
    var reader = new StreamReader(stream, Encoding.ASCII);
    while (!string.IsNullOrEmpty(reader.ReadLine()))
    {
    }
    string body = "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length
        + "\r\nConnection: close\r\n\r\n" + body);
    stream.Write(reply, 0, reply.Length);
}
