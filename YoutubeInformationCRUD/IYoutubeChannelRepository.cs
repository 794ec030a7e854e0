/*
 * Declares lookups and deletions of channel records by any single field, and creation with or
 * without a supplied ChannelId, on top of IRepository<YoutubeChannel>. Each select comes in two
 * overloads, the second taking an extra int count.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace YoutubeInformationCRUD
{
	public interface IYoutubeChannelRepository : IRepository<YoutubeChannel>
	{
		/// <summary>
		/// Has the same SqlCeTransaction type that IDataRepository.BeginTransaction returns, so
		/// that transaction object can be assigned here.
		/// </summary>
		SqlCeTransaction Transaction { get; set; }
		List<YoutubeChannel> SelectByChannelId(string ChannelId);
		List<YoutubeChannel> SelectByChannelId(string ChannelId, int count);
		List<YoutubeChannel> SelectByURL( string URL );
		List<YoutubeChannel> SelectByURL( string URL, int count );
		List<YoutubeChannel> SelectByMode( Nullable<int> Mode );
		List<YoutubeChannel> SelectByMode( Nullable<int> Mode, int count );
		List<YoutubeChannel> SelectByDescription( string Description );
		List<YoutubeChannel> SelectByDescription( string Description, int count );
		List<YoutubeChannel> SelectByIsActive( Nullable<bool> IsActive );
		List<YoutubeChannel> SelectByIsActive( Nullable<bool> IsActive, int count );
		int DeleteByChannelId(string ChannelId);
		int DeleteByURL( string URL );
		int DeleteByMode( Nullable<int> Mode );
		int DeleteByDescription( string Description );
		int DeleteByIsActive( Nullable<bool> IsActive );
		/// <summary>
		/// Unlike the next overload, this one takes no ChannelId, so the caller does not choose
		/// that value.
		/// </summary>
		void Create(string URL, Nullable<int> Mode, string Description, Nullable<bool> IsActive);
		void Create(string ChannelId, string URL, Nullable<int> Mode, string Description, Nullable<bool> IsActive);
	}
}
