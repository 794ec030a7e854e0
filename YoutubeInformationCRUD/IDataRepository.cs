/*
 * Bundles the channel and video repositories with transaction begin, commit and rollback behind
 * one disposable object.
 */
using System;
using System.Data.SqlServerCe;

namespace YoutubeInformationCRUD
{
	public interface IDataRepository : IDisposable
	{
		IYoutubeChannelRepository YoutubeChannel { get; }
		IYoutubeVideoRepository YoutubeVideo { get; }

		SqlCeTransaction BeginTransaction();
		void Commit();
		void Rollback();
	}
}
