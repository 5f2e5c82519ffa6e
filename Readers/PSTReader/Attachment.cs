/*
 * Holds the properties of one mail attachment, filled from a DataRow whose column names take the
 * form "<proptag>,<type>". The internal constructor first resets every field through initialize.
 * It then walks each non-null column, matches the tag text and parses the cell into the matching
 * field; a column that fails to split, cast or parse is skipped. A second pass reads the 7ffe
 * hidden flag and, for an embedded item, takes a file name from that item's subject. If no display
 * name was found, the file name is used in its place.
 */
using System;

namespace PrinoVex.Recovery.Email
{
	[Serializable]
	public class Attachment
	{
		#region member variables
		/// <summary>
		/// Set from the "Embedded…" object column; the second constructor pass reads that column
		/// again itself rather than this field.
		/// </summary>
		private object	m_EmbeddedMessage = null;
		/// <summary>
		/// Compared with the Constants.ITEM_* values in the second constructor pass; stays 0 when
		/// no such column is read.
		/// </summary>
		private int		m_iEmbeddedMessageType = 0;

		// Attachment properties.
		private int		m_FileSize = 0;
		private int		m_Position = 0;
		private int		m_Type = 0;
		private int		m_attachmentNo = 0;
		private int		m_MIMESeq = 0;
		private int		m_AttachmentLinkID = 0;
		private long	m_Flags = 0;

		private bool	m_Hidden		  = false;
		private bool	m_AttachmentContactPhoto = false;
		private bool	m_bEmbedded		= false;
		private bool	m_bOLEObject	= false;
		private byte[]	m_Data			= null;
		private byte[]	m_AdditionalInfo= null;
		private string	m_DisplayName	= null;
		private string	m_FileName		= null;
		private string	m_FileNameLong	= null;
		private string	m_MIMEEncoding	= null;
		private string	m_PathName		= null;
		private string	m_PathNameLong	= null;
		private string  m_ContentID		= null;
		private string  m_ContentBase	= null;
		private string  m_ContentLocation=null;
		private string	m_Extension		= null;
		/// <summary>
		/// These field initializers run before the constructor, but initialize then replaces the
		/// two exception times with 1 Jan 4500. A constructed Attachment therefore reports that
		/// date when no 7ffb or 7ffc column was read.
		/// </summary>
		private DateTime m_CreationTime = DateTime.MinValue;
		private DateTime m_LastModificationTime= DateTime.MinValue;
		private DateTime m_ExceptionEndTime = DateTime.MinValue;
		private DateTime m_ExceptionStartTime = DateTime.MinValue;
		#endregion member variables

		#region Functions
		public object EmbeddedMessage
		{
			get { return m_EmbeddedMessage;}
			set	{m_EmbeddedMessage = value;}
		}

		public int EmbeddedMessageType
		{
			get { return m_iEmbeddedMessageType;}
			set	{m_iEmbeddedMessageType = value;}
		}

