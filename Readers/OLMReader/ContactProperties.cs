namespace TORTEZA.OLMReader
{
    /// <summary>
    /// Class definition to hold all contact properties
    /// </summary>
    public class ContactProperties
    {
        /// <summary>
        /// Represents the Firt Name of contact
        /// </summary>
        public string StrFirstName;
        /// <summary>
        /// Represents the Last Name of contact
        /// </summary>
        public string StrLastName;
        /// <summary>
        /// Represents Middle Name of contact
        /// </summary>
        public string StrMiddleName;
        /// <summary>
        /// Represents the Title of contact
        /// </summary>
        public string StrTitle;
        /// <summary>
        /// Represents the Primary email address of a contact
        /// </summary>
        public string StrEmailAddress1;
        /// <summary>
        /// Represents the Seconday email address of a contact
        /// </summary>
        public string StrEmailAddress2;
        /// <summary>
        /// Represents the Third email address of a contact
        /// </summary>
        public string StrEmailAddress3;
        /// <summary>
        /// Represents the Anniversary of a contact
        /// </summary>
        public string StrAnniversary;
        /// <summary>
        ///  Represents the phone number of a contact's assistant.
        /// </summary>
        public string StrAssistant;
        /// <summary>
        /// Represents the date a person born.
        /// </summary>
        public string StrBirthday;
        /// <summary>
        /// Represents the Interests of a contact
        /// </summary>
        public string StrInterests;
        /// <summary>
        /// Represents the Nicnname of a contact
        /// </summary>
        public string StrNickName;
        /// <summary>
        ///  Represents the contact's pager number.
        /// </summary>
        public string StrPager;
        /// <summary>
        /// Represents the notes of a contact
        /// </summary>
        public string StrNotesPlain;
        /// <summary>
        /// Represents the Category of a contact
        /// </summary>
        public string StrCategory;
        /// <summary>
        /// Represents the Spouses Name of a contact
        /// </summary>
        public string StrSpousesName;
        /// <summary>
        /// Represents the children Name of a contact
        /// </summary>
        public string StrChildren;
        /// <summary>
        /// Represents the instant messenger's email address of a contact
        /// </summary>
        public string StrIMEmailAddress;
        /// <summary>
        ///  Represents the suffix of the contact's name.
        /// </summary>
        public string StrNameSuffix;


        /// <summary>
        /// The business and home fields below have no doc comments, and their names match the
        /// contact keys in Messages that share the same suffix.
        /// </summary>
        public string StrBusinessTitle;
        public string StrBusinessCity;
        public string StrBusinessState;
        public string StrBusinessCountry;
        public string StrBusinessCompany;
        public string StrBusinessDept;
        public string StrBusinessFax;
        /// <summary>
        /// StrBusinessHome holds the business home page, to match OPFContactCopyBusinessHomePage.
        /// </summary>
        public string StrBusinessHome;
        public string StrBusinessPhone;
        public string StrBusinessPhone2;
        public string StrBusinessStreetAddr;
        public string StrBusinessZip;
        public string StrCellPhone;
        public string StrHomeCity;
        public string StrHomeState;
        public string StrHomeCountry;
        public string StrHomeFax;
        public string StrHomePhone;
        /// <summary>
        /// StrHomePhone, StrHomePhone1 and StrHomePhone2 are three separate fields, while the
        /// archive keys name only HomePhone and HomePhone2.
        /// </summary>
        public string StrHomePhone1;
        public string StrHomePhone2;
        public string StrHomeStreetAddr;
        public string StrHomeZip;
        public string StrHomeWebPage;

        public string StrCustomPhone;
        public string StrPrimaryPhone;

        /// <summary>
        /// Every string field starts out empty rather than null, so a value that is never read from
        /// the archive comes out as an empty string.
        /// </summary>
        public ContactProperties()
        {
            StrFirstName = string.Empty;
            StrLastName = string.Empty;
            StrMiddleName = string.Empty;
            StrTitle = string.Empty;
            StrEmailAddress1 = string.Empty;
            StrEmailAddress2 = string.Empty;
            StrEmailAddress3 = string.Empty;
            StrAnniversary = string.Empty;
            StrAssistant = string.Empty;
            StrBirthday = string.Empty;
            StrInterests = string.Empty;
            StrNickName = string.Empty;
            StrPager = string.Empty;
            StrNotesPlain = string.Empty;
            StrCategory = string.Empty;
            StrSpousesName = string.Empty;
            StrChildren = string.Empty;
            StrIMEmailAddress = string.Empty;
            StrNameSuffix = string.Empty;
            StrBusinessTitle = string.Empty;
            StrBusinessCity = string.Empty;
            StrBusinessState = string.Empty;
            StrBusinessCountry = string.Empty;
            StrBusinessCompany = string.Empty;
            StrBusinessDept = string.Empty;
            StrBusinessFax = string.Empty;
            StrBusinessHome = string.Empty;
            StrBusinessPhone = string.Empty;
            StrBusinessPhone2 = string.Empty;
            StrBusinessStreetAddr = string.Empty;
            StrBusinessZip = string.Empty;
            StrCellPhone = string.Empty;
            StrHomeCity = string.Empty;
            StrHomeState = string.Empty;
            StrHomeCountry = string.Empty;
            StrHomeFax = string.Empty;
            StrHomePhone = string.Empty;
            StrHomePhone1 = string.Empty;
            StrHomePhone2 = string.Empty;
            StrHomeStreetAddr = string.Empty;
            StrHomeZip = string.Empty;
            StrHomeWebPage = string.Empty;
            StrCustomPhone = string.Empty;
            StrPrimaryPhone = string.Empty;
        }

    }
}
