/*
 * Declares the same per-field select, delete and create pattern for video records. Videos carry a
 * ChannelId field, the same field name channel records use, so they can be selected or deleted by
 * that value. Each select comes in two overloads, the second taking an extra int count.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace YoutubeInformationCRUD
{
	public interface IYoutubeVideoRepository : IRepository<YoutubeVideo>
	{
		/// <summary>
		/// This is a separate property from the one on IYoutubeChannelRepository but has the same
		/// type, so one SqlCeTransaction object can be assigned to both repositories.
		/// </summary>
		SqlCeTransaction Transaction { get; set; }
		List<YoutubeVideo> SelectByVideoId( string VideoId );
		List<YoutubeVideo> SelectByVideoId( string VideoId, int count );
		List<YoutubeVideo> SelectByChannelId( string ChannelId );
		List<YoutubeVideo> SelectByChannelId( string ChannelId, int count );
		List<YoutubeVideo> SelectByTitle( string Title );
		List<YoutubeVideo> SelectByTitle( string Title, int count );
		/// <summary>
		/// Nullable&lt;bool&gt; lets callers pass null as well as true or false.
		/// </summary>
		List<YoutubeVideo> SelectByDownloaded(Nullable<bool> Downloaded);
		List<YoutubeVideo> SelectByDownloaded(Nullable<bool> Downloaded, int count);
		List<YoutubeVideo> SelectByDescription(string Description);
		List<YoutubeVideo> SelectByDescription(string Description, int count);
		List<YoutubeVideo> SelectByURL(string URL);
		List<YoutubeVideo> SelectByURL(string URL, int count);
		List<YoutubeVideo> SelectByUploader(string Uploader);
		List<YoutubeVideo> SelectByUploader(string Uploader, int count);
		List<YoutubeVideo> SelectByIsActive(Nullable<bool> IsActive);
		List<YoutubeVideo> SelectByIsActive(Nullable<bool> IsActive, int count);
		int DeleteByVideoId(string VideoId);
		/// <summary>
		/// Matches on the video's ChannelId field, so every video with that value is targeted, not
		/// a single video.
		/// </summary>
		int DeleteByChannelId( string ChannelId );
		int DeleteByTitle( string Title );
		int DeleteByDownloaded(Nullable<bool> Downloaded);
		int DeleteByDescription(string Description);
		int DeleteByURL(string URL);
		int DeleteByUploader(string Uploader);
		int DeleteByIsActive(Nullable<bool> IsActive);
		/// <summary>
		/// Omits VideoId, unlike the next overload, so the caller supplies every field except the
		/// video's own id.
		/// </summary>
		void Create(string ChannelId, string Title, Nullable<bool> Downloaded, string Description, string URL, string Uploader, Nullable<bool> IsActive);
		void Create(string VideoId, string ChannelId, string Title, Nullable<bool> Downloaded, string Description, string URL, string Uploader, Nullable<bool> IsActive);
	}
}
