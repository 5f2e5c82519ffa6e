/*
 * Keeps one folder's items in a DataTable that can be written to an XML file and reloaded on
 * demand, so the rows don't have to stay in memory. SerizalizeDataSource writes the table with its
 * schema to "_" plus the folder id under the app destination path and sets blIsSerialized.
 * ClearDataSource can then drop the in-memory rows. The DataSource getter reloads from the file
 * whenever the flag is set and the table is null or empty.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using log4net;
namespace MailExaminer.Classes
{
	[Serializable]
	public class FolderItemsDataSource
	{
		internal string m_strFolderId;
		private DataTable dtSource;
		private string m_strSerializedPath;
		/// <summary>
		/// Row count taken at the last successful write, so it stays available after the rows are
		/// cleared.
		/// </summary>
		public int ItemCount;
		public bool blIsSerialized;
		public DataTable DataSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// When ViewSwitched is true, the same reload logic runs without taking the shared
				// lock.
				if (!BusinessLogic.ViewSwitched)
				{
					object lockDictionaryContainingDataTable;
					Monitor.Enter(lockDictionaryContainingDataTable = BusinessLogic.lockDictionaryContainingDataTable);
					try
					{
						if (blIsSerialized && (dtSource == null || dtSource.Rows.Count == 0))
						{
							// The reloaded table is cached in dtSource; if the file read fails,
							// this stores and returns null.
							return dtSource = DeserializeQuartineDataSource();
						}
						return dtSource;
					}
					finally
					{
						Monitor.Exit(lockDictionaryContainingDataTable);
					}
				}
				if (blIsSerialized && (dtSource == null || dtSource.Rows.Count == 0))
				{
					return dtSource = DeserializeQuartineDataSource();
				}
				return dtSource;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				object lockDictionaryContainingDataTable;
				Monitor.Enter(lockDictionaryContainingDataTable = BusinessLogic.lockDictionaryContainingDataTable);
				try
				{
					dtSource = value;
				}
				finally
				{
					Monitor.Exit(lockDictionaryContainingDataTable);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FolderItemsDataSource(string p_strFolderId)
		{
			m_strSerializedPath = "";
			m_strFolderId = p_strFolderId;
			dtSource = new DataTable();
			blIsSerialized = false;
			ItemCount = 0;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DataTable DeserializeQuartineDataSource()
		{
			DataTable dataTable = null;
			FileStream fileStream = null;
			try
			{
				// For example, destination "C:\Data\" and id "F1" give "C:\Data\_F1"; trimming
				// avoids a doubled separator.
				fileStream = new FileStream(MessageClass.str_AppDestinationPath.TrimEnd(new char[]
				{
					'\\'
				}) + "\\_" + m_strFolderId, FileMode.Open, FileAccess.Read);
				DataTable table = new DataTable();
				// ReadXml rebuilds the columns from the schema written with
				// XmlWriteMode.WriteSchema.
				table.ReadXml(fileStream);
				dataTable = table;
			}
			catch (Exception)
			{
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
			return dataTable;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SerizalizeDataSource()
		{
			FileStream fileStream = null;
			try
			{
				if (DataSource != null)
				{
					fileStream = new FileStream(MessageClass.str_AppDestinationPath.TrimEnd(new char[]
					{
						'\\'
					}) + "\\_" + m_strFolderId, FileMode.Create, FileAccess.Write);
					DataTable dataTable = DataSource;
					// WriteXml throws when the table has no name, so a default name is set first.
					if (string.IsNullOrEmpty(dataTable.TableName))
					{
						dataTable.TableName = "FolderItems";
					}
					dataTable.WriteXml(fileStream, XmlWriteMode.WriteSchema);
					// The flag and count change only if the write completes, because any exception
					// skips to the empty catch.
					blIsSerialized = true;
					ItemCount = dtSource.Rows.Count;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClearDataSource()
		{
			if (dtSource != null)
			{
				dtSource.Clear();
			}
			// If blIsSerialized is true, the next DataSource read reloads the rows from the file.
			dtSource = null;
		}
	}
}
