/*
 * Exercises YoutubeChannelRepository on the empty database that TestDatabase provides. The tests
 * create through three overloads, list, select and delete by each column, update, count, purge,
 * and check the column lengths that YoutubeChannel's setters enforce. A second argument to a
 * select caps the rows returned, and a select or list that finds nothing returns null instead of
 * an empty list.
 */
using System;
using System.Linq;
using Xunit;

namespace YoutubeInformationCRUD.Tests
{
    public class ChannelRepositoryTests : TestDatabase
    {
        readonly YoutubeChannelRepository repository = new YoutubeChannelRepository();

        static YoutubeChannel Channel(string id, int mode, bool active) =>
            new YoutubeChannel { ChannelId = id, URL = "www.youtube.com/user/" + id, Mode = mode, Description = "about " + id, IsActive = active };

        [Fact]
        public void CreateDatabaseMakesTheFileWithBothTables()
        {
            Assert.True(System.IO.File.Exists(Path));
            Assert.Equal(0, repository.Count());
            Assert.Equal(0, new YoutubeVideoRepository().Count());
        }

        [Fact]
        public void CreatesListsSelectsUpdatesAndCountsChannels()
        {
            repository.Create(Channel("one", 1, true));
            repository.Create("two", "www.youtube.com/user/two", 2, "about two", false);
            repository.Create(new[] { Channel("three", 3, true), Channel("four", 4, true) });

            Assert.Equal(4, repository.Count());
            Assert.Equal(4, repository.ToArray().Length);
            // The argument caps the rows returned: 2 of the 4.
            Assert.Equal(2, repository.ToList(2).Count);
            var two = repository.SelectByChannelId("two").Single();
            Assert.Equal(new object[] { "www.youtube.com/user/two", 2, "about two", false }, new object[] { two.URL, two.Mode, two.Description, two.IsActive });
            Assert.Equal("two", repository.SelectByURL("www.youtube.com/user/two").Single().ChannelId);
            Assert.Equal("three", repository.SelectByMode(3).Single().ChannelId);
            Assert.Equal("four", repository.SelectByDescription("about four").Single().ChannelId);
            Assert.Equal(3, repository.SelectByIsActive(true).Count);
            Assert.Single(repository.SelectByChannelId("one", 1));
            Assert.Single(repository.SelectByURL("www.youtube.com/user/one", 1));
            // A cap above the number of matches still returns only the one match.
            Assert.Single(repository.SelectByMode(1, 5));
            Assert.Single(repository.SelectByDescription("about one", 1));
            Assert.Equal(2, repository.SelectByIsActive(true, 2).Count);

            two.IsActive = true;
            repository.Update(two);
            var three = Channel("three", 1, false);
            var four = Channel("four", 1, false);
            // Fresh objects carrying existing ChannelIds update those rows, so three and four
            // become mode 1 and inactive; the active ones are then one and two, and mode 1 holds
            // one, three and four.
            repository.Update(new[] { three, four });
            Assert.Equal(new[] { "one", "two" }, repository.SelectByIsActive(true).Select(c => c.ChannelId).OrderBy(id => id));
            Assert.Equal(3, repository.SelectByMode(1).Count);
        }

        [Fact]
        public void DeletesOneManyByFieldAndAll()
        {
            // Creates c1 to c8 with mode i % 2, active only for i up to 4; the deletes below take
            // them out one group at a time.
            repository.Create(Enumerable.Range(1, 8).Select(i => Channel("c" + i, i % 2, i <= 4)));

            repository.Delete(Channel("c1", 1, true));
            repository.Delete(new[] { Channel("c2", 0, true), Channel("c3", 1, true) });
            Assert.Null(repository.SelectByChannelId("c2"));
            Assert.Equal(1, repository.DeleteByChannelId("c4"));
            Assert.Equal(1, repository.DeleteByURL("www.youtube.com/user/c5"));
            Assert.Equal(1, repository.DeleteByDescription("about c6"));
            // Only c7 with mode 1 and c8 with mode 0 remain, both inactive, so this removes c7 and
            // the active delete then finds nothing.
            Assert.Equal(1, repository.DeleteByMode(1));
            Assert.Equal(0, repository.DeleteByIsActive(true));
            Assert.Equal(1, repository.DeleteByIsActive(false));
            Assert.Equal(0, repository.Count());

            repository.Create(Channel("again", 1, true));
            // Purge returns the number of rows it removed, after which the empty table lists as
            // null.
            Assert.Equal(1, repository.Purge());
            Assert.Null(repository.ToList());
        }

        [Fact]
        public void ASelectThatFindsNothingReturnsNull()
        {
            repository.Create(Channel("one", 1, true));
            Assert.Null(repository.SelectByChannelId("none"));
            Assert.Null(repository.SelectByIsActive(false, 3));
            // A null value selects with IS NULL, which no row of this table matches.
            Assert.Null(repository.SelectByDescription(null));
            Assert.Null(repository.SelectByMode(null, 3));
        }

        [Fact]
        public void AValueLongerThanItsColumnIsRefused()
        {
            var url = "www.youtube.com/" + new string('u', 85);
            Assert.Throws<ArgumentException>(() => new YoutubeChannel { URL = url });
            Assert.Throws<ArgumentException>(() => new YoutubeChannel { ChannelId = new string('c', 501) });
            Assert.Throws<ArgumentException>(() => repository.Create("long", url, 1, "about", true));
            Assert.Throws<ArgumentException>(() => repository.Create("long", "u", 1, new string('d', 501), true));
            new YoutubeChannel { URL = url.Substring(1) };
            // The Create overload that takes values fails in the setters, so nothing was written.
            Assert.Equal(0, repository.Count());
        }
    }
}
