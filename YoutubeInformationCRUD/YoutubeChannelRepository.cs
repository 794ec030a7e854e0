/*
 * Reads and writes the YoutubeChannel table of a SQL Server Compact database, mapping each row to
 * a YoutubeChannel entity. Every method builds its command through EntityBase.CreateCommand with
 * the current Transaction value. It then runs one statement, or one prepared statement per item,
 * and disposes the command and reader before returning. Reads return a new list of entities, or
 * null when no row matched, so callers must test for null rather than for an empty list. Deletes
 * and updates find rows by ChannelId, and the batch variants reuse one command while only the
 * parameter values change.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data;

namespace YoutubeInformationCRUD
{
	public class YoutubeChannelRepository : IYoutubeChannelRepository
	{
		#region Constructors
		public YoutubeChannelRepository()
		{
		}
		#endregion
		#region Transaction Property
		/// <summary>
		/// Starts null. Whatever is stored here is passed to EntityBase.CreateCommand by every
		/// method of this instance, so the value set before a call is the one that call uses.
		/// </summary>
		private SqlCeTransaction _transaction;
		/// <summary>
		/// This is used internally by the Repository.
		/// Set this property when you want the repository to execute 
		/// within an explicit transaction.
		/// </summary>
		public SqlCeTransaction Transaction
		{
			get { return _transaction; }
			set { _transaction = value; }
		}
		#endregion
		#region Public IRepository<T> Members
		/// <summary>
		/// Reads every row in whatever order the engine returns them, since the query has no ORDER
		/// BY.
		/// </summary>
		public List<YoutubeChannel> ToList()
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "SELECT * FROM YoutubeChannel";
				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						// IsDBNull takes ordinals 0 to 4 while values are read by name. This
						// mapping therefore assumes SELECT * returns the columns in the order of
						// YoutubeChannel.Columns. A reordered table would test one column for NULL
						// and read another.
						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						// Unboxing to int? succeeds only when the column holds an int. Any other
						// stored type throws InvalidCastException here, and the bool? cast for
						// IsActive follows the same rule.
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}
			// An empty result becomes null, so a caller that enumerates the return value without a
			// check throws NullReferenceException when the table has no rows.
			return (items.Count > 0) ? items : null;
		}

		public YoutubeChannel[] ToArray()
		{
			List<YoutubeChannel> items = ToList();
			// The null from ToList passes through unchanged, so an empty table gives null rather
			// than an empty array.
			return (items != null) ? items.ToArray() : null;
		}
		#endregion
		#region Public IRepository<T> Members
		public List<YoutubeChannel> ToList(int count)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// The int count is formatted into the SQL text. For example, count 5 gives SELECT
				// TOP(5) * FROM YoutubeChannel, and without ORDER BY the engine chooses which five
				// rows come back.
				cmd.CommandText = string.Format("SELECT TOP({0}) * FROM YoutubeChannel", count);
				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}
			return (items.Count > 0) ? items : null;
		}

		public YoutubeChannel[] ToArray(int count)
		{
			// A count of 0 selects no rows, so this returns null just like an empty table.
			List<YoutubeChannel> items = ToList(count);
			return (items != null) ? items.ToArray() : null;
		}
		#endregion
		#region SelectBy Methods - (returning List<YoutubeChannel>)
		public List<YoutubeChannel> SelectByChannelId(System.String ChannelId)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// A null argument switches to IS NULL, because ChannelId=@ChannelId with a NULL
				// value is never true in SQL. This branch is the only way to fetch rows that lack
				// a ChannelId.
				if (ChannelId != null)
				{
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE ChannelId=@ChannelId";
					cmd.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
					cmd.Parameters["@ChannelId"].Value = ChannelId ?? (object)System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE ChannelId IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		public List<YoutubeChannel> SelectByURL(System.String URL)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// URL is matched exactly, and rows without a URL are reachable only through the IS
				// NULL branch.
				if (URL != null)
				{
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE URL=@URL";
					cmd.Parameters.Add("@URL", SqlDbType.NVarChar);
					cmd.Parameters["@URL"].Value = URL ?? (object)System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE URL IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		public List<YoutubeChannel> SelectByMode(System.Int32? Mode)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				if (Mode != null)
				{
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE Mode=@Mode";
					// Mode is bound as Int, so the comparison stays numeric. For example, Mode 2
					// matches rows whose Mode is 2 and never rows whose Mode is NULL.
					cmd.Parameters.Add("@Mode", SqlDbType.Int);
					cmd.Parameters["@Mode"].Value = (Mode.HasValue) ? (object)Mode : System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE Mode IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		public List<YoutubeChannel> SelectByDescription(System.String Description)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				if (Description != null)
				{
					// Description must equal the stored text exactly; a partial match returns
					// nothing.
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE Description=@Description";
					cmd.Parameters.Add("@Description", SqlDbType.NVarChar);
					cmd.Parameters["@Description"].Value = Description ?? (object)System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE Description IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		public List<YoutubeChannel> SelectByIsActive(System.Boolean? IsActive)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// A call with true matches only rows whose IsActive is 1. Rows with IsActive NULL
				// are returned neither for true nor for false, only for a null argument.
				if (IsActive != null)
				{
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE IsActive=@IsActive";
					cmd.Parameters.Add("@IsActive", SqlDbType.Bit);
					cmd.Parameters["@IsActive"].Value = (IsActive.HasValue) ? (object)IsActive : System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT * FROM YoutubeChannel WHERE IsActive IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}
		#endregion
		#region SelectBy Methods with TOP
		public List<YoutubeChannel> SelectByChannelId(System.String ChannelId, int count)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				if (ChannelId != null)
				{
					// count is concatenated into the text while the ChannelId stays a bound
					// parameter. For example, count 3 runs SELECT TOP(3) * FROM YoutubeChannel
					// WHERE ChannelId=@ChannelId.
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE ChannelId=@ChannelId";
					cmd.Parameters.Add("@ChannelId", SqlDbType.NVarChar);
					cmd.Parameters["@ChannelId"].Value = ChannelId ?? (object)System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE ChannelId IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		public List<YoutubeChannel> SelectByURL(System.String URL, int count)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				if (URL != null)
				{
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE URL=@URL";
					cmd.Parameters.Add("@URL", SqlDbType.NVarChar);
					cmd.Parameters["@URL"].Value = URL ?? (object)System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE URL IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		public List<YoutubeChannel> SelectByMode(System.Int32? Mode, int count)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				if (Mode != null)
				{
					// With Mode null the text becomes SELECT TOP(count) * FROM YoutubeChannel
					// WHERE Mode IS NULL, so the limit applies in both branches.
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE Mode=@Mode";
					cmd.Parameters.Add("@Mode", SqlDbType.Int);
					cmd.Parameters["@Mode"].Value = (Mode.HasValue) ? (object)Mode : System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE Mode IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		public List<YoutubeChannel> SelectByDescription(System.String Description, int count)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				if (Description != null)
				{
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE Description=@Description";
					cmd.Parameters.Add("@Description", SqlDbType.NVarChar);
					cmd.Parameters["@Description"].Value = Description ?? (object)System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE Description IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}

		/// <summary>
		/// This combines the IsActive filter with a TOP limit. Since no ORDER BY is given, a count
		/// smaller than the number of matching rows returns an engine-chosen subset.
		/// </summary>
		public List<YoutubeChannel> SelectByIsActive(System.Boolean? IsActive, int count)
		{
			List<YoutubeChannel> items = new List<YoutubeChannel>();

			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				if (IsActive != null)
				{
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE IsActive=@IsActive";
					cmd.Parameters.Add("@IsActive", SqlDbType.Bit);
					cmd.Parameters["@IsActive"].Value = (IsActive.HasValue) ? (object)IsActive : System.DBNull.Value;
				}
				else
					cmd.CommandText = "SELECT TOP(" + count + ") * FROM YoutubeChannel WHERE IsActive IS NULL";

				using (SqlCeDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						YoutubeChannel entity = new YoutubeChannel();

						entity.ChannelId = dr.IsDBNull(0) ? null : dr["ChannelId"] as System.String;
						entity.URL = dr.IsDBNull(1) ? null : dr["URL"] as System.String;
						entity.Mode = dr.IsDBNull(2) ? null : (System.Int32?)dr["Mode"];
						entity.Description = dr.IsDBNull(3) ? null : dr["Description"] as System.String;
						entity.IsActive = dr.IsDBNull(4) ? null : (System.Boolean?)dr["IsActive"];

						items.Add(entity);
					}
				}
			}

			return (items.Count > 0) ? items : null;
		}
		#endregion
		#region Public IRepository<T> Members

		/// <summary>
		/// Creates (inserts) a new table row from the given entity.
		/// </summary>
		public void Create(YoutubeChannel item)
		{
			// Delegates to the five-column overload, so the entity's ChannelId is inserted along
			// with the other columns. The length checks there always pass for an entity, because
			// its setters already enforced them.
			Create(item.ChannelId, item.URL, item.Mode, item.Description, item.IsActive);
		}

		/// <summary>
		/// Create a new row in the YoutubeChannel Table given individual column values.
		/// </summary>
		public void Create(string URL, System.Int32? Mode, System.String Description, System.Boolean? IsActive)
		{
			// These checks run before any command is created. An over-long URL or Description
			// therefore throws ArgumentException and nothing reaches the database.
			if (URL != null && URL.Length > YoutubeChannel.URL_Max_Length) throw new System.ArgumentException("Max length for URL is 100");
			if (Description != null && Description.Length > YoutubeChannel.Description_Max_Length) throw new System.ArgumentException("Max length for Description is 500");
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// ChannelId is left out of the column list, so this insert supplies no value for
				// it.
				cmd.CommandText = "INSERT INTO [YoutubeChannel] (URL, Mode, Description, IsActive)  VALUES (@URL, @Mode, @Description, @IsActive)";

				cmd.Parameters.Add("@URL", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@URL"].Value = URL ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@Mode", System.Data.SqlDbType.Int);
				// ADO.NET treats a parameter whose Value is null as unset, so a missing Mode is
				// sent as DBNull.Value. Every nullable column below uses the same pattern.
				cmd.Parameters["@Mode"].Value = (Mode.HasValue) ? (object)Mode : System.DBNull.Value;
				cmd.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@Description"].Value = Description ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@IsActive", System.Data.SqlDbType.Bit);
				cmd.Parameters["@IsActive"].Value = (IsActive.HasValue) ? (object)IsActive : System.DBNull.Value;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Create a new row in the YoutubeChannel Table given individual column values.
		/// </summary>
		public void Create(System.String ChannelId, string URL, System.Int32? Mode, System.String Description, System.Boolean? IsActive)
		{
			if (URL != null && URL.Length > YoutubeChannel.URL_Max_Length) throw new System.ArgumentException("Max length for URL is 100");
			if (Description != null && Description.Length > YoutubeChannel.Description_Max_Length) throw new System.ArgumentException("Max length for Description is 500");
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "INSERT INTO [YoutubeChannel] (ChannelId, URL, Mode, Description, IsActive)  VALUES (@ChannelId, @URL, @Mode, @Description, @IsActive)";

				cmd.Parameters.Add("@ChannelId", System.Data.SqlDbType.NVarChar);
				// Unlike URL and Description, ChannelId gets no length check in this overload
				// before it is bound.
				cmd.Parameters["@ChannelId"].Value = ChannelId ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@URL", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@URL"].Value = URL ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@Mode", System.Data.SqlDbType.Int);
				cmd.Parameters["@Mode"].Value = (Mode.HasValue) ? (object)Mode : System.DBNull.Value;
				cmd.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@Description"].Value = Description ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@IsActive", System.Data.SqlDbType.Bit);
				cmd.Parameters["@IsActive"].Value = (IsActive.HasValue) ? (object)IsActive : System.DBNull.Value;
				cmd.ExecuteNonQuery();
			}
		}

		public void Create(IEnumerable<YoutubeChannel> items)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// TableDirect with an updatable result set opens the table itself instead of
				// running SQL text. Rows are then added through a record buffer.
				cmd.CommandType = CommandType.TableDirect;
				cmd.CommandText = "YoutubeChannel";
				using (SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable))
				{
					// One record buffer is created and refilled for each item. All five Columns
					// ordinals are overwritten before each Insert, so no value carries over from
					// the previous item. An empty sequence inserts nothing.
					SqlCeUpdatableRecord record = rs.CreateRecord();
					foreach (YoutubeChannel item in items)
					{
						record.SetValue(((int)YoutubeChannel.Columns.ChannelId), item.ChannelId);
						record.SetValue(((int)YoutubeChannel.Columns.URL), item.URL);
						record.SetValue(((int)YoutubeChannel.Columns.Mode), item.Mode);
						record.SetValue(((int)YoutubeChannel.Columns.Description), item.Description);
						record.SetValue(((int)YoutubeChannel.Columns.IsActive), item.IsActive);
						rs.Insert(record);
					}
				}
			}
		}
		#endregion

		#region Public IRepository<T> Members

		/// <summary>
		/// Deletes an existing table row based on its primary key value(s)
		/// in the supplied entity.
		/// </summary>
		public void Delete(YoutubeChannel item)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// Only the entity's ChannelId is used, and its other fields are ignored. A
				// ChannelId that matches no row deletes nothing and raises no error.
				cmd.CommandText = "DELETE FROM [YoutubeChannel] WHERE ChannelId = @ChannelId";
				cmd.Parameters.Add("@ChannelId", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@ChannelId"].Value = item.ChannelId ?? (object)System.DBNull.Value;
				cmd.ExecuteNonQuery();
			}
		}

		public void Delete(IEnumerable<YoutubeChannel> items)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "DELETE FROM [YoutubeChannel] WHERE ChannelId = @ChannelId";
				cmd.Parameters.Add("@ChannelId", System.Data.SqlDbType.NVarChar);
				// Prepare runs once after the parameter is declared, so the loop only swaps the
				// value and re-executes. Each item is its own statement, so a failure partway
				// leaves the earlier deletions in place unless the Transaction they ran under is
				// rolled back.
				cmd.Prepare();
				foreach (YoutubeChannel item in items)
				{
					cmd.Parameters["@ChannelId"].Value = item.ChannelId ?? (object)System.DBNull.Value;
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Returns the number of rows deleted as reported by ExecuteNonQuery. For example, it
		/// returns 0 when no row has that ChannelId.
		/// </summary>
		public int DeleteByChannelId(System.String ChannelId)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "DELETE FROM [YoutubeChannel] WHERE ChannelId=@ChannelId";
				cmd.Parameters.Add("@ChannelId", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@ChannelId"].Value = ChannelId ?? (object)System.DBNull.Value;
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Removes every channel that shares the URL. For example, it returns 2 when two rows hold
		/// the same URL.
		/// </summary>
		public int DeleteByURL(System.String URL)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "DELETE FROM [YoutubeChannel] WHERE URL=@URL";
				cmd.Parameters.Add("@URL", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@URL"].Value = URL ?? (object)System.DBNull.Value;
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Removes every channel with this Mode at once. For example, if three channels use Mode 1,
		/// passing 1 deletes all three and returns 3.
		/// </summary>
		public int DeleteByMode(System.Int32? Mode)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "DELETE FROM [YoutubeChannel] WHERE Mode=@Mode";
				cmd.Parameters.Add("@Mode", System.Data.SqlDbType.Int);
				cmd.Parameters["@Mode"].Value = (Mode.HasValue) ? (object)Mode : System.DBNull.Value;
				return cmd.ExecuteNonQuery();
			}
		}

		public int DeleteByDescription(System.String Description)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "DELETE FROM [YoutubeChannel] WHERE Description=@Description";
				cmd.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@Description"].Value = Description ?? (object)System.DBNull.Value;
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Passing false deletes every inactive channel, while rows whose IsActive is NULL stay
		/// untouched.
		/// </summary>
		public int DeleteByIsActive(System.Boolean? IsActive)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "DELETE FROM [YoutubeChannel] WHERE IsActive=@IsActive";
				cmd.Parameters.Add("@IsActive", System.Data.SqlDbType.Bit);
				cmd.Parameters["@IsActive"].Value = (IsActive.HasValue) ? (object)IsActive : System.DBNull.Value;
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Deletes every row with no filter and returns how many were removed. A second call right
		/// after returns 0.
		/// </summary>
		public int Purge()
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "DELETE FROM [YoutubeChannel]";
				return cmd.ExecuteNonQuery();
			}
		}
		#endregion

		#region Public IRepository<T> Members

		/// <summary>
		/// Persists values of the supplied Entity to the database table.
		/// </summary>
		public void Update(YoutubeChannel item)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				// Overwrites all four non-key columns from the entity, so a field left null in the
				// entity becomes NULL in the row. ChannelId only selects the row and is never
				// changed by an update.
				cmd.CommandText = "UPDATE [YoutubeChannel] SET URL = @URL, Mode = @Mode, Description = @Description, IsActive = @IsActive WHERE ChannelId = @ChannelId";

				cmd.Parameters.Add("@ChannelId", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@ChannelId"].Value = item.ChannelId ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@URL", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@URL"].Value = item.URL ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@Mode", System.Data.SqlDbType.Int);
				cmd.Parameters["@Mode"].Value = (item.Mode.HasValue) ? (object)item.Mode : System.DBNull.Value;
				cmd.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar);
				cmd.Parameters["@Description"].Value = item.Description ?? (object)System.DBNull.Value;
				cmd.Parameters.Add("@IsActive", System.Data.SqlDbType.Bit);
				cmd.Parameters["@IsActive"].Value = (item.IsActive.HasValue) ? (object)item.IsActive : System.DBNull.Value;
				// The affected-row count is discarded, so an entity whose ChannelId has no row
				// changes nothing and raises no error.
				cmd.ExecuteNonQuery();
			}
		}

		public void Update(IEnumerable<YoutubeChannel> items)
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "UPDATE [YoutubeChannel] SET URL = @URL, Mode = @Mode, Description = @Description, IsActive = @IsActive WHERE ChannelId = @ChannelId";

				cmd.Parameters.Add("@ChannelId", System.Data.SqlDbType.NVarChar);
				cmd.Parameters.Add("@URL", System.Data.SqlDbType.NVarChar);
				cmd.Parameters.Add("@Mode", System.Data.SqlDbType.Int);
				cmd.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar);
				cmd.Parameters.Add("@IsActive", System.Data.SqlDbType.Bit);
				// All five parameters are declared before Prepare, so the loop only assigns
				// values. Items are applied in enumeration order, and a later item with the same
				// ChannelId overwrites an earlier one.
				cmd.Prepare();
				foreach (YoutubeChannel item in items)
				{
					cmd.Parameters["@ChannelId"].Value = item.ChannelId ?? (object)System.DBNull.Value;
					cmd.Parameters["@URL"].Value = item.URL ?? (object)System.DBNull.Value;
					cmd.Parameters["@Mode"].Value = (item.Mode.HasValue) ? (object)item.Mode : System.DBNull.Value;
					cmd.Parameters["@Description"].Value = item.Description ?? (object)System.DBNull.Value;
					cmd.Parameters["@IsActive"].Value = (item.IsActive.HasValue) ? (object)item.IsActive : System.DBNull.Value;
					cmd.ExecuteNonQuery();
				}
			}
		}
		#endregion
		#region Public IRepository<T> Members

		/// <summary>
		/// Returns a count of the YoutubeChannel table rows.
		/// </summary>
		public int Count()
		{
			using (SqlCeCommand cmd = EntityBase.CreateCommand(this.Transaction))
			{
				cmd.CommandText = "SELECT COUNT(*) FROM YoutubeChannel";
				// COUNT(*) counts rows even when all their columns are NULL. ExecuteScalar returns
				// the count as an object, which is unboxed directly to int.
				return (int)cmd.ExecuteScalar();
			}
		}
		#endregion
	}
}
