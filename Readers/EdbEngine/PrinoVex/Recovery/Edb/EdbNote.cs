/*
 * Turns one sticky-note row of a mailbox database message table, handed over as a dictionary from
 * column name to value list, into a NoteItem and a row in a per-folder DataTable. Three parsers
 * cover different table layouts. SetMessageTableFields and SetMessageTableFields_2010 switch on
 * tagged column names. SetMessageTableFields_2013 reads named columns and first unpacks
 * PropertyBlob and OffPagePropertyBlob through SetProperties_2013. Each parser starts a fresh
 * m_oNoteItem; m_messageID is read but not set here, so it should be assigned before parsing, and
 * AddItemToGlobalHash reads the properties a parser has filled.
 */
using  System;
using  System.Collections.Generic;
using  System.Linq;
using  System.Text;

namespace  PrinoVex.Recovery.Edb
{
public class EdbNote
{
/// <summary>
/// Supplies the hex, LZFu, LZ77 and record helpers, the mailbox table and the folder-to-DataTable
/// map; the body decoders, SetProperties_2013 and AddItemToGlobalHash all dereference it, so it
/// must not be null.
/// </summary>
private  EdbEngine.ApplicationVariables m_appVariables;

/// <summary>
/// Holds the result of the last parser call; each parser replaces it with a new sticky-note item
/// before reading any column, so nothing carries over between calls.
/// </summary>
public  TORTEZA.SysMessagingItems.NoteItem m_oNoteItem;
internal  EdbEngine.EdbMessageOffset m_edbMessageOffset;
/// <summary>
/// Goes into every AttachmentOffset and, in the 2013 parser, into the NoteID, so the caller must
/// set it before parsing.
/// </summary>
internal  String m_messageID;
//for msg 2013
internal  System.Collections.ArrayList m_attachOffsetList;

internal  static  System.Collections.Hashtable f_hshNoteMap = new System.Collections.Hashtable();
public EdbAttachment[] objNoteAttachment;

//variables defined
private string m_strFolderId;
private  Int32 m_iColor;
private  string m_mailBoxID;
private  string m_strCategories;
private  string m_strNoteId;
private string m_strFrom;
private  string m_strSubject;
private bool m_boolHasAttachment;
private  string m_strDate;
private  string m_strBody;
private  string m_strType;
private EdbRecipient[] m_objTo;
private  string m_strRTFBody;
private  EdbRecipient[] m_objCC;
private  EdbRecipient[] m_objBCC;


public EdbNote(EdbEngine.ApplicationVariables p_appVariables)
{
//save the application variables
m_appVariables = p_appVariables;
}


/// <summary>
/// The str* and boolHasAttachment properties are what SetDatatableValues copies into the folder
/// grid; the first two parsers set them, while the 2013 parser writes only to m_oNoteItem.
/// </summary>
public string strFolderId
{
get 
{
return m_strFolderId;
}
internal set
{
m_strFolderId = value;
}
}

public Int32 Color
{
get 
{
return m_iColor;
}
internal set
{
m_iColor = value;
}
}

public string strMailBoxID
{
get
{
return m_mailBoxID;
}
internal set
{
m_mailBoxID = value;
}
}

public string Categories
{
get 
{
return m_strCategories;
}
internal set
{
m_strCategories = value;
}
}
public string strNoteId
{
get 
{
return m_strNoteId;
}
internal set
{
m_strNoteId = value;
}
}
public string strFrom
{
get
{
return m_strFrom;
}
internal set
{
m_strFrom = value;
}
}

public string strSubject
{
get
{
return m_strSubject;
}
set
{
m_strSubject = value;
}
}

public bool boolHasAttachment
{
get 
{
return m_boolHasAttachment;
}
internal set
{
m_boolHasAttachment = value;
}
}

public string strDate
{
get 
{
return m_strDate;
}
internal set
{
m_strDate = value;
}
}

public string strBody
{
get 
{
return m_strBody;
}
internal set
{
m_strBody = value;
}
}

public string strType
{
get 
{
return m_strType;
}
internal set
{
m_strType = value;
}
}

/// <summary>
/// The parsers shown do not fill this; recipients go only into m_oNoteItem, as the To, CC and BCC
/// strings.
/// </summary>
public EdbRecipient[] To
{
get
{
return m_objTo;
}
internal set
{
m_objTo = value;
}
}
public string strRTFBody
{
get 
{
return m_strRTFBody;
}
internal set
{
m_strRTFBody = value;
}
}


public EdbRecipient[] CC
{
get 
{
return m_objCC;
}
internal set
{
m_objCC = value;
}
}

public EdbRecipient[] BCC
{
get 
{
return m_objBCC;
}
internal set
{
m_objBCC = value;
}
}

/// <summary>
/// Walks every column of the row, using only the first element of each value list, and maps tagged
/// column names onto m_oNoteItem and the string properties. Each column has its own try, so a bad
/// value is logged and the next column is still read. The result is true unless something outside
/// those per-column blocks throws.
/// </summary>
internal bool SetMessageTableFields(ref System.Collections.Generic.Dictionary<string, System.Collections.ArrayList> p_dictColVal,ref string p_strTableName)
{
bool	bRetVal	=	false;
try
{
m_oNoteItem = new TORTEZA.SysMessagingItems.NoteItem();
m_oNoteItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_STICKYNOTE;

//updating notes table
foreach (string strKey in p_dictColVal.Keys)
{
System.Collections.ArrayList objVal = p_dictColVal[strKey];

try
{
// An empty value list throws on objVal[0]; the per-column catch logs it and moves on.
if (objVal != null && objVal[0] != null)
{
switch (strKey)
{
// Three color columns feed the same property, so when more than one is present the one enumerated
// last wins. A non-numeric value makes int.Parse throw, and the color stays as it was.
case "L8213":
//note lable color
m_oNoteItem.Color	=	int.Parse(objVal[0].ToString());
break;
case "L8223":
//note lable color in exchange 2007
m_oNoteItem.Color	=	int.Parse(objVal[0].ToString());
break;
case "L8228":
//note lable color in exchange 2007
m_oNoteItem.Color	=	int.Parse(objVal[0].ToString());
break;
case "S42":
m_oNoteItem.SenderEmailAddress	=	objVal[0].ToString();
break;
// Se1d and S70 both set the subject; the column enumerated later overwrites the earlier one.
case "Se1d":
m_oNoteItem.Subject	=	objVal[0].ToString();
strSubject			=	objVal[0].ToString();
break;

case "S70":
m_oNoteItem.Subject	=	objVal[0].ToString();
strSubject			=	objVal[0].ToString();
break;
case "Q6748":
strFolderId				=	objVal[0].ToString();
break;
case "N67b0":
strNoteId				=	objVal[0].ToString();
break;
case "Be1b":
// A fixed bit column reads as "true", a tagged one as "True".
if (objVal[0].ToString().ToLower() == "true")
{
boolHasAttachment	=	true;
}
else
{
boolHasAttachment	=	false;
}
break;
case "N1013":
//for body
try
{
if (objVal[0] != null)
{
byte[] btBody	=	null;
// GetType().ToString() of a byte array is "System.Byte[]", so raw column bytes are used as they
// are; anything else is taken as hex text and converted by the helper.
if (objVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
{	
btBody = (byte[])objVal[0];
}
else
{
btBody = m_appVariables.m_objHelper.HexStringToByteArray(objVal[0].ToString());
}

System.Text.Encoding	bytToStr	=	System.Text.Encoding.UTF8;
// The body is decoded as UTF-8.
strBody									=	bytToStr.GetString(btBody);
// This body and the ASCII one from S1000 share strBody and HTMLBody, so whichever key is
// enumerated later wins. A non-empty result also skips the N1009 RTF fallback below.
m_oNoteItem.HTMLBody					=	strBody;
}
}
catch (Exception ex)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
}

break;
case "MS80db":
m_oNoteItem.Categories		=	objVal[0].ToString();
break;
case "MS8008":
m_oNoteItem.Categories		=	objVal[0].ToString();
break;
case "MS8025":
m_oNoteItem.Categories		=	objVal[0].ToString();
break;
case "S1000":
if (objVal[0] == null)
{
continue;
}
byte[] bteBody	=	null;
if (objVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
{	
bteBody = (byte[])objVal[0];
}
else
{
bteBody = m_appVariables.m_objHelper.HexStringToByteArray(objVal[0].ToString());
}

// ASCIIEncoding turns each byte above 0x7F into '?', unlike the UTF-8 decoding used for N1013.
System.Text.ASCIIEncoding	bytsToStr	=	new System.Text.ASCIIEncoding();
strBody									=	bytsToStr.GetString(bteBody);
m_oNoteItem.HTMLBody					=	strBody;
break;
case "T39":
try
{
// The column holds a FILETIME, counted in 100-nanosecond ticks, and FromFileTime converts it to
// local time. For example, 864000000000 ticks is exactly one day after the FILETIME epoch.
// Negative values throw and are only logged.
long lngTime				=	System.Convert.ToInt64(objVal[0].ToString());
System.DateTime dttime		=	DateTime.FromFileTime(lngTime);
// strDate is culture-formatted text for the grid, while CreationTime keeps the DateTime itself.
strDate						=	dttime.ToString();
m_oNoteItem.CreationTime	=	dttime;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
}
break;

case "S1a":
strType					=	objVal[0].ToString();
m_oNoteItem.MessageClass	=	objVal[0].ToString();
break;

case "N67b4":
try
{
string		strRecipientList		=	objVal[0].ToString();
string		strNoteTo				=	null;
string		strNoteCC				=	null;
string		strNoteBCC				=	null;

string strAllData = null;

strAllData = objVal[0].ToString();

// GetRecepients parses the combined recipient data and fills the three ref strings.
EdbRecipient.GetRecepients(strAllData,ref strNoteTo,ref strNoteCC, ref strNoteBCC,m_appVariables);
m_oNoteItem.To	=	strNoteTo;
m_oNoteItem.CC	=	strNoteCC;
m_oNoteItem.BCC	=	strNoteBCC;

strAllData		=	null;
strNoteTo		=	null;
strNoteCC		=	null;
strNoteBCC		=	null;


}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
}

break;
case "N67b3":
System.Collections.ArrayList	arrAttachId	=	null;
string[]		AttachId	=	null;
TORTEZA.SysMessagingItems.Attachment		oAttachment	=	null;
try
{
// The attachment lists are rebuilt only when GetAttachmentIds returns true and gives a non-null id
// array.
arrAttachId	=	p_dictColVal["N67b3"];
if (arrAttachId[0] != null)
{
string			strAttachIds		=	arrAttachId[0].ToString();
AttachId							=	null;
if (EdbAttachment.GetAttachmentIds(strAttachIds,out AttachId) == true)
{
//fetch and store all the attachments
if (AttachId != null)
{
// Both lists are recreated here and added to together, so entry n of m_attachOffsetList describes
// entry n of Attachments, and both hold only this note's attachments.
m_oNoteItem.Attachments = new System.Collections.ArrayList();
m_attachOffsetList = new System.Collections.ArrayList();
for (int iCount=0;iCount < AttachId.Length; iCount++)
{
oAttachment = null;
// Each id is fetched from the table named by p_strTableName; a null result is logged and skipped.
EdbAttachment.GetAttachment(AttachId[iCount],false,p_strTableName,out oAttachment,m_appVariables);

if (oAttachment != null)
{
bool bCheck = false;
// An attachment with no data, no name, no extension, zero size and no embedded flag is treated as
// empty and dropped; any one of those being present keeps it.
if (oAttachment.AsArray == null
&& string.IsNullOrEmpty(oAttachment.FileName)
&& string.IsNullOrEmpty(oAttachment.Extension)
&& oAttachment.FileSize == 0
&& oAttachment.IsEmbeded == false)
{
bCheck = true;
}
if (!bCheck)
{
// Only the last AttachmentID slot is filled, with the attachment's table id. The matching
// AttachmentOffset records the table, the id, m_messageID and the file name.
oAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", AttachId[iCount]);
m_oNoteItem.Attachments.Add(oAttachment);
EdbEngine.AttachmentOffset oAttachOffset = new EdbEngine.AttachmentOffset(p_strTableName, AttachId[iCount], m_messageID, oAttachment.FileName);
m_attachOffsetList.Add(oAttachOffset);
}
}
else
{
EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
}
}
}
}
}
}
catch (Exception e)
{
}
break;
default: break;

}
}
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}
}

// Runs only when neither N1013 nor S1000 produced non-empty text; then the N1009 column is
// decompressed as LZFu RTF. An absent key leaves the body empty. A present key with an empty list
// throws here, outside the per-column catches, and makes the method return false.
if (strBody == null || strBody == "")
{
System.Collections.ArrayList bodyCol	=	null;
if (p_dictColVal.ContainsKey("N1009"))
{
bodyCol	=	p_dictColVal["N1009"];
if (bodyCol[0] != null)
{
try
{
byte[]	bytTemp	=	null;						

if (bodyCol[0] != null)
{
if (bodyCol[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
{	
bytTemp = (byte[])bodyCol[0];
}
else
{
bytTemp = m_appVariables.m_objHelper.HexStringToByteArray(bodyCol[0].ToString());
}

string	strRTFBody	=	null;
// LzfuDecoderVersion2 returns true with the decompressed RTF text, and only then is RTFBody set.
// The local strRTFBody shadows the property of the same name, so the property itself is not
// filled.
if (bytTemp != null && m_appVariables.m_objHelper.LzfuDecoderVersion2(bytTemp, out strRTFBody))
{
m_oNoteItem.RTFBody = strRTFBody;
strRTFBody					=	null;


}
}
}
catch (Exception e)
{

}

}
}

}
bRetVal	=	true;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}

return bRetVal;
}

/// <summary>
/// Does the same column walk as SetMessageTableFields for a later table layout. The three color
/// columns are not read here, and categories come only from MS8003. Body, date, recipient,
/// attachment and N1009 fallback handling match the earlier method step for step.
/// </summary>
internal bool SetMessageTableFields_2010(ref System.Collections.Generic.Dictionary<string, System.Collections.ArrayList> p_dictColVal,ref string p_strTableName)
{
bool	bRetVal	=	false;
try
{
m_oNoteItem = new TORTEZA.SysMessagingItems.NoteItem();
m_oNoteItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_STICKYNOTE;

//updating note table
foreach (string strKey in p_dictColVal.Keys)
{
System.Collections.ArrayList objVal = p_dictColVal[strKey];

try
{

if (objVal != null && objVal[0] != null)
{
switch (strKey)
{
case "S42":
m_oNoteItem.SenderEmailAddress	=	objVal[0].ToString();
break;
case "Se1d":
m_oNoteItem.Subject	=	objVal[0].ToString();
strSubject			=	objVal[0].ToString();
break;

case "S70":
m_oNoteItem.Subject	=	objVal[0].ToString();
strSubject			=	objVal[0].ToString();
break;
case "Q6748":
strFolderId				=	objVal[0].ToString();
break;
case "MS8003":
m_oNoteItem.Categories		=	objVal[0].ToString();
break;
case "N67b0":
strNoteId				=	objVal[0].ToString();
break;
case "Be1b":
if (objVal[0].ToString().ToLower() == "true")
{
boolHasAttachment	=	true;
}
else
{
boolHasAttachment	=	false;
}
break;
case "N1013":
//for body
System.Text.Encoding	bytToStr	=	null;		
try
{
if (objVal[0] != null)
{
byte[] btBody	=	null;
if (objVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
{	
btBody = (byte[])objVal[0];
}
else
{
btBody = m_appVariables.m_objHelper.HexStringToByteArray(objVal[0].ToString());
}

bytToStr		=	System.Text.Encoding.UTF8;
strBody			=	bytToStr.GetString(btBody);
m_oNoteItem.HTMLBody					=	strBody;

}
}
catch (Exception ex)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
}		
finally
{
bytToStr		=	null;
}

break;
case "S1000":
if (objVal[0] == null)
{
continue;
}
byte[] bteBody	=	null;
if (objVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
{	
bteBody = (byte[])objVal[0];
}
else
{
bteBody = m_appVariables.m_objHelper.HexStringToByteArray(objVal[0].ToString());
}

System.Text.ASCIIEncoding	bytsToStr	=	new System.Text.ASCIIEncoding();
strBody									=	bytsToStr.GetString(bteBody);
m_oNoteItem.HTMLBody					=	strBody;
break;
case "T39":
try
{
long lngTime				=	System.Convert.ToInt64(objVal[0].ToString());
System.DateTime dttime		=	DateTime.FromFileTime(lngTime);
strDate						=	dttime.ToString();
m_oNoteItem.CreationTime	=	dttime;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
}
break;


case "S1a":
strType					=	objVal[0].ToString();
m_oNoteItem.MessageClass	=	objVal[0].ToString();
break;

case "N67b4":
try
{
string		strNoteTo				=	null;
string		strNoteCC				=	null;
string		strNoteBCC				=	null;
string		strAllData				=	null;

strAllData								=	objVal[0].ToString();
EdbRecipient.GetRecepients(strAllData,ref strNoteTo,ref strNoteCC, ref strNoteBCC,m_appVariables);
m_oNoteItem.To	=	strNoteTo;
m_oNoteItem.CC	=	strNoteCC;
m_oNoteItem.BCC	=	strNoteBCC;

strAllData		=	null;
strNoteTo		=	null;
strNoteCC		=	null;
strNoteBCC		=	null;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
}

break;
case "N67b3":
System.Collections.ArrayList	arrAttachId	=	null;
string[]		AttachId	=	null;
TORTEZA.SysMessagingItems.Attachment		oAttachment	=	null;
try
{
arrAttachId	=	p_dictColVal["N67b3"];
if (arrAttachId[0] != null)
{
string			strAttachIds		=	arrAttachId[0].ToString();
AttachId							=	null;
if (EdbAttachment.GetAttachmentIds(strAttachIds,out AttachId) == true)
{
//fetch and store all the attachments
if (AttachId != null)
{
m_oNoteItem.Attachments = new System.Collections.ArrayList();
m_attachOffsetList = new System.Collections.ArrayList();
for (int iCount=0;iCount < AttachId.Length; iCount++)
{
oAttachment = null;
EdbAttachment.GetAttachment(AttachId[iCount],false,p_strTableName,out oAttachment,m_appVariables);

if (oAttachment != null)
{
bool bCheck = false;
if (oAttachment.AsArray == null
&& string.IsNullOrEmpty(oAttachment.FileName)
&& string.IsNullOrEmpty(oAttachment.Extension)
&& oAttachment.FileSize == 0
&& oAttachment.IsEmbeded == false)
{
bCheck = true;
}
if (!bCheck)
{
oAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", AttachId[iCount]);
m_oNoteItem.Attachments.Add(oAttachment);
EdbEngine.AttachmentOffset oAttachOffset = new EdbEngine.AttachmentOffset(p_strTableName, AttachId[iCount], m_messageID, oAttachment.FileName);
m_attachOffsetList.Add(oAttachOffset);
}
}
else
{
EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
}
}
}
}
}
}
catch (Exception e)
{
}
break;
default: break;

}
}
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}
}

if (strBody == null || strBody == "")
{
System.Collections.ArrayList bodyCol	=	null;
if (p_dictColVal.ContainsKey("N1009"))
{
bodyCol	=	p_dictColVal["N1009"];
if (bodyCol[0] != null)
{
try
{
byte[]	bytTemp	=	null;

if (bodyCol[0] != null)
{
if (bodyCol[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
{	
bytTemp = (byte[])bodyCol[0];
}
else
{
bytTemp = m_appVariables.m_objHelper.HexStringToByteArray(bodyCol[0].ToString());
}

string	strRTFBody	=	null;
if (bytTemp != null && m_appVariables.m_objHelper.LzfuDecoderVersion2(bytTemp, out strRTFBody))
{
m_oNoteItem.RTFBody = strRTFBody;
}
}
}
catch (Exception e)
{

}

}
}
}

bRetVal	=	true;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}

return bRetVal;	
}

/// <summary>
/// Reads the named-column layout. CodePage and BodyType are looked up with the dictionary indexer,
/// which throws on a missing key, so both columns must be present or the outer catch returns false.
/// The blobs are parsed before the column loop, so the codepage they carry is known when the body
/// is decoded and date columns can overwrite dates taken from the blobs.
/// </summary>
internal bool SetMessageTableFields_2013(ref System.Collections.Generic.Dictionary<string, System.Collections.ArrayList> p_dictColVal, ref string p_strTableName, string p_strMailBoxID)
{
bool bRetVal = false;
TORTEZA.SysMessagingItems.NoteID oNoteId = new TORTEZA.SysMessagingItems.NoteID();
TORTEZA.SysMessagingItems.FolderID oFolderID = new TORTEZA.SysMessagingItems.FolderID();

// These are the fallbacks when the columns can't be read. iCodepageID is the table's codepage;
// iCodepageIDEx is the one used to decode the body, which the PropertyBlob can replace.
int iCodepageID = 1252;
int iCodepageIDEx = 1252;
int iBodyType = 3;
byte[] btBlob = null;
try
{
m_oNoteItem = new TORTEZA.SysMessagingItems.NoteItem();
m_oNoteItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_STICKYNOTE;

System.Collections.ArrayList objVal = null;
if (p_dictColVal["CodePage"] != null)
{
objVal = p_dictColVal["CodePage"];
try { iCodepageID = Convert.ToInt32(objVal[0].ToString()); } catch (Exception) { iCodepageID = 1252; }
m_oNoteItem.InternetCodepage = iCodepageID;
iCodepageIDEx = iCodepageID;
}

objVal = p_dictColVal["BodyType"];
if (objVal != null)
{
try
{
iBodyType = Convert.ToInt32(objVal[0].ToString());
// Values above 3 are clamped, so 5 becomes 3; zero or negative values are kept and later fall to
// the HTMLBody default, just as 3 does.
if (iBodyType > 3)
{
iBodyType = 3;
}
}
catch (Exception) { iBodyType = 3; }
m_oNoteItem.BodyFormat = iBodyType;
}

//code to read PropertyBlob
if (p_dictColVal.ContainsKey("PropertyBlob"))
{
objVal = p_dictColVal["PropertyBlob"];
if (objVal[0] != null)
{
// ToString on a byte array yields its type name, so this test tells raw bytes from hex text the
// same way the GetType checks do elsewhere.
if (objVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
{
btBlob = (byte[])objVal[0];
}
else
{
btBlob = m_appVariables.m_objHelper.HexStringToByteArray(objVal[0].ToString());
}
}

if (btBlob != null)
{
// The out value becomes the body codepage. It starts as the note's InternetCodepage and changes
// only if the blob has the codepage entry.
SetProperties_2013(btBlob, p_strMailBoxID, out iCodepageIDEx);
}
}

if (p_dictColVal.ContainsKey("OffPagePropertyBlob"))
{
objVal = p_dictColVal["OffPagePropertyBlob"];
if (objVal[0] != null)
{
if (objVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
{
btBlob = (byte[])objVal[0];
}
else
{
btBlob = m_appVariables.m_objHelper.HexStringToByteArray(objVal[0].ToString());
}
}

int iTempCodepage = 0;
if (btBlob != null)
{
// The off-page blob can still update m_oNoteItem, but the codepage it reports is discarded, so
// body decoding keeps the PropertyBlob's value.
SetProperties_2013(btBlob, p_strMailBoxID, out iTempCodepage);
}
}

//updating note table
foreach (string strKey in p_dictColVal.Keys)
{
objVal = p_dictColVal[strKey];

try
{

if (objVal != null && objVal.Count > 0)
{
// Columns whose text is empty or "NULL" in any case are skipped, so they never overwrite values
// set from the blobs.
if (objVal[0] != null && objVal[0].ToString().ToUpper() != "NULL" && !string.IsNullOrEmpty(objVal[0].ToString()))
{
switch (strKey)
{
case "DateCreated":
// DateTime.Parse uses the current culture, and an unparseable date is caught and logged per
// column. These cases run after the blobs, so a present column replaces a SentOn or ReceivedTime
// taken from a blob.
m_oNoteItem.CreationTime = System.DateTime.Parse(objVal[0].ToString());
break;
case "DateSent":
m_oNoteItem.SentOn = System.DateTime.Parse(objVal[0].ToString());
break;
case "DateReceived":
m_oNoteItem.ReceivedTime = System.DateTime.Parse(objVal[0].ToString());
break;
case "IsRead":
{
// Only the text "true", in any case, marks the note read; anything else leaves it unread.
if (objVal[0].ToString().ToLower().Equals("true"))
m_oNoteItem.UnRead = false;
else
m_oNoteItem.UnRead = true;
} break;
case "Size":
m_oNoteItem.Size = int.Parse(objVal[0].ToString());
break;

case "Importance":
{
try
{
m_oNoteItem.Importance = int.Parse(objVal[0].ToString());
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
}
}
break;
case "Sensitivity":
{
try
{
m_oNoteItem.Sensitivity = int.Parse(objVal[0].ToString());

}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
}
}
break;
case "MessageId":
// The column value is ignored; the id comes from m_messageID.
oNoteId.strNoteID = m_messageID;
break;
case "FolderId":
// oNoteId reaches the note only after the loop, so the FolderID is attached whatever the key
// order.
oFolderID.m_strFolderID = objVal[0].ToString();
oNoteId.m_objFolderID = oFolderID;
break;
case "Content":
// Both columns run the same decoding, and if both are present the one enumerated later wins.
// strTaskBody stays empty when the bytes are null, so an empty body is still written.
case "NativeBody":
string strTaskBody = "";

byte[] btBodyData = null;
if (objVal[0] == null)
{
continue;
}
if (objVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
{
btBodyData = (byte[])objVal[0];
}
else
{
btBodyData = m_appVariables.m_objHelper.HexStringToByteArray(objVal[0].ToString());
}

if (null != btBodyData)
{
// There are three body encodings: LZFu compressed RTF, LZ77 with a 0x18 first byte (output decoded
// in the note's codepage), or raw bytes in the note's codepage.
if (m_appVariables.m_objHelper.isLzfuDecoderVersion2Data(btBodyData) == true)
{
m_appVariables.m_objHelper.LzfuDecoderVersion2(btBodyData, iCodepageIDEx, out strTaskBody);
}
else
{
// compressed body is stored with first byte LZ77 version (0x18)
if (btBodyData[0] == '\x18')
{
byte[] btDecompressed = null;
m_appVariables.m_objHelper.DecompressWin2k3(ref btBodyData, out btDecompressed);
if (btDecompressed != null)
{
// Encoding.GetEncoding throws for a codepage the runtime does not support; the per-column catch
// handles that and the body stays unset.
strTaskBody = System.Text.Encoding.GetEncoding(iCodepageIDEx).GetString(btDecompressed);
}
}
else
{
System.Text.Encoding objEncoding = System.Text.Encoding.GetEncoding(iCodepageIDEx);
if (objEncoding != null)
{
strTaskBody = objEncoding.GetString(btBodyData);
}
}

}
}
// BodyFormat picks the slot: 1 gives plain Body, 2 gives RTFBody, anything else gives HTMLBody.
// With the default of 3 the text therefore lands in HTMLBody.
switch (m_oNoteItem.BodyFormat)
{
case 1: m_oNoteItem.Body = strTaskBody; break;
case 2: m_oNoteItem.RTFBody = strTaskBody; break;
default: m_oNoteItem.HTMLBody = strTaskBody; break;
}

break;

case "RecipientList":
try
{
string strNoteTo = null;
string strNoteCC = null;
string strNoteBCC = null;
string strRecipientList = null;

strRecipientList = objVal[0].ToString();

EdbRecipient.GetRecepients(strRecipientList, ref strNoteTo, ref strNoteCC, ref strNoteBCC, m_appVariables);
m_oNoteItem.To = strNoteTo;
m_oNoteItem.CC = strNoteCC;
m_oNoteItem.BCC = strNoteBCC;

strRecipientList = null;
strNoteTo = null;
strNoteCC = null;
strNoteBCC = null;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Info(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Info(e.StackTrace);
}
break;

default: break;
}
}
}
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}
}

// This is set even when no MessageId or FolderId column was seen; oNoteId then keeps its
// constructor defaults.
m_oNoteItem.Note_ID = oNoteId;
bRetVal = true;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}
return bRetVal;
}

/// <summary>
/// Parses a property blob. After a 6-byte header comes a 16-bit entry count, then 8-byte entries
/// made of two 16-bit fields and a 32-bit value or offset, all read little-endian. The first field
/// chooses how the value is read. The second, optionally remapped through the mailbox's
/// m_extendedPropertyNameMapping, chooses which NoteItem member receives it. Its effect is only
/// through m_oNoteItem and the out codepage.
/// </summary>
internal bool SetProperties_2013(byte[] p_btData, string p_strMailboxId,out int p_PidTagInternetCodepage)
{
bool bRetVal = false;
System.IO.MemoryStream oMemStream = new System.IO.MemoryStream(p_btData);
System.IO.BinaryReader oBinaryReader = new System.IO.BinaryReader(oMemStream);
ushort usCount = 0;
UInt32 uiStart = 0;
ushort usPropType = 0;

ushort usPropID = 0;
UInt32 uiData = 0;

UInt64 ulTempValue;
DateTime dtTempValue = DateTime.MinValue;
string strValue = "";

ushort usCurrentPosition = 0;

// Assigned first so the out parameter has a value on every exit, including an unknown mailbox or
// an exception; m_oNoteItem must already exist.
p_PidTagInternetCodepage = m_oNoteItem.InternetCodepage;

try
{
// An unknown mailbox id skips parsing entirely.
EdbMailbox mailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
if (mailbox != null)
{

oMemStream.Position += 6;
usCount = oBinaryReader.ReadUInt16();

// Stops after the declared count or when fewer than 8 bytes remain for another entry. For example,
// a 28-byte blob declaring 3 entries yields 2, because only 4 bytes remain after the second.
while (usCount > 0 && oBinaryReader.BaseStream.Length - oBinaryReader.BaseStream.Position >= 8)
{
// Client data
//start 
//idPropretyId         - Id used to describe the value being stored.
//idValueType          - Identifies the type of the value.
//idStart              - The offset from the start of the block of data to where the value is actually stored.
//End
usPropID = oBinaryReader.ReadUInt16();
usPropType = oBinaryReader.ReadUInt16();
uiStart = oBinaryReader.ReadUInt32();

if (usPropID == 6168 || usPropID == 2056)
{
// For these two kinds the 32-bit field is the value itself, not an offset; the codepage, color,
// size and position cases read it from uiData.
uiData = uiStart;
}
else if (usPropID == 14392)
{
// The value lives elsewhere in the blob, so the entry-table position is saved and the 8-byte
// FILETIME is read one byte past the offset. The position is then restored so the next entry
// header is read from the right place.
usCurrentPosition = (ushort)oBinaryReader.BaseStream.Position;
dtTempValue = DateTime.MinValue;
oBinaryReader.BaseStream.Position = uiStart + 1;
if (oBinaryReader.BaseStream.Length - oBinaryReader.BaseStream.Position >= 8)
{
//The number of 100-nanosecond units since January 1, 1601
ulTempValue = oBinaryReader.ReadUInt64(); //value 8 bytes, after the usPropType
try
{
dtTempValue = DateTime.FromFileTime((long)ulTempValue);
}
catch (Exception) { }
}
oBinaryReader.BaseStream.Position = usCurrentPosition;
}
else if (usPropID == 51400)
{
// These helpers take the byte array and not the reader, so the reader's position in the entry
// table is unaffected.
m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, uiStart, out strValue);
}
else if (usPropID == 18504)
{
m_appVariables.m_objHelper.ReadRecord(p_btData, uiStart, m_oNoteItem.InternetCodepage, out strValue);
}
else if (usPropID == 20560)
{
m_appVariables.m_objHelper.ReadRecord(p_btData, uiStart, m_oNoteItem.InternetCodepage, out strValue);
}
else if (usPropID == 12336)
{
usCurrentPosition = (ushort)oBinaryReader.BaseStream.Position;
uiData = 0;
oBinaryReader.BaseStream.Position = uiStart + 1;
oBinaryReader.ReadDouble();
oBinaryReader.BaseStream.Position = usCurrentPosition;
}

// uiData, dtTempValue and strValue are not reset per entry, so each case below relies on the
// entry's first field having selected the matching read.
string strPropName;
// The mapping is keyed by the decimal text of the second field, and a non-empty numeric mapped
// value replaces it; a mapping to "35584", for example, routes the entry to Color. Non-numeric
// text is ignored by the catch.
if (mailbox.m_extendedPropertyNameMapping != null && mailbox.m_extendedPropertyNameMapping.ContainsKey(usPropType.ToString()) == true)
{
try
{
strPropName = mailbox.m_extendedPropertyNameMapping[usPropType.ToString()] as string;
if (!string.IsNullOrEmpty(strPropName))
{
usPropType = Convert.ToUInt16(strPropName);
}
}
catch (Exception) { }
}

switch (usPropType)
{
case 55:
m_appVariables.m_objHelper.ReadRecord(p_btData, uiStart, System.Text.Encoding.UTF8.CodePage, out strValue);
m_oNoteItem.Subject = strValue;
break;
case 56:
break;
case 57:
// Blob dates fill SentOn and ReceivedTime only while they are still unset, and the 2013 column
// loop runs later and overwrites them when date columns exist.
if (m_oNoteItem.SentOn == DateTime.MinValue)
{
m_oNoteItem.SentOn = dtTempValue;
}
break;
case 3590:
if (m_oNoteItem.ReceivedTime == DateTime.MinValue)
{
m_oNoteItem.ReceivedTime = dtTempValue;
}
break;
case 16350:
// Writes both the out value and the note; this is how the PropertyBlob's codepage reaches body
// decoding.
p_PidTagInternetCodepage = (int)uiData;
m_oNoteItem.InternetCodepage = p_PidTagInternetCodepage;
break;
case 3613:
// Fills the subject only if none has been set yet, while case 55 overwrites unconditionally; both
// read the value as UTF-8.
if (string.IsNullOrEmpty(m_oNoteItem.Subject))
{
m_appVariables.m_objHelper.ReadRecord(p_btData, uiStart, System.Text.Encoding.UTF8.CodePage, out strValue);
m_oNoteItem.Subject = strValue;
}
break;
case 35584:
m_oNoteItem.Color = (int)uiData;
break;
case 35586:
m_oNoteItem.Width = (int)uiData;
break;
case 35587:
m_oNoteItem.Height = (int)uiData;
break;
case 35588:
m_oNoteItem.Left = (int)uiData;
break;
case 35589:
m_oNoteItem.Top = (int)uiData;
break;
case 35585:
break;
default: break;
}
usCount--;
}
}
}
catch (Exception ex)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
}
return bRetVal;
}

/// <summary>
/// Creates the eight text columns of a folder grid, whose names must match those SetDatatableValues
/// writes. "Posted on" is never written there, so it stays DBNull.
/// </summary>
private bool InitializeDatatable(ref System.Data.DataTable p_dtabFolderItems)
{
bool bRetVal = false;
try
{
p_dtabFolderItems.Columns.Add("Id");
p_dtabFolderItems.Columns.Add("Has Attachment");
p_dtabFolderItems.Columns.Add("From");
p_dtabFolderItems.Columns.Add("Subject");
p_dtabFolderItems.Columns.Add("Date");
p_dtabFolderItems.Columns.Add("Type");
p_dtabFolderItems.Columns.Add("FolderID");
p_dtabFolderItems.Columns.Add("Posted on");
bRetVal		=	true;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}
return bRetVal;
}

/// <summary>
/// Builds one row from the string properties and appends it, storing boolHasAttachment as "True" or
/// "False".
/// </summary>
private bool SetDatatableValues(ref System.Data.DataTable p_dtabFolderItems)
{
bool bRetVal = false;

try
{
System.Data.DataRow odrDataRow = p_dtabFolderItems.NewRow();
odrDataRow["Id"]					=	strNoteId;
odrDataRow["From"]						=	strFrom;
odrDataRow["Subject"]					=	strSubject;
odrDataRow["Type"] = strType;
odrDataRow["Date"]				=	strDate;
odrDataRow["FolderID"] = strFolderId;
odrDataRow["Has Attachment"]				=	boolHasAttachment.ToString();

p_dtabFolderItems.Rows.Add(odrDataRow);
bRetVal = true;
}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
}
return bRetVal;
}

/// <summary>
/// Keeps one DataTable per folder id in hshFidDatatableMap. An existing table gets another row.
/// Otherwise a new table is created, given its columns and a row, and stored only if both steps
/// succeed. Returns whether the row was added.
/// </summary>
internal bool AddItemToGlobalHash()
{
bool bRetVal = false;
System.Data.DataTable dtabFolderItems = null;
try
{
//check if the datatable for this folder exists in global hash (by folder ID)
if (m_appVariables.hshFidDatatableMap.Contains(strFolderId) == true)
{
//code to add data to existing table				

dtabFolderItems = (System.Data.DataTable)m_appVariables.hshFidDatatableMap[strFolderId];

bRetVal = SetDatatableValues(ref dtabFolderItems);

if (bRetVal == true)
{
// DataTable is a reference type, so the row is already in the stored table; this write just stores
// the same object again.
m_appVariables.hshFidDatatableMap[strFolderId] = dtabFolderItems;
}
}
else
{
//create a table and add data in it
dtabFolderItems = new System.Data.DataTable();

bRetVal = InitializeDatatable(ref dtabFolderItems);
if (bRetVal == true)
{
bRetVal = SetDatatableValues(ref dtabFolderItems);
}

if (bRetVal == true)
{
m_appVariables.hshFidDatatableMap[strFolderId] = dtabFolderItems;
}
}

}
catch (Exception e)
{
EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace.ToString());
}
return bRetVal;
}
}
}
