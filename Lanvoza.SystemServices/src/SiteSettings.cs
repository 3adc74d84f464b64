/*
 * Holds every site-wide setting as plain read/write properties over private fields, with no logic
 * beyond defaults and one derived flag. The settings travel as XmlSerializer text, so the
 * serializer first builds an instance with the parameterless constructor, which runs the field
 * initializers. It then sets only the properties whose elements appear in the stored XML, so a
 * missing element keeps its initializer default. Only public properties with both a getter and a
 * setter take part: EmailEnabled and EnableEmail are never stored and are worked out again on each
 * read. Code such as ResourcesHelper and Roles reads the current values through
 * HiContext.Current.SiteSettings.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Web.Security;
    using System.Xml.Serialization;

    /// <summary>
    /// The settings of the whole site. They are kept as one XML text (XmlSerializer, see Serializer)
    /// in the SettingsXml column of Lanvoza_SiteSettings; SiteSettingsManager loads and saves them.
    /// </summary>
    [Serializable]
    public class SiteSettings
    {
        /// <summary>
        /// With no initializer, _settingsId starts at 0 and _publicSiteKey at Guid.Empty until the
        /// XML or a caller sets them.
        /// </summary>
        private int _settingsId;
        private Guid _publicSiteKey;
        /// <summary>
        /// Roles.AddRole, UpdateRole and DeleteRole pass this value with every role they create,
        /// change or delete, so changing it changes what those calls receive. It is "Lanvoza"
        /// whenever the XML gives none.
        /// </summary>
        private string _applicationName = "Lanvoza";
        /// <summary>
        /// A new instance carries "localhost" and "Lanvoza" here until real values are saved.
        /// </summary>
        private string _siteUrl = "localhost";
        private string _siteName = "Lanvoza";
        /// <summary>
        /// These text settings have no initializer, so they read as null rather than as text until
        /// they are set. Code that appends, trims or measures them has to allow for null.
        /// </summary>
        private string _siteDescription;
        private string _adminEmailAddress;
        private string _logoUrl;
        private string _footer;
        private string _copyright;
        private string _termsOfService;
        private string _searchMetaKeywords;
        private string _searchMetaDescription;
        private string _rawAdditionalHeader;
        private string _defaultTheme = "default";
        private string _webSite;
        private string _cookieDomain;
        /// <summary>
        /// An ISO 4217 currency code; CNY is the code for the Chinese yuan.
        /// </summary>
        private string _defaultCurrency = "CNY";
        private int _bitMunber = 2;
        /// <summary>
        /// Both use .NET custom format syntax. yyyy-MM-dd gives a four-digit year, a two-digit
        /// month and a two-digit day joined by hyphens. HH:mm gives hours on the 24-hour clock, a
        /// colon, and minutes.
        /// </summary>
        private string _dateFormat = "yyyy-MM-dd";
        private string _timeFormat = "HH:mm";
        /// <summary>
        /// Stored as a double, so an offset that is not a whole number can be kept as well as the
        /// default of 8.
        /// </summary>
        private double _timezoneOffset = 8;
        /// <summary>
        /// The default of 10 rows matches the default PageSize of Pagination.
        /// </summary>
        private int _pageSize = 10;
        private int _searchKeywordLength = 20;
        private int _searchKeywordQuantity = 10;
        /// <summary>
        /// These three paths differ in their slashes: the prefix and the upload path start and end
        /// with "/", while the gallery path has neither. Code that joins them with file names has
        /// to use each one in its own form.
        /// </summary>
        private string _imageUrlPrefix = "/Storage/master/";
        private string _imageGalleryPath = "Storage/master/gallery";
        private string _cnzzUsername;
        private string _cnzzPassword;
        private string _imageGalleryUploadPath = "/Storage/master/gallery/";
        private string _defaultImageUrl = "/utility/pics/none.gif";
        private int _productThumbnailPictureWidth = 160;
        private int _productThumbnailPictureHeight = 160;
        private int _productOriginalPictureWidth = 800;
        private int _productOriginalPictureHeight = 800;
        private int _maxUploadSize = 122880;
        /// <summary>
        /// With no initializer, this field and the other enum fields below without one hold their
        /// enum's zero value until set. Those are _warterPrintType, _warterTextPosition,
        /// _warterPicturePosition, _accountActivation and _passwordRecovery.
        /// </summary>
        private UploadSaveType _uploadSaveType;
        private string _ftpServer;
        private string _ftpUsername;
        private string _ftpPassword;
        private string _ftpHomePath;
        private WarterPrintType _warterPrintType;
        private string _warterText;
        private int _warterTextSize = 12;
        private string _warterTextFontFamily = "Arial";
        /// <summary>
        /// An HTML hex colour string in #RRGGBB form.
        /// </summary>
        private string _waterTextColor = "#000000";
        private WarterPrintPosition _warterTextPosition;
        private string _warterPicture;
        private WarterPrintPosition _warterPicturePosition;
        private int _warterPictureTransparency = 50;
        private AccountActivation _accountActivation;
        private PasswordRecovery _passwordRecovery;
        /// <summary>
        /// One of ASP.NET membership's Clear, Hashed or Encrypted formats; it is Hashed when the
        /// XML gives none.
        /// </summary>
        private MembershipPasswordFormat _passwordFormat = MembershipPasswordFormat.Hashed;
        private string _passwordRegex = ".{6,20}";
        private int _usernameMinLength = 3;
        private int _usernameMaxLength = 20;
        private bool _allowLogin = true;
        private bool _allowNewUserRegistration = true;
        private bool _enableAvatars = true;
        /// <summary>
        /// ResourcesHelper.UpdateAvatar passes these values to ResizeImage, height first, to size
        /// every stored avatar.
        /// </summary>
        private int _avatarWidth = 80;
        private int _avatarHeight = 80;
        /// <summary>
        /// These feature flags all start false and change only when the XML or a caller sets them
        /// true.
        /// </summary>
        private bool _enableWhoIsOnline = false;
        private bool _enableVersionCheck = false;
        private bool _enableLeaveComment = true;
        private bool _enableHtmRewrite = false;
        private bool _isFeedOpen = false;
        private int _emailThrottle = 10;
        private string _smtpServer;
        /// <summary>
        /// Port 25 is the standard SMTP port; SSL starts off.
        /// </summary>
        private int _smtpPortNumber = 25;
        private string _smtpServerUserName;
        private string _smtpServerPassword;
        private bool _smtpEnableSsl = false;
        private int _shippingAddressQuantity = 5;
        private int _memberPaymentModeQuantity = 5;
        /// <summary>
        /// Money amounts are decimal, so exact decimal fractions survive the XML round trip without
        /// binary rounding.
        /// </summary>
        private decimal _minDrawMoney = 0;
        private decimal _referralDeduct = 0;
        private decimal _prodectPointSet = 10;
        /// <summary>
        /// _autoConfirmDays keeps its own value of 10 even while _autoConfirmOrder is false,
        /// because the two are stored separately.
        /// </summary>
        private int _orderShowDays = 7;
        private bool _autoConfirmOrder = false;
        private int _autoConfirmDays = 10;
        private bool _defaultEnableTQ = false;
        private string _tQCode = string.Empty;
        private string _onlineService;
        /// <summary>
        /// These display flags start true, unlike the feature flags above.
        /// </summary>
        private bool _isShowOnlineGift = true;
        private bool _isShowGroupBuy = true;
        private bool _isShowCountDown = true;
        private string _namePrice;
        private string _assistantKey;
        private string _assistantIv;
        private string _seller_id;
        /// <summary>
        /// DateTime.Now is read each time an instance is built. A new instance, or one read from
        /// XML with no Expires element, therefore holds the local time of its construction.
        /// </summary>
        private DateTime _expires = DateTime.Now;
        private bool _isUrlBindApproved;
        private string _applicationPath;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. Because it runs the field
        /// initializers, an XML with no PageSize element, for example, yields PageSize 10.
        /// </summary>
        public SiteSettings()
        {
        }

        public int SettingsId
        {
            get { return this._settingsId; }
            set { this._settingsId = value; }
        }

        public Guid PublicSiteKey
        {
            get { return this._publicSiteKey; }
            set { this._publicSiteKey = value; }
        }

        /// <summary>
        /// This value is handed to the role data calls in Roles; see the field's initializer for
        /// its fallback.
        /// </summary>
        public string ApplicationName
        {
            get { return this._applicationName; }
            set { this._applicationName = value; }
        }

        public string SiteUrl
        {
            get { return this._siteUrl; }
            set { this._siteUrl = value; }
        }

        public string SiteName
        {
            get { return this._siteName; }
            set { this._siteName = value; }
        }

        public string SiteDescription
        {
            get { return this._siteDescription; }
            set { this._siteDescription = value; }
        }

        /// <summary>
        /// Leaving this null or empty turns EmailEnabled off, whatever SmtpServer holds.
        /// </summary>
        public string AdminEmailAddress
        {
            get { return this._adminEmailAddress; }
            set { this._adminEmailAddress = value; }
        }

        public string LogoUrl
        {
            get { return this._logoUrl; }
            set { this._logoUrl = value; }
        }

        public string Footer
        {
            get { return this._footer; }
            set { this._footer = value; }
        }

        public string Copyright
        {
            get { return this._copyright; }
            set { this._copyright = value; }
        }

        public string TermsOfService
        {
            get { return this._termsOfService; }
            set { this._termsOfService = value; }
        }

        public string SearchMetaKeywords
        {
            get { return this._searchMetaKeywords; }
            set { this._searchMetaKeywords = value; }
        }

        public string SearchMetaDescription
        {
            get { return this._searchMetaDescription; }
            set { this._searchMetaDescription = value; }
        }

        public string RawAdditionalHeader
        {
            get { return this._rawAdditionalHeader; }
            set { this._rawAdditionalHeader = value; }
        }

        public string DefaultTheme
        {
            get { return this._defaultTheme; }
            set { this._defaultTheme = value; }
        }

        public string WebSite
        {
            get { return this._webSite; }
            set { this._webSite = value; }
        }

        public string CookieDomain
        {
            get { return this._cookieDomain; }
            set { this._cookieDomain = value; }
        }

        public string DefaultCurrency
        {
            get { return this._defaultCurrency; }
            set { this._defaultCurrency = value; }
        }

        public int BitMunber
        {
            get { return this._bitMunber; }
            set { this._bitMunber = value; }
        }

        public string DateFormat
        {
            get { return this._dateFormat; }
            set { this._dateFormat = value; }
        }

        public string TimeFormat
        {
            get { return this._timeFormat; }
            set { this._timeFormat = value; }
        }

        public double TimezoneOffset
        {
            get { return this._timezoneOffset; }
            set { this._timezoneOffset = value; }
        }

        public int PageSize
        {
            get { return this._pageSize; }
            set { this._pageSize = value; }
        }

        public int SearchKeywordLength
        {
            get { return this._searchKeywordLength; }
            set { this._searchKeywordLength = value; }
        }

        public int SearchKeywordQuantity
        {
            get { return this._searchKeywordQuantity; }
            set { this._searchKeywordQuantity = value; }
        }

        public string ImageUrlPrefix
        {
            get { return this._imageUrlPrefix; }
            set { this._imageUrlPrefix = value; }
        }

        public string ImageGalleryPath
        {
            get { return this._imageGalleryPath; }
            set { this._imageGalleryPath = value; }
        }

        public string ImageGalleryUploadPath
        {
            get { return this._imageGalleryUploadPath; }
            set { this._imageGalleryUploadPath = value; }
        }

        public string DefaultImageUrl
        {
            get { return this._defaultImageUrl; }
            set { this._defaultImageUrl = value; }
        }

        public int ProductThumbnailPictureWidth
        {
            get { return this._productThumbnailPictureWidth; }
            set { this._productThumbnailPictureWidth = value; }
        }

        public int ProductThumbnailPictureHeight
        {
            get { return this._productThumbnailPictureHeight; }
            set { this._productThumbnailPictureHeight = value; }
        }

        public int ProductOriginalPictureWidth
        {
            get { return this._productOriginalPictureWidth; }
            set { this._productOriginalPictureWidth = value; }
        }

        public int ProductOriginalPictureHeight
        {
            get { return this._productOriginalPictureHeight; }
            set { this._productOriginalPictureHeight = value; }
        }

        public int MaxUploadSize
        {
            get { return this._maxUploadSize; }
            set { this._maxUploadSize = value; }
        }

        public UploadSaveType UploadSaveType
        {
            get { return this._uploadSaveType; }
            set { this._uploadSaveType = value; }
        }

        public string FtpServer
        {
            get { return this._ftpServer; }
            set { this._ftpServer = value; }
        }

        public string FtpUsername
        {
            get { return this._ftpUsername; }
            set { this._ftpUsername = value; }
        }

        public string FtpPassword
        {
            get { return this._ftpPassword; }
            set { this._ftpPassword = value; }
        }

        public string FtpHomePath
        {
            get { return this._ftpHomePath; }
            set { this._ftpHomePath = value; }
        }

        public WarterPrintType WarterPrintType
        {
            get { return this._warterPrintType; }
            set { this._warterPrintType = value; }
        }

        public string WarterText
        {
            get { return this._warterText; }
            set { this._warterText = value; }
        }

        public int WarterTextSize
        {
            get { return this._warterTextSize; }
            set { this._warterTextSize = value; }
        }

        public string WarterTextFontFamily
        {
            get { return this._warterTextFontFamily; }
            set { this._warterTextFontFamily = value; }
        }

        public string WaterTextColor
        {
            get { return this._waterTextColor; }
            set { this._waterTextColor = value; }
        }

        public WarterPrintPosition WarterTextPosition
        {
            get { return this._warterTextPosition; }
            set { this._warterTextPosition = value; }
        }

        public string WarterPicture
        {
            get { return this._warterPicture; }
            set { this._warterPicture = value; }
        }

        public WarterPrintPosition WarterPicturePosition
        {
            get { return this._warterPicturePosition; }
            set { this._warterPicturePosition = value; }
        }

        public int WarterPictureTransparency
        {
            get { return this._warterPictureTransparency; }
            set { this._warterPictureTransparency = value; }
        }

        public AccountActivation AccountActivation
        {
            get { return this._accountActivation; }
            set { this._accountActivation = value; }
        }

        public PasswordRecovery PasswordRecovery
        {
            get { return this._passwordRecovery; }
            set { this._passwordRecovery = value; }
        }

        public MembershipPasswordFormat PasswordFormat
        {
            get { return this._passwordFormat; }
            set { this._passwordFormat = value; }
        }

        /// <summary>
        /// The format a new password must match on the manager edit page: 6 to 20 characters, as
        /// registration and the add-user pages ask.
        /// </summary>
        public string PasswordRegex
        {
            get { return this._passwordRegex; }
            set { this._passwordRegex = value; }
        }

        public int UsernameMinLength
        {
            get { return this._usernameMinLength; }
            set { this._usernameMinLength = value; }
        }

        public int UsernameMaxLength
        {
            get { return this._usernameMaxLength; }
            set { this._usernameMaxLength = value; }
        }

        public bool AllowLogin
        {
            get { return this._allowLogin; }
            set { this._allowLogin = value; }
        }

        public bool AllowNewUserRegistration
        {
            get { return this._allowNewUserRegistration; }
            set { this._allowNewUserRegistration = value; }
        }

        public bool EnableAvatars
        {
            get { return this._enableAvatars; }
            set { this._enableAvatars = value; }
        }

        /// <summary>
        /// ResizeImage scales the picture down to fit both values and never enlarges it. For
        /// example, a 400 by 200 picture with 80 by 80 gets scale min(1, 80/400, 80/200) = 0.2 and
        /// is stored at 80 by 40. If either value is 0 or less, the scale stays 1 and the picture
        /// keeps its own size.
        /// </summary>
        public int AvatarWidth
        {
            get { return this._avatarWidth; }
            set { this._avatarWidth = value; }
        }

        /// <summary>
        /// Paired with AvatarWidth; see there for how the two limit an avatar.
        /// </summary>
        public int AvatarHeight
        {
            get { return this._avatarHeight; }
            set { this._avatarHeight = value; }
        }

        public bool EnableWhoIsOnline
        {
            get { return this._enableWhoIsOnline; }
            set { this._enableWhoIsOnline = value; }
        }

        public bool EnableVersionCheck
        {
            get { return this._enableVersionCheck; }
            set { this._enableVersionCheck = value; }
        }

        public bool EnableLeaveComment
        {
            get { return this._enableLeaveComment; }
            set { this._enableLeaveComment = value; }
        }

        public bool EnableHtmRewrite
        {
            get { return this._enableHtmRewrite; }
            set { this._enableHtmRewrite = value; }
        }

        public bool IsFeedOpen
        {
            get { return this._isFeedOpen; }
            set { this._isFeedOpen = value; }
        }

        /// <summary>
        /// The site sends e-mail once its SMTP server and administrator address are set (EmailSettings).
        /// </summary>
        public bool EmailEnabled
        {
            // Reads the server from the field and the address through its property. Null and empty
            // text both count as unset, so SmtpServer "" with an address set gives false.
            get { return !string.IsNullOrEmpty(this._smtpServer) && !string.IsNullOrEmpty(this.AdminEmailAddress); }
        }

        public bool EnableEmail
        {
            // Another name for EmailEnabled with the same result. Like EmailEnabled it has no
            // setter, so XmlSerializer never writes it and stored XML cannot set it.
            get { return this.EmailEnabled; }
        }

        public int EmailThrottle
        {
            get { return this._emailThrottle; }
            set { this._emailThrottle = value; }
        }

        /// <summary>
        /// Setting this to null or empty turns EmailEnabled off.
        /// </summary>
        public string SmtpServer
        {
            get { return this._smtpServer; }
            set { this._smtpServer = value; }
        }

        public int SmtpPortNumber
        {
            get { return this._smtpPortNumber; }
            set { this._smtpPortNumber = value; }
        }

        public string SmtpServerUserName
        {
            get { return this._smtpServerUserName; }
            set { this._smtpServerUserName = value; }
        }

        public string SmtpServerPassword
        {
            get { return this._smtpServerPassword; }
            set { this._smtpServerPassword = value; }
        }

        public bool SmtpEnableSsl
        {
            get { return this._smtpEnableSsl; }
            set { this._smtpEnableSsl = value; }
        }

        public int ShippingAddressQuantity
        {
            get { return this._shippingAddressQuantity; }
            set { this._shippingAddressQuantity = value; }
        }

        public int MemberPaymentModeQuantity
        {
            get { return this._memberPaymentModeQuantity; }
            set { this._memberPaymentModeQuantity = value; }
        }

        public decimal MinDrawMoney
        {
            get { return this._minDrawMoney; }
            set { this._minDrawMoney = value; }
        }

        public decimal ReferralDeduct
        {
            get { return this._referralDeduct; }
            set { this._referralDeduct = value; }
        }

        public decimal ProdectPointSet
        {
            get { return this._prodectPointSet; }
            set { this._prodectPointSet = value; }
        }

        public int OrderShowDays
        {
            get { return this._orderShowDays; }
            set { this._orderShowDays = value; }
        }

        public bool AutoConfirmOrder
        {
            // Stored apart from AutoConfirmDays; turning this on does not change the day count
            // already held.
            get { return this._autoConfirmOrder; }
            set { this._autoConfirmOrder = value; }
        }

        public int AutoConfirmDays
        {
            get { return this._autoConfirmDays; }
            set { this._autoConfirmDays = value; }
        }

        public bool DefaultEnableTQ
        {
            get { return this._defaultEnableTQ; }
            set { this._defaultEnableTQ = value; }
        }

        public string TQCode
        {
            get { return this._tQCode; }
            set { this._tQCode = value; }
        }

        public string OnlineService
        {
            get { return this._onlineService; }
            set { this._onlineService = value; }
        }

        public bool IsShowOnlineGift
        {
            get { return this._isShowOnlineGift; }
            set { this._isShowOnlineGift = value; }
        }

        public bool IsShowGroupBuy
        {
            get { return this._isShowGroupBuy; }
            set { this._isShowGroupBuy = value; }
        }

        public bool IsShowCountDown
        {
            get { return this._isShowCountDown; }
            set { this._isShowCountDown = value; }
        }

        public string NamePrice
        {
            get { return this._namePrice; }
            set { this._namePrice = value; }
        }

        public string AssistantKey
        {
            get { return this._assistantKey; }
            set { this._assistantKey = value; }
        }

        public string AssistantIv
        {
            get { return this._assistantIv; }
            set { this._assistantIv = value; }
        }

        /// <summary>
        /// The seller id of the site at the product search service its feed is sent to.
        /// </summary>
        public string Seller_id
        {
            get { return this._seller_id; }
            set { this._seller_id = value; }
        }

        /// <summary>
        /// The virtual path the site ran under when the settings were last saved from the back office.
        /// </summary>
        public string ApplicationPath
        {
            get { return this._applicationPath; }
            set { this._applicationPath = value; }
        }

        /// <summary>
        /// For an agent's own site: until when it runs.
        /// </summary>
        public DateTime Expires
        {
            // A new instance returns the moment it was built here, not a fixed default date.
            get { return this._expires; }
            set { this._expires = value; }
        }

        /// <summary>
        /// For an agent's own site: whether its domain name binding is approved.
        /// </summary>
        public bool IsUrlBindApproved
        {
            // False on a new instance, the bool default, until the XML or a caller sets it.
            get { return this._isUrlBindApproved; }
            set { this._isUrlBindApproved = value; }
        }

        /// <summary>
        /// The site's account (site id and password) at the CNZZ statistics service.
        /// </summary>
        public string CnzzUsername
        {
            // Like every other read/write property, this one is written to and read from the
            // settings XML along with the rest.
            get { return this._cnzzUsername; }
            set { this._cnzzUsername = value; }
        }

        public string CnzzPassword
        {
            get { return this._cnzzPassword; }
            set { this._cnzzPassword = value; }
        }
    }
}
