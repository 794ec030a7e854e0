/*
 * Maps rows of the YoutubeVideo table in a SQL Server Compact database to YoutubeVideo objects and
 * back, with reads, inserts, updates, deletes and a row count. Every method builds its own
 * SqlCeCommand through EntityBase.CreateCommand and passes it the current Transaction value, which
 * is the only state shared between calls. Reads run a SELECT, walk the reader and copy the eight
 * columns into new objects, and return null instead of an empty collection when nothing matches.
 * Writes bind each value as a typed parameter and turn C# null into DBNull. The batch variants
 * reuse one prepared command, or one updatable result set, for all items.
 */
using System;
using System.Collections.Generic; 
using System.Data; 
using System.Data.SqlServerCe; 

namespace YoutubeInformationCRUD
{
    /// <summary>
    /// Repository for table: YoutubeVideo
    /// </summary>
    public class YoutubeVideoRepository : IYoutubeVideoRepository, IRepository<YoutubeVideo>
    {
        /// <summary>
        /// Backing field for Transaction. Nothing in this class assigns it except the setter, so it
        /// stays null until a caller sets it.
        /// </summary>
        private SqlCeTransaction _transaction;

        /// <summary>
        /// Gets or sets the transaction.
        /// </summary>
        /// <value>
        /// The transaction.
        /// </value>
        public SqlCeTransaction Transaction
        {
            get { return _transaction; }
            // Each method reads this value when it creates its command, so setting it before a
            // series of calls determines the transaction those later commands are created with.
            set { _transaction = value; }
        }

        /// <summary>
        /// Creates a list of YoutubeVideo objects from everything in the table
        /// </summary>

        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> ToList()
        {
            // Rows are gathered here. If the loop reads none, the method hands back null rather
            // than this empty list.
            var returnList = new List<YoutubeVideo>();

            // The command, and the reader opened from it, are disposed when their using blocks
            // end, even if reading throws part-way.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // SELECT * returns columns in the table's own order. The mapping below tests
                // IsDBNull by ordinals 0 to 7 but reads by name, so it depends on VideoId,
                // ChannelId, Title, Downloaded, Description, URL, Uploader and IsActive sitting at
                // exactly those positions.
                command.CommandText = @"SELECT * FROM YoutubeVideo";

                // The reader is forward-only and is consumed completely before the method returns.
                using (var reader = command.ExecuteReader())
                {
                    // Read moves to the next row and returns false after the last one, which ends
                    // the loop. An empty table skips the body entirely.
                    while (reader.Read())
                    {
                        // Each column is checked for DBNull first. A string column then yields its
                        // text through the as cast, and a bit column is unboxed to bool?, so a
                        // stored 1 becomes true. Without the check, unboxing DBNull.Value to bool?
                        // would throw InvalidCastException.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        // Each row read becomes one new object, so the list holds one entry per
                        // row in the order the reader returned them.
                        returnList.Add(item);
                    }
                }
            }
            // An empty result yields null, not an empty list. Callers must null-check before
            // iterating or reading Count; the ToArray wrapper and every SelectBy method follow the
            // same rule.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Creates an array of YoutubeVideo objects from everything in the table
        /// </summary>
        /// <returns>Array with YoutubeVideo objects</returns>
        public YoutubeVideo[] ToArray()
        {
            // Runs the same unbounded query as ToList. The array is then built from the returned
            // list.
            var returnList = ToList();
            // Passes the null-on-empty rule through: an empty table gives null, not a zero-length
            // array.
            return returnList != null ? returnList.ToArray() : null;
        }