		public int		AttachmentNo			{ get { return m_attachmentNo; } }
		public int		MIMESeq				{ get { return m_MIMESeq; } }
		public string	MIMEEncoding			{ get { return m_MIMEEncoding; } }
		/// <summary>
		/// The getter treats m_Data as ISO-8859-1, so each byte maps to one character (0xE9 becomes
		/// 'é'), then goes through UTF-8 to build the string. The setter stores ASCII bytes, so any
		/// character above 127 is stored as '?'.
		/// </summary>
		public string AsText	{ get {return System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("iso-8859-1"),System.Text.Encoding.UTF8,m_Data));	} 		set {  m_Data = System.Text.Encoding.ASCII.GetBytes(value) ;} 	 }
		/// <summary>
		/// Hands out and stores the array reference itself, so a caller changing the array changes
		/// this attachment's data.
		/// </summary>
		public byte[]	 AsArray { get { return  m_Data ; } set {  m_Data = value; } }
		public DateTime CreationTime{ get { return  m_CreationTime ; } set {  m_CreationTime = value; } }
		public string	DisplayName	{		get	{			return m_DisplayName;		}		set	{			m_DisplayName = value;		}	}
		public string	FileName		{		get	{			return m_FileName;		}		set	{			m_FileName=value;		}	 }
		public string	ContentID		{		get	{			return m_ContentID;		}		set	{			m_ContentID=value;		}	 }
		public int		   FileSize		{		get	{			return m_FileSize;		}		set	{			m_FileSize=value;		}	 }
		public int		   AttachmentLinkID { get { return m_AttachmentLinkID; } set { m_AttachmentLinkID = value; } }
		
		public bool	Hidden
		{
			get	{	return m_Hidden;		}
			set	{	m_Hidden = value;		}
		}
		
		public bool	AttachmentContactPhoto
		{
			get { return m_AttachmentContactPhoto;		}
			set { m_AttachmentContactPhoto = value;		}
		}

		public bool	IsEmbedded
		{
			get { return m_bEmbedded;		}
			set { m_bEmbedded = value;		}
		}

		public bool	IsOLEObject
		{
			get { return m_bOLEObject;		}
			set { m_bOLEObject = value;		}
		}
		
		public DateTime	LastModificationTime
		{
			get	{			return m_LastModificationTime;		}
			set	{			m_LastModificationTime = value; }
		}
		
		public string	PathName
		{
			get	{			return m_PathName;		}
			set	{			m_PathName = value;		}
		}

		public int		Position
		{
			get	{			return m_Position;		}
			set	{			m_Position = value;		}
		}

		public int		Type
		{
			get	{			return m_Type;		}
			set	{			m_Type = value;		}
		}

		public string	FileNameLong
		{
			get	{			return m_FileNameLong;		}
			set	{			m_FileNameLong = value;		}
		}

		public string	PathNameLong
		{
			get	{			return m_PathNameLong;		}
			set	{			m_PathNameLong = value;		}
		}
		public string	ContentBase
		{
			get	{			return m_ContentBase;		}
			set	{			m_ContentBase = value;		}
		}
		public string	ContentLocation
		{
			get	{			return m_ContentLocation;		}
			set	{			m_ContentLocation = value;		}
		}
		public string	Extension
		{
			get	{			return m_Extension;		}
			set	{			m_Extension = value;		}
		}
		public byte[]	AdditionalInfo
		{
			get	{			return m_AdditionalInfo;		}
			set	{			m_AdditionalInfo = value;		}
		}

		public DateTime	ExceptionEndTime
		{
			get	{			return m_ExceptionEndTime;		}
			set	{			m_ExceptionEndTime = value;		}
		}

		public DateTime	ExceptionStartTime
		{
			get	{			return m_ExceptionStartTime;		}
			set	{			m_ExceptionStartTime = value;		}
		}

		public long	Flags
		{
			get	{			return m_Flags;		}
			set	{			m_Flags = value;		}
		}
		#endregion Functions

		/// <summary>
		/// Columns are applied in table order, so when two tags write the same field the later
		/// column wins. For example, 3704 and 3707 both set m_FileName.
		/// </summary>
		internal Attachment ( System.Data.DataRow p_attach )
		{
			#region Attachment Constructor
			//--- initialize the variables ---
			this.initialize();

			//--- parse individual column in the attachment ---
			System.Data.DataColumn dataCol;
			string					attachData;
			string[]				attachInfo = null;
			string					strType;
			string					strEncoding;

			// Every column is visited; the column name carries both the property tag and its data
			// type.
			for ( int iCol = 0; iCol < p_attach.Table.Columns.Count; iCol++ )
			{
				dataCol = p_attach.Table.Columns[iCol];
				attachData = dataCol.ColumnName;

				//--- column name, splt into its parts. the column name 
				//--- is in the form of <proptag>,<MAPI data type>

				attachInfo = null;
				strType = null;
				strEncoding = null;

				// DBNull cells are skipped, so the field keeps the value initialize gave it.
				if ( p_attach[attachData] != System.DBNull.Value )
				{
					// Any exception for one column is swallowed by the empty catch, so the
					// remaining columns are still read.
					try
					{
						// A name without a comma yields one part, so reading attachInfo[1] throws
						// and the column is skipped. Names such as "Embedded" therefore must carry
						// a suffix after a comma to be read.
						attachInfo = attachData.Split(',');
						strType = attachInfo[0];
						strEncoding = attachInfo[1];

						// Matching is on exact text, which is why tags containing hex letters are
						// listed in both lower and upper case.
						switch ( strType )
						{
							case "0e20":
							case "0E20":
								// Numeric and date cells arrive as strings; a non-string cell
								// fails the cast and is skipped by the catch.
								this.m_FileSize = int.Parse( (string)p_attach[dataCol] );
								break;

							case "0e21":
							case "0E21":
								this.m_attachmentNo = int.Parse( (string)p_attach[dataCol] );
								break;

							case "3001":
								m_DisplayName = (string)p_attach[dataCol];
								break;

							case "3007":
								this.m_CreationTime = DateTime.Parse( (string)p_attach[dataCol] );
								break;

							case "3008":
								this.m_LastModificationTime = DateTime.Parse( (string)p_attach[dataCol] );
								break;

							// The data type decides both the OLE flag and how the bytes are
							// obtained. 0102 and 000d cells are byte arrays, and only 000d marks
							// an OLE object.
							case "3701":
								if ( strEncoding == "0102" )
								{
									this.IsOLEObject = false;
								}

								if ( strEncoding == "000d" )
								{
									this.IsOLEObject = true;
								}

								if ( strEncoding == "0102" || strEncoding == "000d")
									this.m_Data = (byte[]) p_attach[dataCol];
								
								// String forms of the data are turned into bytes with ASCII, so
								// characters above 127 become '?'. Any other data type leaves
								// m_Data as it was.
								if ( strEncoding == "001f" || strEncoding == "001F" || strEncoding == "001e" || strEncoding == "001E" )
									this.m_Data = System.Text.Encoding.ASCII.GetBytes( (string)p_attach[dataCol] );								
								break;

							case "3703":
								m_Extension = (string)p_attach[dataCol];
								break;

							case "3704":
								this.m_FileName = (string)p_attach[dataCol];
								break;

							case "3705":
								m_Type = int.Parse( (string)p_attach[dataCol] );
								break;

							// Sets the short and long names together, overriding any 3704 value
							// read earlier.
							case "3707":
								this.m_FileName = (string)p_attach[dataCol];
								this.m_FileNameLong = (string)p_attach[dataCol];
								break;

							case "370b":
							case "370B":
								this.m_Position = int.Parse( (string)p_attach[dataCol] );
								break;

							case "370d":
							case "370D":
								this.m_PathNameLong = (string)p_attach[dataCol];
								break;

							case "370e":
							case "370E":
								this.m_MIMEEncoding = (string)p_attach[dataCol];
								break;

							case "370f":
							case "370F":
								this.m_AdditionalInfo = (byte[]) p_attach[dataCol];
								break;

							case "3710":
								this.m_MIMESeq = int.Parse( (string)p_attach[dataCol] );
								break;

							case "3711":
								this.m_ContentBase = (string)p_attach[dataCol];
								break;

							case "3712":
								this.m_ContentID= (string)p_attach[dataCol];
								break;

							case "3713":
								this.m_ContentLocation = (string)p_attach[dataCol];
								break;

							case "3714":
								// Any nonzero number counts as hidden: "0" gives false, while "1"
								// or "2" gives true.
								this.m_Hidden = ( int.Parse( (string)p_attach[dataCol] ) == 0 ? false: true );
								break;

							case "7ffa":
							case "7FFA":
								this.m_AttachmentLinkID = int.Parse( (string)p_attach[dataCol] );
								break;

							case "7ffb":
							case "7FFB":
								this.m_ExceptionStartTime = DateTime.Parse( (string)p_attach[dataCol] );
								break;

							case "7ffc":
							case "7FFC":
								this.m_ExceptionEndTime = DateTime.Parse( (string)p_attach[dataCol] );
								break;

							case "7ffd":
							case "7FFD":
								this.m_Flags = long.Parse( (string)p_attach[dataCol] );
								break;

							case "7fff":
							case "7FFF":
								this.m_AttachmentContactPhoto = ( int.Parse( (string)p_attach[dataCol] ) == 0 ? false : true );
								break;

						case "Embedded":
								// The cell must hold a bool; any other type throws and the column
								// is skipped.
								this.m_bEmbedded = ( ((bool)p_attach[dataCol]) ? true : false );
								break;

						case "EmbeddedMessageType":
								// The cell must already be a boxed int; a string here fails the
								// cast and leaves the type at 0.
								this.m_iEmbeddedMessageType =  (int) p_attach[dataCol];
								break;

						case "EmbeddedMessageObj":
								// The cell object is kept as it is, without a cast.
								this.m_EmbeddedMessage = p_attach[dataCol];
								break;
						
						default:
								break;
						}
					}
					catch (Exception eUnknownProperty ) {}
				}
			}

			//--- now determine hidden/filename/longfilename etc ---
			try
			{
				// After the loop the lower-case 7ffe column is tried first and the upper-case one
				// only if that is absent or null. Either of them overrides a hidden value already
				// set from 3714.
				attachData = "7ffe,000b";
				if ( p_attach.Table.Columns.Contains(attachData) && p_attach[attachData] != System.DBNull.Value )
				{
					this.m_Hidden = ( int.Parse( (string)p_attach[attachData] ) == 0 ? false : true );
				}
				else
				{
					attachData = "7FFE,000B";
					if ( p_attach.Table.Columns.Contains(attachData) && p_attach[attachData] != System.DBNull.Value )
					{
						this.m_Hidden = ( int.Parse( (string)p_attach[attachData] ) == 0 ? false : true );
					}
				}

				
				// The second pass reads the embedded item from this fixed column name.
				attachData = "EmbeddedMessageObj,object";


				// Each case casts the cell to its item type. Any exception in this block, such as
				// a wrong cast, goes to the empty catch below and keeps the names from the first
				// pass.
				switch( m_iEmbeddedMessageType )
				{
					// A mail item takes its trimmed subject as the file name, or "Untitled" when
					// the subject is empty. Only this case also forces the ".msg" extension.
					case Constants.ITEM_MAIL:
					{
						EmailItem emb = (EmailItem) p_attach[attachData];
						if(p_attach.Table.Columns.Contains(attachData))
						{
							if((string.IsNullOrEmpty(emb.Subject))== false)
								this.m_FileName = PSTReaderManager.TrimString(emb.Subject);
							else
								this.m_FileName = "Untitled";
						}
						this.m_Extension = ".msg";
					}
						break;
						
					// The remaining item types set only the file name the same way and keep any
					// extension read from 3703.
					case Constants.ITEM_CONTACT:
					{
						ContactItem cnt = (ContactItem) p_attach[attachData];
						if(p_attach.Table.Columns.Contains(attachData))
						{
							if((string.IsNullOrEmpty(cnt.Subject))== false)
								this.m_FileName = PSTReaderManager.TrimString(cnt.Subject);
							else
								this.m_FileName = "Untitled";
						}
						break;
					}
						
					case Constants.ITEM_APPOINTMENT:
					{
						AppointmentItem appt = (AppointmentItem) p_attach[attachData];
						if(p_attach.Table.Columns.Contains(attachData))
						{
							if((string.IsNullOrEmpty(appt.Subject))== false)
								this.m_FileName = PSTReaderManager.TrimString( appt.Subject);
							else
								this.m_FileName = "Untitled";
						}
						break;
					}
					
					case Constants.ITEM_NOTE:
					{
						NoteItem nt = (NoteItem) p_attach[attachData];
						if(p_attach.Table.Columns.Contains(attachData))
						{
							if((string.IsNullOrEmpty(nt.Subject))== false)
								this.m_FileName = PSTReaderManager.TrimString(nt.Subject);
							else
								this.m_FileName = "Untitled";
						}
						break;
					}
					
					case Constants.ITEM_TASK:
					{
						TaskItem tsk = (TaskItem) p_attach[attachData];
						if(p_attach.Table.Columns.Contains(attachData))
						{
							if((string.IsNullOrEmpty(tsk.Subject))== false)
								this.m_FileName = PSTReaderManager.TrimString(tsk.Subject);
							else
								this.m_FileName = "Untitled";
						}
						break;
					}
					
					case Constants.ITEM_JOURNAL:
					{
						JournalItem journ = (JournalItem) p_attach[attachData];
						if(p_attach.Table.Columns.Contains(attachData))
						{
							if((string.IsNullOrEmpty(journ.Subject))== false)
								this.m_FileName = PSTReaderManager.TrimString(journ.Subject);
							else
								this.m_FileName = "Untitled";
						}
						break;
					}
					
					case Constants.ITEM_DISTLIST:
					{
						DistListItem dl = (DistListItem) p_attach[attachData];
						if(p_attach.Table.Columns.Contains(attachData))
						{
							if((string.IsNullOrEmpty(dl.Subject))== false)
								this.m_FileName = PSTReaderManager.TrimString(dl.Subject);
							else
								this.m_FileName = "Untitled";
						}
						break;
					}
					
					// Other type values, including 0 when no embedded type was read, leave the
					// names untouched.
					default:
						break;
				
				}

			}
			catch ( Exception eHiddenField ) {}
			
			// The display name falls back to the file name. For example, with no 3001 column and a
			// 3704 value of "report.pdf", DisplayName becomes "report.pdf". When both are empty,
			// DisplayName stays as it was.
			if((string.IsNullOrEmpty(m_DisplayName))  && (string.IsNullOrEmpty(m_FileName)) == false)
				m_DisplayName = m_FileName;
			#endregion Attachment Constructor
		}

		//--- initialize the parameters in the attachment class ---
		private void initialize()
		{
			#region initialize
			// Gives every field a known start value before the column loop overwrites some of
			// them; it matches the field initializers except for the exception times.
			this.m_bEmbedded = false;
			this.m_EmbeddedMessage = null;
			this.m_FileSize = 0;
			this.m_Position = 0;
			this.m_Type = 0;
			this.m_attachmentNo = 0;
			this.m_MIMESeq = 0;
			this.m_AttachmentLinkID = 0;
			this.m_Flags = 0;
			this.m_Hidden = false;
			this.m_AttachmentContactPhoto = false;
			this.m_bOLEObject = false;
			this.m_Data = null;
			this.m_AdditionalInfo = null;
			this.m_DisplayName = null;
			this.m_FileName = null;
			this.m_FileNameLong = null;
			this.m_MIMEEncoding = null;
			this.m_PathName = null;
			this.m_PathNameLong = null;
			this.m_ContentID = null;
			this.m_ContentBase = null;
			this.m_ContentLocation = null;
			this.m_Extension = null;
			this.m_CreationTime = DateTime.MinValue;
			this.m_LastModificationTime = DateTime.MinValue;
			// Unlike the MinValue in the field initializers, unread exception times are set to 1
			// Jan 4500 here.
			this.m_ExceptionEndTime = new DateTime( 4500, 1, 1 );
			this.m_ExceptionStartTime = new DateTime( 4500, 1, 1 );
			#endregion initialize
		}

	}
}
