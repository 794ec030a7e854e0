/*
 * Holds the connection string and one lazily created, process-wide SqlCeConnection that all
 * repositories and commands share. The Connection getter works under a lock: it creates the
 * connection if it is null and opens it if it is not open, so callers receive an open connection.
 * CreateCommand builds commands on that connection, optionally enlisted in a transaction.
 */
using System.Data.SqlServerCe;
using System.Data;

namespace YoutubeInformationCRUD
{
    public static class EntityBase
    {
        static SqlCeConnection connectionInstance = null;
        static readonly object syncLock = new object();
        static EntityBase()
        {
            ConnectionString = @"Data Source='youtube-information.sdf'";
        }

        static string connectionStringField;
        /// <summary>
        /// Changing this after Connection has been created does not affect the existing connection,
        /// because the getter reads it only when the instance is null.
        /// </summary>
        public static string ConnectionString
        {
            get 
            { 
                return connectionStringField; 
            }
            set
            {
                connectionStringField = value;
            }
        }

        public static SqlCeConnection Connection
        {
            get
            {
                // The lock stops two threads from each creating a connection, but it does not
                // cover how the connection is used after it is returned.
                lock(syncLock)
                {
                    if(connectionInstance == null)
                        connectionInstance = new SqlCeConnection(ConnectionString);
                    if (connectionInstance.State != ConnectionState.Open)
                        connectionInstance.Open();
                    return connectionInstance;
                }
            }
            set
            {
                lock(syncLock)
                {
                    // Setting null makes the next read build a new connection from the current
                    // ConnectionString. The old instance is not closed here.
                    connectionInstance = value;
                }
            }
        }
        
        public static SqlCeCommand CreateCommand()
        {
            return CreateCommand(null);
        }

        public static SqlCeCommand CreateCommand(SqlCeTransaction transaction)
        {
            SqlCeCommand retval=Connection.CreateCommand();
            // A null transaction leaves the command outside any transaction.
            retval.Transaction=transaction;
            return retval;
        }
    }
}
