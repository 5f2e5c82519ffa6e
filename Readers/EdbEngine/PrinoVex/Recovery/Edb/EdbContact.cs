/*
 * Turns one database row, given as a map from column id to a list of values, into either a contact
 * item or a distribution-list item, and then records a summary row for it. Three entry points
 * serve different row layouts. SetMessageTableFields and SetMessageTableFields_2010 dispatch on
 * fixed column ids. SetMessageTableFields_2013 first decodes property blobs through
 * SetProperties_2013 and then applies the remaining columns. Each one decides contact versus list,
 * builds m_oContact or m_oDistList, and fills it in the dictionary's enumeration order, so when
 * several columns feed one field, the guard on each case decides which value survives. Member
 * blobs go through ParseDistListMembers and attachments through EdbAttachment, with a matching
 * offset list. AddItemToGlobalHash afterwards copies this instance's mirror fields into a
 * per-folder DataTable held in the shared settings object.
 */
using TORTEZA.SysMessagingItems;
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using Oyster.Math;
using System.Data.OleDb;
namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Recovers one contact or distribution-list item from a database row. The field setters pick
    /// the contact or list path. The private fields feed the per-folder summary table.
    /// </summary>
    public class EdbContact
    {
        #region Member Declarations
        /// <summary>
        /// Settings passed in by the constructor. The setters read the page size and the
        /// public-folder flag from it to decide what an ambiguous column id means. They also use
        /// its helper for hex, LZFu and record decoding, look up mailboxes in it on the 2013 path,
        /// and AddItemToGlobalHash keeps the per-folder summary tables in it.
        /// </summary>
        EdbEngine.ApplicationVariables         m_appVariables;
        /// <summary>
        /// Created by a setter whenever the row resolves to a contact, and left untouched on the
        /// list path, so on a fresh instance it stays null for lists. SetProperties_2013 reads its
        /// code page before its try block, so it must exist before that method runs.
        /// </summary>
        public ContactItem                     m_oContact;
        /// <summary>
        /// Created by a setter whenever the row resolves to a distribution list.
        /// SetProperties_2013_DISTLIST reads its code page before its try block, so it must exist
        /// before that call.
        /// </summary>
        public DistListItem                    m_oDistList;
        internal  EdbEngine.EdbMessageOffset   m_edbMessageOffset;
        /// <summary>
        /// Copied into every attachment offset record and, on the 2013 path, into the item id when
        /// a MessageId column is present. Nothing in this class assigns it, so it has to be set
        /// before a setter runs for those records to carry a message id.
        /// </summary>
        internal string                        m_messageID;
        /// <summary>
        /// Replaced by a new list whenever an attachment blob yields ids, then filled in step with
        /// the item's Attachments, one offset per kept attachment. A row without attachment ids
        /// leaves any earlier list in place.
        /// </summary>
        internal ArrayList                     m_attachOffsetList;
        /// <summary>
        /// Static, so this table is shared by every instance and every thread in the process.
        /// </summary>
        internal static Hashtable              m_hshContactMap = new Hashtable();
        public EdbAttachment[]                 objContactAttachment;
        private string m_strContactAccount;
        /// <summary>
        /// new DateTime() is DateTime.MinValue, midnight on 1 January of year 1. The setters write
        /// birthdays onto the item objects, so nothing in this class changes this instance value.
        /// </summary>
        private DateTime   m_Birthday = new DateTime();
        private string m_strDLName;
        /// <summary>
        /// Filled through the out parameter of ParseDistListMembers, so each member column that is
        /// parsed replaces it with a fresh list, which may be empty. SetDistListProps hands it to
        /// the list item only when it is not null.
        /// </summary>
        private ArrayList m_strDistItems;
        private string m_strBillingInformation;
        private string m_strBusinesssFaxNumber;
        private string m_strChildren;
        private string m_strLanguage;
        private string m_strGender;
        private string m_strCategories;
        private string m_strComputerNetworkName;
        /// <summary>
        /// Not set by the constructor, so it stays null until a company column is seen.
        /// SetDistListProps uses it as scratch space and sets it back to null afterwards.
        /// </summary>
        private string m_strCompanies;
        private string m_strFileAs;
        private string m_strLocation;
        private string m_strMileage;
        private string m_strCallbackTelephoneNumber;
        private string m_strPrimaryTelephoneNumber;
        private string m_strMobileTelephoneNumber;
        private string m_strOrganizationalIDNumber;
        private string m_strRadioTelephoneNumber;
        private string m_strRTFBody;
        /// <summary>
        /// Not set by the constructor, so it stays null until a Q6748 column is seen.
        /// AddItemToGlobalHash uses it as the key of the per-folder table map, so items without a
        /// folder column share whatever entry that key leads to.
        /// </summary>
        private string m_strFolderId;
        private string m_strHtmlBody;
        private byte[] m_btContactBody;
        private int m_iImportance;
        private int m_intInternetCodePageID;
        /// <summary>
        /// Item id text taken from column N67b0. The summary row takes its Id cell from here.
        /// </summary>
        private string m_strContactId;
        private string m_strMessageClass;
        private string m_strTitle;
        private string m_strSuffix;
        private string m_strDisplayName;
        private string m_strReferredBy;
        private string m_strSpouseName;
        private string m_strFullName;
        private string m_strFirstName;
        private string m_strMiddleName;
        private string m_strNickName;
        private string m_strLastName;
        private string m_strUser1;
        private string m_strUser2;
        private string m_strUser3;
        private string m_strUser4;
        private string m_strPersonalHomePage;
        private string m_strCompanyPhone;
        private string m_strBusinessPhone;
        private string m_strBusinessPhone2;
        private string m_strHomePhone;
        private string m_strHomePhone2;
        private string m_strHomeAddressStreet;
        private string m_strHomeAddressCity;
        private string m_strHomeAddressCountry;
        private string m_strHomeAddressPostalCode;
        private string m_strHomeAddressState;
        private string m_strHomeAddress;
        private string m_strOtherAddressCity;
        private string m_strOtherAddressCountry;
        private string m_strOtherAddressPostalCode;
        private string m_strOtherAddressState;
        private string m_strContacts;
        private string m_strOtherAddressStreet;
        private string m_strBody;
        private string m_strCountryOrRegion;
        private string m_strBusinessAddressCountry;
        private string m_strBusinessAddressPostOfficeBox;
        private string m_strBusinessAddressCity;
        private string m_strBusinessAddressPostalCode;
        private string m_strBusinessAddressState;
        private string m_strBusinessAddressStreet;
        private string m_strDepartment;
        private string m_strOffice;
        private string m_strProfession;
        private string m_strJobTitle;
        private string m_strAssistantName;
        private string m_strAssistantPhone;
        private string m_strManagerName;
        private string m_strPager;
        private string m_strCarPhoneNumber;
        private string m_strOtherPhoneNumber;
        private string m_strISDN;
        private string m_strIFBR;
        private string m_strHomeFax;
        private string m_strTelexNumber;
        private string m_strBusinessAddress;
        private string m_strOtherFax;
        private string m_strWebPageAddress1;
        /// <summary>
        /// Instance copy of the first e-mail address. The older setters test it to decide whether a
        /// later column may replace the address, and the summary row reads it. It can differ from
        /// m_oContact.Email1Address, because some columns set only one of the two.
        /// </summary>
        private string m_strEmail1Address;
        private string m_strEmail2Address;
        private string m_strEmail3Address;
        private string m_strEmailAddress2DisplayAs;
        private string m_strEmailAddress3DisplayAs;
        /// <summary>
        /// Message class text from column S1a, kept for the Type cell of the summary row.
        /// </summary>
        private string m_strType;
        /// <summary>
        /// Creation time formatted by DateTime.ToString in the current culture, so the same item
        /// gives different summary text under different regional settings.
        /// </summary>
        private string m_strDate;
        private string m_strAnniversaryDate;
        private string m_strIMAddress;
        private string m_strHobby;
        private string m_strTTYTDDTelephoneNumber;
        private string m_strZIPorPostalCode;
        #endregion
        #region Property Declarations

        /// <summary>
        /// Return ContactAccount field.
        /// </summary>
        public string ContactAccount
        {
            get { return m_strContactAccount; }
            internal set { m_strContactAccount = value; }
        }
        public DateTime Birthday
        {

            get { return m_Birthday; }
            internal set { m_Birthday = value; }
        }
        public string DLName
        {
            get { return m_strDLName; }
            internal set { m_strDLName = value; }
        }
        /// <summary>
        /// Returns the stored member list itself, the same object that SetDistListProps passes on,
        /// so callers see the members of the last member column that was parsed.
        /// </summary>
        public ArrayList DistItems
        {
            get { return m_strDistItems; }
            internal set { m_strDistItems = value; }
        }
        public string BillingInformation
        {
            get { return m_strBillingInformation; }
            internal set { m_strBillingInformation = value; }
        }
        public string BusinesssFaxNumber
        {
            get { return m_strBusinesssFaxNumber; }
            internal set { m_strBusinesssFaxNumber = value; }
        }
        public string Children
        {
            get { return m_strChildren; }
            internal set { m_strChildren = value; }
        }
        public string Language
        {
            get { return m_strLanguage; }
            internal set { m_strLanguage = value; }
        }
        public string Gender
        {
            get { return m_strGender; }
            internal set { m_strGender = value; }
        }
        public string Categories
        {
            get { return m_strCategories; }
            internal set { m_strCategories = value; }
        }
        public string ComputerNetworkName
        {
            get { return m_strComputerNetworkName; }
            internal set { m_strComputerNetworkName = value; }
        }
        public string Companies
        {
            get { return m_strCompanies; }
            internal set { m_strCompanies = value; }
        }
        public string FileAs
        {
            get { return m_strFileAs; }
            internal set { m_strFileAs = value; }
        }
        public string Location
        {
            get { return m_strLocation; }
            internal set { m_strLocation = value; }
        }
        public string Mileage
        {
            get { return m_strMileage; }
            internal set { m_strMileage = value; }
        }
        public string CallbackTelephoneNumber
        {
            get { return m_strCallbackTelephoneNumber; }
            internal set { m_strCallbackTelephoneNumber = value; }
        }
        public string PrimaryTelephoneNumber
        {
            get { return m_strPrimaryTelephoneNumber; }
            internal set { m_strPrimaryTelephoneNumber = value; }
        }
        public string MobileTelephoneNumber
        {
            get { return m_strMobileTelephoneNumber; }
            internal set { m_strMobileTelephoneNumber = value; }
        }
        public string OrganizationalIDNumber
        {
            get { return m_strOrganizationalIDNumber; }
            internal set { m_strOrganizationalIDNumber = value; }
        }
        public string RadioTelephoneNumber
        {
            get { return m_strRadioTelephoneNumber; }
            internal set { m_strRadioTelephoneNumber = value; }
        }
        public string strRTFBody
        {
            get { return m_strRTFBody; }
            set { m_strRTFBody = value; }
        }
        public string strFolderId
        {
            get { return m_strFolderId; }
            internal set { m_strFolderId = value; }
        }
        public string strHtmlBody
        {
            get { return m_strHtmlBody; }
            set { m_strHtmlBody = value; }
        }
        public byte[] btContactBody
        {
            get { return m_btContactBody; }
            set { m_btContactBody = value; }
        }
        /// <summary>
        /// Set to 1 by the constructor. The setters adjust importance on the item objects, not on
        /// this property, so within this class the instance value stays 1.
        /// </summary>
        public int Importance
        {
            get { return m_iImportance; }
            set { m_iImportance = value; }
        }
        /// <summary>
        /// Set to -1 by the constructor. The setters write code pages to InternetCodepage on the
        /// item objects, so this property keeps -1 unless it is assigned from outside this class.
        /// </summary>
        public int InternetCodePageID
        {
            get { return m_intInternetCodePageID; }
            internal set { m_intInternetCodePageID = value; }
        }
        public string strContactId
        {
            get { return m_strContactId; }
            internal set { m_strContactId = value; }
        }
        public string strMessageClass
        {
            get { return m_strMessageClass; }
            internal set { m_strMessageClass = value; }
        }
        public string Title
        {
            get { return m_strTitle; }
            internal set { m_strTitle = value; }
        }
        public string Suffix
        {
            get { return m_strSuffix; }
            internal set { m_strSuffix = value; }
        }
        /// <summary>
        /// Display-name mirror for the summary row. Only column Se1d sets it, and the contact's
        /// FullName is filled separately from S3001 or the property blob.
        /// </summary>
        public string strDisplayName
        {
            get { return m_strDisplayName; }
            internal set { m_strDisplayName = value; }
        }
        public string ReferredBy
        {
            get { return m_strReferredBy; }
            internal set { m_strReferredBy = value; }
        }
        public string strSpouseName
        {
            get { return m_strSpouseName; }
            internal set { m_strSpouseName = value; }
        }
        public string FullName
        {
            get { return m_strFullName; }
            internal set { m_strFullName = value; }
        }
        /// <summary>
        /// Mirror of the cleaned first name. The older setters set it before copying it to the
        /// contact, and the summary row's First Name cell reads it.
        /// </summary>
        public string FirstName
        {
            get { return m_strFirstName; }
            internal set { m_strFirstName = value; }
        }
        public string strMiddleName
        {
            get { return m_strMiddleName; }
            internal set { m_strMiddleName = value; }
        }
       
        public string strNickName
        {
            get { return m_strNickName; }
            internal set { m_strNickName = value; }
        }
        public string strLastName
        {
            get { return m_strLastName; }
            internal set { m_strLastName = value; }
        }
        public string User1
        {
            get { return m_strUser1; }
            internal set { m_strUser1 = value; }
        }
        public string User2
        {
            get { return m_strUser2; }
            internal set { m_strUser2 = value; }
        }
        public string User3
        {
            get { return m_strUser3; }
            internal set { m_strUser3 = value; }
        }
        public string User4
        {
            get { return m_strUser4; }
            internal set { m_strUser4 = value; }
        }
        public string PersonalHomePage
        {
            get { return m_strPersonalHomePage; }
            internal set { m_strPersonalHomePage = value; }
        }
        public string strCompanyPhone
        {
            get { return m_strCompanyPhone; }
            internal set { m_strCompanyPhone = value; }
        }
        public string strBusinessPhone
        {
            get { return m_strBusinessPhone; }
            internal set { m_strBusinessPhone = value; }
        }
        public string strBusinessPhone2
        {
            get { return m_strBusinessPhone2; }
            internal set { m_strBusinessPhone2 = value; }
        }
        public string strHomePhone
        {
            get { return m_strHomePhone; }
            internal set { m_strHomePhone = value; }
        }
        public string strHomePhone2
        {
            get { return m_strHomePhone2; }
            internal set { m_strHomePhone2 = value; }
        }
        public string strHomeAddressStreet
        {
            get { return m_strHomeAddressStreet; }
            internal set { m_strHomeAddressStreet = value; }
        }
        public string strHomeAddressCity
        {
            get { return m_strHomeAddressCity; }
            internal set { m_strHomeAddressCity = value; }
        }
        public string strHomeAddressCountry
        {
            get { return m_strHomeAddressCountry; }
            internal set { m_strHomeAddressCountry = value; }
        }
        public string HomeAddressPostalCode
        {
            get { return m_strHomeAddressPostalCode; }
            internal set { m_strHomeAddressPostalCode = value; }
        }
        public string strHomeAddressState
        {
            get { return m_strHomeAddressState; }
            internal set { m_strHomeAddressState = value; }
        }
        public string strHomeAddress
        {
            get { return m_strHomeAddress; }
            internal set { m_strHomeAddress = value; }
        }
        public string strOtherAddressCity
        {
            get { return m_strOtherAddressCity; }
            internal set { m_strOtherAddressCity = value; }
        }
        public string strOtherAddressCountry
        {
            get { return m_strOtherAddressCountry; }
            internal set { m_strOtherAddressCountry = value; }
        }
        public string OtherAddressPostalCode
        {
            get { return m_strOtherAddressPostalCode; }
            internal set { m_strOtherAddressPostalCode = value; }
        }
        public string strOtherAddressState
        {
            get { return m_strOtherAddressState; }
            internal set { m_strOtherAddressState = value; }
        }
        public string Contacts
        {
            get { return m_strContacts; }
            internal set { m_strContacts = value; }
        }
        public string strOtherAddressStreet
        {
            get { return m_strOtherAddressStreet; }
            internal set { m_strOtherAddressStreet = value; }
        }
        public string strBody
        {
            get { return m_strBody; }
            internal set { m_strBody = value; }
        }
        public string CountryOrRegion
        {
            get { return m_strCountryOrRegion; }
            internal set { m_strCountryOrRegion = value; }
        }
        public string BusinessAddressCountry
        {
            get { return m_strBusinessAddressCountry; }
            internal set { m_strBusinessAddressCountry = value; }
        }
        public string BusinessAddressPostOfficeBox
        {
            get { return m_strBusinessAddressPostOfficeBox; }
            internal set { m_strBusinessAddressPostOfficeBox = value; }
        }
        public string strBusinessAddressCity
        {
            get { return m_strBusinessAddressCity; }
            internal set { m_strBusinessAddressCity = value; }
        }
        public string BusinessAddressPostalCode
        {
            get { return m_strBusinessAddressPostalCode; }
            internal set { m_strBusinessAddressPostalCode = value; }
        }
        public string strBusinessAddressState
        {
            get { return m_strBusinessAddressState; }
            internal set { m_strBusinessAddressState = value; }
        }
        public string strBusinessAddressStreet
        {
            get { return m_strBusinessAddressStreet; }
            internal set { m_strBusinessAddressStreet = value; }
        }
        public string strDepartment
        {
            get { return m_strDepartment; }
            internal set { m_strDepartment = value; }
        }
        public string strOffice
        {
            get { return m_strOffice; }
            internal set { m_strOffice = value; }
        }

        public string strProfession
        {
            get { return m_strProfession; }
            internal set { m_strProfession = value; }
        }
        public string strJobTitle
        {
            get { return m_strJobTitle; }
            internal set { m_strJobTitle = value; }
        }
        public string strAssistantName
        {
            get { return m_strAssistantName; }
            internal set { m_strAssistantName = value; }
        }
        public string strAssistantPhone
        {
            get { return m_strAssistantPhone; }
            internal set { m_strAssistantPhone = value; }
        }
        public string strManagerName
        {
            get { return m_strManagerName; }
            internal set { m_strManagerName = value; }
        }
        public string strPager
        {
            get { return m_strPager; }
            internal set { m_strPager = value; }
        }
        public string strCarPhoneNumber
        {
            get { return m_strCarPhoneNumber; }
            internal set { m_strCarPhoneNumber = value; }
        }
        public string strOtherPhoneNumber
        {
            get { return m_strOtherPhoneNumber; }
            internal set { m_strOtherPhoneNumber = value; }
        }
        public string strISDN
        {
            get { return m_strISDN; }
            internal set { m_strISDN = value; }
        }
        public string strIFBR
        {
            get { return m_strIFBR; }
            internal set { m_strIFBR = value; }
        }
        public string strHomeFax
        {
            get { return m_strHomeFax; }
            internal set { m_strHomeFax = value; }
        }
        public string TelexNumber
        {
            get { return m_strTelexNumber; }
            internal set { m_strTelexNumber = value; }
        }
        public string strBusinessAddress
        {
            get { return m_strBusinessAddress; }
            internal set { m_strBusinessAddress = value; }
        }
        public string strOtherFax
        {
            get { return m_strOtherFax; }
            internal set { m_strOtherFax = value; }
        }
        public string strWebPageAddress1
        {
            get { return m_strWebPageAddress1; }
            internal set { m_strWebPageAddress1 = value; }
        }
        /// <summary>
        /// Read by the summary row and used by the older setters as a guard. Changing how a case
        /// assigns it affects both whether later columns may replace the address and what the
        /// summary shows.
        /// </summary>
        public string Email1Address
        {
            get { return m_strEmail1Address; }
            internal set { m_strEmail1Address = value; }
        }
        public string Email2Address
        {
            get { return m_strEmail2Address; }
            internal set { m_strEmail2Address = value; }
        }
        public string Email3Address
        {
            get { return m_strEmail3Address; }
            internal set { m_strEmail3Address = value; }
        }
        public string strEmailAddress2DisplayAs
        {
            get { return m_strEmailAddress2DisplayAs; }
            internal set { m_strEmailAddress2DisplayAs = value; }
        }
        public string strEmailAddress3DisplayAs
        {
            get { return m_strEmailAddress3DisplayAs; }
            internal set { m_strEmailAddress3DisplayAs = value; }
        }
        public string strType
        {
            get { return m_strType; }
            internal set { m_strType = value; }
        }
        /// <summary>
        /// Holds the constructor's "" until a T39 column is parsed, and the summary row writes it
        /// whenever it is not null.
        /// </summary>
        public string strDate
        {
            get { return m_strDate; }
            internal set { m_strDate = value; }
        }
        public string strAnniversaryDate
        {
            get { return m_strAnniversaryDate; }
            internal set { m_strAnniversaryDate = value; }
        }
        public string IMAddress
        {
            get { return m_strIMAddress; }
            internal set { m_strIMAddress = value; }
        }
        public string Hobby
        {
            get { return m_strHobby; }
            internal set { m_strHobby = value; }
        }
        public string TTYTDDTelephoneNumber
        {
            get { return m_strTTYTDDTelephoneNumber; }
            internal set { m_strTTYTDDTelephoneNumber = value; }
        }
        public string ZIPorPostalCode
        {
            get { return m_strZIPorPostalCode; }
            internal set { m_strZIPorPostalCode = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instances of the EdbContact class.
        /// </summary>
        /// <param name="p_appVariables"> object of ApplicationVariables class </param>
        public EdbContact(EdbEngine.ApplicationVariables p_appVariables)
        {
            // Only part of the string fields are initialised here. The rest, including Companies,
            // FullName, strFolderId and BusinessAddressPostOfficeBox, start as null. This matters
            // for guards built on String.IsNullOrEmpty and comparisons with "", and for what the
            // summary row receives.
            m_strContactId                  = "";
            m_strMessageClass               = "";
            m_strTitle                      = "";
            m_strSuffix                     = "";
            m_strDisplayName                = "";
            m_strReferredBy                 = "";
            m_strSpouseName                 = "";
            m_strFirstName                  = "";
            m_strMiddleName                 = "";
            m_strNickName                   = "";
            m_strLastName                   = "";
            m_strCompanyPhone               = "";
            m_strBusinessPhone              = "";
            m_strBusinessPhone2             = "";
            m_strHomePhone                  = "";
            m_strHomePhone2                 = "";
            m_strHomeAddressStreet          = "";
            m_strHomeAddressCity            = "";
            m_strHomeAddressCountry         = "";
            m_strHomeAddressPostalCode      = "";
            m_strHomeAddressState           = "";
            m_strHomeAddress                = "";
            m_strOtherAddressCity           = "";
            m_strOtherAddressCountry        = "";
            m_strOtherAddressPostalCode     = "";
            m_strOtherAddressState          = "";
            m_strContacts                   = "";
            m_strOtherAddressStreet         = "";
            m_strBody                       = "";
            m_strCountryOrRegion            = "";
            m_strBusinessAddressCountry     = "";
            m_strBusinessAddressCity        = "";
            m_strBusinessAddressPostalCode  = "";
            m_strBusinessAddressState       = "";
            m_strBusinessAddressStreet      = "";
            m_strDepartment                 = "";
            m_strOffice                     = "";
            m_strProfession                 = "";
            m_strJobTitle                   = "";
            m_strAssistantName              = "";
            m_strAssistantPhone             = "";
            m_strManagerName                = "";
            m_strPager                      = "";
            m_strCarPhoneNumber             = "";
            m_strOtherPhoneNumber           = "";
            m_strISDN                       = "";
            m_strIFBR                       = "";
            m_strHomeFax                    = "";
            m_strOtherFax                   = "";
            m_strWebPageAddress1            = "";
            m_strEmail1Address              = "";
            m_strEmail2Address              = "";
            m_strEmail3Address              = "";
            m_strEmailAddress2DisplayAs     = "";
            m_strEmailAddress3DisplayAs     = "";
            m_strType                       = "";
            m_strDate                       = "";
            m_strAnniversaryDate            = "";
            // The settings object is stored as given and is not checked here. Every setter and
            // AddItemToGlobalHash dereference it later, inside their own try blocks.
            m_appVariables                  = p_appVariables;
            // Importance defaults to 1, and the code page to -1 meaning not yet known, until a
            // column supplies a value.
            this.Importance                 = 1;
            //Initialize Message Content Type format.
            this.InternetCodePageID         = - 1;
        }

        #endregion

        #region Other Functions
        
        /// <summary>
        /// Check for valid UNICODE data.
        /// </summary>
        /// <param name="p_strText">a string text</param>
        /// <returns>returns true if valid UNICODE data else returns false.</returns>
        private bool IsUnicodeEncoding(string p_strText)
        {
            bool                    bResult         = false ;
            ASCIIEncoding           objEncoding     = new ASCIIEncoding();
            string                  strPattern      = "" ;

            // A null input makes GetBytes throw. The catch logs it and the method reports false.
            try
            {               
                // Check the encoding of the retrieved string using Reguler Epression class.
                byte[] bytes = objEncoding.GetBytes(p_strText);
                string str = BitConverter.ToString(bytes);
                str = str.Replace("-", "");
                strPattern = "63{" + bytes.Length.ToString() + "}";
                if (!Regex.IsMatch(str, strPattern))
                {
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

            return bResult;
        }
        /// <summary>
        /// Check for valid UNICODE data alternate method.
        /// </summary>
        /// <param name="p_strText">a string text</param>
        /// <returns>true if valid UNICODE data else false.</returns>
        private bool IsUnicodeEncodingAlternate(string p_strText)
        {
            bool            bResult             = false;
            UnicodeEncoding objUniCodeEncoding  = new UnicodeEncoding();

            try
            {
                // UnicodeEncoding.GetBytes gives little-endian UTF-16 without a byte-order mark,
                // two bytes per character with the low byte first. A zero high byte therefore
                // means the character is below U+0100.
                byte[] bytes = objUniCodeEncoding.GetBytes(p_strText);

                // True when the first two characters both fit in one byte. For example "ab"
                // encodes as 61 00 62 00. A string whose first or second character is above U+00FF
                // gives false.
                if ((bytes.Length >= 4 && bytes[1] == 0 && bytes[3] == 0))
                {
                    return true;
                }
                else if ((bytes.Length < 4 && bytes.Length >= 1 && bytes[1] == 0))
                {
                    return true;
                }
            }
            catch (Exception excep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
            return bResult;
        }

        /// <summary>
        /// Convert Asscii string from Unicode string.
        /// </summary>
        /// <param name="strUnicode">a Unicode string</param>
        /// <returns>returns Ascii string.</returns>
        private string ConvertAssciStringFromUnicode(string strUnicode)
        {
            string                  strResult           = "";
            UnicodeEncoding         objUniCodeEncoding  = new UnicodeEncoding();
            ASCIIEncoding           objEncoding         = new ASCIIEncoding();
            
            try
            {
                byte[] bytes = objUniCodeEncoding.GetBytes(strUnicode);
                // The UTF-16 bytes are decoded as ASCII, so each zero high byte becomes a NUL
                // character in the result, and "ab" comes back as "a\0b\0". Bytes above 0x7F
                // decode to '?'.
                strResult = objEncoding.GetString(bytes);
            }
            catch (Exception excep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
            return strResult;
        }

        /// <summary>
        /// Checks whether the given file exists, if not then creates the new file
        /// and adds the give column value pair in that file
        /// </summary>
        /// <param name="f_strFileName">File name to update</param>
        /// <param name="colName">Column name</param>
        /// <param name="p_strValue">Value of the particular column</param>

        private void addColValues(string f_strFileName, string colName, string p_strValue)
        {
            StreamWriter objFile            = null ;
                
            // No exception is caught here. A missing directory, a locked file or an invalid name
            // propagates to the caller.
            if (!File.Exists("D:\\Column  Information\\" + f_strFileName + ".txt"))
            {
                objFile = File.CreateText("D:\\Column  Information\\" + f_strFileName + ".txt");
                objFile.Close();
            }

            // Each call appends one line: the column name, a space, then the value. A null value
            // writes only the name and the space before the line break.
            using (objFile = File.AppendText("D:\\Column  Information\\" + f_strFileName + ".txt"))
            {
                objFile.Write(colName + " ");
                objFile.WriteLine(p_strValue);
                objFile.Close();
            }
        }

        /// <summary>
        /// Parse through the DistList Members blob data and add it to the distlist item
        /// </summary>
        /// <param name="p_btData">Data</param>
        /// <param name="p_allRecords">ArrayList to return member list</param>

        internal void ParseDistListMembers(ref byte[] p_btData ,out  ArrayList p_allRecords)
        {
            int                         iNameLen        = 0;
            string                      strDispName     = null;
            string                      strType         = null;
            string                      strEmail        = null;
            DistListEntry               objListEntry;
            MemoryStream                objMStream      = null;
            BinaryReader                objBinReader    = null;
            System.Text.StringBuilder   objSBTemp       = null;
            Int16                       iVal            = 0;
            int                         iTotalReadValues;

            // The out list is created before any read, so callers always get a non-null list. It
            // may be empty when the blob is short or malformed.
            p_allRecords = new ArrayList();
            try
            {
                objListEntry = new DistListEntry();
                objSBTemp = new System.Text.StringBuilder();
                // The stream wraps the caller's array directly. A null array makes the
                // MemoryStream constructor throw, which the outer catch logs, and the out list
                // stays empty.
                objMStream = new MemoryStream(p_btData);
                objBinReader = new BinaryReader(objMStream);
                // The first byte of the blob drives both the member count and the start of the
                // member records. For example, a first byte of 6 gives 3 members, and reading
                // starts at offset 6 + 24 = 30.
                iTotalReadValues = objBinReader.ReadByte();
                // The count is a single byte halved, so at most 127 members are read, and an odd
                // byte such as 7 rounds down to 3.
                iNameLen = iTotalReadValues / 2;                                  //Number of members
                objBinReader.BaseStream.Position = iTotalReadValues + 24;         //Update to endof name field
                
                // Each pass reads one member from where the previous one stopped. The position
                // moves only through the reads themselves and the 24-byte gap skipped between
                // members.
                for (int iLoopCnt = 0; iLoopCnt < iNameLen; iLoopCnt++)
                {
                    // The catch sits per member, so a member that runs past the end of the blob is
                    // logged and skipped rather than ending the list. It is not added to
                    // p_allRecords, and later members will usually fail the same way once the
                    // stream is exhausted.
                    try
                    {
                        // One builder serves all three strings of every member. It is cleared at
                        // the start of each member because a member that failed part way may have
                        // left text in it.
                        if (objSBTemp.Length > 0)
                            objSBTemp.Remove(0, objSBTemp.Length);

                        // A new entry object per member keeps the list elements distinct. Reusing
                        // one object would make every slot show the last member read.
                        objListEntry = new DistListEntry();
                        objListEntry.Type = null;
                        objListEntry.Name = null;
                        objListEntry.EmailID = null;
                        // Each member holds three strings in order: display name, address type,
                        // e-mail address. Each string is a run of 16-bit little-endian characters
                        // ended by a 0 word.
                        iVal = objBinReader.ReadInt16();
                        //Read the display Name
                        while (iVal != 0)
                        {
                            // Casting a negative Int16 to char keeps the same 16 bits in C#'s
                            // default unchecked context. For example, 0x8A00, read as -30208,
                            // becomes U+8A00, so characters from U+8000 upward survive.
                            objSBTemp.Append((char)iVal);
                            // Reading stops only at a 0 word. A string without one runs until
                            // ReadInt16 reaches the end of the stream and throws
                            // EndOfStreamException, which drops this member.
                            iVal = objBinReader.ReadInt16();
                        }

                        strDispName = objSBTemp.ToString();
                        objListEntry.Name = strDispName;
                        objSBTemp.Remove(0,objSBTemp.Length);

                        // The type string starts right after the name's 0 word, with no padding
                        // between them. The same holds between type and address.
                        iVal = objBinReader.ReadInt16();
                        //Read the Type
                        while (iVal != 0)
                        {
                            objSBTemp.Append((char)iVal);
                            iVal = objBinReader.ReadInt16();
                        }

                        strType = objSBTemp.ToString();
                        objListEntry.Type = strType;
                        objSBTemp.Remove(0, objSBTemp.Length);

                        iVal = objBinReader.ReadInt16();
                        //Read the EmailID
                        while (iVal != 0)
                        {
                            objSBTemp.Append((char)iVal);
                            iVal = objBinReader.ReadInt16();
                        }

                        strEmail = objSBTemp.ToString();
                        objListEntry.EmailID = strEmail;
                        // The entry is added only after all three strings were read, so a failure
                        // anywhere inside a member leaves no partial entry in the list.
                        p_allRecords.Add(objListEntry);

                        // The 24-byte gap is skipped only between members, never after the last
                        // one, so no seek past the end is attempted on the final entry.
                        if (iLoopCnt != iNameLen - 1)
                        {
                            objBinReader.BaseStream.Position += 24; //24th Terminator for Email address                            
                        }
                    }
                    catch (Exception ex)
                    {
                        // The fixed "in loop" marker lets member-level failures be told apart in
                        // the log from failures before the loop.
                        EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }
            }
            catch (Exception excep)
            {
                // Reached only for failures before the loop, such as a null blob or an empty one,
                // where the first ReadByte throws. The out list is then empty.
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
        }

        /// <summary>
        /// sets values for Table fields.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary contains the ColumnName with ArrayList of values.</param>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, IPMClassType p_classType)
        {
            bool                bReturn                 = false;
            ArrayList           objColValues            = null;
            string              strColumnName           = null;
            string              strRes                  = null;

            try
            {
                // A non-null value under either member column marks the row as a distribution
                // list, whatever p_classType says. A present key with a null value falls through
                // to a contact.
                if (p_dictColVal != null && (p_dictColVal.ContainsKey("MN81ac") || p_dictColVal.ContainsKey("MN81cb")))
                {
                    objColValues = null;
                    // When both member columns exist, MN81ac is the one tested. MN81cb is
                    // consulted only when MN81ac is absent.
                    if (p_dictColVal.ContainsKey("MN81ac"))
                    {
                        objColValues = p_dictColVal["MN81ac"];
                    }
                    else
                    {
                        objColValues = p_dictColVal["MN81cb"];
                    }

                    // An empty ArrayList makes objColValues[0] throw. The outer catch then logs it
                    // and the method returns false before any field is set.
                    if (objColValues != null && objColValues[0] != null)
                    {
                        m_oDistList                     = new DistListItem();
                        m_oDistList.m_objIPMClassType   = IPMClassType.IPM_DISTLIST;
                        SetDistListProps(p_dictColVal, ref p_strTableName);
                        // The list path returns here, so the contact is never built. The column
                        // loop, the public-folder fallbacks and the S801f re-application after the
                        // loop are all skipped for lists.
                        return true;
                    }
                    else
                    {
                        // A present member column whose value is null still yields a contact. The
                        // loop below may then parse the other member column into this instance's
                        // member list, which the contact never receives.
                        m_oContact = new ContactItem();
                    }
                }
                else
                {
                    // Without member columns, the caller's class type decides. The list path
                    // returns true as soon as the properties have been set.
                    if (p_classType == IPMClassType.IPM_DISTLIST)
                    {
                        m_oDistList                     = new DistListItem();
                        m_oDistList.m_objIPMClassType   = IPMClassType.IPM_DISTLIST;
                        SetDistListProps(p_dictColVal, ref p_strTableName);
                        return true;
                    }
                    else
                    {
                        // Every class type other than IPM_DISTLIST ends here as a contact,
                        // including types this method has no special handling for.
                        m_oContact = new ContactItem();
                    }
                }
                // Set after both branches, so every contact built by this method carries the
                // contact class whichever branch created it. A null dictionary can reach this
                // point when the class is not a list. The foreach below then throws, and the outer
                // catch makes the method return false with an empty contact.
                m_oContact.m_objIPMClassType    = IPMClassType.IPM_CONTACT;

                //Loop for total properties
                //Parse all the properties and set the values for the variables
                foreach (string strKey in p_dictColVal.Keys)
                {
                    objColValues = (ArrayList)p_dictColVal[strKey];

                    // This try is per key. An empty value list makes objColValues[0] throw just
                    // below, and the catch logs it and moves on to the next key.
                    try
                    {
                    if (objColValues != null && objColValues[0] != null)
                    {
                        #region MV-Strings
                        // String values are cleaned by Validate before dispatch, removing NUL, CR
                        // and LF. Byte arrays are left untouched. The cleaned value is written
                        // back into the caller's dictionary.
                        if (objColValues[0].GetType().ToString().ToLower() != "system.byte[]" && objColValues[0] != null && objColValues[0] != null)
                            objColValues[0] = Validate(objColValues[0].ToString());

                        // By now every non-byte value, including a boxed integer, has been
                        // replaced by its cleaned text. Later int.Parse and Convert calls
                        // therefore parse that text, and an empty value has become "" rather than
                        // null.
                        strColumnName = strKey;

                        switch (strColumnName)
                        {
                           //distribution list members
                            case "MN81ac":  //Alernate column
                                // Member blobs are expected as hex text. If the value is a byte
                                // array, ToString yields its type name "System.Byte[]" rather than
                                // its bytes, so only hex text decodes here.
                                strRes = objColValues[0].ToString();
                                byte[] btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                // Members parsed on the contact path stay in this instance's list.
                                // Nothing in this method attaches them to the contact.
                                ParseDistListMembers(ref btData, out m_strDistItems);
                                break;
                            case "MN81cb":  //Main column
                                String strRes1 = objColValues[0].ToString();
                                Byte[] btData1 = m_appVariables.m_objHelper.HexStringToByteArray(strRes1);
                                ParseDistListMembers(ref btData1, out m_strDistItems);
                                break;

                           //business address changed 
                            case "S8029":  //Alernate column
                                // These address columns are taken only for certain page sizes and
                                // scan types. The same column id holds different data under other
                                // page sizes.
                                if ((m_appVariables.m_intPageSize == 8192 && m_appVariables.isPublicFolderScan == true))
                                {
                                    m_oContact.BusinessAddress = objColValues[0].ToString();
                                }
                                break;
                            //home address
                            case "S8095":  //Alernate column
                                if ((m_appVariables.m_intPageSize == 4096))
                                {
                                    // With 4096-byte pages this column is taken as the whole home
                                    // address, with no test of the scan type. With 8192-byte pages
                                    // S800f plays that role, but only outside public-folder scans.
                                    m_oContact.HomeAddress = objColValues[0].ToString();
                                }
                                break;
                            //home address
                            case "S800f":  //Alernate column
                                if ((m_appVariables.m_intPageSize == 8192 && m_appVariables.isPublicFolderScan == false))
                                {
                                    m_oContact.HomeAddress = objColValues[0].ToString();
                                }
                                break;
                            //POBOX
                            case "S3a2b":
                                m_oContact.BusinessAddressPostOfficeBox= objColValues[0].ToString();
                                break;
                            //City
                            case "S80c0":
                                // BusinessAddressCity is written without a guard by S80c0, S3a27,
                                // S8044, S8097 and S804C, so whichever is enumerated last decides
                                // the city. The public-folder fallback after the loop may still
                                // replace it.
                                m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;
                            //State
                            case "S816e":
                                // BusinessAddressState is also written unconditionally by S8045,
                                // S80a5 and S804E, and by S3a28 and S802a under page-size tests.
                                // The last one enumerated wins.
                                m_oContact.BusinessAddressState = objColValues[0].ToString();
                                break;
                            //State
                            case "S3a28":
                                if ((m_appVariables.m_intPageSize == 8192 && m_appVariables.isPublicFolderScan == false))
                                { 
                                    m_oContact.BusinessAddressState = objColValues[0].ToString();
                                }
                            
                                break;
                            //City
                            case "S3a27":
                                m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;
                            //Contact Displayname
                            case "S3001":
                                // The display name fills FullName only while it is still empty, so
                                // the first non-empty value in enumeration order is kept.
                                if(String.IsNullOrEmpty(m_oContact.FullName))
                                {
                                m_oContact.FullName = objColValues[0].ToString();
                                }
                                break;
                            //Contact FileAs
                            case "S81c2":
                            case "S81c5":
                            case "S8016":
                                // The three FileAs columns share one body, so the one enumerated
                                // last is kept.
                                m_oContact.FileAs = objColValues[0].ToString();
                                break;
                            //Bussiness Address Country
                            case "S8043":
                                // BusinessAddressCountry is also written, each without a guard, by
                                // S808d, S804B and S3a26, the last of which also fills
                                // CountryOrRegion on this instance.
                                m_oContact.BusinessAddressCountry = objColValues[0].ToString();
                                break;
                            
                            //Bussiness Address 3
                            case "S800d":
                                // BusinessAddress is written here for any page size and by S8029
                                // only on 8192-byte public-folder scans. The later one in
                                // enumeration order wins.
                                m_oContact.BusinessAddress = objColValues[0].ToString();
                                break;
                            
                            //Bussiness Address
                            case "S8044":
                                m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;
                            
                            //Bussiness Address Country / State
                            case "S802a":
                                // For any page size other than 8192, including 4096, this column
                                // carries the state. With 8192-byte pages it is ignored.
                                if((m_appVariables.m_intPageSize != 8192))
                                { 
                                    m_oContact.BusinessAddressState = objColValues[0].ToString();
                                }
                                break;

                            //Bussiness Address Country State
                           case "S8045":
                                m_oContact.BusinessAddressState = objColValues[0].ToString();
                                break;

                            //Bussiness Address Country Zip
                            case "S8046":
                                // BusinessAddressPostalCode is also written by S3a2a, S804D and
                                // S809e. None checks for an earlier value, and on 8192-byte
                                // public-folder scans the S80e1 fallback after the loop can
                                // replace it.
                                m_oContact.BusinessAddressPostalCode = objColValues[0].ToString();
                                break;
                            
                            //Message Importance
                            case "L26":
                                try
                                {                            
                                    // The stored importance is raised by one, so a raw 1 becomes
                                    // 2. An unparsable value leaves the constructor default of 1
                                    // and is only logged.
                                    m_oContact.Importance       = int.Parse(objColValues[0].ToString()) ;
                                    m_oContact.Importance       +=  1 ;
                                }
                                catch(Exception excep)
                                {
                                    // A bad importance is logged at info level, while failures
                                    // caught by the per-key handler are logged at error level.
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;

                            //web page
                            case "S3a50":
                                m_oContact.PersonalHomePage = objColValues[0].ToString();
                                break;

                            //Business phone
                            case "S3a1a":
                                // Column S3a1a sets the primary telephone number.
                                // BusinessTelephoneNumber is filled from S3a08.
                                m_oContact.PrimaryTelephoneNumber = objColValues[0].ToString();
                                break;

                            //Message codepage
                            case "L3fde":
                                // Unlike importance, this parse is not guarded locally. A bad
                                // value is caught by the per-key handler and the remaining keys
                                // still run.
                                m_oContact.InternetCodepage = int.Parse(objColValues[0].ToString());
                                break;

                            //Children
                            case "MS3a58":

                                MemoryStream memStream2 = null;
                                BinaryReader binReader2 = null;
                                byte[] temp2 = null;
                                try
                                {
                                    // The raw text is stored in this instance's Children first. It
                                    // therefore still holds the unparsed value when no marker is
                                    // found or the parse fails.
                                    Children = objColValues[0].ToString();
                                    // The value has already passed through Validate, so any NUL,
                                    // CR and LF characters are gone before the bytes are examined.
                                    // Re-encoding as UTF-8 turns each character above U+007F into
                                    // two or more bytes, so all offsets here count UTF-8 bytes,
                                    // not characters.
                                    temp2 = System.Text.Encoding.UTF8.GetBytes(Children);
                                    int n = 0;
                                    // The marker search works on the hex text of the UTF-8 bytes,
                                    // so the character offset is halved to get a byte index. A
                                    // missing marker gives IndexOf -1, and -1 / 2 is 0 under C#
                                    // integer division, so "not found" and "marker at byte 0" both
                                    // leave through the check below.
                                    int index = System.BitConverter.ToString(temp2).Replace("-", "").IndexOf("1A", StringComparison.OrdinalIgnoreCase) / 2;
                                    if (index == -1 || index == 0)
                                    {
                                        // This break leaves the switch from inside the try, so the
                                        // finally block still runs. The contact's Children stays
                                        // unset.
                                        break;
                                    }

                                    memStream2 = new MemoryStream(temp2);
                                    binReader2 = new BinaryReader(memStream2);
                                    // Piece data starts on the byte right after the marker.
                                    binReader2.BaseStream.Position = index + 1;
                                    Children = "";
                                    int temppos = 0;
                                    int pos = 0;
                                    n = 0;
                                    // Each byte before the marker is read as a length by printing
                                    // it in hex and parsing those digits as decimal. For example,
                                    // byte 0x12 gives "12", which becomes 12. The first length is
                                    // reduced by one, and later ones are taken relative to the
                                    // previous length. Every piece read is followed by a comma.
                                    for (; n < index; n++)
                                    {
                                        if (n != 0)
                                        {
                                            // A byte whose hex form contains a letter, such as
                                            // 0x0c giving "c", makes int.Parse throw. The empty
                                            // catch then leaves m_oContact.Children unset,
                                            // although the Children property already holds the raw
                                            // text.
                                            temppos = int.Parse(temp2[n].ToString("x"));
                                            temppos = temppos - pos;
                                        }
                                        else
                                        {
                                            // A first length byte of 0x00 gives 0 - 1 = -1.
                                            // ReadBytes with a negative count throws
                                            // ArgumentOutOfRangeException, which the empty catch
                                            // swallows, so the contact's Children stays unset.
                                            temppos = int.Parse(temp2[n].ToString("x")) - 1;
                                        }
                                        // Worked example: bytes 04 09 1A followed by text give an
                                        // index of 2, so reading starts at byte 3. The first piece
                                        // takes 4 - 1 = 3 bytes and the second 9 - 3 = 6 bytes,
                                        // each followed by a comma. ReadBytes returns fewer bytes
                                        // without throwing when the stream ends early, so an
                                        // oversized length just gives a shorter piece.
                                        Children = Children + System.Text.Encoding.UTF8.GetString(binReader2.ReadBytes(temppos));
                                        Children = Children + ",";
                                        pos = temppos;
                                    }

                                    int readPosition = (int)binReader2.BaseStream.Position;

                                    // Whatever follows the last length-driven read becomes the
                                    // final child name, with no trailing comma.
                                    Children = Children + System.Text.Encoding.UTF8.GetString(binReader2.ReadBytes(temp2.Length - readPosition));

                                    m_oContact.Children = Children;
                                }
                                catch (Exception ex) { }
                                finally
                                {
                                    // Setting these locals to null only drops the references. The
                                    // reader and stream are not closed and are left to the garbage
                                    // collector.
                                    memStream2 = null;
                                    binReader2 = null;
                                    temp2 = null;
                                }
                                break;

                            //Mileage
                            case "S814a":
                                // Mileage is written by both S814a and S8125 without a guard, so
                                // the one enumerated later wins.
                                m_oContact.Mileage = objColValues[0].ToString();
                                break;

                            //Location
                            case "S3a0d":
                                m_oContact.Location = objColValues[0].ToString();
                                break;

                            //Mileage
                            case "S8125":
                                m_oContact.Mileage = objColValues[0].ToString();
                                break;

                            //Computer Network Name
                            case "S3a49":
                                m_oContact.ComputerNetworkName = objColValues[0].ToString();
                                break;

                            //Billing Information
                            case "S808b":
                                // BillingInformation is written by both S808b and S800b without a
                                // guard, so the one enumerated later wins.
                                m_oContact.BillingInformation = objColValues[0].ToString();
                                break;
                            //Billing Information
                            case "S800b":
                                m_oContact.BillingInformation = objColValues[0].ToString();
                                break;

                            //Contact Account
                            case "S3a00":
                                m_oContact.ContactAccount = objColValues[0].ToString();
                                break;

                            //Contact Title
                            case "S3a45":
                                m_oContact.Title = objColValues[0].ToString();
                                break;

                            //Contact Suffix
                            case "S3a05":
                                m_oContact.Suffix = objColValues[0].ToString();
                                break;
                            
                            //Contact DisplayName
                            case "Se1d":
                                // Se1d sets only this instance's display name, which the summary
                                // row uses. The contact's FullName comes from S3001 instead.
                                strDisplayName = objColValues[0].ToString();
                                break;

                            //FirstName
                            case "S3a06":
                                FirstName = objColValues[0].ToString();

                                // The first name is mirrored on this instance for the summary row,
                                // with '<', ';' and '?' removed before it is copied to the
                                // contact. S8091 applies the same cleaning, and whichever of the
                                // two is enumerated last wins.
                                FirstName = FirstName.Replace("<", "");
                                FirstName = FirstName.Replace(";", "");
                                FirstName = FirstName.Replace("?", "");
                                m_oContact.FirstName = FirstName;
                                break;

                            //FirstName
                            case "S8091":
                                FirstName = objColValues[0].ToString();

                                FirstName = FirstName.Replace("<", "");
                                FirstName = FirstName.Replace(";", "");
                                FirstName = FirstName.Replace("?", "");
                                m_oContact.FirstName = FirstName;
                                break;
                                
                            //Spouse Name
                            case "S3a48":
                                m_oContact.Spouse = objColValues[0].ToString();
                                break;

                            //MiddleName
                            case "S3a44":
                                strMiddleName = objColValues[0].ToString();

                                // The middle name gets the same cleaning and mirroring as the
                                // first name, so the summary row and the contact hold the same
                                // text.
                                strMiddleName = strMiddleName.Replace("<", "");
                                strMiddleName = strMiddleName.Replace(";", "");
                                strMiddleName = strMiddleName.Replace("?", "");
                                m_oContact.MiddleName = strMiddleName;
                                break;
                               
                            //Nickname
                            case "S3a4f":
                                m_oContact.NickName = objColValues[0].ToString();
                                break;

                            //Contact secondary  phoneno
                            case "S3a1d":
                                m_oContact.RadioTelephoneNumber = objColValues[0].ToString();
                                break;
                            //LastName
                            case "S3a11":
                                strLastName = objColValues[0].ToString();

                                // The last name is cleaned and mirrored in the same way. It is the
                                // only column in this method that sets it.
                                strLastName = strLastName.Replace("<", "");
                                strLastName = strLastName.Replace(";", "");
                                strLastName = strLastName.Replace("?", "");

                                m_oContact.LastName = strLastName;
                                break;

                            //Contact Mobile Phone
                            case "S3a1c":
                                m_oContact.MobileTelephoneNumber = objColValues[0].ToString();
                                break;
                            //Contact Work Phone Primary
                            case "S3a08":
                                m_oContact.BusinessTelephoneNumber = objColValues[0].ToString();
                                break;
                            //Contact Work Phone Secondary
                            case "S3a1b":
                                m_oContact.Business2TelephoneNumber = objColValues[0].ToString();
                                break;
                            //Contact Home Phone Primary
                            case "S3a09":
                                m_oContact.HomeTelephoneNumber = objColValues[0].ToString();
                                break;								
                            //Contact Home Phone Secondary
                            case "S3a2f":
                                m_oContact.Home2TelephoneNumber = objColValues[0].ToString();
                                break;
                            //Home Address City
                            case "S3a59":
                                m_oContact.HomeAddressCity = objColValues[0].ToString();
                                break;


                            //Home Address Country
                            case "S3a5a":
                                m_oContact.HomeAddressCountry = objColValues[0].ToString();
                                break;
                            //Home Address Zip
                            case "S3a5b":
                                m_oContact.HomeAddressPostalCode = objColValues[0].ToString();
                                break;
                            //Home Address State
                            case "S3a5c":
                                m_oContact.HomeAddressState = objColValues[0].ToString();
                                break;
                            //Home Address Street
                            case "S3a5d":
                                m_oContact.HomeAddressStreet = objColValues[0].ToString();
                                break;

                            //Other Address City
                            case "S3a5f":
                                m_oContact.OtherAddressCity = objColValues[0].ToString();
                                break;
                            //Other Address City
                            case "S3a60":
                                m_oContact.OtherAddressCity = objColValues[0].ToString();
                                break;
                            //Other Address Zip
                            case "S3a61":
                                m_oContact.OtherAddressPostalCode = objColValues[0].ToString();
                                break;
                            //Other Address State
                            case "S3a62":
                                m_oContact.OtherAddressState = objColValues[0].ToString();
                                break;
                            //Other Address Street
                            case "S3a63":
                                m_oContact.OtherAddressStreet = objColValues[0].ToString();
                                break;

                            //Bussiness Address Country
                            case "S808d":
                                m_oContact.BusinessAddressCountry = objColValues[0].ToString();
                                break;
                            //Bussiness Address Country
                            case "S804B":
                                m_oContact.BusinessAddressCountry = objColValues[0].ToString();
                                break;

                            //Country or region
                            case "S3a26":
                                // S3a26 fills both this instance's CountryOrRegion and the
                                // contact's business country. The summary row does not read
                                // CountryOrRegion.
                                CountryOrRegion = objColValues[0].ToString();
                                m_oContact.BusinessAddressCountry = objColValues[0].ToString();
                                break;
                            //Bussiness Address City
                            case "S8097":
                                m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;
                            //Bussiness Address City Country City
                            case "S804C":
                                m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;
                            //Bussiness Address zip
                            case "S3a2a":
                                m_oContact.BusinessAddressPostalCode = objColValues[0].ToString();
                                break;
                            //Bussiness Address zip city attribute  Contact bus Address zip
                            case "S804D":
                                m_oContact.BusinessAddressPostalCode = objColValues[0].ToString();
                                break;
                            //Bussiness Address zip city attribute  Contact bus Address zip
                            case "S809e":
                                m_oContact.BusinessAddressPostalCode = objColValues[0].ToString();
                                break;
                            //Bussiness Address state
                            case "S80a5":
                                m_oContact.BusinessAddressState = objColValues[0].ToString();
                                break;
                            //Bussiness Address state
                            case "S804E":
                                m_oContact.BusinessAddressState = objColValues[0].ToString();
                                break;
                            //Contact Bussiness Address
                            case "S80a6":
                                m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            case "S804F":
                                m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            //Company Name
                            case "S3a16":
                                // Companies is cleaned of '<', ';' and '?' and kept on this
                                // instance for the summary row's Company cell.
                                Companies = objColValues[0].ToString();

                                Companies = Companies.Replace("<", "");
                                Companies = Companies.Replace(";", "");
                                Companies = Companies.Replace("?", "");
                                
                                m_oContact.Companies = Companies  ;
                                // This method copies the cleaned text into both Companies and
                                // CompanyName on the contact. The 2010 setter sets only Companies.
                                m_oContact.CompanyName = m_oContact.Companies;
                                break;

                            //Company main phone
                            case "S3a57":
                                m_oContact.CompanyMainTelephoneNumber = objColValues[0].ToString();
                                break;
                            //Department
                            case "S3a18":
                                m_oContact.Department = objColValues[0].ToString();
                                break;
                            //Office location
                            case "S3a19":
                                // The office location stays on this instance. This method gives
                                // the contact no office value.
                                strOffice = objColValues[0].ToString();
                                break;
                            //Contact Gender
                            case "I3a4d":
                                // Gender is parsed as an integer without a local guard.
                                // Non-numeric text, including the "" that Validate makes of an
                                // empty value, is logged by the per-key catch.
                                m_oContact.Gender = int.Parse(objColValues[0].ToString());
                                break;

                            //Contact Profession
                            case "S3a46":
                                m_oContact.Profession = objColValues[0].ToString();
                                break;
                            //Contact JobTitle
                            case "S3a17":
                                m_oContact.JobTitle = objColValues[0].ToString();
                                break;
                            //Contact Assistant Name
                            case "S3a30":
                                // In this method both S3a30 and S3a2e fill AssistantName. In the
                                // 2010 setter S3a2e fills the assistant's telephone number
                                // instead.
                                m_oContact.AssistantName = objColValues[0].ToString();
                                break;
                            //Contact Assistant Name session,6,27,Major
                            case "S3a2e":
                                m_oContact.AssistantName = objColValues[0].ToString();
                                break;

                            //Contact Manager Name
                            case "S3a4e":
                                m_oContact.ManagerName = objColValues[0].ToString();
                                break;
                            //Contact Pager
                            case "S3a21":
                                m_oContact.PagerNumber = objColValues[0].ToString();
                                break;
                            //Contact Car Phone
                            case "S3a1e":
                                m_oContact.CarTelephoneNumber = objColValues[0].ToString();
                                break;
                            //Contact Other Phone
                            case "S3a1f":
                                m_oContact.OtherTelephoneNumber = objColValues[0].ToString();
                                break;
                            //Contact ISDN
                            case "S3a2d":
                                // ISDN is mirrored on this instance as well as set on the contact.
                                // The summary row does not read the mirror.
                                strISDN = objColValues[0].ToString();
                                m_oContact.ISDNNumber = objColValues[0].ToString();
                                break;
                            //Contact Internet free busy address
                            case "S8106":
                                m_oContact.InternetFreeBusyAddress = objColValues[0].ToString();
                                break;

                            //Contact Primary Fax
                            case "S3a25":
                                m_oContact.HomeFaxNumber = objColValues[0].ToString();
                                break;

                            //Contact Secondary Fax
                            case "S3a24":
                                m_oContact.BusinessFaxNumber = objColValues[0].ToString();
                                break;

                            //Contact Tertiary Fax
                            case "S3a23":
                                m_oContact.OtherFaxNumber = objColValues[0].ToString();
                                break;
                            //Contact Web Page
                            case "S3a51":
                                m_oContact.WebPage = objColValues[0].ToString();
                                break;

                            //Contact Email Address
                            //Parsing Email Address 1

                            case "S81b2":
                                // The address is replaced only while Email1Address is empty or
                                // lacks an "@", so the first value containing "@" sticks. Later
                                // columns cannot overwrite it.
                                if ((Email1Address != null && !Email1Address.Contains("@")) || String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                }
                            break;

                            //Contact Email Address
                            //Parsing Email Address 1
                            case "S81ae":
                                if ((Email1Address != null && !Email1Address.Contains("@")) || String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString(); 
                                }
                            break;

                            //Contact Email Address
                            //Parsing Email Address 1
                            case "S81af":
                                if ((Email1Address != null && !Email1Address.Contains("@")) || String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                }
                            break;

                            //Contact Email Address
                            case "S81b0":
                                if ((Email1Address != null && !Email1Address.Contains("@")) || String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                }
                            break;

                            //Contact Email Address
                            case "S81b1":
                                if ((Email1Address != null && !Email1Address.Contains("@")) || String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                }
                            break;

                            //Contact Email Address
                            //Parsing Email Address 1
                            case "S801f":
                                // This column replaces Email1Address unconditionally. It is
                                // applied again after the loop so that it wins regardless of
                                // dictionary order.
                                Email1Address = objColValues[0].ToString();
                                m_oContact.Email1Address = objColValues[0].ToString();
                                break;
                            //Contact Email Address
                            //Parsing Email Address 2
                            case "S8014":
                                // Email2Address follows the same rule, keeping the first value
                                // containing an "@", through S8014, S81b7, S81b3, S81b5, S81b6 and
                                // S8011. On 8192-byte pages S802d also takes part.
                                if ((Email2Address != null && !Email2Address.Contains("@")) || String.IsNullOrEmpty(Email2Address))
                                {
                                    Email2Address = objColValues[0].ToString();
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 1
                            case "S8013":
                                // This test uses !IsNullOrEmpty, so it replaces Email1Address
                                // whenever that field already has any text.
                                if ((Email1Address != null && !Email1Address.Contains("@")) || !String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                }
                                break;
                            //Contact Email Address
                            //Parsing Email Address 3
                            case "S8015":
                                // Email3Address follows the same rule through S8015, S81bc, S81ba
                                // and S81bb, and through S8012 and S802e as page size allows.
                                if ((Email3Address != null && !Email3Address.Contains("@")) || String.IsNullOrEmpty(Email3Address))
                                {
                                    Email3Address = objColValues[0].ToString();
                                    m_oContact.Email3Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 1
                            case "S81b8":
                                if ((Email1Address != null && !Email1Address.Contains("@")) || String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                }
                                break;

                            case "S81b7":
                                if ((Email2Address != null && !Email2Address.Contains("@")) || String.IsNullOrEmpty(Email2Address))
                                {
                                    Email2Address = objColValues[0].ToString();
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 2
                            case "S81b3":
                                if ((Email2Address != null && !Email2Address.Contains("@")) || String.IsNullOrEmpty(Email2Address))
                                {
                                    Email2Address = objColValues[0].ToString();
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 2
                            case "S81b5":
                                if ((Email2Address != null && !Email2Address.Contains("@")) || String.IsNullOrEmpty(Email2Address))
                                {
                                    Email2Address = objColValues[0].ToString();
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;


                            //Contact Email Address
                            //Parsing Email Address 2
                            case "S81b6":
                                if ((Email2Address != null && !Email2Address.Contains("@")) || String.IsNullOrEmpty(Email2Address))
                                {
                                    Email2Address = objColValues[0].ToString();
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 2
                            case "S8011":
                                if ((Email2Address != null && !Email2Address.Contains("@")) || String.IsNullOrEmpty(Email2Address))
                                {
                                    Email2Address = objColValues[0].ToString();
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;

                            case "S81bc":
                                if ((Email3Address != null && !Email3Address.Contains("@")) || String.IsNullOrEmpty(Email3Address))
                                {
                                    Email3Address = objColValues[0].ToString();
                                    m_oContact.Email3Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 3
                            case "S81ba":
                                if ((Email3Address != null && !Email3Address.Contains("@")) || String.IsNullOrEmpty(Email3Address))
                                {
                                    Email3Address = objColValues[0].ToString();
                                    m_oContact.Email3Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 3
                            case "S81bb":
                                if ((Email3Address != null && !Email3Address.Contains("@")) || String.IsNullOrEmpty(Email3Address))
                                {
                                    Email3Address = objColValues[0].ToString();
                                    m_oContact.Email3Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 3
                            case "S8012":
                                // The "@" test applies only when the page size is 8192. For other
                                // page sizes an empty address is the only case that gets replaced.
                                if ((m_appVariables.m_intPageSize == 8192 && Email3Address != null && !Email3Address.Contains("@")) || String.IsNullOrEmpty(Email3Address))
                                {
                                    Email3Address = objColValues[0].ToString();
                                    m_oContact.Email3Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 1
                            case "S802c":
                                if ((m_appVariables.m_intPageSize == 8192 && Email1Address != null && !Email1Address.Contains("@")) || String.IsNullOrEmpty(Email1Address))
                                {
                                    Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 2
                            case "S802d":
                                if ((m_appVariables.m_intPageSize == 8192 && Email2Address != null && !Email2Address.Contains("@")) || String.IsNullOrEmpty(Email2Address))
                                {
                                    Email2Address = objColValues[0].ToString();
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address
                            //Parsing Email Address 3
                            case "S802e":
                                if ((m_appVariables.m_intPageSize == 8192 && Email3Address != null && !Email3Address.Contains("@")) || String.IsNullOrEmpty(Email3Address))
                                {
                                    Email3Address = objColValues[0].ToString();
                                    m_oContact.Email3Address = objColValues[0].ToString();
                                }
                                break;

                            //Contact Email Address to Display name
                            case "S81b4":
                                // Display names are written unconditionally. Only the address
                                // fields apply the "@" test.
                                m_oContact.Email2DisplayName = objColValues[0].ToString();
                                break;
                            //Contact Email Address2 to Display name
                            case "S81b9":
                                m_oContact.Email3DisplayName = objColValues[0].ToString();
                                break;
                            //Contact IMAddress
                            case "S8022":
                                m_oContact.IMAddress = objColValues[0].ToString();
                                break;
                            #endregion

                            //Contact Folder ID
                            case "Q6748":
                                // Folder id and item id stay on this instance. The folder id keys
                                // the summary table, and the item id fills its Id cell.
                                strFolderId = objColValues[0].ToString();
                                break;
                            //Item Id
                            case "N67b0":
                                strContactId = objColValues[0].ToString();
                                break;
                            
                            //Contact Type
                            case "S1a":
                                // The message class goes to both the contact and the summary row's
                                // Type cell.
                                strType = objColValues[0].ToString();
                                m_oContact.MessageClass = objColValues[0].ToString();
                                break;
                            //Date Created   
                            case "T39":                              
                                try
                                {
                                    // The value is a FILETIME: 100-nanosecond ticks since
                                    // 1601-01-01 UTC. FromFileTime converts it to local time, and
                                    // ToString formats it in the current culture. Negative ticks
                                    // throw and are logged.
                                    Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                    DateTime dt = DateTime.FromFileTime(val);
                                    // Only the formatted text is kept, so the creation time
                                    // reaches the summary row but not the contact.
                                    strDate = dt.ToString();
                                }
                                catch (Exception excep)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;

                            //Birthday
                            case "T3008":
                                try
                                {
                                    // The birthday from this column is trusted only for 4096-byte
                                    // pages. T3a42 below sets it for any page size.
                                    if (m_appVariables.m_intPageSize == 4096)
                                    {
                                        // FromFileTime throws for values outside the DateTime
                                        // range. The local catch logs it and the birthday keeps
                                        // its earlier value.
                                        Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                        m_oContact.Birthday = DateTime.FromFileTime(val);
                                    }
                                }
                                catch (Exception excep)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;
                            case "T3a42":
                                try
                                {
                                    Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                    // T3a42 has no page-size test. On 4096-byte pages with both
                                    // birthday columns present, the one enumerated later wins.
                                    m_oContact.Birthday = DateTime.FromFileTime(val);
                                }
                                catch (Exception excep)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;
                            //Anniversary
                            case "T3a41":
                                try
                                {
                                    Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                    m_oContact.Anniversary = DateTime.FromFileTime(val);
                                }
                                catch (Exception excep)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;

                            //Attachment
                            case "N67b3":
                                ArrayList       obAttachLocations = null;
                                string          attBlob=null;
                                string[]        attachIds=null;
                                Attachment      objAttachment = null;
                                try
                                {
                                    // The list is fetched again by key, so it is the same list as
                                    // objColValues. Byte arrays arrive untouched because Validate
                                    // skipped them.
                                    obAttachLocations = p_dictColVal["N67b3"];
                                    if (obAttachLocations[0] != null)
                                    {
                                        // The attachment blob may arrive as raw bytes or as hex
                                        // text. Both are normalised to an upper-case hex string
                                        // without dashes before the ids are parsed.
                                        if (obAttachLocations[0].GetType().ToString().ToLower().Equals("system.byte[]"))
                                            attBlob = BitConverter.ToString((byte[])obAttachLocations[0]).Replace("-", "");
                                        else
						                attBlob = obAttachLocations[0].ToString();
                                        // attachIds is cleared before the call, so a previous id
                                        // array cannot survive when the call leaves the out value
                                        // null.
                                        attachIds = null;
                                        // Both a true result and a non-null array are needed
                                        // before the item's attachment list and the offset list
                                        // are replaced.
                                        if (EdbAttachment.GetAttachmentIds(attBlob, out attachIds))
                                        {
                                            if (attachIds != null)
                                            {
                                                // The attachment list and the offset list are
                                                // rebuilt together, so each kept attachment has a
                                                // matching offset entry under the same id and file
                                                // name.
                                                m_attachOffsetList = new ArrayList();
                                                m_oContact.Attachments = new ArrayList();
                                                for (int iLoopCnt = 0; iLoopCnt < attachIds.Length; iLoopCnt++)
                                                {
                                                    objAttachment = null;
                                                    // Attachments are looked up in the row's own table,
                                                    // p_strTableName, which is also stored in each
                                                    // offset record.
                                                    EdbAttachment.GetAttachment(attachIds[iLoopCnt], false, p_strTableName, out objAttachment, m_appVariables);
                                                    if (objAttachment != null)
                                                    {
                                                      bool bIsBadAttachment = false;
                                                      // An attachment is dropped only when data, name,
                                                      // extension and size are all missing and it is not
                                                      // embedded.
                                                      if (objAttachment.AsArray == null &&
                                                        String.IsNullOrEmpty(objAttachment.FileName) &&
                                                        String.IsNullOrEmpty(objAttachment.Extension) &&
                                                        objAttachment.FileSize == 0 &&
                                                        !objAttachment.IsEmbeded)
                                                      {
                                                        bIsBadAttachment = true;
                                                      }
                                                      if (!bIsBadAttachment)
                                                      {
                                                        // Only the last part of the id, the attachment id
                                                        // from the blob, is filled. The other four parts are
                                                        // empty strings.
                                                        objAttachment.Attachment_ID = new AttachmentID (
                                                          "", 
                                                          "", 
                                                          "", 
                                                          "", 
                                                          attachIds[iLoopCnt]);

                                                        m_oContact.Attachments.Add(objAttachment);

                                                        // The offset record stores the table name,
                                                        // attachment id, this item's message id and the file
                                                        // name together, in the same order as Attachments.
                                                        EdbEngine.AttachmentOffset objAttachmentOffset = new EdbEngine.AttachmentOffset(p_strTableName, attachIds[iLoopCnt], m_messageID, objAttachment.FileName);

                                                        m_attachOffsetList.Add(objAttachmentOffset);

                                                      }
                                                    }
                                                    else
                                                    {
                                                        // A missing attachment is logged and skipped. It
                                                        // does not stop the remaining ids.
                                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                                finally
                                {
                                    obAttachLocations = null;
                                    attBlob = null;
                                    attachIds = null;
                                    objAttachment = null;
                                }
                                break;

                                //HTML body for Older version
                            case "N1013":
                                try
                                {
                                    obAttachLocations = null;
                                    obAttachLocations = p_dictColVal["N1013"];
                                    if (obAttachLocations[0] != null)
                                    {
                                        // The type test uses objColValues while the value is read
                                        // from obAttachLocations. Both refer to the same list,
                                        // since they are looked up by the same key.
                                        if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            // ASCII decoding turns every byte above 0x7F into '?'.
                                            strHtmlBody = new ASCIIEncoding().GetString((byte[])obAttachLocations[0]);
                                        }
                                        else
                                        {
                                            strHtmlBody = obAttachLocations[0].ToString();
                                        }
                                        // HTMLBody is written by N1013, S1000, N827b and N1013
                                        // again through the byte path. The one enumerated last
                                        // wins.
                                        m_oContact.HTMLBody = strHtmlBody;
                                        // The instance copy is cleared at once, so strHtmlBody
                                        // holds no body after this case.
                                        strHtmlBody = null;
                                    }
                                }
                                catch
                                {
                                }

                                break;

                            //Text body for Older version
                            case "S1000":
                                try
                                {
                                    obAttachLocations = null;
                                    obAttachLocations = p_dictColVal["S1000"];
                                    if (obAttachLocations[0] != null)
                                    {
                                        if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            // Plain-text body bytes are stored in HTMLBody as
                                            // well, so the result depends on the order in which
                                            // the body keys are enumerated.
                                            m_oContact.HTMLBody = new ASCIIEncoding().GetString((byte[])obAttachLocations[0]);
                                        }
                                        else
                                        {
                                            m_oContact.HTMLBody = obAttachLocations[0].ToString();
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                break;

                            //HTML body for Newer version
                            case "N827b":
                                try
                                {
                                    obAttachLocations = null;
                                    obAttachLocations = p_dictColVal["N827b"];
                                    if (obAttachLocations[0] != null)
                                    {
                                        byte[] htmlData = null;
                                        try
                                        {
                                            if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                // Raw bytes are used as they are. Text is taken as
                                                // hex and converted first. Either way the result is
                                                // decoded as ASCII.
                                                htmlData = (byte[])objColValues[0];
                                            }
                                            else
                                            {
                                                htmlData = m_appVariables.m_objHelper.HexStringToByteArray(obAttachLocations[0].ToString());
                                            }
                                            if (htmlData != null)
                                            {
                                                // If htmlData is null, strHtmlBody keeps its earlier
                                                // value, which is null unless another path set it.
                                                // The contact's HTMLBody then receives that value.
                                                strHtmlBody = new ASCIIEncoding().GetString(htmlData);
                                            }
                                            m_oContact.HTMLBody = strHtmlBody;
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                        htmlData = null;
                                    }
                                }
                                catch
                                {
                                }
                                break;

                                //TEXT body for Newer version
                               case "N1009":
                                try
                                {
                                    obAttachLocations = null;
                                    obAttachLocations = p_dictColVal["N1009"];
                                    if (obAttachLocations[0] != null)
                                    {
                                        try
                                        {
                                            byte[] data = null;
                                            if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                data = (byte[])obAttachLocations[0];
                                            }
                                            else
                                            {
                                                data = m_appVariables.m_objHelper.HexStringToByteArray(obAttachLocations[0].ToString());
                                            }
                                            string str = "";
                                            // The body is LZFu-compressed. Only a successful
                                            // decode replaces RTFBody.
                                            if (data != null && m_appVariables.m_objHelper.LzfuDecoderVersion2(data, out str))
                                            {
                                                // N1009 is the only column that sets RTFBody in this
                                                // method.
                                                m_oContact.RTFBody = str;
                                            }
                                            str = null;
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                    }

                                }
                                catch
                                {
                                }
                                break;
                            // Columns without a case are ignored, but their string values have
                            // still been cleaned by Validate and written back into the caller's
                            // lists.
                            default:
                            break;
                        }
                    }
                    }
                    catch (Exception excep)
                    {
                        // Per-key failures are logged at error level and do not change the
                        // method's result.
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
                    }
                }

                //for 2007 public folder version
               if ((m_appVariables.m_intPageSize == 8192 && m_appVariables.isPublicFolderScan == true))
                    {
                        // On public-folder scans with 8192-byte pages, further columns supply
                        // fallback business address parts after the loop.
                        ArrayList arrData = new ArrayList();
                        // The test reads this instance's city mirror, which this method never
                        // assigns. It still holds the constructor's "", so whenever S80db has
                        // values it replaces the city the loop set on the contact.
                        if ((null == this.strBusinessAddressCity || "" == this.strBusinessAddressCity))
                        {
                            if (p_dictColVal.TryGetValue("S80db", out arrData) && arrData.Count != 0)
                            {
                                // This block is outside any per-key try. A null first value makes
                                // ToString throw, and the outer catch then makes the whole method
                                // return false.
                                m_oContact.BusinessAddressCity = arrData[0].ToString();
                            }
                        }

                        // The postal-code mirror also keeps the constructor's "", so the same
                        // holds for S80e1.
                        if ((null == this.BusinessAddressPostalCode || "" == this.BusinessAddressPostalCode))
                        {
                            if (p_dictColVal.TryGetValue("S80e1", out arrData) && arrData.Count != 0)
                            {
                                m_oContact.BusinessAddressPostalCode = arrData[0].ToString();
                            }
                        }

                        if ((null == this.strBusinessAddressState || "" == this.strBusinessAddressState))
                        {
                            if (p_dictColVal.TryGetValue("S80e8", out arrData) && arrData.Count != 0)
                            {
                                m_oContact.BusinessAddressState = arrData[0].ToString();
                            }
                        }

                        // The post-office-box mirror is not set by the constructor and starts
                        // null. The test passes for null as well as "".
                        if ((null == this.BusinessAddressPostOfficeBox || "" == this.BusinessAddressPostOfficeBox))
                        {
                            if (p_dictColVal.TryGetValue("S80e2", out arrData) && arrData.Count != 0)
                            {
                                m_oContact.BusinessAddressPostOfficeBox = arrData[0].ToString();
                            }
                        }
                    }

                try
                {
                    ArrayList arEmail1Data = null;

                    // Email1Address is re-applied from this column after the loop so that it
                    // overrides every conditional address assignment made above.
                    if (p_dictColVal.TryGetValue("S801f", out arEmail1Data))
                    {
                        // When TryGetValue succeeds the list is not null, but an empty list makes
                        // the index throw. The empty catch then leaves the address as the loop set
                        // it.
                        if (arEmail1Data[0] != null)
                        {
                            Email1Address = arEmail1Data[0].ToString();
                            m_oContact.Email1Address = arEmail1Data[0].ToString();
                        }
                    }
                   
                }
                catch
                {
                }                      
                // True means the row was processed. Per-key failures are only logged and do not
                // change it.
                bReturn = true;
            }
            catch (Exception excep)
            {
                // Reached for failures outside the per-key handlers, such as a null dictionary or
                // a null value in the fallback block. The method then returns false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }

            return bReturn;
        }

        /// <summary>
        /// sets values for Table fields.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary contains the ColumnName with ArrayList of values.</param>
        private void SetDistListProps(Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            // A null dictionary skips the loop. Only the member hand-over at the end still runs.
            if (p_dictColVal != null)
            {
                ArrayList   objColValues        = null;
                string      strColumnName       = null;
                string      strRes              = null;

                //Loop for total properties
                //Parse all the properties and set the values for the variables
                foreach (string strKey in p_dictColVal.Keys)
                {
                    objColValues = (ArrayList)p_dictColVal[strKey];

                    try
                    {
                        // An empty value list makes this index throw, and the per-key catch logs
                        // it.
                        if (objColValues != null && objColValues[0] != null)
                        {
                            #region Extended property
                            // Strings have NUL, CR and LF removed before dispatch, and the result
                            // is stored back into the dictionary.
                            if (objColValues[0].GetType().ToString().ToLower() != "system.byte[]" && objColValues[0] != null && objColValues[0] != null)
                                objColValues[0] = Validate(objColValues[0].ToString());

                            strColumnName = strKey;

                            switch (strColumnName)
                            {
                                //Distribution List Members
                                case "MN81ac":
                                    // Any of these member columns replaces m_strDistItems, so the
                                    // last one enumerated wins.
                                    strRes = objColValues[0].ToString();
                                    // As in the contact setters, a byte-array value becomes its
                                    // type name through ToString, so only hex text decodes into
                                    // members.
                                    byte[] btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                    ParseDistListMembers(ref btData, out m_strDistItems);
                                    break;
                                case "MN81cb":
                                    strRes = objColValues[0].ToString();
                                    // btData is declared in the first case and reused here. C#
                                    // scopes a variable declared in a case to the whole switch
                                    // block.
                                    btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                    ParseDistListMembers(ref btData, out m_strDistItems);
                                    break;
                                case "MN811c":
                                    strRes = objColValues[0].ToString();
                                    btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                    ParseDistListMembers(ref btData, out m_strDistItems);
                                    break;
                                case "MN810a":
                                    strRes = objColValues[0].ToString();
                                    btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                    ParseDistListMembers(ref btData, out m_strDistItems);
                                    break;
                                case "MN810b":
                                    strRes = objColValues[0].ToString();
                                    btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                    ParseDistListMembers(ref btData, out m_strDistItems);
                                    break;

                                case "MN80f4":
                                    strRes = objColValues[0].ToString();
                                    btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                    ParseDistListMembers(ref btData, out m_strDistItems);
                                    break;

                                //DistributionList DleName
                                case "S3001":
                                    // The list name is set only once, from whichever of these
                                    // columns is enumerated first with a value.
                                    if (string.IsNullOrEmpty(m_oDistList.DLName))
                                    {
                                        m_oDistList.DLName = objColValues[0].ToString();
                                    }
                                    break;

                                case "S81c5":
                                    if (string.IsNullOrEmpty(m_oDistList.DLName))
                                    {
                                        m_oDistList.DLName = objColValues[0].ToString();
                                    }
                                    break;

                                //DistributionList DleName
                                case "S70":
                                    if (string.IsNullOrEmpty(m_oDistList.DLName))
                                    {
                                        m_oDistList.DLName = objColValues[0].ToString();
                                    }
                                    break;

                                //Message Importance
                                case "L26":                                    
                                    try
                                    {
                                        // Importance is stored plus one, so a raw 1 becomes 2. A
                                        // parse failure keeps the previous value.
                                        m_oDistList.Importance = int.Parse(objColValues[0].ToString()); 
                                        m_oDistList.Importance += 1;                                 
                                    }
                                    catch (Exception excep)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                    }
                                    break;

                                //Message codepage
                                case "L3fde":
                                    // Not guarded locally. A bad code page is logged by the
                                    // per-key catch, and the list keeps its earlier value.
                                    m_oDistList.InternetCodepage = int.Parse(objColValues[0].ToString());
                                    break;

                                //Mileage
                                case "S814a":
                                    // As on the contact path, S814a and S8125 both write Mileage,
                                    // and S808b and S800b both write BillingInformation. The later
                                    // one in enumeration order wins.
                                    m_oDistList.Mileage = objColValues[0].ToString();
                                    break;

                                //Location
                                case "S3a0d":
                                    m_oDistList.Location = objColValues[0].ToString();
                                    break;

                                //Mileage
                                case "S8125":
                                    m_oDistList.Mileage = objColValues[0].ToString();
                                    break;

                                //Billing Information
                                case "S808b":
                                    m_oDistList.BillingInformation = objColValues[0].ToString();
                                    break;
                                //Billing Information
                                case "S800b":
                                    m_oDistList.BillingInformation = objColValues[0].ToString();
                                    break;

                                //Contact Title
                                case "S3a45":
                                    m_oDistList.Title = objColValues[0].ToString();
                                    break;
                                
                                //Company Title
                                case "S3a16":
                                    Companies = objColValues[0].ToString();

                                    Companies = Companies.Replace("<", "");
                                    Companies = Companies.Replace(";", "");
                                    Companies = Companies.Replace("?", "");

                                    m_oDistList.Companies = Companies;
                                    // Companies is only scratch space for the cleaned text and is
                                    // cleared afterwards, so a list's summary row gets no company
                                    // from here.
                                    Companies = null;
                                    break;

                                //Department
                                case "S3a18":
                                    m_oDistList.Department = objColValues[0].ToString();
                                    break;
                                //Office location
                                case "S3a19":
                                    // The office location stays on this instance. The list item
                                    // gets no office value from this method.
                                    strOffice = objColValues[0].ToString();
                                    break;
                                
                                //Contact IMAddress
                                case "S8022":
                                    m_oDistList.IMAddress = objColValues[0].ToString();
                                    break;
                                #endregion

                                //Folder ID
                                case "Q6748":
                                    // Folder id and item id stay on this instance for the summary
                                    // table, as on the contact path.
                                    strFolderId = objColValues[0].ToString();
                                    break;
                                //Item Id
                                case "N67b0":
                                    strContactId = objColValues[0].ToString();
                                    break;

                                //Contact Type
                                case "S1a":
                                    strType = objColValues[0].ToString();
                                    // The message class goes to both the list and the summary
                                    // row's Type cell.
                                    m_oDistList.MessageClass = objColValues[0].ToString();  
                                    break;

                                //Date Created   
                                case "T39":                              
                                    try
                                    {
                                        Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                        DateTime dt = DateTime.FromFileTime(val);
                                        // Only the formatted creation time is kept, for the
                                        // summary row. The list item gets no date from it.
                                        strDate = dt.ToString();
                                    }
                                    catch (Exception excep)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                    }
                                    break;

                                //Attachment
                                case "N67b3":
                                    ArrayList       obAttachLocations = null;
                                    string          attBlob = null;
                                    string[]        attachIds = null;
                                    Attachment      objAttachment = null;
                                    try
                                    {
                                        obAttachLocations = p_dictColVal["N67b3"];
                                        if (obAttachLocations[0] != null)
                                        {
                                            if (obAttachLocations[0].GetType().ToString().ToLower().Equals("system.byte[]"))
                                                attBlob = BitConverter.ToString((byte[])obAttachLocations[0]).Replace("-", "");
                                            else
                                                attBlob = obAttachLocations[0].ToString();
                                            attachIds = null;
                                            if (EdbAttachment.GetAttachmentIds(attBlob, out attachIds))
                                            {
                                                if (attachIds != null)
                                                {
                                                    // The list's attachments and the offset list are
                                                    // replaced together once ids are found.
                                                    m_attachOffsetList = new ArrayList();
                                                    m_oDistList.Attachments = new ArrayList();
                                                    for (int iLoopCnt = 0; iLoopCnt < attachIds.Length; iLoopCnt++)
                                                    {
                                                        objAttachment = null;
                                                        // Attachments are looked up in the row's own table,
                                                        // which is also recorded in each offset.
                                                        EdbAttachment.GetAttachment(attachIds[iLoopCnt], false, p_strTableName, out objAttachment, m_appVariables);
                                                        if (objAttachment != null)
                                                        {
                                                            bool bIsBadAttachment = false;
                                                            if (objAttachment.AsArray == null &&
                                                                String.IsNullOrEmpty(objAttachment.FileName) &&
                                                                String.IsNullOrEmpty(objAttachment.Extension) &&
                                                                objAttachment.FileSize == 0 &&
                                                                !objAttachment.IsEmbeded)
                                                            {
                                                                bIsBadAttachment = true;
                                                            }
                                                            if (!bIsBadAttachment)
                                                            {
                                                                objAttachment.Attachment_ID = new AttachmentID(
                                                                    "",
                                                                    "",
                                                                    "",
                                                                    "",
                                                                    attachIds[iLoopCnt]);

                                                                m_oDistList.Attachments.Add(objAttachment);

                                                                EdbEngine.AttachmentOffset objAttachmentOffset = new EdbEngine.AttachmentOffset(
                                                                    p_strTableName, attachIds[iLoopCnt], m_messageID, objAttachment.FileName);

                                                                m_attachOffsetList.Add(objAttachmentOffset);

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
                                    catch (Exception ex)
                                    {
                                    }
                                    finally
                                    {
                                        obAttachLocations = null;
                                        attBlob = null;
                                        attachIds = null;
                                        objAttachment = null;
                                    }
                                    break;

                                //HTML body for Older version
                                case "N1013":
                                    try
                                    {
                                        obAttachLocations = null;
                                        obAttachLocations = p_dictColVal["N1013"];
                                        if (obAttachLocations[0] != null)
                                        {
                                            if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                strHtmlBody = new ASCIIEncoding().GetString((byte[])obAttachLocations[0]);
                                            }
                                            else
                                            {
                                                strHtmlBody = obAttachLocations[0].ToString();
                                            }
                                            // HTMLBody is written by N1013, S1000 and N827b, so
                                            // the one enumerated last wins.
                                            m_oDistList.HTMLBody = strHtmlBody;
                                            strHtmlBody = null;
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    break;

                                //Text body for Older version
                                case "S1000":
                                    try
                                    {
                                        obAttachLocations = null;
                                        obAttachLocations = p_dictColVal["S1000"];
                                        if (obAttachLocations[0] != null)
                                        {
                                            if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                // The plain-text column is stored in HTMLBody for
                                                // lists as well.
                                                m_oDistList.HTMLBody = new ASCIIEncoding().GetString((byte[])obAttachLocations[0]);
                                            }
                                            else
                                            {
                                                m_oDistList.HTMLBody = obAttachLocations[0].ToString();
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;

                                //HTML body for Newer version
                                case "N827b":
                                    try
                                    {
                                        obAttachLocations = null;
                                        obAttachLocations = p_dictColVal["N827b"];
                                        if (obAttachLocations[0] != null)
                                        {
                                            byte[] htmlData = null;
                                            try
                                            {
                                                if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    htmlData = (byte[])objColValues[0];
                                                }
                                                else
                                                {
                                                    htmlData = m_appVariables.m_objHelper.HexStringToByteArray(obAttachLocations[0].ToString());
                                                }
                                                if (htmlData != null)
                                                {
                                                    // HTML data is decoded as ASCII, as on the contact
                                                    // path.
                                                    strHtmlBody = new ASCIIEncoding().GetString(htmlData);
                                                }
                                                m_oDistList.HTMLBody = strHtmlBody;
                                            }
                                            catch (Exception exp)
                                            {
                                            }
                                            htmlData = null;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;

                                //TEXT body for Newer version
                                case "N1009":
                                    try
                                    {
                                        obAttachLocations = null;
                                        obAttachLocations = p_dictColVal["N1009"];
                                        if (obAttachLocations[0] != null)
                                        {
                                            try
                                            {
                                                byte[] data = null;
                                                if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    data = (byte[])obAttachLocations[0];
                                                }
                                                else
                                                {
                                                    data = m_appVariables.m_objHelper.HexStringToByteArray(obAttachLocations[0].ToString());
                                                }
                                                string str = "";
                                                if (data != null && m_appVariables.m_objHelper.LzfuDecoderVersion2(data, out str))
                                                {
                                                    // Only a successful LZFu decode sets the list's
                                                    // RTFBody.
                                                    m_oDistList.RTFBody = str;
                                                }
                                                str = null;
                                            }
                                            catch (Exception exp)
                                            {
                                            }
                                        }

                                    }
                                    catch
                                    {
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception excep)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
                    }
                }

            }
            // Members are attached only when some member column was parsed. Otherwise the list
            // keeps its default member collection.
            if (m_oDistList != null && m_strDistItems != null)
            {
                // MemberCount is not updated here. Only the 2013 blob path sets it alongside
                // Members.
                m_oDistList.Members =  m_strDistItems;
            }

        }

        /// <summary>
        /// sets values for Table fields.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary contains the ColumnName with ArrayList of values.</param>
        internal bool SetMessageTableFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, IPMClassType p_classType)
        {
            bool                bReturn                 = false;
            ArrayList           objColValues            = null;
            string              strColumnName           = null;
            string              strRes                  = null;

            try
            {
                // A non-null value in either member column makes the row a distribution list
                // regardless of p_classType.
                if (p_dictColVal != null && (p_dictColVal.ContainsKey("MN811c") || p_dictColVal.ContainsKey("MN80f4")))
                {
                    objColValues = null;
                    // MN811c is preferred when both member keys exist.
                    if (p_dictColVal.ContainsKey("MN811c"))
                    {
                        objColValues = p_dictColVal["MN811c"];
                    }
                    else
                    {
                        objColValues = p_dictColVal["MN80f4"];
                    }

                    if (objColValues != null && objColValues[0] != null)
                    {
                        m_oDistList = new DistListItem();
                        m_oDistList.m_objIPMClassType=IPMClassType.IPM_DISTLIST;
                        SetDistListProps(p_dictColVal, ref p_strTableName);
                        // As in the older setter, the list path returns before any contact field
                        // is set.
                        return true;
                    }
                    else
                    {
                        m_oContact = new ContactItem();
                    }
                }
                else
                {
                    if (p_classType == IPMClassType.IPM_DISTLIST)
                    {
                        m_oDistList = new DistListItem();
                        m_oDistList.m_objIPMClassType = IPMClassType.IPM_DISTLIST;
                        SetDistListProps(p_dictColVal, ref p_strTableName);
                        return true;
                    }
                    else
                    {
                        m_oContact = new ContactItem();
                    }
                }
                // Every contact built here carries the contact class. A null dictionary reaches
                // the foreach below when the class is not a list, and the outer catch then makes
                // the method return false.
                m_oContact.m_objIPMClassType = IPMClassType.IPM_CONTACT;

                //Loop for total properties
                //Parse all the properties and set the values for the variables
                foreach (string strKey in p_dictColVal.Keys)
                {
                    objColValues = (ArrayList)p_dictColVal[strKey];
                    try
                    { 
                    // Strings are cleaned by Validate and written back before dispatch. Byte
                    // arrays pass through unchanged.
                    if (objColValues != null && objColValues[0] != null)
                    {
                        if (objColValues[0].GetType().ToString().ToLower() != "system.byte[]" && objColValues[0] != null && objColValues[0] != null)
                            objColValues[0] = Validate(objColValues[0].ToString());
                    }

                    // Validate returns "" or cleaned text, never null, so this second test passes
                    // whenever the first one did.
                    if (objColValues != null && objColValues[0] != null)
                        {
                        strColumnName = strKey;
                        switch (strColumnName)
                        {
                            //Distribution List Members
                            case "MN811c":  //attribute main_1                               
                                strRes = objColValues[0].ToString();
                                byte[] btData = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                // Members parsed on the contact path stay in this instance's list.
                                // The contact does not receive them.
                                ParseDistListMembers(ref btData, out m_strDistItems);
                                break;

                            //Distribution List Members
                            case "MN80f4":  //attribute_main_2
                                strRes = objColValues[0].ToString();
                                byte[] btData1 = m_appVariables.m_objHelper.HexStringToByteArray(strRes);
                                ParseDistListMembers(ref btData1, out m_strDistItems);
                                break;

                            
                            //Home address changed
                            case "S800a":  //whole address
                                // S800a is taken as the whole home address, with no page-size or
                                // scan-type test.
                                m_oContact.HomeAddress = objColValues[0].ToString();
                                break;

                            //persistent public folder 
                            case "S8013":
                                // This column is treated as a home address only during
                                // public-folder scans.
                                if (m_appVariables.isPublicFolderScan == true)
                                    m_oContact.HomeAddress = objColValues[0].ToString();
                                break;

                            //E mail address
                            case"S8037":  //email address
                            case "S8028":
                                // Both columns overwrite Email1 unconditionally, so the last one
                                // in enumeration order wins.
                                Email1Address = objColValues[0].ToString();
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                break;

                            //Gender
                             case "I3a4d":
                                 try
                                 {
                                     // Gender parse failures are swallowed without logging here.
                                     // The older setter logs them through its per-key catch.
                                     m_oContact.Gender = int.Parse(objColValues[0].ToString());
                                 }
                                 catch (Exception excep)
                                 {
                                 }
                                break;

                            //Language
                            case "S3a0c":
                                m_oContact.Language = objColValues[0].ToString();
                                break;

                            //To fetch the DisplayName for Email 1
                            case "S802b": //process_Session_ROP:Major change
                                m_oContact.Email1DisplayName = objColValues[0].ToString();
                                break;

                            //To fetch the Email 1 Address
                            case "S800e": //process_Session_ROP
                                // S800e writes only the contact's address, not the instance
                                // mirror, so it does not reach the summary row.
                                m_oContact.Email1Address = objColValues[0].ToString();
                                break;
                            
                            //Children
                            case "MS3a58":

                                MemoryStream memStream2 = null;
                                BinaryReader binReader2 = null;
                                byte[] temp2 = null;
                                try
                                {
                                    Children = objColValues[0].ToString();
                                    temp2 = System.Text.Encoding.UTF8.GetBytes(Children);
                                    int n = 0;
                                    // Same length-prefixed layout as the Children case in
                                    // SetMessageTableFields. A missing 0x1A marker yields index 0
                                    // through integer division and exits below.
                                    int index = System.BitConverter.ToString(temp2).Replace("-", "").IndexOf("1A", StringComparison.OrdinalIgnoreCase) / 2;
                                    if (index == -1 || index == 0)
                                    {
                                        break;
                                    }

                                    memStream2 = new MemoryStream(temp2);
                                    binReader2 = new BinaryReader(memStream2);
                                    binReader2.BaseStream.Position = index + 1;
                                    Children = "";
                                    int temppos = 0;
                                    int pos = 0;
                                    n = 0;
                                    for (; n < index; n++)
                                    {
                                        if (n != 0)
                                        {
                                            // The byte's hex digits are parsed as decimal, so 0x12
                                            // reads as 12 and a byte such as 0x0c throws. The
                                            // empty catch then leaves m_oContact.Children unset.
                                            temppos = int.Parse(temp2[n].ToString("x"));
                                            temppos = temppos - pos;
                                        }
                                        else
                                        {
                                            // Same layout as the older setter. For example, bytes
                                            // 04 09 1A give pieces of 3 and then 6 bytes, followed
                                            // by the remainder as the last name.
                                            temppos = int.Parse(temp2[n].ToString("x")) - 1;
                                        }
                                        Children = Children + System.Text.Encoding.UTF8.GetString(binReader2.ReadBytes(temppos));
                                        Children = Children + ",";
                                        pos = temppos;
                                    }

                                    int readPosition = (int)binReader2.BaseStream.Position;

                                    Children = Children + System.Text.Encoding.UTF8.GetString(binReader2.ReadBytes(temp2.Length - readPosition));

                                    m_oContact.Children = Children;
                                }
                                catch (Exception ex) { }
                                finally
                                {
                                    memStream2 = null;
                                    binReader2 = null;
                                    temp2 = null;
                                }
                                break;

                            //Native body
                            case "N1009": //NATIVE_BODY
                                ArrayList	attchoff = null;
                                byte[]		attBlob = null;
                                string      attBlobString = null;
                                try
                                {
                                    attchoff = null;
                                    attchoff = p_dictColVal["N1009"];
                                    if (attchoff[0] != null)
                                    {
                                        try
                                        {                                           
                                            if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                // attchoff and objColValues refer to the same list
                                                // for this key.
                                                attBlob = (byte[])attchoff[0];
                                            }
                                            else
                                            {
                                                attBlob = m_appVariables.m_objHelper.HexStringToByteArray(attchoff[0].ToString());
                                            }
                                            // Only a successful LZFu decode sets RTFBody.
                                            if (attBlob != null && m_appVariables.m_objHelper.LzfuDecoderVersion2(attBlob, out attBlobString))
                                            {
                                                // RTFBody comes only from N1009 in this method. When
                                                // the decode fails, the out text is not used.
                                                m_oContact.RTFBody = attBlobString;                       
                                            }                                            
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                break;

                            //To fetch the content msg importance
                            case "L26":  //main
                                string impVal = null;
                                ArrayList attchLoc= null;
                                try
                                {

                                    attchLoc= null;
                                    // The importance is read again from the dictionary and raised
                                    // by one, so 1 becomes 2. An empty value leaves the
                                    // constructor default.
                                    if (p_dictColVal.TryGetValue("L26", out attchLoc))
                                    {
                                        // After Validate the value is already a string. The test
                                        // below skips the "" that Validate makes of an empty
                                        // value, leaving the constructor default in place.
                                        impVal = attchLoc[0].ToString();

                                        if (impVal != null && impVal != "")
                                        {
                                            m_oContact.Importance = int.Parse(impVal);
                                            m_oContact.Importance += 1;
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                }
                                break;

                            //To fetch the HTML BODY
                            case "N1013": //N1013 79 ED
                                attchoff = null;
                                try
                                {
                                    attchoff = null;
                                    
                                    attchoff = p_dictColVal["N1013"];
                                    if (attchoff[0] != null)
                                    {
                                        if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            // Byte bodies are decoded as ASCII. Text bodies are
                                            // copied as they are.
                                            strHtmlBody = new ASCIIEncoding().GetString((byte[])attchoff[0]);
                                            m_oContact.HTMLBody = strHtmlBody;
                                            strHtmlBody = null;
                                        }
                                       
                                        else
                                        {
                                            m_oContact.HTMLBody = objColValues[0].ToString();
                                        }
                                        
                                    }
                                }
                                catch
                                {
                                }
                                break;

                            //Contact item ID
                            case "N67b0":
                                // Item id for the summary row, as in the older setter.
                                strContactId = objColValues[0].ToString();
                                break;

                            case "S802c": //process_Session_ROP
                                // This branch sets only this instance's Email1Address, and only
                                // while the contact has no address yet. The contact's own field is
                                // not changed.
                                if (string.IsNullOrEmpty(m_oContact.Email1Address))
                                Email1Address = objColValues[0].ToString();
                                break;

                            case "S800f": //process_Session_ROP
                                // Unlike S802c, S800f writes both the instance's and the contact's
                                // second address.
                                Email2Address = objColValues[0].ToString();
                                m_oContact.Email2Address = objColValues[0].ToString();
                                break;

                            //City
                            case "S80af": //main
                            case "S8093": //run2
                                // Business address parts in this block use first-non-empty-wins,
                                // so several column ids can feed the same field without
                                // overwriting each other.
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCity))
                                m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;

                            //Bussiness Address PostalCode
                            case "S80b1": //main 
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressPostalCode))
                                m_oContact.BusinessAddressPostalCode = objColValues[0].ToString();
                                break;

                            case "S3a29": //Process_session
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressStreet))
                                m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            case "S8092": //run2
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressStreet))
                                    m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            case "S3a2b":
                                // S3a2b writes the post-office box unconditionally. It overrides a
                                // value from S80ca or S815b enumerated earlier, while those two
                                // never override it.
                                m_oContact.BusinessAddressPostOfficeBox = objColValues[0].ToString();
                                break;

                            case "S8011": //Mailing_Address
                                // The mailing address keeps the first non-empty S8011 value.
                                if (string.IsNullOrEmpty(m_oContact.MailingAddress))
                                m_oContact.MailingAddress = objColValues[0].ToString();
                                break;


                            case "S3a15":
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddress))
                                    m_oContact.BusinessAddress = objColValues[0].ToString();
                                break;

                            //Business Address City
                            case "S80e4":  //contact_bus_Address_Attribute
                            case "S811d": //sin
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCity))
                                    m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;

                            //Contact Bussiness Address Country
                            case "S3a26":   //contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCountry))
                                {
                                    // The country fills both this instance's fields and the
                                    // contact, but only the first time.
                                    BusinessAddressCountry = CountryOrRegion = objColValues[0].ToString();
                                    m_oContact.BusinessAddressCountry = objColValues[0].ToString(); 
                                }
                                    break;

                            //Contact Bussiness Address State
                            case "S8121":   //sin
                                    if (string.IsNullOrEmpty(m_oContact.BusinessAddressState))
                                    m_oContact.BusinessAddressState = objColValues[0].ToString();
                                break;

                            //Contact Bussiness Address Street
                            case "S8122":
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressStreet))
                                    m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            case "N67b3":
                                ArrayList objAttachLocations = null;
                                string attBlob1="";
                                string [] attachIds =null;
                                Attachment objAttachment = null;
                                try
                                {
                                    objAttachLocations = null;
                                    objAttachLocations= p_dictColVal["N67b3"];
                                    if (objAttachLocations[0] != null)
                                    {
                                        attBlob1 = "";
                                        if (objAttachLocations[0].GetType().ToString().ToLower().Equals("system.byte[]"))
                                            attBlob1 = BitConverter.ToString((byte[])objAttachLocations[0]).Replace("-", "");
                                        else
                                            attBlob1 = objAttachLocations[0].ToString();
                                        attachIds = null;
                                        if (EdbAttachment.GetAttachmentIds(attBlob1, out attachIds))
                                        {
                                            if (attachIds!=null)
                                            {
                                                 // The contact's attachments and the offset list are
                                                 // replaced together once ids are found.
                                                 m_oContact.Attachments = new ArrayList();
                                                m_attachOffsetList= new ArrayList();
                                                 for (int iLoopCnt = 0; iLoopCnt < attachIds.Length; iLoopCnt++)
                                                {
                                                    objAttachment = null;
                                                   EdbAttachment.GetAttachment(attachIds[iLoopCnt], false, p_strTableName, out objAttachment, m_appVariables);
                                                    if (objAttachment != null)
                                                    {
                                                        bool bIsBadAttachment = false;
                                                        if (objAttachment.AsArray == null &&
                                                        String.IsNullOrEmpty(objAttachment.FileName) &&
                                                        String.IsNullOrEmpty(objAttachment.Extension) &&
                                                        objAttachment.FileSize == 0 &&
                                                        !objAttachment.IsEmbeded)
                                                        {
                                                          bIsBadAttachment = true;
                                                        }
                                                        if (!bIsBadAttachment)
                                                        {
                                                          objAttachment.Attachment_ID=new AttachmentID (
                                                              "", 
                                                              "", 
                                                              "", 
                                                              "", 
                                                              attachIds[iLoopCnt]);

                                                          m_oContact.Attachments.Add(objAttachment);

                                                        EdbEngine.AttachmentOffset objAttachmentOffset = new EdbEngine.AttachmentOffset(p_strTableName, attachIds[iLoopCnt], m_messageID, objAttachment.FileName);

                                                        m_attachOffsetList.Add(objAttachmentOffset);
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
                                catch (Exception ex)
                                {
                                }
                                finally
                                {
                                    objAttachLocations = null;
                                    attBlob1 = null;
                                    attBlob1 = null;
                                    attachIds = null;
                                }
                                break;

                            //Message body 82 7B
                            case "N827b":   //native_body
                                ArrayList objAttachLocations1 = null;
                                try
                                {
                                    objAttachLocations1 = null;
                                    objAttachLocations1 = p_dictColVal["N827b"];
                                    if (objAttachLocations1[0] != null)
                                    {
                                        try
                                        {
                                            // The byte test reads objColValues, while the bytes
                                            // come from objAttachLocations1; both hold the same
                                            // list for this key.
                                            if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                m_oContact.HTMLBody = new ASCIIEncoding().GetString((byte[])objAttachLocations1[0]);
                                            }
                                            else
                                            {
                                                m_oContact.HTMLBody = objColValues[0].ToString();
                                            }
                                            strHtmlBody = null;
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                break;

                            //ContactAccount
                            case "S3a00":
                                m_oContact.ContactAccount = objColValues[0].ToString();
                                break;

                            case "S3a05":
                                m_oContact.Suffix = objColValues[0].ToString();
                                break;

                            case "S3a10":
                                m_oContact.OrganizationalIDNumber = objColValues[0].ToString();
                                break;

                            case "S3a0d":
                                m_oContact.Location = objColValues[0].ToString();
                                break;

                            case "S3001":
                                // FullName takes the last S3001 value here, whereas the older
                                // setter keeps the first.
                                m_oContact.FullName = objColValues[0].ToString();
                                break;

                            case "S3a06":
                                FirstName = objColValues[0].ToString();

                                FirstName = FirstName.Replace("<", "");
                                FirstName = FirstName.Replace(";", "");
                                FirstName = FirstName.Replace("?", "");
                                m_oContact.FirstName = FirstName;
                                break;

                            case "S3a08":
                                m_oContact.BusinessTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a09":
                                m_oContact.HomeTelephoneNumber = objColValues[0].ToString();
                                break;

                            //company name
                            case "S3a16":
                                Companies = objColValues[0].ToString();

                                Companies = Companies.Replace("<", "");
                                Companies = Companies.Replace(";", "");
                                Companies = Companies.Replace("?", "");

                                m_oContact.Companies = Companies;
                                // Only Companies is set on the contact here. CompanyName is left
                                // as it was.
                                break;

                            case "S3a17":
                                m_oContact.JobTitle = objColValues[0].ToString();
                                break;

                            case "S3a18":
                                m_oContact.Department = objColValues[0].ToString();
                                break;

                            case "S3a19":
                                // The office location stays on this instance, as in the older
                                // setter.
                                strOffice = objColValues[0].ToString();
                                break;

                            case "S3a02":
                                m_oContact.CallbackTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a1a":
                                m_oContact.PrimaryTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a1c":
                                m_oContact.MobileTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a1d":
                                m_oContact.RadioTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a2c":
                                m_oContact.TelexNumber = objColValues[0].ToString();
                                break;

                            case "S3a23":
                                m_oContact.OtherFaxNumber = objColValues[0].ToString();
                                break;

                            case "S3a24":
                                m_oContact.BusinessFaxNumber = objColValues[0].ToString();
                                break;

                            case "S3a25":
                                m_oContact.HomeFaxNumber = objColValues[0].ToString();
                                break;

                            //Assisstant Name
                            case "S3a30":
                                // In this layout S3a30 is the assistant's name, and S3a2e is the
                                // assistant's telephone number.
                                m_oContact.AssistantName = objColValues[0].ToString();
                                break;

                            case "S3a43":
                                m_oContact.Hobby = objColValues[0].ToString();
                                break;

                            //MiddleName
                            case "S3a44":
                                strMiddleName = objColValues[0].ToString();

                                strMiddleName = strMiddleName.Replace("<", "");
                                strMiddleName = strMiddleName.Replace(";", "");
                                strMiddleName = strMiddleName.Replace("?", "");
                                m_oContact.MiddleName = strMiddleName;
                                break;

                            //Title
                            case "S3a45":
                                m_oContact.Title = objColValues[0].ToString();
                                break;

                            //Profession
                            case "S3a46":
                                m_oContact.Profession = objColValues[0].ToString();
                                break;

                            case "S3a47":
                                m_oContact.ReferredBy = objColValues[0].ToString();
                                break;

                            case "S3a48":
                                m_oContact.Spouse = objColValues[0].ToString();
                                break;

                            case "S3a49":
                                m_oContact.ComputerNetworkName = objColValues[0].ToString();
                                break;

                            case "S3a50":
                                m_oContact.PersonalHomePage = objColValues[0].ToString();
                                break;

                            case "S3a4b":
                                m_oContact.TTYTDDTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a57":
                                m_oContact.CompanyMainTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a59":
                                m_oContact.HomeAddressCity = objColValues[0].ToString();
                                break;

                            case "S3a60":
                                // In this layout S3a60 fills the other address's country.
                                m_oContact.OtherAddressCountry = objColValues[0].ToString();
                                break;

                            case "S3a61":
                                m_oContact.OtherAddressPostalCode = objColValues[0].ToString();
                                break;

                            //state
                            case "S3a62":
                                m_oContact.OtherAddressState = objColValues[0].ToString();
                                break;

                            case "S3a63":
                                m_oContact.OtherAddressStreet = objColValues[0].ToString();
                                break;

                            //LastName
                            case "S3a11":
                                strLastName = objColValues[0].ToString();

                                strLastName = strLastName.Replace("<", "");
                                strLastName = strLastName.Replace(";", "");
                                strLastName = strLastName.Replace("?", "");
                                m_oContact.LastName = strLastName;
                                break;

                            case "S3a1b":
                                m_oContact.Business2TelephoneNumber= objColValues[0].ToString();
                                break;

                            case "S3a2f":
                                m_oContact.Home2TelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a4f":
                                m_oContact.NickName = objColValues[0].ToString();
                                break;

                            case "S3a5a":
                                m_oContact.HomeAddressCountry = objColValues[0].ToString();
                                break;

                            case "S3a5b":
                                m_oContact.HomeAddressPostalCode = objColValues[0].ToString();
                                break;

                            case "S3a5c":
                                m_oContact.HomeAddressState = objColValues[0].ToString();
                                break;

                            case "S3a5d":
                                m_oContact.HomeAddressStreet = objColValues[0].ToString();
                                break;

                            case "S3a5f":
                                m_oContact.OtherAddressCity = objColValues[0].ToString();
                                break;

                            //Contact Business Address City
                            case "S80f5":   //service test load contact_main_bus_Address
                            case "S80c6":   //process_session
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCity))
                                    m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;

                            //Contact Business Address City
                            case "S80de":   //process_session contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCity))
                                    m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;

                            //Contact Bussiness Address Country
                            case "S80c7":   //Process_session
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCountry))
                                    m_oContact.BusinessAddressCountry = objColValues[0].ToString();
                                break;

                            case "S80df":   //contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCountry))
                                    m_oContact.BusinessAddressCountry = objColValues[0].ToString();
                                break;

                            //Contact Address Postal Code
                            case "S3a2a":   //service
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressPostalCode))
                                    m_oContact.BusinessAddressPostalCode = objColValues[0].ToString();
                                break;

                            //Contact Bussiness Address State
                            case "S80f6":   //2010 run3 persistent
                            case "S80c9":    //process_session
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressState))
                                    m_oContact.BusinessAddressState = objColValues[0].ToString();
                                break;

                            //Contact Bussiness Address Street
                            // Sometimes street goes in the second row
                            case "S80f4":    //2010 run3 persistent
                            case "S80c5":   //Process session
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressStreet))
                                    m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            case "S80e2":   //process_session
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressStreet))
                                    m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            case "S80ca":   //process_session
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressPostOfficeBox))
                                m_oContact.BusinessAddressPostOfficeBox = objColValues[0].ToString();
                                break;

                            case "S3a2e":
                                m_oContact.AssistantTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a4e":
                                m_oContact.ManagerName = objColValues[0].ToString();
                                break;

                            //Pager
                            case "S3a21":
                                m_oContact.PagerNumber = objColValues[0].ToString();
                                break;

                            case "S3a1e":
                                m_oContact.CarTelephoneNumber = objColValues[0].ToString();
                                break;

                            //Other phone Number
                            case "S3a1f":
                                m_oContact.OtherTelephoneNumber = objColValues[0].ToString();
                                break;

                            case "S3a2d":
                                m_oContact.ISDNNumber = objColValues[0].ToString();
                                break;

                            case "S8006":
                                // Billing information comes from S8006 here. The older setter
                                // reads S808b and S800b.
                                m_oContact.BillingInformation = objColValues[0].ToString();
                                break;
                               
                            //First Name
                            case "S8091":
                                FirstName = objColValues[0].ToString();

                                FirstName = FirstName.Replace("<", "");
                                FirstName = FirstName.Replace(";", "");
                                FirstName = FirstName.Replace("?", "");
                                m_oContact.FirstName = FirstName;
                                break;

                            case "S8106":
                                m_oContact.InternetFreeBusyAddress = objColValues[0].ToString();
                                break;

                            case "S8012":
                                // S8012 fills FileAs in this layout. In the older setter it is an
                                // e-mail address column.
                                m_oContact.FileAs = objColValues[0].ToString();
                                break;

                            case "S3a51":
                                m_oContact.WebPage = objColValues[0].ToString();
                                break;

                                //Email Address 1
                            case "S81ae":	//main
                                // Angle brackets, semicolons and question marks are removed from
                                // the address. The local copy is then cleared, so the summary row
                                // built later gets no address from this column.
                                Email1Address = objColValues[0].ToString();

                                Email1Address = Email1Address.Replace("<", "");
                                Email1Address = Email1Address.Replace(";", "");
                                Email1Address = Email1Address.Replace("?", "");
                                m_oContact.Email1Address = Email1Address;
                                Email1Address = null;
                                break;

                            case "S801a":   //run2/run3
                                // These columns are accepted only when the text contains an "@".
                                if (objColValues[0].ToString().Contains("@") == true)
                                {
                                m_oContact.Email1Address = objColValues[0].ToString();
                                }
                                break;

                                //Email Address 2
                            case "S801b":
                                if (objColValues[0].ToString().Contains("@") == true)
                                {
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                }
                                break;
                            case "S81b1": //Notes1
                                // S81b1, S8023, S801c and S81b8 overwrite the contact's first
                                // address unconditionally. Together with S8037, S8028, S800e,
                                // S81ae and S801a, the last one enumerated decides it.
                                m_oContact.Email1Address = objColValues[0].ToString();
                                break;
                            case "S8010":
                                // S8010, S8025 and S81bb overwrite the contact's third address
                                // unconditionally, and S8019 does so under its own guard.
                                m_oContact.Email3Address = objColValues[0].ToString();
                                break;

                            //Business Address City
                            case "S8159":  //contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCity))
                                    m_oContact.BusinessAddressCity = objColValues[0].ToString();
                                break;

                            //Contact Bussiness Address Country
                            case "S815c":   //contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressCountry))
                                    m_oContact.BusinessAddressCountry = objColValues[0].ToString();
                                break;

                            case "S80e5": //2010  - service - load2  public folder
                            case "S815a": //contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressState))
                                    m_oContact.BusinessAddressState = objColValues[0].ToString();
                                break;

                            case "S80e3": //public folder - service - load2
                            case "S8158": //contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressStreet))
                                    m_oContact.BusinessAddressStreet = objColValues[0].ToString();
                                break;

                            case "S815b": //contact_bus_Address_Attribute
                                if (string.IsNullOrEmpty(m_oContact.BusinessAddressPostOfficeBox))
                                    m_oContact.BusinessAddressPostOfficeBox = objColValues[0].ToString();
                                break;

                            case "S8017":
                                // The check is on this instance's Email1Address, which these
                                // fallback columns never set themselves.
                                if (string.IsNullOrEmpty(Email1Address))
                                    m_oContact.Email1Address = objColValues[0].ToString();
                                break;

                            case "S8018":
                                // The second-address mirror is set only by S800f in this method.
                                // S8018 therefore applies unless S800f gave a non-empty value
                                // earlier in enumeration order.
                                if (string.IsNullOrEmpty(Email2Address))
                                    m_oContact.Email2Address = objColValues[0].ToString();
                                break;

                            case "S8019":
                                // The third-address mirror is never assigned by this method and
                                // keeps the constructor's "", so S8019 applies whenever it has a
                                // value.
                                if (string.IsNullOrEmpty(Email3Address))
                                    m_oContact.Email3Address = objColValues[0].ToString();
                                break;
                            case "S8023":
                                m_oContact.Email1Address = objColValues[0].ToString();
                                break;
                            case "S8024":
                                m_oContact.Email2Address = objColValues[0].ToString();
                                break;
                            case "S8025":
                                m_oContact.Email3Address = objColValues[0].ToString();
                                break;
                                
                            //Contact Email Address
                            //Parsing Email Address 4
                            case "S801c":
                                m_oContact.Email1Address = objColValues[0].ToString();
                                break;
                            //Contact Email Address
                            //Parsing Email Address 4
                            case "S81b8":
                                m_oContact.Email1Address = objColValues[0].ToString();
                                break;

                            //Contact Email Address
                            //Parsing Email Address 5
                            case "S800c":
                                m_oContact.Email2Address = objColValues[0].ToString();
                                break;
                            //Contact Email Address
                            //Parsing Email Address 5
                            case "S81b6":
                                m_oContact.Email2Address = objColValues[0].ToString();
                                break;

                            //Contact Email Address
                            //Parsing Email Address 8
                            case "S81bb":
                                m_oContact.Email3Address = objColValues[0].ToString();
                                break;

                            //Contact Email Address to Display name
                            case "S81b4":
                                m_oContact.Email2DisplayName = objColValues[0].ToString();
                                break;
                            //Contact Email Address2 to Display name
                            case "S81b9":
                                m_oContact.Email3DisplayName = objColValues[0].ToString();
                                break;

                            case "S801d":
                                m_oContact.IMAddress = objColValues[0].ToString();
                                break;


                            //For 2010 and 2013
                            //Contact DisplayName
                            case "Se1d":
                                // Display name for the summary row only. The contact's FullName
                                // comes from S3001.
                                strDisplayName = objColValues[0].ToString();
                                break;

                            //Folder ID
                            case "Q6748":
                                strFolderId = objColValues[0].ToString();
                                break;

                            case "S1a":
                                // The message class goes to both the contact and the summary row's
                                // Type cell.
                                strType = objColValues[0].ToString();
                                m_oContact.MessageClass = objColValues[0].ToString();
                                break;
                            //Date Created   
                            case "T39":
                                try
                                {
                                    Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                    DateTime dt = DateTime.FromFileTime(val);
                                    // Only the formatted creation time is kept, for the summary
                                    // row.
                                    strDate = dt.ToString();
                                }
                                catch (Exception excep)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;

                            //Birthday 
                            case "Te06":  //main
                            case "T3a42": //run2
                                try
                                {
                                    Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                    // Te06 and T3a42 both feed the birthday with no page-size
                                    // test, so the last one enumerated wins.
                                    m_oContact.Birthday = DateTime.FromFileTime(val);
                                }
                                catch (Exception excep)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;

                            //Anniversary 
                            case "T3007":	//main
                            case "T3a41": //run2
                                try
                                {
                                    Int64 val = System.Convert.ToInt64(objColValues[0].ToString());
                                   // T3007 and T3a41 both feed the anniversary, so the last one
                                   // enumerated wins.
                                   m_oContact.Anniversary = DateTime.FromFileTime(val);
                                }
                                catch (Exception excep)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(excep.StackTrace);
                                }
                                break;

                            //Text body for Older version
                            case "S1000":
                                try
                                {
                                    attchoff = null;
                                    attchoff = p_dictColVal["S1000"];
                                    if (attchoff[0] != null)
                                    {
                                        if (objColValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            // Byte bodies are decoded as ASCII, so bytes above
                                            // 0x7F become '?'.
                                            attBlob = (byte[])objColValues[0];
                                            if (attBlob != null)
                                            {
                                                m_oContact.HTMLBody = Encoding.ASCII.GetString(attBlob);
                                            }
                                        }
                                        else
                                        {
                                            m_oContact.HTMLBody = attchoff[0].ToString();
                                        }
                                    }

                                }
                                catch
                                {
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    }
                    catch (Exception excep)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
                    }
                }     
                // True means the loop finished. Individual key failures are only logged.
                bReturn = true;
            }
            catch (Exception excep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }

            return bReturn;
        }

        /// <summary>
        /// Returns "" for null or empty input. Otherwise it removes NUL, CR and LF characters, so
        /// "a\r\nb" becomes "ab". Other characters are kept.
        /// </summary>
        private string Validate(string p_strValidate)
        {
            // Null becomes "", so the setters never write null back into a value list through this
            // method.
            if (p_strValidate==null || "" == p_strValidate)
            {
                return "";
            }
            string strReturn = p_strValidate;
            try
            {
                // The Contains checks skip building a new string when a character is absent. The
                // result is the same as calling Replace directly.
                if (strReturn.Contains("\0"))
                {
                    strReturn = strReturn.Replace("\0", "");
                }

                if (strReturn.Contains("\r"))
                {
                    strReturn = strReturn.Replace("\r", "");
                }

                if (strReturn.Contains("\n"))
                {
                    strReturn = strReturn.Replace("\n", "");
                }
            }
            catch (Exception excep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
            return strReturn;
        }

       
        /// <summary>
        /// adds this contact item to global hash table for generating datatable report.
        /// </summary>
        /// <returns>returns true if succesfully added else returns false.</returns>
        internal bool AddItemToGlobalHash()
        {
            bool        bReturn     = false;
            DataTable   dtTemp      = null;

            try
            {
                //Check whether given Folder already exists or not.
                if (m_appVariables.hshFidDatatableMap.Contains(strFolderId))
                {
                    // The stored value is cast to DataTable. This class only stores tables built
                    // by InitializeDatatable under this map.
                    dtTemp = (DataTable)m_appVariables.hshFidDatatableMap[strFolderId];
                    // A failed row add leaves the table as it was, and it is not written back.
                    bReturn = SetDatatableValues(ref dtTemp);
                    if (bReturn)
                    {
                        // The same table object is stored again. The row already reached it
                        // through the reference.
                        m_appVariables.hshFidDatatableMap[strFolderId] = dtTemp;
                    }
                }
                else
                {
                    // The first item of a folder creates its table. The columns must exist before
                    // SetDatatableValues names them.
                    dtTemp = new DataTable();
                    bReturn = InitializeDatatable(ref dtTemp);
                    if (bReturn)
                    {
                        bReturn = SetDatatableValues(ref dtTemp);
                    }

                    if (bReturn)
                    {
                        // If the row could not be added, the new table is not stored, so the next
                        // item of that folder builds a fresh table.
                        m_appVariables.hshFidDatatableMap[strFolderId] = dtTemp;
                    }
                }
            }
            catch (Exception excep)
            {
                // Any failure while looking up or storing the table is logged, and the method
                // reports false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace.ToString());

            }
            return bReturn;
        }

                /// <summary>
        /// initializes the datatable with required columns.
        /// </summary>
        /// <param name="p_dtabFolderItems">a reference to DataTable</param>
        /// <returns>returns true if succesfully completed else returns false.</returns>
        internal bool InitializeDatatable(ref DataTable p_dtabFolderItems)
        {
            bool        bReturn    = false;
            try 
	        {
                // Columns added by name alone are typed as string, so every cell holds text,
                // including the date.
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("Date");
                p_dtabFolderItems.Columns.Add("Display Name");
                p_dtabFolderItems.Columns.Add("First Name");
                p_dtabFolderItems.Columns.Add("Middle Name");
                p_dtabFolderItems.Columns.Add("Last Name");
                p_dtabFolderItems.Columns.Add("Email Address 1");
                p_dtabFolderItems.Columns.Add("Company");
                p_dtabFolderItems.Columns.Add("Profession");
                p_dtabFolderItems.Columns.Add("FolderID");
                // A second call on the same table throws DuplicateNameException at the first
                // column, and the method returns false.
                bReturn = true;
	        }
	        catch (Exception excep)
	        {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
	        }
            return bReturn;
        }

        /// <summary>
        /// updates the datatable with keyvalue pair.
        /// </summary>
        /// <param name="p_dtabFolderItems">a reference to DataTable</param>
        /// <returns>returns true if succesfully completed else returns false.</returns>
        private bool SetDatatableValues(ref DataTable p_dtabFolderItems)
        {
            bool        bReturn     = false;
            DataRow     dtRowTemp;

            try
            {
                // NewRow creates a detached row with the table's columns. The row joins the table
                // only at Rows.Add.
                dtRowTemp = p_dtabFolderItems.NewRow();

                // Every cell comes from this instance's mirror fields, not from m_oContact or
                // m_oDistList. Fields a setter writes only onto the item object never appear here,
                // and the 2013 setters fill none of these mirrors.
                dtRowTemp["Display Name"]   = strDisplayName;
                dtRowTemp["First Name"]     = FirstName;
                dtRowTemp["Middle Name"]    = strMiddleName;
                dtRowTemp["Last Name"]      = strLastName;
                dtRowTemp["Email Address 1"] = Email1Address;
                dtRowTemp["Company"]    = Companies;
                // No setter in this class assigns strProfession, so the Profession cell receives
                // the constructor's "".
                dtRowTemp["Profession"] = strProfession;
                dtRowTemp["Id"]         = strContactId;
                dtRowTemp["FolderID"]    = strContactId;
                // Date is set only when a creation time was parsed. Otherwise the cell stays
                // DBNull.
                if (strDate != null )
                {
                    // The constructor sets strDate to "", so without a T39 column this cell still
                    // receives an empty string.
                    dtRowTemp["Date"]       = strDate; 
                }
                
                dtRowTemp["Type"]       = strType;
                // Rows.Add is reached only when every column name above exists in the table. A
                // missing name throws at its indexer, and the method returns false.
                p_dtabFolderItems.Rows.Add(dtRowTemp);
                bReturn = true;
            }
            catch (Exception excep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
            return bReturn;
        }

        /// <summary>
        /// sets values for Table fields.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary contains the ColumnName with ArrayList of values.</param>
        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, string p_strMailBoxID, IPMClassType p_classType)
        {
            bool bReturn = false;
            ContactID objContactID = new ContactID();
            FolderID objFolderId = new FolderID();
            // 1252 serves as both code pages until the CodePage column or the property blob
            // supplies one.
            int iMessageCodePage = 1252;
            int iInternetCodePage = 1252;
            // The body-format default of 3 matches the HTML branch of the body switch. It reaches
            // the contact only through the BodyType column.
            int iBodyFormat = 3;
            byte[] btSubobjectsBlob = null;
            try
            {
                // On this path a row counts as a list only through p_classType. Member columns are
                // not inspected.
                if (p_classType == IPMClassType.IPM_DISTLIST)
                {
                    return SetMessageTableFields_2013_DISTLIST(ref p_dictColVal, p_strMailBoxID);
                }
                // Created before the blobs are parsed, because SetProperties_2013 reads and writes
                // m_oContact.
                m_oContact = new ContactItem();
                m_oContact.m_objIPMClassType =IPMClassType.IPM_CONTACT;

                // Indexing the dictionary throws KeyNotFoundException when "CodePage" or
                // "BodyType" is absent. The outer catch then logs it and returns false with a
                // half-filled contact. A present but unparsable value falls back to 1252.
                ArrayList arrCodePage = p_dictColVal["CodePage"];
                if (arrCodePage != null)
                {
                    try
                    {
                        iMessageCodePage = Convert.ToInt32(arrCodePage[0].ToString());
                    }
                    catch (Exception)
                    {
                        iMessageCodePage = 1252;
                    }
                    // The column's code page is set on the contact before the blob is parsed.
                    // String entries read before the blob's own code-page entry are decoded with
                    // it.
                    m_oContact.InternetCodepage = iMessageCodePage;

                    iInternetCodePage = iMessageCodePage;
                }

                //to determine what type of body is used
                arrCodePage = p_dictColVal["BodyType"];
                if (arrCodePage != null)
                {
                    try
                    {
                        iBodyFormat = Convert.ToInt32(arrCodePage[0].ToString());
                        // Body formats above 3 are clamped to 3, which the switch below treats as
                        // HTML. For example, 5 becomes 3. Values 1 and 2 select plain text and
                        // RTF.
                        if (iBodyFormat > 3)
                        {
                            iBodyFormat = 3;
                        }
                    }
                    catch (Exception)
                    {
                        iBodyFormat = 3;
                    }
                    // BodyFormat is set only when the BodyType list exists. Values of 0 or below
                    // are kept as they are and also reach the HTML branch later.
                    m_oContact.BodyFormat = iBodyFormat;
                }

                // The property blob is parsed before the column loop. The code page it reports
                // replaces iInternetCodePage, which the body decoding below then uses.
                if (p_dictColVal.ContainsKey("PropertyBlob"))
                {
                    arrCodePage = p_dictColVal["PropertyBlob"];
                    // An empty list under PropertyBlob makes this index throw, and the outer catch
                    // turns that into a false result.
                    if (arrCodePage[0] != null)
                    {
                        // ToString on a byte array yields its type name, "System.Byte[]". The
                        // upper-cased comparison therefore tells raw bytes apart from hex text.
                        if (arrCodePage[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            btSubobjectsBlob = (byte[])arrCodePage[0];
                        }
                        else
                        {
                            btSubobjectsBlob = m_appVariables.m_objHelper.HexStringToByteArray(arrCodePage[0].ToString());
                        }
                    }

                    if (btSubobjectsBlob != null)
                    {
                        // The result flag is ignored. The code page comes back through the out
                        // parameter, and it is the contact's current code page when no blob entry
                        // sets one.
                        SetProperties_2013(ref btSubobjectsBlob, p_strMailBoxID, out iInternetCodePage);
                    }
                }

                int iOffPageProp;
                if (p_dictColVal.ContainsKey("OffPagePropertyBlob"))
                {
                    arrCodePage = p_dictColVal["OffPagePropertyBlob"];
                    if (arrCodePage[0] != null)
                    {
                        if (arrCodePage[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            btSubobjectsBlob = (byte[])arrCodePage[0];
                        }
                        else
                        {
                            btSubobjectsBlob = m_appVariables.m_objHelper.HexStringToByteArray(arrCodePage[0].ToString());
                        }
                    }
                    // The off-page blob's code page goes into a throwaway variable, so only the
                    // main blob can change the body code page. If an off-page key exists but its
                    // value is null, btSubobjectsBlob still holds the main blob, which is then
                    // parsed a second time.
                    iOffPageProp = 0;
                    if (btSubobjectsBlob != null)
                    {
                        SetProperties_2013(ref btSubobjectsBlob, p_strMailBoxID, out iOffPageProp);
                    }
                }
                
                //Loop for total properties
                //Parse all the properties and set the values for the variables
                foreach (string strKey in p_dictColVal.Keys)
                {
                    arrCodePage = (ArrayList)p_dictColVal[strKey];
                    try
                    {
                        // Values that are null, empty or the literal text "NULL" in any case are
                        // skipped, so they never overwrite fields already set from the property
                        // blobs.
                        if (arrCodePage != null && arrCodePage.Count > 0 && arrCodePage[0] != null && arrCodePage[0].ToString().ToUpper() != "NULL" && !String.IsNullOrEmpty(arrCodePage[0].ToString()))
                        {
                            string strColumnName = strKey;

                            switch (strColumnName)
                            {
                                //Recived Time
                                case "DateSent":
                                    // DateTime.Parse uses the current culture. A value in another
                                    // date format throws, is logged by the per-key catch, and
                                    // leaves SentOn as set by the blob.
                                    m_oContact.SentOn = DateTime.Parse(arrCodePage[0].ToString());
                                    break;

                                //Recieved Time
                                case "DateReceived":
                                    // Parsed with the current culture like DateSent. A column
                                    // value replaces any delivery time the blob set.
                                    m_oContact.ReceivedTime = DateTime.Parse(arrCodePage[0].ToString());
                                    break;

                                //Is Read
                                case "IsRead":
                                    // Only the text "true", in any case, marks the item read.
                                    // Every other value marks it unread.
                                    if (arrCodePage[0].ToString().ToLower().Equals("true"))
                                    {
                                        m_oContact.UnRead = false;
                                    }
                                    else
                                    {
                                        m_oContact.UnRead = true;
                                    }
                                    break;

                                //MessageID
                                case "MessageId":
                                    // The identifier comes from m_messageID, not from the column
                                    // value. The column only has to be present and non-empty to
                                    // trigger this.
                                    objContactID.strContactID = m_messageID;
                                    break;

                                //FolderID
                                case "FolderId":
                                    // The folder part of the id is filled only when this column is
                                    // present.
                                    objFolderId.m_strFolderID = arrCodePage[0].ToString();
                                    objContactID.m_objFolderID = objFolderId;
                                    break;

                                //Contact Size
                                case "Size":
                                    // Size is parsed without a local guard, and bad text is logged
                                    // by the per-key catch.
                                    m_oContact.Size = int.Parse(arrCodePage[0].ToString());
                                    break;

                                //Message Importance
                                case "Importance":
                                    // Importance is stored as given, without the plus one the
                                    // older setters apply.
                                    m_oContact.Importance = int.Parse(arrCodePage[0].ToString()) ;
                                    break;

                                //MessageClass
                                case "MessageClass":
                                    m_oContact.MessageClass = arrCodePage[0].ToString() ;
                                    break;

                                //Body
                                case "Content":
                                case "NativeBody":
                                    string strBody = "";
                                    // The blob variable is reused here, so the property-blob bytes
                                    // are no longer referenced after this point.
                                    btSubobjectsBlob = null;
                                    if (arrCodePage[0] != null)
                                    {
                                        if (arrCodePage[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btSubobjectsBlob = (byte[])arrCodePage[0];
                                        }
                                        else
                                        {
                                            btSubobjectsBlob = m_appVariables.m_objHelper.HexStringToByteArray(arrCodePage[0].ToString());
                                        }
                                        if (btSubobjectsBlob != null)
                                        {
                                            // Decoding order: LZFu-compressed data first, then
                                            // blobs whose first byte is 0x18, which are
                                            // decompressed and stored as a hex string, and
                                            // otherwise plain bytes in the message code page. An
                                            // unknown code page makes Encoding.GetEncoding throw,
                                            // which the per-key catch logs.
                                            if (m_appVariables.m_objHelper.isLzfuDecoderVersion2Data(btSubobjectsBlob))
                                            {
                                                // The decoder receives the blob's code page when the
                                                // blob had one, otherwise the CodePage column value
                                                // or 1252.
                                                m_appVariables.m_objHelper.LzfuDecoderVersion2(btSubobjectsBlob, iInternetCodePage, out strBody);
                                            }
                                            else if (btSubobjectsBlob[0] == 0x18)
                                            {
                                                byte[] decompressedData = null;
                                                m_appVariables.m_objHelper.DecompressWin2k3(ref btSubobjectsBlob, out decompressedData);
                                                if (decompressedData != null)
                                                {
                                                    // This branch stores upper-case hex text rather than
                                                    // decoded characters. For example, bytes 48 69
                                                    // become "4869".
                                                    strBody = BitConverter.ToString(decompressedData).Replace("-", "");
                                                }
                                            }
                                            else
                                            {
                                                Encoding tempEncoding = Encoding.GetEncoding(iInternetCodePage);
                                                if (tempEncoding != null)
                                                {
                                                    strBody = tempEncoding.GetString(btSubobjectsBlob);
                                                }
                                            }

                                        }
                                    }
                                    // The body is routed by BodyFormat: 1 gives plain text, 2
                                    // gives RTF, and anything else gives HTML. When both Content
                                    // and NativeBody are present, the one enumerated last wins.
                                    switch (m_oContact.BodyFormat)
                                    {
                                        case 1:
                                            m_oContact.Body = strBody;
                                            break;
                                        case 2:
                                            m_oContact.RTFBody = strBody;
                                            break;
                                        default:
                                            m_oContact.HTMLBody = strBody;
                                            break;
                                    }
                                    break;

                                case "SubobjectsBlob":
                                    ArrayList objAttachLocations = null;
                                    string attBlob1 = null;
                                    string[] attachIds = null;
                                    Attachment objAttachment = null;
                                    try
                                    {
                                        objAttachLocations = null;
                                        // The same list as arrCodePage, fetched again by key.
                                        objAttachLocations = p_dictColVal["SubobjectsBlob"];
                                        if (objAttachLocations[0] != null)
                                        {
                                            attBlob1 = string.Empty;
                                            if (objAttachLocations[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                attBlob1 = System.BitConverter.ToString((byte[])objAttachLocations[0]).Replace("-", "");
                                            else
                                                attBlob1 = objAttachLocations[0].ToString();
                                            attachIds = null;
                                            if (!String.IsNullOrEmpty(attBlob1))
                                            {
                                                // The 2013 attachment ids are read only from
                                                // non-empty text. When no ids are found, Attachments
                                                // is left as it was.
                                                EdbAttachment.GetAttachmentIds_2013(attBlob1, out attachIds, m_appVariables);
                                            }
                                            if (attachIds != null)
                                            {
                                                m_oContact.Attachments = new ArrayList();
                                                m_attachOffsetList = new ArrayList();
                                                for (int iLoopCnt = 0; iLoopCnt < attachIds.Length; iLoopCnt++)
                                                {
                                                    objAttachment = null;
                                                    // Attachments for this layout live in a per-mailbox
                                                    // table. The same name is stored in the offset
                                                    // record so the data can be located later.
                                                    string strTableName = "Attachment_" + p_strMailBoxID;
                                                    EdbAttachment.GetAttachment_2013(attachIds[iLoopCnt], p_strMailBoxID, false, strTableName, out objAttachment, m_appVariables);                                                    
                                                    if (objAttachment != null)
                                                    {
                                                            // The contact photo is recognised only when the
                                                            // property blob set HasPicture and the file name
                                                            // contains "CONTACTPICTURE" in any case.
                                                            if (m_oContact.HasPicture && !String.IsNullOrEmpty(objAttachment.FileName) && objAttachment.FileName.ToUpper().Contains("CONTACTPICTURE"))
                                                            {
                                                                objAttachment.AttachmentContactPhoto = true;
                                                            }
                                                            
                                                        bool bIsBadAttachment = false;
                                                        // An attachment is dropped only when it has no data,
                                                        // name, extension or size and is not embedded at the
                                                        // same time. One present field is enough to keep it.
                                                        if (objAttachment.AsArray == null &&
                                                        String.IsNullOrEmpty(objAttachment.FileName) &&
                                                        String.IsNullOrEmpty(objAttachment.Extension) &&
                                                        objAttachment.FileSize == 0 &&
                                                        !objAttachment.IsEmbeded)
                                                        {
                                                            bIsBadAttachment = true;
                                                        }
                                                        if (!bIsBadAttachment)
                                                        {
                                                            objAttachment.Attachment_ID = new AttachmentID(
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                attachIds[iLoopCnt]);

                                                            m_oContact.Attachments.Add(objAttachment);

                                                            // Offset records here name the per-mailbox
                                                            // attachment table rather than a table passed in by
                                                            // the caller.
                                                            EdbEngine.AttachmentOffset objAttachmentOffset = new EdbEngine.AttachmentOffset(
                                                                strTableName,
                                                                attachIds[iLoopCnt],
                                                                m_messageID,
                                                                objAttachment.FileName
                                                            );

                                                            m_attachOffsetList.Add(objAttachmentOffset);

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
                                    catch (Exception ex)
                                    {
                                        // Attachment failures are logged on this path. The older
                                        // setters swallow them.
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                                    }
                                    finally
                                    {
                                        objAttachLocations = null;
                                        attBlob1 = null;
                                        attBlob1 = null;
                                        attachIds = null;
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception excep)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
                    }
                }
                // The ID is attached even when MessageId or FolderId was absent, in which case
                // those parts keep their defaults.
                m_oContact.Contact_ID = objContactID;
                bReturn = true;
            }
            catch (Exception excep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
            return bReturn;
        }

        /// <summary>
        /// sets values for Table fields.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary contains the ColumnName with ArrayList of values.</param>
        private bool SetMessageTableFields_2013_DISTLIST(ref Dictionary<string, ArrayList> p_dictColVal, string p_strMailBoxID)
        {
            bool bReturn = false;
            // Holds the list's message id and folder, as ContactID does on the contact path.
            DistributionListID objContactID = new DistributionListID();
            FolderID objFolderId = new FolderID();
            int iMessageCodePage = 1252;
            int iInternetCodePage = 1252;
            int iBodyFormat = 3;
            byte[] btSubobjectsBlob = null;
            try
            {
                // Created before blob parsing, because SetProperties_2013_DISTLIST reads
                // m_oDistList at once.
                m_oDistList = new DistListItem();
                m_oDistList.m_objIPMClassType = IPMClassType.IPM_DISTLIST;

                // Throws KeyNotFoundException when "CodePage" or "BodyType" is missing. The outer
                // catch logs it and returns false.
                ArrayList arrCodePage = p_dictColVal["CodePage"];
                if (arrCodePage != null)
                {
                    try
                    {
                        iMessageCodePage = Convert.ToInt32(arrCodePage[0].ToString());
                    }
                    catch (Exception)
                    {
                        iMessageCodePage = 1252;
                    }
                    // The column's code page is set on the list before the blob is parsed, so
                    // early string entries use it.
                    m_oDistList.InternetCodepage = iMessageCodePage;

                    iInternetCodePage = iMessageCodePage;
                }

                //to determine what type of body is used
                arrCodePage = p_dictColVal["BodyType"];
                if (arrCodePage != null)
                {
                    try
                    {
                        iBodyFormat = Convert.ToInt32(arrCodePage[0].ToString());
                        // Formats above 3 are clamped to 3, which means HTML below.
                        if (iBodyFormat > 3)
                        {
                            iBodyFormat = 3;
                        }
                    }
                    catch (Exception)
                    {
                        iBodyFormat = 3;
                    }
                    // BodyFormat is set only when the BodyType list exists. Values of 0 or below
                    // reach the HTML branch.
                    m_oDistList.BodyFormat = iBodyFormat;
                }

                if (p_dictColVal.ContainsKey("PropertyBlob"))
                {
                    arrCodePage = p_dictColVal["PropertyBlob"];
                    // An empty list under PropertyBlob makes this index throw, and the method
                    // returns false.
                    if (arrCodePage[0] != null)
                    {
                        if (arrCodePage[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            btSubobjectsBlob = (byte[])arrCodePage[0];
                        }
                        else
                        {
                            btSubobjectsBlob = m_appVariables.m_objHelper.HexStringToByteArray(arrCodePage[0].ToString());
                        }
                    }

                    if (btSubobjectsBlob != null)
                    {
                        // The result flag is ignored. Only the out code page is used, for LZFu
                        // body decoding below.
                        SetProperties_2013_DISTLIST(ref btSubobjectsBlob, p_strMailBoxID, out iInternetCodePage);
                    }
                }

                int iOffPageProp;
                if (p_dictColVal.ContainsKey("OffPagePropertyBlob"))
                {
                    arrCodePage = p_dictColVal["OffPagePropertyBlob"];
                    if (arrCodePage[0] != null)
                    {
                        if (arrCodePage[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            btSubobjectsBlob = (byte[])arrCodePage[0];
                        }
                        else
                        {
                            btSubobjectsBlob = m_appVariables.m_objHelper.HexStringToByteArray(arrCodePage[0].ToString());
                        }
                    }
                    // The off-page blob's code page is discarded. A null off-page value leaves the
                    // main blob in btSubobjectsBlob, so it is parsed again.
                    iOffPageProp = 0;
                    if (btSubobjectsBlob != null)
                    {
                        SetProperties_2013_DISTLIST(ref btSubobjectsBlob, p_strMailBoxID, out iOffPageProp);
                    }
                }

                //Loop for total properties
                //Parse all the properties and set the values for the variables
                foreach (string strKey in p_dictColVal.Keys)
                {
                    arrCodePage = (ArrayList)p_dictColVal[strKey];
                    try
                    {
                        // Null, empty and literal "NULL" values are skipped, as on the contact
                        // path.
                        if (arrCodePage != null && arrCodePage.Count > 0 && arrCodePage[0] != null && arrCodePage[0].ToString().ToUpper() != "NULL" && !String.IsNullOrEmpty(arrCodePage[0].ToString()))
                        {
                            string strColumnName = strKey;

                            switch (strColumnName)
                            {
                                //Recived Time
                                case "DateSent":
                                    // Parsed with the current culture. A value that does not parse
                                    // is logged by the per-key catch.
                                    m_oDistList.SentOn = DateTime.Parse(arrCodePage[0].ToString());
                                    break;

                                //Recieved Time
                                case "DateReceived":
                                    m_oDistList.ReceivedTime = DateTime.Parse(arrCodePage[0].ToString());
                                    break;

                                //Is Read
                                case "IsRead":
                                    if (arrCodePage[0].ToString().ToLower().Equals("true"))
                                    {
                                        m_oDistList.UnRead = false;
                                    }
                                    else
                                    {
                                        m_oDistList.UnRead = true;
                                    }
                                    break;

                                //MessageID
                                case "MessageId":
                                    // The identifier comes from m_messageID; the column value
                                    // itself is not read.
                                    objContactID.strDistributionListID = m_messageID;
                                    break;

                                //FolderID
                                case "FolderId":
                                    objFolderId.m_strFolderID = arrCodePage[0].ToString();
                                    objContactID.m_objFolderID = objFolderId;
                                    break;

                                //Contact Size
                                case "Size":
                                    // Size is parsed without a local guard, and failures are
                                    // logged per key.
                                    m_oDistList.Size = int.Parse(arrCodePage[0].ToString());
                                    break;

                                //Message Importance
                                case "Importance":
                                    // Importance is stored as given, with no plus one.
                                    m_oDistList.Importance = int.Parse(arrCodePage[0].ToString());
                                    break;

                                //MessageClass
                                case "MessageClass":
                                    m_oDistList.MessageClass = arrCodePage[0].ToString();
                                    break;

                                //Body
                                case "Content":
                                case "NativeBody":
                                    string strBody = "";
                                    btSubobjectsBlob = null;
                                    if (arrCodePage[0] != null)
                                    {
                                        if (arrCodePage[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btSubobjectsBlob = (byte[])arrCodePage[0];
                                        }
                                        else
                                        {
                                            btSubobjectsBlob = m_appVariables.m_objHelper.HexStringToByteArray(arrCodePage[0].ToString());
                                        }
                                        if (btSubobjectsBlob != null)
                                        {
                                            if (m_appVariables.m_objHelper.isLzfuDecoderVersion2Data(btSubobjectsBlob))
                                            {
                                                // The LZFu decoder gets the blob's code page, while
                                                // the plain-bytes branch below uses the column's
                                                // code page.
                                                m_appVariables.m_objHelper.LzfuDecoderVersion2(btSubobjectsBlob, iInternetCodePage, out strBody);
                                            }
                                            else if (btSubobjectsBlob[0] == 0x18)
                                            {
                                                byte[] decompressedData = null;
                                                m_appVariables.m_objHelper.DecompressWin2k3(ref btSubobjectsBlob, out decompressedData);
                                                if (decompressedData != null)
                                                {
                                                    strBody = BitConverter.ToString(decompressedData).Replace("-", "");
                                                }
                                            }
                                            else
                                            {
                                                // Unlike the contact path, the fallback decoding
                                                // here uses the CodePage column value rather than
                                                // the code page found in the property blob.
                                                Encoding tempEncoding = Encoding.GetEncoding(iMessageCodePage);
                                                if (tempEncoding != null)
                                                {
                                                    strBody = tempEncoding.GetString(btSubobjectsBlob);
                                                }
                                            }

                                        }
                                    }
                                    // The body is routed as on the contact path: 1 gives plain
                                    // text, 2 gives RTF, anything else gives HTML.
                                    switch (m_oDistList.BodyFormat)
                                    {
                                        case 1:
                                            m_oDistList.Body = strBody;
                                            break;
                                        case 2:
                                            m_oDistList.RTFBody = strBody;
                                            break;
                                        default:
                                            m_oDistList.HTMLBody = strBody;
                                            break;
                                    }
                                    break;

                                case "SubobjectsBlob":
                                    ArrayList objAttachLocations = null;
                                    string attBlob1 = null;
                                    string[] attachIds = null;
                                    Attachment objAttachment = null;
                                    try
                                    {
                                        objAttachLocations = null;
                                        objAttachLocations = p_dictColVal["SubobjectsBlob"];
                                        if (objAttachLocations[0] != null)
                                        {
                                            attBlob1 = string.Empty;
                                            if (objAttachLocations[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                attBlob1 = BitConverter.ToString((byte[])objAttachLocations[0]).Replace("-", "");
                                            else
                                                attBlob1 = objAttachLocations[0].ToString();
                                            attachIds = null;
                                            if (!String.IsNullOrEmpty(attBlob1))
                                            {
                                                EdbAttachment.GetAttachmentIds_2013(attBlob1, out attachIds, m_appVariables);
                                            }
                                            if (attachIds != null)
                                            {
                                                m_oDistList.Attachments = new ArrayList();
                                                m_attachOffsetList = new ArrayList();
                                                for (int iLoopCnt = 0; iLoopCnt < attachIds.Length; iLoopCnt++)
                                                {
                                                    objAttachment = null;
                                                    // Attachments of a list are read from the same
                                                    // per-mailbox table as those of a contact.
                                                    string strTableName = "Attachment_" + p_strMailBoxID;
                                                    EdbAttachment.GetAttachment_2013(attachIds[iLoopCnt], p_strMailBoxID, false, strTableName, out objAttachment, m_appVariables);                                                    
                                                    if (objAttachment != null)
                                                    {
                                                        bool bIsBadAttachment = false;
                                                        if (objAttachment.AsArray == null &&
                                                        String.IsNullOrEmpty(objAttachment.FileName) &&
                                                        String.IsNullOrEmpty(objAttachment.Extension) &&
                                                        objAttachment.FileSize == 0 &&
                                                        !objAttachment.IsEmbeded)
                                                        {
                                                            bIsBadAttachment = true;
                                                        }
                                                        if (!bIsBadAttachment)
                                                        {
                                                            objAttachment.Attachment_ID = new AttachmentID(
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                attachIds[iLoopCnt]);

                                                            m_oDistList.Attachments.Add(objAttachment);

                                                            EdbEngine.AttachmentOffset objAttachmentOffset = new EdbEngine.AttachmentOffset(
                                                                strTableName,
                                                                attachIds[iLoopCnt],
                                                                m_messageID,
                                                                objAttachment.FileName
                                                            );

                                                            m_attachOffsetList.Add(objAttachmentOffset);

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
                                    catch (Exception ex)
                                    {
                                        // Attachment failures are logged, and the remaining
                                        // columns still run.
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                                    }
                                    finally
                                    {
                                        objAttachLocations = null;
                                        attBlob1 = null;
                                        attBlob1 = null;
                                        attachIds = null;
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception excep)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
                    }
                }
                // The id is attached even when neither MessageId nor FolderId appeared.
                m_oDistList.DistList_ID = objContactID;
                bReturn = true;
            }
            catch (Exception excep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
            return bReturn;
        }

        /// <summary>
        /// Decodes a property blob into m_oContact. m_oContact must already exist, because its code
        /// page seeds the out parameter before the try block.
        /// </summary>
        internal bool SetProperties_2013(ref byte[] p_btData, string p_strMailboxId, out int p_PidTagInternetCodepage)
        {
            bool bReturn = false;

            // The stream wraps the caller's array. The helpers are handed the same array, so every
            // data location is an offset from the start of the blob.
            MemoryStream    objMemStream    = new MemoryStream(p_btData);
            BinaryReader    objBinReader    = new BinaryReader(objMemStream);

            UInt16          ObjCnt          = 0;
            UInt32          intDataLocation = 0;
            UInt16          iPropertyID     = 0;
            UInt16          iPropertyType   = 0;
            UInt32          iTemp           = 0;
            Int64           iData           = 0;

            UInt16          iTemp2          = 0;
            DateTime        propVal         = System.DateTime.MinValue;
            string          strValue        = "";
            p_PidTagInternetCodepage        = m_oContact.InternetCodepage ;
            try
            {
                // Property-id mappings are per mailbox. Without a matching mailbox object nothing
                // is parsed, and the out parameter keeps the contact's code page.
                EdbMailbox objMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (objMailbox != null)
                {
                    // Blob layout: 6 header bytes that are skipped, a UInt16 entry count, then
                    // 8-byte entries of type (UInt16), id (UInt16) and data location (UInt32), all
                    // little-endian.
                    objMemStream.Position += 6;
                    // A blob shorter than 8 bytes makes this read throw. The catch logs it and the
                    // contact is left unchanged.
                    ObjCnt = objBinReader.ReadUInt16();
                    // The loop stops when the declared count is used up, or when fewer than 8
                    // bytes remain for a full entry header. A count larger than the blob therefore
                    // cannot read past its end here.
                    while (ObjCnt > 0 && (objBinReader.BaseStream.Length - objBinReader.BaseStream.Position) >= 8)
                    {
                        // Entry headers are read strictly in sequence. The only seek is for time
                        // values, and it returns to this sequence afterwards.
                        iPropertyType = objBinReader.ReadUInt16();
                        iPropertyID = objBinReader.ReadUInt16();
                        intDataLocation = objBinReader.ReadUInt32();                                               
                        // For integer types the 32-bit location field is the value itself. No seek
                        // is made, and iTemp keeps it for cases such as the code page.
                        if (iPropertyType == 0x1818 || iPropertyType == 0x808)    //integer value
                        {
                            iTemp = intDataLocation;
                        }
                        else if (iPropertyType == 0x3838)    //time value
                        {                           
                            // The entry position is saved so the stream can return to the next
                            // entry header after the time value is read. It is stored as a UInt16,
                            // so a position above 65535 would wrap.
                            iTemp2 = (UInt16)(objBinReader.BaseStream.Position);
                            propVal = System.DateTime.MinValue;
                            // The time value sits one byte past the stored location and is read as
                            // an 8-byte FILETIME. If fewer than 8 bytes remain, or the tick count
                            // is out of range, propVal stays DateTime.MinValue.
                            objBinReader.BaseStream.Position = intDataLocation + 0x1;
                            if ((objBinReader.BaseStream.Length - objBinReader.BaseStream.Position) >= 8)
                            {
                                // ReadUInt64 reads little-endian. A value above Int64.MaxValue
                                // becomes negative through the cast, FromFileTime then throws, and
                                // propVal stays MinValue.
                                iData = (Int64)objBinReader.ReadUInt64();
                                try
                                {
                                    propVal = System.DateTime.FromFileTime(iData);
                                }
                                catch (Exception exp)
                                {
                                }
                            }

                            objBinReader.BaseStream.Position = iTemp2;
                        }
                        else if (iPropertyType == 0xC8C8) // strings
                        {
                            m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, intDataLocation, out strValue);
                        }
                        else if (iPropertyType == 0x4848) // string
                        {                          
                         // String entries are read with the contact's current code page. That is
                         // the CodePage column value unless a code-page entry earlier in this blob
                         // changed it.
                         m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, m_oContact.InternetCodepage, out strValue);
                        }
                        else if (iPropertyType == 0x5050) // string
                        { 
                         m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, m_oContact.InternetCodepage, out strValue);
                        }  
                        // strValue, propVal and iTemp are not reset per entry. An entry whose type
                        // matches none of the branches above leaves the previous entry's value in
                        // place for the switch below.
                        string strTemp;
                        // Ids listed in the mailbox's name mapping are replaced by the mapped id,
                        // so named properties reach the fixed cases below, for example 0x8005 or
                        // 0x8083. A mapping that is not a valid UInt16 leaves the id unchanged.
                        if(objMailbox.m_extendedPropertyNameMapping != null)
                        {
                            // Ids are looked up by their decimal text, so 0x8005 is looked up as
                            // "32773". The mapped value is parsed as decimal too, so "32899"
                            // yields 0x8083.
                            if(objMailbox.m_extendedPropertyNameMapping.ContainsKey(iPropertyID.ToString()))
                            {
                                try
                                {
                                    strTemp = objMailbox.m_extendedPropertyNameMapping[iPropertyID.ToString()] as string;
                                    if (!String.IsNullOrEmpty(strTemp))
                                    {
                                        // Convert.ToUInt16 throws for text that is not a number or
                                        // that exceeds 65535. The empty catch then keeps the raw
                                        // id.
                                        iPropertyID = Convert.ToUInt16(strTemp);
                                    }
                                }
                                catch (Exception exp)
                                {
                                }
                            }                            
                        }
                        // Ids without a case, mapped or not, are skipped, and the count still
                        // drops by one.
                        switch (iPropertyID)
                        {
                            case 0x0037: //PidTagSubject
                                // The subject is read again as UTF-8 regardless of the message
                                // code page, replacing the value read by the type branch.
                                m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, Encoding.UTF8.CodePage, out strValue);
                                m_oContact.Subject = strValue;
                                break;

                            case 0x0039: //PidTagClientSubmitTime
                                // The time is taken only while SentOn is still unset. Because the
                                // column loop in SetMessageTableFields_2013 runs after this blob
                                // is parsed, a DateSent column value later replaces it.
                                if (System.DateTime.MinValue == m_oContact.SentOn)
                                    m_oContact.SentOn = propVal;
                                break;

                            case 0x0c1a: //PidTagSenderName
                                m_oContact.SenderName = strValue;
                                break;

                            case 0x0c1e: //PidTagSenderAddressType
                                m_oContact.SenderEmailType = strValue;
                                break;

                            case 0x0c1f: //PidTagSenderEmailAddress
                                m_oContact.SenderEmailAddress = strValue;
                                break;

                            case 0x0e06: //PidTagMessageDeliveryTime
                                // The delivery time follows the same rule as the submit time: it
                                // is taken only while the field is still unset.
                                if (System.DateTime.MinValue == m_oContact.ReceivedTime)
                                    m_oContact.ReceivedTime = propVal;
                                break;

                            case 0x0e1d: //PidTagNormalizedSubject
                                // The normalized subject serves only as a fallback when no subject
                                // was read, so the order of entries in the blob decides which one
                                // wins.
                                if (string.IsNullOrEmpty(m_oContact.Subject))
                                {
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, Encoding.UTF8.CodePage, out strValue);
                                    m_oContact.Subject = strValue;
                                }
                                break;

                            case 0x3001: //PidTagDisplayName
                                m_oContact.FullName = strValue;
                                break;

                            case 0x3a02: //PidTagCallbackTelephoneNumber
                                m_oContact.CallbackTelephoneNumber = strValue;
                                break;

                            case 0x3a05: //PidTagGeneration
                                m_oContact.Suffix = strValue;
                                break;

                            case 0x3a06: //PidTagGivenName
                                m_oContact.FirstName = strValue;
                                break;

                            case 0x3a08: //PidTagBusinessTelephoneNumber
                                m_oContact.BusinessTelephoneNumber = strValue;
                                break;

                            case 0x3a09: //PidTagHomeTelephoneNumber
                                m_oContact.HomeTelephoneNumber = strValue;
                                break;

                            case 0x3a0a: //PidTagInitials
                                m_oContact.Initials = strValue;
                                break;

                            case 0x3a0d: //PidTagLocation
                                m_oContact.Location = strValue;
                                break;

                            case 0x3a11: //PidTagSurname
                                m_oContact.LastName = strValue;
                                break;

                            case 0x3a16: //PidTagCompanyName
                                // The company name replaces Companies. Entry 0x817e fills
                                // Companies only while it is empty, so this value wins in either
                                // order when it is not empty.
                                m_oContact.Companies = strValue;
                                break;

                            case 0x3a17: //PidTagTitle
                                m_oContact.JobTitle = strValue;
                                break;

                            case 0x3a18: //PidTagDepartmentName
                                m_oContact.Department = strValue;
                                break;

                            case 0x3a19: //PidTagOfficeLocation
                                m_oContact.OfficeLocation = strValue;
                                break;

                            case 0x3a1a: //PidTagPrimaryTelephoneNumber
                                m_oContact.PrimaryTelephoneNumber = strValue;
                                break;

                            case 0x3a1b: //PidTagBusiness2TelephoneNumber
                                m_oContact.Business2TelephoneNumber = strValue;
                                break;

                            case 0x3a1c: //PidTagMobileTelephoneNumber
                                m_oContact.MobileTelephoneNumber = strValue;
                                break;

                            case 0x3a1d: //PidTagRadioTelephoneNumber
                                m_oContact.RadioTelephoneNumber = strValue;
                                break;

                            case 0x3a1e: //PidTagCarTelephoneNumber
                               m_oContact.CarTelephoneNumber = strValue;
                                break;

                            case 0x3a1f: //PidTagOtherTelephoneNumber
                               m_oContact.OtherTelephoneNumber = strValue;
                                break;

                            case 0x3a21: //PidTagPagerTelephoneNumber
                               m_oContact.PagerNumber = strValue;
                                break;

                            case 0x3a23: //PidTagPrimaryFaxNumber
                               m_oContact.OtherFaxNumber = strValue;
                                break;

                            case 0x3a24: //PidTagBusinessFaxNumber
                               m_oContact.BusinessFaxNumber = strValue;
                                break;

                            case 0x3a25: //PidTagHomeFaxNumber
                               m_oContact.HomeFaxNumber = strValue;
                                break;

                            case 0x3a2c: //PidTagTelexNumber
                               m_oContact.TelexNumber = strValue;
                                break;

                            case 0x3a2e: //PidTagAssistantTelephoneNumber
                               m_oContact.AssistantTelephoneNumber = strValue;
                                break;

                            case 0x3a2f: //PidTagHome2TelephoneNumber
                                m_oContact.Home2TelephoneNumber = strValue;
                                break;

                            case 0x3a30: //PidTagAssistant
                               m_oContact.AssistantName = strValue;
                                break;

                            case 0x3a41: //PidTagWeddingAnniversary
                                // Time entries take propVal, which is DateTime.MinValue when the
                                // value could not be read.
                                m_oContact.Anniversary = propVal;
                                break;

                            case 0x3a42: //PidTagBirthday
                                m_oContact.Birthday = propVal;
                                break;

                            case 0x3a43: //PidTagHobbies
                                // Hobbies, like the personal home page, keep the first non-empty
                                // value in blob order.
                                if (string.IsNullOrEmpty(m_oContact.Hobby))
                                    m_oContact.Hobby = strValue;
                                break;

                            case 0x3a44: //PidTagMiddleName
                                m_oContact.MiddleName = strValue;
                                break;

                            case 0x3a45: //PidTagDisplayNamePrefix
                                m_oContact.Title = strValue;
                                break;

                            case 0x3a46: //PidTagProfession
                                m_oContact.Profession = strValue;
                                break;

                            case 0x3a48: //PidTagSpouseName
                               m_oContact.Spouse = strValue;
                                break;

                            case 0x3a4b: //PidTagTtytddPhoneNumber
                               m_oContact.TTYTDDTelephoneNumber = strValue;
                                break;

                            case 0x3a4e: //PidTagManagerName
                               m_oContact.ManagerName = strValue;
                                break;

                            case 0x3a4f: //PidTagNickname
                                m_oContact.NickName = strValue;
                                break;

                            case 0x3a50: //PidTagPersonalHomePage
                                if (string.IsNullOrEmpty(m_oContact.PersonalHomePage))
                                    m_oContact.PersonalHomePage = strValue;
                                break;

                            case 0x3a51: //PidTagBusinessHomePage
                               m_oContact.WebPage = strValue;
                                break;

                            case 0x3a57: //PidTagCompanyMainTelephoneNumber
                               m_oContact.CompanyMainTelephoneNumber = strValue;
                                break;

                            case 0x3a59: //PidTagHomeAddressCity
                               m_oContact.HomeAddressCity = strValue;
                                break;

                            case 0x3a5a: //PidTagHomeAddressCountry
                               m_oContact.HomeAddressCountry = strValue;
                                break;

                            case 0x3a5b: //PidTagHomeAddressPostalCode
                                m_oContact.HomeAddressPostalCode = strValue;
                                break;

                            case 0x3a5c: //PidTagHomeAddressStateOrProvince
                               m_oContact.HomeAddressState = strValue;
                                break;

                            case 0x3a5d: //PidTagHomeAddressStreet
                               m_oContact.HomeAddressStreet = strValue;
                                break;

                            case 0x3a5e: //PidTagHomeAddressPostOfficeBox
                               m_oContact.HomeAddressPostOfficeBox = strValue;
                                break;

                            case 0x3a5f: //PidTagOtherAddressCity
                               m_oContact.OtherAddressCity = strValue;
                                break;

                            case 0x3a60: //PidTagOtherAddressCountry
                               m_oContact.OtherAddressCountry = strValue;
                                break;

                            case 0x3a61: //PidTagOtherAddressPostalCode
                               m_oContact.OtherAddressPostalCode = strValue;
                                break;

                            case 0x3a62: //PidTagOtherAddressStateOrProvince
                               m_oContact.OtherAddressState = strValue;
                                break;

                            case 0x3a63: //PidTagOtherAddressStreet
                               m_oContact.OtherAddressStreet = strValue;
                                break;

                            case 0x3a64: //PidTagOtherAddressPostOfficeBox
                               m_oContact.OtherAddressPostOfficeBox = strValue;
                                break;

                            //Message codepage
                            case 0x3fde: //PidTagInternetCodepage
                                // The code page is passed back through the out parameter. The
                                // caller uses it to decode the body, and later string entries in
                                // this same blob are read with it.
                                p_PidTagInternetCodepage = (int)iTemp;
                                m_oContact.InternetCodepage = p_PidTagInternetCodepage;
                                break;

                            //File As
                            case 0x8005:
                               m_oContact.FileAs = strValue;
                                break;

                            //Contact photo flag
                            case 0x8015:
                                // For this flag the inline location field carries the value, and
                                // only exactly 1 counts as true. It must be parsed before
                                // SubobjectsBlob, because the attachment loop checks HasPicture to
                                // mark the contact photo.
                                if (intDataLocation == 1)
                                {
                                    m_oContact.HasPicture = true;
                                }
                                else
                                {
                                    m_oContact.HasPicture = false;
                                }
                                break;

                            case 0x8045:
                               m_oContact.BusinessAddressStreet = strValue;
                                break;

                            case 0x8046:
                               m_oContact.BusinessAddressCity = strValue;
                                break;

                            case 0x8047:
                               m_oContact.BusinessAddressState = strValue;
                                break;

                            case 0x8048:
                               m_oContact.BusinessAddressPostalCode = strValue;
                                break;

                            case 0x8049:
                               m_oContact.BusinessAddressCountry = strValue;
                                break;

                            case 0x8062:
                               m_oContact.IMAddress = strValue;
                                break;

                            case 0x8080: //Display name of first e-mail account
                               m_oContact.Email1DisplayName = strValue;
                                break;

                            case 0x8082: //E-mail 1 address type
                               m_oContact.Email1AddressType = strValue;
                                break;

                            case 0x8083: //Email1 Address
                               // Each address entry replaces the earlier one. This path applies no
                               // "@" test.
                               m_oContact.Email1Address = strValue;
                                break;

                            case 0x8090: //Display name of second e-mail account
                               m_oContact.Email2DisplayName = strValue;
                                break;

                            case 0x8092: //E-mail 2 address type
                               m_oContact.Email2AddressType = strValue;
                                break;

                            case 0x8093: //Email2 Address
                               m_oContact.Email2Address = strValue;
                                break;

                            case 0x80a0: //Display name of third e-mail account
                               m_oContact.Email3DisplayName = strValue;
                                break;

                            case 0x80a2: //E-mail 3 address type
                               m_oContact.Email3AddressType = strValue;
                                break;

                            case 0x80a3: //Email3 Address
                               m_oContact.Email3Address = strValue;
                                break;

                            case 0x8152:
                                m_oContact.BillingInformation = strValue;
                                break;

                            case 0x817d:
                                m_oContact.Mileage = strValue;
                                break;

                            case 0x817e:
                                if (string.IsNullOrEmpty(m_oContact.Companies))
                                    m_oContact.Companies = strValue;
                                break;

                            default:
                                break;
                        }
                        // The count drops once per entry header, whatever its type or id. A
                        // declared count of 0 skips the loop entirely.
                        ObjCnt--;
                    }
                }        
            }
            catch (Exception excep)
            {
                // A failure part way through leaves every property read so far on the contact.
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }        
            // bReturn is never set in this method, so it always returns false. Callers in this
            // class ignore the result.
            return bReturn;
        }

        /// <summary>
        /// Same blob layout as SetProperties_2013, filling m_oDistList instead of m_oContact. It
        /// also reads member lists stored with type 0xD0D0.
        /// </summary>
        internal bool SetProperties_2013_DISTLIST(ref byte[] p_btData, string p_strMailboxId, out int p_PidTagInternetCodepage)
        {
            bool bReturn = false;

            MemoryStream objMemStream = new MemoryStream(p_btData);
            BinaryReader objBinReader = new BinaryReader(objMemStream);

            UInt16 ObjCnt = 0;
            UInt32 intDataLocation = 0;
            UInt16 iPropertyID = 0;
            UInt16 iPropertyType = 0;
            UInt32 iTemp = 0;
            Int64 iData = 0;

            UInt16 iTemp2 = 0;
            DateTime propVal = System.DateTime.MinValue;
            string strValue = "";
            ArrayList arrDisListEntries = null;
            // The list item must exist before this call, because its code page is read here,
            // outside the try block.
            p_PidTagInternetCodepage = m_oDistList.InternetCodepage;
            try
            {
                // Without a matching mailbox object nothing is parsed, and the out parameter keeps
                // the list's code page.
                EdbMailbox objMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (objMailbox != null)
                {
                    objMemStream.Position += 6;
                    ObjCnt = objBinReader.ReadUInt16();
                    // The loop stops on the declared count or when fewer than 8 bytes remain for
                    // an entry header.
                    while (ObjCnt > 0 && (objBinReader.BaseStream.Length - objBinReader.BaseStream.Position) >= 8)
                    {
                        iPropertyType = objBinReader.ReadUInt16();
                        iPropertyID = objBinReader.ReadUInt16();
                        intDataLocation = objBinReader.ReadUInt32();
                        // For integer types the location field is the value itself, as in the
                        // contact version.
                        if (iPropertyType == 0x1818 || iPropertyType == 0x808)    //integer value
                        {
                            iTemp = intDataLocation;
                        }
                        else if (iPropertyType == 0x3838)    //time value
                        {
                            // The header position is stored as a UInt16 so the stream can return
                            // to it after the time value. Positions above 65535 wrap.
                            iTemp2 = (UInt16)(objBinReader.BaseStream.Position);
                            propVal = System.DateTime.MinValue;
                            // The time value sits one byte past its stored location and is read as
                            // an 8-byte FILETIME when enough bytes remain.
                            objBinReader.BaseStream.Position = intDataLocation + 0x1;
                            if ((objBinReader.BaseStream.Length - objBinReader.BaseStream.Position) >= 8)
                            {
                                iData = (Int64)objBinReader.ReadUInt64();
                                try
                                {
                                    propVal = System.DateTime.FromFileTime(iData);
                                }
                                catch (Exception exp)
                                {
                                }
                            }

                            objBinReader.BaseStream.Position = iTemp2;
                        }
                        else if (iPropertyType == 0xC8C8) // strings
                        {
                            m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, intDataLocation, out strValue);
                        }
                        else if (iPropertyType == 0x4848) // string
                        {
                            // String entries use the list's current code page, which a code-page
                            // entry earlier in the blob may have changed.
                            m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, m_oDistList.InternetCodepage, out strValue);
                        }
                        else if (iPropertyType == 0x5050) // string
                        {
                            m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, m_oDistList.InternetCodepage, out strValue);
                        }
                        else if (iPropertyType == 0xD0D0) // multi values
                        {
                            // Members are decoded when their entry's type is seen, but they are
                            // stored only when the id maps to 0x8054 below. Any other id carrying
                            // this type leaves the list unused.
                            m_appVariables.m_objHelper.ReadDistListMembers(p_btData, intDataLocation, m_oDistList.InternetCodepage, out arrDisListEntries);
                        }
                        string strTemp;
                        if (objMailbox.m_extendedPropertyNameMapping != null)
                        {
                            // Ids are mapped by their decimal text, as in the contact version. A
                            // mapping that fails to parse keeps the raw id.
                            if (objMailbox.m_extendedPropertyNameMapping.ContainsKey(iPropertyID.ToString()))
                            {
                                try
                                {
                                    strTemp = objMailbox.m_extendedPropertyNameMapping[iPropertyID.ToString()] as string;
                                    if (!String.IsNullOrEmpty(strTemp))
                                    {
                                        iPropertyID = Convert.ToUInt16(strTemp);
                                    }
                                }
                                catch (Exception exp)
                                {
                                }
                            }
                        }
                        switch (iPropertyID)
                        {
                            case 0x0037: //PidTagSubject
                                m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, Encoding.UTF8.CodePage, out strValue);
                                m_oDistList.Subject = strValue;
                                break;

                            case 0x0039: //PidTagClientSubmitTime
                                if (System.DateTime.MinValue == m_oDistList.SentOn)
                                    m_oDistList.SentOn = propVal;
                                break;

                            case 0x0c1a: //PidTagSenderName
                                m_oDistList.SenderName = strValue;
                                break;

                            case 0x0c1e: //PidTagSenderAddressType
                                m_oDistList.SenderEmailType = strValue;
                                break;

                            case 0x0c1f: //PidTagSenderEmailAddress
                                m_oDistList.SenderEmailAddress = strValue;
                                break;

                            case 0x0e06: //PidTagMessageDeliveryTime
                                if (System.DateTime.MinValue == m_oDistList.ReceivedTime)
                                    m_oDistList.ReceivedTime = propVal;
                                break;

                            case 0x0e1d: //PidTagNormalizedSubject
                                if (string.IsNullOrEmpty(m_oDistList.Subject))
                                {
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, intDataLocation, Encoding.UTF8.CodePage, out strValue);
                                    m_oDistList.Subject = strValue;
                                }
                                break;

                            case 0x3a0d: //PidTagLocation
                                m_oDistList.Location = strValue;
                                break;

                            case 0x3a16: //PidTagCompanyName
                                m_oDistList.Companies = strValue;
                                break;

                            case 0x3a18: //PidTagDepartmentName
                                m_oDistList.Department = strValue;
                                break;

                            case 0x3a45: //PidTagDisplayNamePrefix
                                m_oDistList.Title = strValue;
                                break;

                            case 0x3fde: //PidTagInternetCodepage
                                // Passes the code page back to the caller for body decoding.
                                // String entries that follow in this blob are read with it.
                                p_PidTagInternetCodepage = (int)iTemp;
                                m_oDistList.InternetCodepage = p_PidTagInternetCodepage;
                                break;

                            case 0x8005: //File As
                                m_oDistList.FileAs = strValue;
                                break;

                            case 0x8053: //Display name
                                // On this path DLName comes only from the 0x8053 entry. The column
                                // ids used by SetDistListProps are not consulted.
                                m_oDistList.DLName = strValue;
                                break;

                            case 0x8054: //Members
                                // An empty or missing member list leaves Members and MemberCount
                                // as they were, instead of clearing them.
                                if(arrDisListEntries!=null && arrDisListEntries.Count > 0)
                                {
                                    m_oDistList.MemberCount = arrDisListEntries.Count;
                                    m_oDistList.Members = arrDisListEntries;
                                }
                                break;

                            case 0x8062:
                                m_oDistList.IMAddress = strValue;
                                break;

                            case 0x8152:
                                m_oDistList.BillingInformation = strValue;
                                break;

                            case 0x817d:
                                m_oDistList.Mileage = strValue;
                                break;

                            case 0x817e:
                                // The company from 0x3a16 wins when it is not empty. This entry
                                // fills Companies only while it is still empty.
                                if (string.IsNullOrEmpty(m_oDistList.Companies))
                                    m_oDistList.Companies = strValue;
                                break;

                            default:
                                break;
                        }
                        // The count drops once per entry header.
                        ObjCnt--;
                    }
                }
            }
            catch (Exception excep)
            {
                // A failure part way through leaves the properties read so far on the list.
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(excep.StackTrace);
            }
            return bReturn;
        }

        #endregion
    }
}
