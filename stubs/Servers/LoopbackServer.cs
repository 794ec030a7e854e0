/*
 * Part of the stand-in servers: a TCP listener on 127.0.0.1 that serves each connection on the
 * thread pool, shared by the YouTube site and the mail server.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    public abstract class LoopbackServer : IDisposable
    {
        TcpListener listener;

        /// <summary>Called last by each server's constructor; port 0 takes a free port.</summary>
        protected void Listen(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            }
            catch (SocketException) { } // stopped
            catch (ObjectDisposedException) { }
        }

        protected abstract void Serve(TcpClient client);

        public void Dispose() => listener.Stop();
    }
}
