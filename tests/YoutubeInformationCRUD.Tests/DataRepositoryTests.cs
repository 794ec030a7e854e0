/*
 * Checks DataRepository transactions spanning both tables: a commit keeps the channel and video
 * written in it, a rollback drops both, and Commit, Rollback or a second BeginTransaction out of
 * turn throws InvalidOperationException. Once a transaction ends, the same instance runs commands
 * outside any transaction.
 */
using System;
using System.Linq;
using Xunit;

namespace YoutubeInformationCRUD.Tests
{
    public class DataRepositoryTests : TestDatabase
    {
        static void CreateBoth(DataRepository data)
        {
            data.YoutubeChannel.Create("alice", "www.youtube.com/user/alice", 1, "Alice", true);
            data.YoutubeVideo.Create("v1", "alice", "First", false, null, "www.youtube.com/watch?v=v1", "alice", true);
        }

        [Fact]
        public void ACommittedTransactionKeepsBothTablesChanges()
        {
            using (var data = new DataRepository())
            {
                data.BeginTransaction();
                CreateBoth(data);
                data.Commit();
            }
            Assert.Equal(1, new YoutubeChannelRepository().Count());
            Assert.Equal(1, new YoutubeVideoRepository().Count());
        }

        [Fact]
        public void ARolledBackTransactionLeavesNeitherTable()
        {
            using (var data = new DataRepository())
            {
                data.BeginTransaction();
                CreateBoth(data);
                // Inside the transaction the uncommitted row is already counted.
                Assert.Equal(1, data.YoutubeVideo.Count());
                data.Rollback();
            }
            Assert.Equal(0, new YoutubeChannelRepository().Count());
            Assert.Equal(0, new YoutubeVideoRepository().Count());
        }

        [Fact]
        public void OnlyOneTransactionAndNoCommitOrRollbackWithoutIt()
        {
            using (var data = new DataRepository())
            {
                Assert.Throws<InvalidOperationException>(() => data.Commit());
                Assert.Throws<InvalidOperationException>(() => data.Rollback());
                data.BeginTransaction();
                Assert.Throws<InvalidOperationException>(() => data.BeginTransaction());
                data.Rollback();
            }
        }

        [Fact]
        public void AfterCommitOrRollbackANewTransactionBeginsAndCommandsRunWithoutTheOldOne()
        {
            using (var data = new DataRepository())
            {
                data.BeginTransaction();
                CreateBoth(data);
                data.Commit();
                data.BeginTransaction();
                data.YoutubeVideo.Create("v2", "alice", "Second", false, null, "www.youtube.com/watch?v=v2", "alice", true);
                data.Rollback();
                // With no transaction open, this insert is kept, so v2 is gone and v3 stays; the
                // check also expects ToList to return rows in insertion order.
                data.YoutubeVideo.Create("v3", "alice", "Third", false, null, "www.youtube.com/watch?v=v3", "alice", true);
            }
            Assert.Equal(new[] { "v1", "v3" }, new YoutubeVideoRepository().ToList().Select(v => v.VideoId));
        }
    }
}
