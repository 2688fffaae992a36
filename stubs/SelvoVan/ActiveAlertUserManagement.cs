// Stand-in for the maker's libraries SelvoVan.ActiveAlertUserManagement, SelvoVan.CommonNetworking,
// SelvoVan.CommonXmlObjects and SelvoVan.XmlObjectInterfaceVersion1_3: the members that the plug-in calls.
// UserManagement speaks a plain line protocol with the ActiveAlert server stand-in (stubs/ActiveAlertServer):
//   client: LOGIN <user name>\t<password>     server: LOGIN OK | LOGIN FAILED
//   client: OWNPERMISSIONS                    server: USER <user name>\t<permission>,... | NOUSER
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SelvoVan.CommonNetworking;
using SelvoVan.CommonXmlObjects;
using SelvoVan.XmlObjectInterfaceVersion1_3;

namespace SelvoVan.ActiveAlertUserManagement
{
    /// <summary>
    /// The ActiveAlert server to log in to, and the credentials to log in with.
    /// </summary>
    [Serializable]
    public class ServerConfiguration
    {
        public ServerConfiguration(string hostNameOrAddress, int port, Encoding encoding, string userName,
            string password)
        {
            HostNameOrAddress = hostNameOrAddress;
            Port = port;
            Encoding = encoding;
            UserName = userName;
            Password = password;
        }

        public string HostNameOrAddress { get; private set; }

        public int Port { get; private set; }

        public Encoding Encoding { get; private set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }

    /// <summary>
    /// Asks the ActiveAlert server for the users' permissions.
    /// </summary>
    public class UserManagement
    {
        /// <summary>
        /// Creates a new instance of the UserManagement.
        /// </summary>
        /// <param name="objectLibraryDirectory">The directory of the ActiveAlert object library.</param>
        public UserManagement(string objectLibraryDirectory)
        {
        }

        /// <summary>
        /// Raised when the server cannot be reached or refuses the login; carries the reason.
        /// </summary>
        public event EventHandler<ReceivedObjectEventArgs> OnLoginFailed;

        /// <summary>
        /// Raised with the logged-in user's own permissions.
        /// </summary>
        public event EventHandler<IUserPermissions> OnReceivedUserPermissions;

        /// <summary>
        /// Logs in to the server on another thread and asks for the logged-in user's own permissions.
        /// </summary>
        /// <param name="serverConfiguration">The server and the credentials.</param>
        public void RequestOwnPermissions(ServerConfiguration serverConfiguration)
        {
            ThreadPool.QueueUserWorkItem(delegate { RequestOwnPermissionsNow(serverConfiguration); });
        }

        private void RequestOwnPermissionsNow(ServerConfiguration serverConfiguration)
        {
            string answer;
            try
            {
                using (TcpClient client = new TcpClient(serverConfiguration.HostNameOrAddress, serverConfiguration.Port))
                using (StreamReader reader = new StreamReader(client.GetStream(), serverConfiguration.Encoding))
                using (StreamWriter writer = new StreamWriter(client.GetStream(), serverConfiguration.Encoding))
                {
                    writer.AutoFlush = true;
                    writer.WriteLine("LOGIN " + serverConfiguration.UserName + "\t" + serverConfiguration.Password);
                    answer = reader.ReadLine();
                    if (answer == "LOGIN OK")
                    {
                        writer.WriteLine("OWNPERMISSIONS");
                        answer = reader.ReadLine();
                    }
                }
            }
            catch (Exception exception)
            {
                answer = exception.Message;
            }

            if (answer == "NOUSER")
            {
                OnReceivedUserPermissions(this, new UserPermissions(new User[0]));
            }
            else if (answer != null && answer.StartsWith("USER "))
            {
                string[] fields = answer.Substring(5).Split('\t');
                OnReceivedUserPermissions(this, new UserPermissions(new[] { new User(fields[1]) }));
            }
            else
            {
                OnLoginFailed(this, new ReceivedObjectEventArgs(answer));
            }
        }
    }
}

namespace SelvoVan.CommonNetworking
{
    /// <summary>
    /// An object received from the server.
    /// </summary>
    public class ReceivedObjectEventArgs : EventArgs
    {
        public ReceivedObjectEventArgs(object receivedObject)
        {
            ReceivedObject = receivedObject;
        }

        public object ReceivedObject { get; private set; }
    }
}

namespace SelvoVan.CommonXmlObjects
{
    /// <summary>
    /// The users' records, with their permissions, that the server sent.
    /// </summary>
    public interface IUserPermissions
    {
        User[] Users { get; }
    }
}

namespace SelvoVan.XmlObjectInterfaceVersion1_3
{
    /// <summary>
    /// The permissions of an ActiveAlert user.
    /// </summary>
    public enum ActiveAlertPermission
    {
        ReceiveAlerts,
        SendAlerts,
        UpdateService
    }

    /// <summary>
    /// A user's record.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Creates a user's record from its permissions, separated by commas.
        /// </summary>
        public User(string permissions)
        {
            this.permissions = permissions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public bool HasActiveAlertPermission(ActiveAlertPermission permission)
        {
            return Array.IndexOf(permissions, permission.ToString()) >= 0;
        }

        private string[] permissions;
    }

    public class UserPermissions : IUserPermissions
    {
        public UserPermissions(User[] users)
        {
            Users = users;
        }

        public User[] Users { get; private set; }
    }
}
