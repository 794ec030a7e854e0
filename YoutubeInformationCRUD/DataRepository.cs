/*
 * Groups a channel repository and a video repository behind one object and runs a single
 * transaction across both on the shared EntityBase connection. BeginTransaction opens the
 * transaction and hands the same object to both repositories. Commit or Rollback then ends it and
 * clears it from both, so every begin must be paired with exactly one of them. Dispose releases a
 * transaction that is still open without committing it.
 */
using System;
using System.Data.SqlServerCe;

namespace YoutubeInformationCRUD
{
    public class DataRepository: IDataRepository, IDisposable
    {
        public DataRepository()
        {
            this.YoutubeChannel = new YoutubeChannelRepository();
            this.YoutubeVideo = new YoutubeVideoRepository();
        }

        IYoutubeChannelRepository youtubeChannelField;
        public IYoutubeChannelRepository YoutubeChannel
        {
            get
            {
                return youtubeChannelField;
            }
            private set
            {
                youtubeChannelField = value;
            }
        }

        IYoutubeVideoRepository youtubeVideoField;
        public IYoutubeVideoRepository YoutubeVideo
        {
            get
            {
                return youtubeVideoField;
            }
            private set
            {
                youtubeVideoField = value;
            }
        }

        SqlCeTransaction transaction = null;

        /// <summary>
        /// Only one transaction can be open at a time, and the caller gets the same object both
        /// repositories hold.
        /// </summary>
        public SqlCeTransaction BeginTransaction()
        {
            if (transaction != null)
            {
                throw new InvalidOperationException("A transaction has already been started. Only one transaction is allowed");
            }
            transaction = EntityBase.Connection.BeginTransaction();
            YoutubeChannel.Transaction = transaction;
            YoutubeVideo.Transaction = transaction;
            return transaction;
        }

        public void Commit()
        {
            if (transaction == null)
            {
                throw new InvalidOperationException("No transaction has been started");
            }
            transaction.Commit();
            // Clearing the field and both repository references lets a later BeginTransaction
            // succeed; without it, the next begin would throw.
            transaction = null;
            YoutubeChannel.Transaction = null;
            YoutubeVideo.Transaction = null;
        }

        public void Rollback()
        {
            if (transaction == null)
            {
                throw new InvalidOperationException("No transaction has been started");
            }
            transaction.Rollback();
            // Same reset as in Commit, so a rolled-back repository can begin a fresh transaction.
            transaction = null;
            YoutubeChannel.Transaction = null;
            YoutubeVideo.Transaction = null;
        }

        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The flag makes repeated calls do nothing. The open transaction is disposed only on the
        /// explicit Dispose path and never from the finalizer, so its Commit is simply never
        /// reached.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (transaction != null)
                {
                    transaction.Dispose();
                    transaction = null;
                }
            }
            disposed = true;
        }

        ~DataRepository()
        {
             Dispose(false);
        }
    }
}
