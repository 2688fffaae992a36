// Stand-in for the ActiveAlert server: the other end of the UserManagement stand-in's line protocol
// (stubs/SelvoVan/ActiveAlertUserManagement.cs), on the loopback only.
// The users file has a user a line: <user name>:<password>[:<permission>,...]. A user whose line has no
// permissions field logs in but has no user record.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SelvoVan.ActiveAlertServer
{
    /// <summary>
    /// Answers logins and permission requests from the users file.
    /// </summary>
    public class ActiveAlertServer
    {
        /// <summary>
        /// Starts: mono ActiveAlertServer.exe PORT USERS-FILE
        /// </summary>
        public static void Main(string[] args)
        {
            ActiveAlertServer server = new ActiveAlertServer(int.Parse(args[0]), args[1]);
            Console.WriteLine("ActiveAlert server stand-in on 127.0.0.1:" + server.Port + ", users from " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening on the loopback.
        /// </summary>
        /// <param name="port">The port, or 0 for a free one.</param>
        /// <param name="usersFile">The users file, read again for each login.</param>
        public ActiveAlertServer(int port, string usersFile)
        {
            this.usersFile = usersFile;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The port listened on.
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // Stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            using (StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true })
            {
                string[] user = null;
                string request;
                while ((request = reader.ReadLine()) != null)
                {
                    if (request.StartsWith("LOGIN "))
                    {
                        user = FindUser(request.Substring(6).Split('\t'));
                        writer.WriteLine(user == null ? "LOGIN FAILED" : "LOGIN OK");
                    }
                    else if (request == "OWNPERMISSIONS" && user != null)
                    {
                        writer.WriteLine(user.Length < 3 ? "NOUSER" : "USER " + user[0] + "\t" + user[2]);
                    }
                    else
                    {
                        writer.WriteLine("ERROR");
                    }
                }
            }
        }

        private string[] FindUser(string[] credentials)
        {
            foreach (string line in File.ReadAllLines(usersFile))
            {
                string[] fields = line.Split(new[] { ':' }, 3);
                if (credentials.Length == 2 && fields.Length >= 2 && fields[0] == credentials[0] && fields[1] == credentials[1])
                {
                    return fields;
                }
            }

            return null;
        }

        private readonly string usersFile;
        private readonly TcpListener listener;
    }
}
