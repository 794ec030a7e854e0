/*
 * Creates the database file named by EntityBase.ConnectionString, then builds the YoutubeChannel
 * and YoutubeVideo tables on the shared connection inside one transaction. The result is the sum
 * of the two ExecuteNonQuery return values. If either CREATE TABLE throws, the transaction is
 * disposed without Commit.
 */
using System.Data.SqlClient;
namespace YoutubeInformationCRUD 
{
    public static class DatabaseFile
    {
        public static int CreateDatabase()
        {
            int retval=0;
            // The file must exist before EntityBase.Connection is first read here, because that
            // getter opens the connection straight away.
            using(System.Data.SqlServerCe.SqlCeEngine engine=new System.Data.SqlServerCe.SqlCeEngine(EntityBase.ConnectionString))
            {
                engine.CreateDatabase();
            }
            using(System.Data.SqlServerCe.SqlCeTransaction tran=EntityBase.Connection.BeginTransaction())
            {
                using(System.Data.SqlServerCe.SqlCeCommand cmd=EntityBase.CreateCommand(tran))
                {
            		cmd.CommandText = "CREATE TABLE [YoutubeChannel](ChannelId NVARCHAR(500) PRIMARY KEY NOT NULL, "	
            		+ "URL NVARCHAR(100) NOT NULL, "	
            		+ "Mode INT NOT NULL, "	
            		+ "Description NVARCHAR(500) NOT NULL, "	
            		+ "IsActive BIT NOT NULL)";
            		// checked makes an overflowing sum throw instead of wrapping.
            		retval = checked(retval + cmd.ExecuteNonQuery());
            		
            		cmd.CommandText = "CREATE TABLE [YoutubeVideo](VideoId NVARCHAR(500) PRIMARY KEY NOT NULL, "	
            		+ "ChannelId NVARCHAR(500) NOT NULL, "	
            		+ "Title NVARCHAR(500) NOT NULL, "	
            		+ "Downloaded BIT NOT NULL, "	
            		+ "Description NVARCHAR(500), "	
            		+ "URL NVARCHAR(500) NOT NULL, "	
            		+ "Uploader NVARCHAR(500), "	
            		+ "IsActive BIT NOT NULL)";
            		retval = checked(retval + cmd.ExecuteNonQuery());
            		
                    // Commit comes only after both tables are created, so they are committed
                    // together.
                    tran.Commit();
                }
            }
            return retval;
        }
    }
}
