/*
 * Points the static EntityBase connection settings at a new temporary database file for each test
 * and deletes that file afterwards; because the settings are static, test parallelization is
 * switched off for the whole assembly.
 */
using System;
using System.IO;
using Xunit;
using YoutubeInformationCRUD;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace YoutubeInformationCRUD.Tests
{
    /// <summary>Each test gets a new database file, made by DatabaseFile, on a new shared connection.</summary>
    public abstract class TestDatabase : IDisposable
    {
        /// <summary>
        /// A new GUID in the file name keeps each test's database apart from every other one.
        /// </summary>
        protected readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "crud-" + Guid.NewGuid() + ".sdf");

        protected TestDatabase()
        {
            EntityBase.ConnectionString = "Data Source='" + Path + "'";
            EntityBase.Connection = null;
            DatabaseFile.CreateDatabase();
        }

        public void Dispose()
        {
            EntityBase.Connection.Dispose();
            EntityBase.Connection = null;
            File.Delete(Path);
        }
    }
}
