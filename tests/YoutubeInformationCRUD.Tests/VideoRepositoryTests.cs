/*
 * Runs YoutubeVideoRepository against the per-test database from TestDatabase: videos are created
 * through the entity, field-list and batch overloads, then selected, counted, updated, deleted and
 * purged. The tests also show that a select or list with no match returns null rather than an
 * empty list, that an optional second argument caps how many rows come back, and that an over-long
 * string is refused with ArgumentException while nothing is stored.
 */
using System;
using System.Linq;
using Xunit;

namespace YoutubeInformationCRUD.Tests
{
    public class VideoRepositoryTests : TestDatabase
    {
        readonly YoutubeVideoRepository repository = new YoutubeVideoRepository();

        /// <summary>
        /// Title and URL are built from the id and the uploader equals the channel, so later
        /// selects by title, URL or uploader can be checked against a known id or channel.
        /// </summary>
        static YoutubeVideo Video(string id, string channel, bool downloaded, string description = null) => new YoutubeVideo
        {
            VideoId = id, ChannelId = channel, Title = "title " + id, Downloaded = downloaded, Description = description,
            URL = "www.youtube.com/watch?v=" + id, Uploader = channel, IsActive = true
        };

        [Fact]
        public void CreatesListsSelectsUpdatesAndCountsVideos()
        {
            repository.Create(Video("v1", "alice", false, "first"));
            // With IsActive false and Downloaded true, v2 is the only inactive video and the only
            // downloaded one.
            repository.Create("v2", "alice", "title v2", true, null, "www.youtube.com/watch?v=v2", "alice", false);
            repository.Create(new[] { Video("v3", "bob", false), Video("v4", "bob", false, "fourth") });

            Assert.Equal(4, repository.Count());
            Assert.Equal(4, repository.ToArray().Length);
            // The argument 1 limits the list to one of the four rows.
            Assert.Single(repository.ToArray(1));
            var v1 = repository.SelectByVideoId("v1").Single();
            Assert.Equal(new object[] { "alice", "title v1", false, "first", "www.youtube.com/watch?v=v1", "alice", true },
                new object[] { v1.ChannelId, v1.Title, v1.Downloaded, v1.Description, v1.URL, v1.Uploader, v1.IsActive });
            Assert.Equal(2, repository.SelectByChannelId("bob").Count);
            Assert.Equal("v3", repository.SelectByTitle("title v3").Single().VideoId);
            Assert.Equal("v2", repository.SelectByDownloaded(true).Single().VideoId);
            Assert.Equal("v4", repository.SelectByDescription("fourth").Single().VideoId);
            Assert.Equal("v4", repository.SelectByURL("www.youtube.com/watch?v=v4").Single().VideoId);
            Assert.Equal(2, repository.SelectByUploader("alice").Count);
            Assert.Equal("v2", repository.SelectByIsActive(false).Single().VideoId);
            // A null value selects with IS NULL.
            Assert.Equal(new[] { "v2", "v3" }, repository.SelectByDescription(null).Select(v => v.VideoId).OrderBy(id => id));
            Assert.Single(repository.SelectByVideoId("v1", 1));
            Assert.Single(repository.SelectByChannelId("bob", 1));
            Assert.Single(repository.SelectByTitle("title v1", 1));
            // Three videos (v1, v3, v4) are not downloaded, and the cap of 2 trims that result.
            Assert.Equal(2, repository.SelectByDownloaded(false, 2).Count);
            Assert.Single(repository.SelectByDescription(null, 1));
            Assert.Single(repository.SelectByURL("www.youtube.com/watch?v=v1", 1));
            Assert.Single(repository.SelectByUploader("bob", 1));
            // Three videos are active and the cap is 3, so all of them come back.
            Assert.Equal(3, repository.SelectByIsActive(true, 3).Count);

            v1.Downloaded = true;
            repository.Update(v1);
            // The batch update rewrites v3 and v4 with new values, which moves v4 to channel
            // carol.
            repository.Update(new[] { Video("v3", "bob", true), Video("v4", "carol", true) });
            // v1, v2, v3 and v4 are now all downloaded.
            Assert.Equal(4, repository.SelectByDownloaded(true).Count);
            Assert.Equal("v4", repository.SelectByChannelId("carol").Single().VideoId);
        }

        [Fact]
        public void DeletesOneManyByFieldAndAll()
        {
            // Ten videos v1 to v10, each with channel c<i> and description d<i>, are downloaded
            // when i is even.
            repository.Create(Enumerable.Range(1, 10).Select(i => Video("v" + i, "c" + i, i % 2 == 0, "d" + i)));

            // A freshly built entity is passed in, not one read back, and it still removes v1.
            repository.Delete(Video("v1", "c1", false));
            repository.Delete(new[] { Video("v2", "c2", true), Video("v3", "c3", false) });
            Assert.Null(repository.SelectByVideoId("v2"));
            Assert.Equal(1, repository.DeleteByVideoId("v4"));
            Assert.Equal(1, repository.DeleteByChannelId("c5"));
            Assert.Equal(1, repository.DeleteByTitle("title v6"));
            Assert.Equal(1, repository.DeleteByDescription("d7"));
            Assert.Equal(1, repository.DeleteByURL("www.youtube.com/watch?v=v8"));
            Assert.Equal(1, repository.DeleteByUploader("c9"));
            // Only v10 is left at this point, and because 10 is even it is the one downloaded row.
            Assert.Equal(1, repository.DeleteByDownloaded(true));
            // The table is now empty, so nothing is deleted and 0 comes back.
            Assert.Equal(0, repository.DeleteByIsActive(true));
            repository.Create(Video("again", "c", false));
            Assert.Equal(1, repository.DeleteByIsActive(true));
            repository.Create(Video("again", "c", false));
            Assert.Equal(1, repository.Purge());
            // After the purge, even the unlimited list is null instead of empty.
            Assert.Null(repository.ToList());
        }

        [Fact]
        public void ASelectThatFindsNothingReturnsNull()
        {
            repository.Create(Video("v1", "alice", false));
            Assert.Null(repository.SelectByVideoId("none"));
            Assert.Null(repository.SelectByDownloaded(true, 5));
            // Every stored title is set, so the IS NULL select matches nothing.
            Assert.Null(repository.SelectByTitle(null));
            // A limit of 0 gives null even though one row exists.
            Assert.Null(repository.ToList(0));
        }

        [Fact]
        public void AValueLongerThanItsColumnIsRefused()
        {
            // 501 characters is one more than the 500 accepted further down.
            var text = new string('x', 501);
            // The length check runs in the property setters, so building the entity alone already
            // throws.
            Assert.Throws<ArgumentException>(() => new YoutubeVideo { Title = text });
            Assert.Throws<ArgumentException>(() => new YoutubeVideo { Uploader = text });
            Assert.Throws<ArgumentException>(() => repository.Create("v", "c", "t", false, text, "u", "up", true));
            // The overload without a video id also checks its arguments; here the fifth one is too
            // long.
            Assert.Throws<ArgumentException>(() => repository.Create("c", "t", false, "d", text, "up", true));
            new YoutubeVideo { Title = text.Substring(1) };
            // None of the refused creates stored a row.
            Assert.Equal(0, repository.Count());
        }
    }
}