        /// <summary>
        /// Creates a list of YoutubeVideo objects from everything in the table (top N)
        /// </summary>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> ToList(int count)
        {
            // Same collect-then-return-null-if-empty pattern as the unbounded ToList.
            var returnList = new List<YoutubeVideo>();

            // A fresh command per call. Nothing is cached between calls except the Transaction
            // value handed to CreateCommand.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // count is formatted straight into the SQL text: count = 5 gives SELECT TOP(5) *
                // FROM YoutubeVideo. With no ORDER BY, the query does not fix which rows fill the
                // limit.
                command.CommandText = String.Format(@"SELECT TOP({0}) * FROM YoutubeVideo", count);

                // The reader yields at most count rows, and the mapping below is identical to the
                // unbounded version.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same DBNull-guarded copy of all eight columns as in ToList. Changing the
                        // table's columns means updating every one of these initializers.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Fewer than count rows is fine; zero rows gives null.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Creates an array of YoutubeVideo objects from everything in the table (top N)
        /// </summary>
        /// <returns>Array with YoutubeVideo objects</returns>
        public YoutubeVideo[] ToArray(int count)
        {
            // Delegates to the TOP(count) query and converts the result.
            var returnList = ToList(count);
            // Null stays null, so ToArray(5) on an empty table returns null rather than an empty
            // array.
            return returnList != null ? returnList.ToArray() : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="VideoId"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByVideoId(System.String VideoId)
        {
            // Holds the matching rows; returned only if at least one was read.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // A non-null value takes the parameterized equality branch. Null takes the IS NULL
            // branch, because in SQL a comparison with NULL is never true and would match no rows.
            if(VideoId != null)
            {
                // The value is not placed in the SQL text. It travels separately as @VideoId.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE VideoId=@VideoId";
                // Typed NVarChar to match the string column, so the value is sent as Unicode text.
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                command.Parameters["@VideoId"].Value = VideoId ?? (object)DBNull.Value;
            }
            else
            {
                // For example, SelectByVideoId(null) runs WHERE VideoId IS NULL and returns the
                // rows whose VideoId is unset. No parameter is added on this branch.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE VideoId IS NULL";
            }

                // The reader is opened only after one of the two branches has set the command
                // text.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same positional-DBNull-check, named-read mapping as in ToList.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // No match on the given VideoId gives null, so a lookup for an unknown id must be
            // null-checked rather than tested for Count == 0.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="ChannelId"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByChannelId(System.String ChannelId)
        {
            // Several videos can share a ChannelId, so this list may hold many rows.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Null switches to the IS NULL query, so SelectByChannelId(null) finds the rows with
            // no channel rather than none.
            if(ChannelId != null)
            {
                // Equality on NVarChar text; whether case matters depends on the database
                // collation, not on this code.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE ChannelId=@ChannelId";
                command.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
                command.Parameters["@ChannelId"].Value = ChannelId ?? (object)DBNull.Value;
            }
            else
            {
                // IS NULL branch: no parameter is added, and the command text alone selects unset
                // ChannelId values.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE ChannelId IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Identical column mapping; ordinal positions must agree with the table
                        // order.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Returns null when the channel has no rows in the table.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="Title"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByTitle(System.String Title)
        {
            // Collects rows whose Title equals the argument exactly. This is not a pattern or
            // substring match.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // A non-null Title binds as a parameter; null selects rows whose Title column is NULL.
            if(Title != null)
            {
                // Exact equality: a Title that differs only by surrounding spaces is a different
                // value to this query.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Title=@Title";
                command.Parameters.Add("@Title", SqlDbType.NVarChar);
                command.Parameters["@Title"].Value = Title ?? (object)DBNull.Value;
            }
            else
            {
                // Null path. Rows with an empty-string Title are not NULL and are not returned
                // here.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Title IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same eight-column mapping as the other reads.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null on no match, as in every SelectBy method.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="Downloaded"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByDownloaded(System.Boolean? Downloaded)
        {
            // Result list for the three-way Downloaded filter: true, false or unset.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Downloaded is bool?. No value takes the IS NULL branch. True or false is sent as a
            // Bit parameter, so SelectByDownloaded(false) matches rows storing 0 and not rows
            // storing NULL.
            if(Downloaded != null)
            {
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Downloaded=@Downloaded";
                // Bit is the SQL type the nullable bool is bound as.
                command.Parameters.Add("@Downloaded", SqlDbType.Bit);
                // Only reached when Downloaded has a value, so the boxed bool is what gets bound.
                command.Parameters["@Downloaded"].Value = Downloaded.HasValue ? Downloaded : (object)DBNull.Value;
            }
            else
            {
                // Unset Downloaded values are matched only by this branch; neither true nor false
                // will find them.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Downloaded IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping; the (bool?) unboxing here mirrors the Bit binding
                        // above.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null when no row has the requested Downloaded state.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="Description"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByDescription(System.String Description)
        {
            // Rows whose Description equals the argument exactly.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Null argument selects rows with no Description; any other string, including empty,
            // is matched by equality.
            if(Description != null)
            {
                // Description is compared in full, so a long text must match character for
                // character.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Description=@Description";
                command.Parameters.Add("@Description", SqlDbType.NVarChar);
                command.Parameters["@Description"].Value = Description ?? (object)DBNull.Value;
            }
            else
            {
                // The IS NULL form is needed because Description = NULL would never be true.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Description IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same eight-column mapping as every other read.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null when nothing matches.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="URL"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByURL(System.String URL)
        {
            // Rows whose URL equals the argument.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Non-null URL uses the parameter; null uses IS NULL.
            if(URL != null)
            {
                // Exact text match, so variants of the same address written differently are
                // different values here.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE URL=@URL";
                command.Parameters.Add("@URL", SqlDbType.NVarChar);
                command.Parameters["@URL"].Value = URL ?? (object)DBNull.Value;
            }
            else
            {
                // Finds rows whose URL column is NULL.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE URL IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping as the other reads.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null on no match.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="Uploader"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByUploader(System.String Uploader)
        {
            // Rows whose Uploader equals the argument.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Null switches to IS NULL; any string, including empty, is compared with =.
            if(Uploader != null)
            {
                // Equality on the stored Uploader text.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Uploader=@Uploader";
                command.Parameters.Add("@Uploader", SqlDbType.NVarChar);
                command.Parameters["@Uploader"].Value = Uploader ?? (object)DBNull.Value;
            }
            else
            {
                // Selects rows with no Uploader recorded.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE Uploader IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping as the other reads.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null when no row has that Uploader.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select in the YoutubeVideo table
        /// </summary>
        /// <param name="IsActive"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByIsActive(System.Boolean? IsActive)
        {
            // Three-way IsActive filter, in the same shape as SelectByDownloaded.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // IsActive true or false binds as Bit; no value takes the IS NULL branch, so
            // SelectByIsActive(null) returns rows whose flag was never set.
            if(IsActive != null)
            {
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE IsActive=@IsActive";
                command.Parameters.Add("@IsActive", SqlDbType.Bit);
                // Reached only with a value, so the boxed bool is bound.
                command.Parameters["@IsActive"].Value = IsActive.HasValue ? IsActive : (object)DBNull.Value;
            }
            else
            {
                // Unset IsActive rows are matched only by this branch.
                command.CommandText = @"SELECT * FROM YoutubeVideo WHERE IsActive IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping; IsActive is read from the last ordinal.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null when no row has the requested IsActive state.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="VideoId"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByVideoId(System.String VideoId, int count)
        {
            // Limited variant of SelectByVideoId: same filter with TOP(count).
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // The same null split as the unlimited overload, so null still means IS NULL.
            if(VideoId != null)
            {
                // count is concatenated here rather than formatted, with the same result. count =
                // 10 and VideoId "abc" run SELECT TOP(10) * FROM YoutubeVideo WHERE
                // VideoId=@VideoId with "abc" bound to the parameter.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE VideoId=@VideoId";
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                command.Parameters["@VideoId"].Value = VideoId ?? (object)DBNull.Value;
            }
            else
            {
                // The IS NULL query also carries the TOP limit.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE VideoId IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping as the other reads.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null if no row matched, regardless of count.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="ChannelId"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByChannelId(System.String ChannelId, int count)
        {
            // At most count rows for the given ChannelId.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Null selects unset ChannelId rows, up to count of them.
            if(ChannelId != null)
            {
                // For example, count = 3 returns at most three of a channel's rows. With no ORDER
                // BY, the query does not fix which three.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE ChannelId=@ChannelId";
                command.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
                command.Parameters["@ChannelId"].Value = ChannelId ?? (object)DBNull.Value;
            }
            else
            {
                // TOP applies to the IS NULL query as well.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE ChannelId IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null when nothing matched.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="Title"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByTitle(System.String Title, int count)
        {
            // Limited exact-Title lookup.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Same null split as SelectByTitle.
            if(Title != null)
            {
                // Concatenates count into the text and binds Title as a parameter.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Title=@Title";
                command.Parameters.Add("@Title", SqlDbType.NVarChar);
                command.Parameters["@Title"].Value = Title ?? (object)DBNull.Value;
            }
            else
            {
                // At most count rows with a NULL Title.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Title IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null on no match.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="Downloaded"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByDownloaded(System.Boolean? Downloaded, int count)
        {
            // Limited form of the three-way Downloaded filter.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // A value binds as Bit; no value selects NULL rows.
            if(Downloaded != null)
            {
                // For example, SelectByDownloaded(true, 20) runs TOP(20) with @Downloaded bound to
                // true.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Downloaded=@Downloaded";
                command.Parameters.Add("@Downloaded", SqlDbType.Bit);
                command.Parameters["@Downloaded"].Value = Downloaded.HasValue ? Downloaded : (object)DBNull.Value;
            }
            else
            {
                // Up to count rows whose Downloaded flag is NULL.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Downloaded IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null when nothing matched.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="Description"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByDescription(System.String Description, int count)
        {
            // Limited exact-Description lookup.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Same null split as SelectByDescription.
            if(Description != null)
            {
                // count goes into the text; Description goes in as a parameter.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Description=@Description";
                command.Parameters.Add("@Description", SqlDbType.NVarChar);
                command.Parameters["@Description"].Value = Description ?? (object)DBNull.Value;
            }
            else
            {
                // At most count rows with a NULL Description.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Description IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null on no match.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="URL"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByURL(System.String URL, int count)
        {
            // Limited exact-URL lookup.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Null selects NULL URLs; anything else is compared with =.
            if(URL != null)
            {
                // TOP(count) bounds how many rows sharing this URL come back.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE URL=@URL";
                command.Parameters.Add("@URL", SqlDbType.NVarChar);
                command.Parameters["@URL"].Value = URL ?? (object)DBNull.Value;
            }
            else
            {
                // Up to count rows with a NULL URL.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE URL IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null on no match.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="Uploader"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByUploader(System.String Uploader, int count)
        {
            // Limited exact-Uploader lookup.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // Same null split as SelectByUploader.
            if(Uploader != null)
            {
                // For example, count = 1 returns a single row for that Uploader, or null if none
                // exists.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Uploader=@Uploader";
                command.Parameters.Add("@Uploader", SqlDbType.NVarChar);
                command.Parameters["@Uploader"].Value = Uploader ?? (object)DBNull.Value;
            }
            else
            {
                // Up to count rows with no Uploader.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE Uploader IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null on no match.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Uses the field(s) provided to do a select (top N) in the YoutubeVideo table
        /// </summary>
        /// <param name="IsActive"></param>
        /// <returns>List with YoutubeVideo objects</returns>
        public List<YoutubeVideo> SelectByIsActive(System.Boolean? IsActive, int count)
        {
            // Limited form of the three-way IsActive filter.
            var returnList = new List<YoutubeVideo>();

            using (var command = EntityBase.CreateCommand(Transaction))
            {
            // A value binds as Bit; no value selects NULL rows.
            if(IsActive != null)
            {
                // count in the text, IsActive as a Bit parameter.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE IsActive=@IsActive";
                command.Parameters.Add("@IsActive", SqlDbType.Bit);
                command.Parameters["@IsActive"].Value = IsActive.HasValue ? IsActive : (object)DBNull.Value;
            }
            else
            {
                // Up to count rows whose IsActive is NULL.
                command.CommandText = @"SELECT TOP(" + count + ") * FROM YoutubeVideo WHERE IsActive IS NULL";
            }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same column mapping.
                        var item = new YoutubeVideo
                        {VideoId = reader.IsDBNull(0) ? null : reader["VideoId"] as string,
                        ChannelId = reader.IsDBNull(1) ? null : reader["ChannelId"] as string,
                        Title = reader.IsDBNull(2) ? null : reader["Title"] as string,
                        Downloaded = reader.IsDBNull(3) ? null : (bool?)reader["Downloaded"],
                        Description = reader.IsDBNull(4) ? null : reader["Description"] as string,
                        URL = reader.IsDBNull(5) ? null : reader["URL"] as string,
                        Uploader = reader.IsDBNull(6) ? null : reader["Uploader"] as string,
                        IsActive = reader.IsDBNull(7) ? null : (bool?)reader["IsActive"]
                        };
                        returnList.Add(item);
                    }
                }
            }
            // Null on no match.
            return returnList.Count > 0 ? returnList : null;
        }

        /// <summary>
        /// Inserts a record into the YoutubeVideo table
        /// </summary>
        /// <param name="item">YoutubeVideo object needs to be passed</param>
        public void Create(YoutubeVideo item)
        {
            // Forwards every field, VideoId included, to the eight-argument overload, so the
            // length checks and the INSERT live in one place. A null item throws
            // NullReferenceException before any database work.
            Create(item.VideoId, item.ChannelId, item.Title, item.Downloaded, item.Description, item.URL, item.Uploader, item.IsActive);
        }

        /// <summary>
        /// Inserts a record into the YoutubeVideo table
        /// </summary>
        /// <param name="ChannelId"></param>
        /// <param name="Title"></param>
        /// <param name="Description"></param>
        /// <param name="URL"></param>
        /// <param name="Uploader"></param>
        /// <param name="Downloaded"></param>
        /// <param name="IsActive"></param>
        public void Create(System.String ChannelId, System.String Title, System.Boolean? Downloaded, System.String Description, System.String URL, System.String Uploader, System.Boolean? IsActive)
        {
            // The checks run before any command is created, so an oversize value throws
            // ArgumentException and nothing reaches the database. A null value skips its check and
            // is stored as NULL. The limit comes from the YoutubeVideo constant, but the message
            // text is a separate literal.
            if (ChannelId!= null && ChannelId.Length > YoutubeVideo.ChannelId_Max_Length) throw new ArgumentException("Max length for ChannelId is 500");
            if (Title!= null && Title.Length > YoutubeVideo.Title_Max_Length) throw new ArgumentException("Max length for Title is 500");
            if (Description!= null && Description.Length > YoutubeVideo.Description_Max_Length) throw new ArgumentException("Max length for Description is 500");
            if (URL!= null && URL.Length > YoutubeVideo.URL_Max_Length) throw new ArgumentException("Max length for URL is 500");
            if (Uploader!= null && Uploader.Length > YoutubeVideo.Uploader_Max_Length) throw new ArgumentException("Max length for Uploader is 500");
            // Only reached once every length check has passed.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // VideoId is absent from the column list, so the new row's VideoId is whatever the
                // table definition supplies.
                command.CommandText = @"INSERT INTO [YoutubeVideo] (ChannelId, Title, Downloaded, Description, URL, Uploader, IsActive) " + 
                                                            " VALUES (@ChannelId, @Title, @Downloaded, @Description, @URL, @Uploader, @IsActive)";
                // Each parameter is added with an explicit SqlDbType and then given its value. The
                // ?? turns a C# null into DBNull.Value so the column is stored as NULL.
                command.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
                command.Parameters["@ChannelId"].Value = ChannelId ?? (object)DBNull.Value;
                command.Parameters.Add("@Title", SqlDbType.NVarChar);
                command.Parameters["@Title"].Value = Title ?? (object)DBNull.Value;
                command.Parameters.Add("@Downloaded", SqlDbType.Bit);
                // Downloaded and IsActive are bool?. A value is boxed as bool for the Bit
                // parameter; no value becomes DBNull.
                command.Parameters["@Downloaded"].Value = Downloaded.HasValue ? Downloaded : (object)DBNull.Value;
                command.Parameters.Add("@Description", SqlDbType.NVarChar);
                command.Parameters["@Description"].Value = Description ?? (object)DBNull.Value;
                command.Parameters.Add("@URL", SqlDbType.NVarChar);
                command.Parameters["@URL"].Value = URL ?? (object)DBNull.Value;
                command.Parameters.Add("@Uploader", SqlDbType.NVarChar);
                command.Parameters["@Uploader"].Value = Uploader ?? (object)DBNull.Value;
                command.Parameters.Add("@IsActive", SqlDbType.Bit);
                command.Parameters["@IsActive"].Value = IsActive.HasValue ? IsActive : (object)DBNull.Value;

                // The affected-row count is discarded. Database-side failures, such as a
                // constraint rejecting the row, surface as exceptions from ExecuteNonQuery.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a record into the YoutubeVideo table, includes VideoId
        /// </summary>
        /// <param name="VideoId"></param>
        /// <param name="ChannelId"></param>
        /// <param name="Title"></param>
        /// <param name="Description"></param>
        /// <param name="URL"></param>
        /// <param name="Uploader"></param>
        /// <param name="Downloaded"></param>
        /// <param name="IsActive"></param>
        public void Create(System.String VideoId, System.String ChannelId, System.String Title, System.Boolean? Downloaded, System.String Description, System.String URL, System.String Uploader, System.Boolean? IsActive)
        {
            // Same pre-insert length checks as the seven-argument overload: a violation throws
            // before any command is created.
            if (ChannelId!= null && ChannelId.Length > YoutubeVideo.ChannelId_Max_Length) throw new ArgumentException("Max length for ChannelId is 500");
            if (Title!= null && Title.Length > YoutubeVideo.Title_Max_Length) throw new ArgumentException("Max length for Title is 500");
            if (Description!= null && Description.Length > YoutubeVideo.Description_Max_Length) throw new ArgumentException("Max length for Description is 500");
            if (URL!= null && URL.Length > YoutubeVideo.URL_Max_Length) throw new ArgumentException("Max length for URL is 500");
            if (Uploader!= null && Uploader.Length > YoutubeVideo.Uploader_Max_Length) throw new ArgumentException("Max length for Uploader is 500");
            // The command is created only after every check has passed.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // Unlike the seven-argument overload, VideoId is inserted explicitly. The caller
                // therefore supplies the value that Update and Delete later use to find this row.
                command.CommandText = @"INSERT INTO [YoutubeVideo] (VideoId, ChannelId, Title, Downloaded, Description, URL, Uploader, IsActive) " + 
                                                            " VALUES (@VideoId, @ChannelId, @Title, @Downloaded, @Description, @URL, @Uploader, @IsActive)";
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                // A null VideoId is stored as NULL. Such a row can later be found with
                // SelectByVideoId(null), but Delete and Update compare with = and will not reach
                // it.
                command.Parameters["@VideoId"].Value = VideoId ?? (object)DBNull.Value;
                command.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
                command.Parameters["@ChannelId"].Value = ChannelId ?? (object)DBNull.Value;
                command.Parameters.Add("@Title", SqlDbType.NVarChar);
                command.Parameters["@Title"].Value = Title ?? (object)DBNull.Value;
                command.Parameters.Add("@Downloaded", SqlDbType.Bit);
                // Nullable flags: a value becomes a Bit, no value becomes NULL.
                command.Parameters["@Downloaded"].Value = Downloaded.HasValue ? Downloaded : (object)DBNull.Value;
                command.Parameters.Add("@Description", SqlDbType.NVarChar);
                command.Parameters["@Description"].Value = Description ?? (object)DBNull.Value;
                command.Parameters.Add("@URL", SqlDbType.NVarChar);
                command.Parameters["@URL"].Value = URL ?? (object)DBNull.Value;
                command.Parameters.Add("@Uploader", SqlDbType.NVarChar);
                command.Parameters["@Uploader"].Value = Uploader ?? (object)DBNull.Value;
                command.Parameters.Add("@IsActive", SqlDbType.Bit);
                command.Parameters["@IsActive"].Value = IsActive.HasValue ? IsActive : (object)DBNull.Value;

                // One row is inserted per call, and the result count is not returned.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a list of YoutubeVideo objects into the table.
        /// </summary>
        /// <param name="items">List with YoutubeVideo objects to be inserted in the YoutubeVideo table</param>
        public void Create(IEnumerable<YoutubeVideo> items)
        {
            // One command serves the whole batch, so all items go through the same Transaction.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // TableDirect opens the table itself instead of running SQL, so CommandText must
                // be the table name, not a query.
                command.CommandType = CommandType.TableDirect;
                command.CommandText = "YoutubeVideo";

                // An updatable SqlCeResultSet lets rows be inserted directly through the cursor
                // without building an INSERT per item. The length checks of the single-row
                // overloads are not applied on this path, so values go to the database as given.
                using (var resultSet = command.ExecuteResultSet(ResultSetOptions.Updatable))
                {
                    // One record buffer is created and reused. Each pass overwrites all eight
                    // fields before Insert, so nothing from the previous item carries over.
                    var record = resultSet.CreateRecord();
                    // An empty sequence inserts nothing and simply disposes the result set.
                    foreach (var item in items)
                    {
                        // Ordinals 0 to 7 must follow the table's column order, the same order the
                        // readers above rely on. Reordering columns in the table would put values
                        // into the wrong fields.
                        record.SetValue(0, item.VideoId);
                        record.SetValue(1, item.ChannelId);
                        record.SetValue(2, item.Title);
                        // Downloaded and IsActive are passed as bool? exactly as held on the item.
                        record.SetValue(3, item.Downloaded);
                        record.SetValue(4, item.Description);
                        record.SetValue(5, item.URL);
                        record.SetValue(6, item.Uploader);
                        record.SetValue(7, item.IsActive);
                        // Each Insert writes the current buffer as a new row. Rows inserted before
                        // an exception stay inserted unless the work runs under a Transaction that
                        // the caller rolls back.
                        resultSet.Insert(record);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a record from the YoutubeVideo table
        /// </summary>
        /// <param name="item">YoutubeVideo object needs to be passed</param>
        public void Delete(YoutubeVideo item)
        {
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // Removes every row whose VideoId equals the item's. The item's other fields play
                // no part.
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE VideoId = @VideoId";
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                // A null VideoId binds DBNull, and = with NULL is never true, so no row is deleted
                // and no error is raised.
                command.Parameters["@VideoId"].Value = item.VideoId ?? (object)DBNull.Value;

                // The deleted-row count is dropped here; DeleteByVideoId returns it.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes the provided items
        /// </summary>
        /// <param name="items">YoutubeVideo items that need to be deleted</param>
        public void Delete(IEnumerable<YoutubeVideo> items)
        {
            // A single command is reused for every item in the sequence.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE VideoId = @VideoId";
                // The parameter is declared once with only a type; each loop pass sets its value.
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                // Prepare compiles the statement once, so each ExecuteNonQuery in the loop only
                // rebinds @VideoId. It needs the parameter's type, which is why the Add comes
                // first.
                command.Prepare();

                // Items are deleted one statement at a time. An empty sequence runs nothing, and
                // an item whose row is already gone affects zero rows without error.
                foreach (var item in items)
                {
                    // Null VideoId items bind DBNull and delete nothing, as in the single-item
                    // Delete.
                    command.Parameters["@VideoId"].Value = item.VideoId ?? (object)DBNull.Value;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="VideoId"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByVideoId(System.String VideoId)
        {
            // Unlike Delete(item), this returns the number of rows removed.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // For example, this returns 1 when exactly one row has that VideoId, and 0 when
                // none does.
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE VideoId=@VideoId";
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                // Null binds DBNull, so DeleteByVideoId(null) removes nothing and returns 0, while
                // SelectByVideoId(null) switches to IS NULL and would find those rows.
                command.Parameters["@VideoId"].Value = VideoId ?? (object)DBNull.Value;

                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="ChannelId"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByChannelId(System.String ChannelId)
        {
            // Can remove many rows in one call: every video sharing the ChannelId.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE ChannelId=@ChannelId";
                command.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
                // A null ChannelId matches no rows, because there is no IS NULL branch here.
                command.Parameters["@ChannelId"].Value = ChannelId ?? (object)DBNull.Value;

                // The return value is how many rows the channel had; for example, 4 videos on the
                // channel gives 4.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="Title"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByTitle(System.String Title)
        {
            // Deletes every row with exactly this Title, which may be several.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE Title=@Title";
                command.Parameters.Add("@Title", SqlDbType.NVarChar);
                // Null binds DBNull and deletes nothing; the result is 0.
                command.Parameters["@Title"].Value = Title ?? (object)DBNull.Value;

                // The count of removed rows is returned to the caller.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="Downloaded"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByDownloaded(System.Boolean? Downloaded)
        {
            // Bulk delete by the Downloaded flag.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // DeleteByDownloaded(true) removes every row storing 1. Rows whose flag is NULL
                // are never matched, whatever the argument.
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE Downloaded=@Downloaded";
                command.Parameters.Add("@Downloaded", SqlDbType.Bit);
                // No value binds DBNull, so the call returns 0.
                command.Parameters["@Downloaded"].Value = Downloaded.HasValue ? Downloaded : (object)DBNull.Value;

                // The number of rows removed.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="Description"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByDescription(System.String Description)
        {
            // Deletes rows with exactly this Description.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE Description=@Description";
                command.Parameters.Add("@Description", SqlDbType.NVarChar);
                // Null binds DBNull and matches nothing.
                command.Parameters["@Description"].Value = Description ?? (object)DBNull.Value;

                // The count of rows removed.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="URL"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByURL(System.String URL)
        {
            // Deletes every row with this URL.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE URL=@URL";
                command.Parameters.Add("@URL", SqlDbType.NVarChar);
                // A null URL removes nothing.
                command.Parameters["@URL"].Value = URL ?? (object)DBNull.Value;

                // The count of rows removed.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="Uploader"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByUploader(System.String Uploader)
        {
            // Deletes every row with this Uploader.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE Uploader=@Uploader";
                command.Parameters.Add("@Uploader", SqlDbType.NVarChar);
                // A null Uploader removes nothing.
                command.Parameters["@Uploader"].Value = Uploader ?? (object)DBNull.Value;

                // The count of rows removed.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes record(s) from the YoutubeVideo table
        /// </summary>
        /// <param name="IsActive"></param>
        /// <returns>Number of records affected</returns>
        public int DeleteByIsActive(System.Boolean? IsActive)
        {
            // Bulk delete by the IsActive flag. DeleteByIsActive(false) removes every row storing
            // 0.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"DELETE FROM [YoutubeVideo] WHERE IsActive=@IsActive";
                command.Parameters.Add("@IsActive", SqlDbType.Bit);
                // No value binds DBNull and matches nothing, so rows with a NULL IsActive can't be
                // removed through this method.
                command.Parameters["@IsActive"].Value = IsActive.HasValue ? IsActive : (object)DBNull.Value;

                // The number of rows removed.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes all records from the YoutubeVideo table
        /// </summary>
        /// <returns>Number of records affected</returns>
        public int Purge()
        {
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // No WHERE clause: every row is removed. The return value is how many rows the
                // table held, and 0 for an empty table.
                command.CommandText = @"DELETE FROM [YoutubeVideo]";

                // Runs under Transaction like every other command, so a caller's rollback would
                // restore the rows.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Updates a record in the YoutubeVideo table
        /// </summary>
        /// <param name="item">YoutubeVideo object needs to be passed</param>
        public void Update(YoutubeVideo item)
        {
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // VideoId is used only in the WHERE clause and the SET covers the other seven
                // columns, so VideoId itself cannot be changed through this method. Every other
                // column is overwritten, and a null field on the item writes NULL over the stored
                // value.
                command.CommandText = @"UPDATE [YoutubeVideo] SET ChannelId = @ChannelId, Title = @Title, Downloaded = @Downloaded, Description = @Description, " + 
                                        "URL = @URL, Uploader = @Uploader, IsActive = @IsActive WHERE VideoId = @VideoId";
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                // A null VideoId binds DBNull, so no row matches and nothing changes.
                command.Parameters["@VideoId"].Value = item.VideoId ?? (object)DBNull.Value;
                command.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
                command.Parameters["@ChannelId"].Value = item.ChannelId ?? (object)DBNull.Value;
                command.Parameters.Add("@Title", SqlDbType.NVarChar);
                command.Parameters["@Title"].Value = item.Title ?? (object)DBNull.Value;
                command.Parameters.Add("@Downloaded", SqlDbType.Bit);
                // Nullable flags: a value becomes a Bit, no value becomes NULL.
                command.Parameters["@Downloaded"].Value = item.Downloaded.HasValue ? item.Downloaded : (object)DBNull.Value;
                command.Parameters.Add("@Description", SqlDbType.NVarChar);
                command.Parameters["@Description"].Value = item.Description ?? (object)DBNull.Value;
                command.Parameters.Add("@URL", SqlDbType.NVarChar);
                command.Parameters["@URL"].Value = item.URL ?? (object)DBNull.Value;
                command.Parameters.Add("@Uploader", SqlDbType.NVarChar);
                command.Parameters["@Uploader"].Value = item.Uploader ?? (object)DBNull.Value;
                command.Parameters.Add("@IsActive", SqlDbType.Bit);
                command.Parameters["@IsActive"].Value = item.IsActive.HasValue ? item.IsActive : (object)DBNull.Value;

                // The affected count is discarded. An item with no matching row changes nothing
                // and raises no error, so callers cannot tell from this call whether a row was
                // updated.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Updates a list of YoutubeVideo objects in the table
        /// </summary>
        /// <param name="items">List of YoutubeVideo objects needs to be passed</param>
        public void Update(IEnumerable<YoutubeVideo> items)
        {
            // One command is reused for the whole sequence.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                command.CommandText = @"UPDATE [YoutubeVideo] SET ChannelId = @ChannelId, Title = @Title, Downloaded = @Downloaded, Description = @Description, " + 
                                        "URL = @URL, Uploader = @Uploader, IsActive = @IsActive WHERE VideoId = @VideoId";
                // All eight parameters are added once with types only. Prepare needs those types
                // before the loop fills in values.
                command.Parameters.Add("@VideoId", SqlDbType.NVarChar);
                command.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
                command.Parameters.Add("@Title", SqlDbType.NVarChar);
                command.Parameters.Add("@Downloaded", SqlDbType.Bit);
                command.Parameters.Add("@Description", SqlDbType.NVarChar);
                command.Parameters.Add("@URL", SqlDbType.NVarChar);
                command.Parameters.Add("@Uploader", SqlDbType.NVarChar);
                command.Parameters.Add("@IsActive", SqlDbType.Bit);
                // The statement is compiled once; each pass afterwards only rebinds values and
                // executes.
                command.Prepare();

                // An empty sequence runs no UPDATE. Items run in enumeration order, one statement
                // each.
                foreach (var item in items)
                {
                    // Every parameter is reassigned on each pass, so no value from one item leaks
                    // into the next. A null field writes NULL, and a null VideoId matches no row.
                    command.Parameters["@VideoId"].Value = item.VideoId ?? (object)DBNull.Value;
                    command.Parameters["@ChannelId"].Value = item.ChannelId ?? (object)DBNull.Value;
                    command.Parameters["@Title"].Value = item.Title ?? (object)DBNull.Value;
                    command.Parameters["@Downloaded"].Value = item.Downloaded.HasValue ? item.Downloaded : (object)DBNull.Value;
                    command.Parameters["@Description"].Value = item.Description ?? (object)DBNull.Value;
                    command.Parameters["@URL"].Value = item.URL ?? (object)DBNull.Value;
                    command.Parameters["@Uploader"].Value = item.Uploader ?? (object)DBNull.Value;
                    command.Parameters["@IsActive"].Value = item.IsActive.HasValue ? item.IsActive : (object)DBNull.Value;

                    // Each item's update commits or rolls back with Transaction. Rows updated
                    // before an exception keep their changes unless that transaction is rolled
                    // back.
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns how many records are in the YoutubeVideo table
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            // A separate command from the reads, so this count reflects the table at the moment it
            // runs.
            using (var command = EntityBase.CreateCommand(Transaction))
            {
                // COUNT(*) counts all rows, including ones whose every column is NULL.
                command.CommandText = @"SELECT COUNT(*) FROM YoutubeVideo";

                // The scalar comes back boxed as Int32, which the cast unboxes. An empty table
                // gives 0, unlike the null ToList returns.
                return (int)command.ExecuteScalar();
            }
        }
    }
}
