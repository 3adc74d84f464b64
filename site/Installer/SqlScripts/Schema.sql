-- Lanvoza database schema for the SQL Server stand-in (MariaDB, sql_mode MSSQL): tables, views, stored procedures.
CREATE TABLE [aspnet_Applications] (
    [ApplicationId] CHAR(36) NOT NULL,
    [ApplicationName] NVARCHAR(256) NOT NULL,
    [LoweredApplicationName] NVARCHAR(256) NOT NULL,
    [Description] NVARCHAR(256),
    PRIMARY KEY ([ApplicationId]),
    UNIQUE KEY [UQ_aspnet_Applications_Lowered] ([LoweredApplicationName])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [aspnet_SchemaVersions] (
    [Feature] NVARCHAR(128) NOT NULL,
    [CompatibleSchemaVersion] NVARCHAR(128) NOT NULL,
    [IsCurrentVersion] TINYINT(1) NOT NULL DEFAULT 1,
    PRIMARY KEY ([Feature], [CompatibleSchemaVersion])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
INSERT INTO [aspnet_SchemaVersions] ([Feature], [CompatibleSchemaVersion], [IsCurrentVersion]) VALUES ('common', '1', 1), ('membership', '1', 1), ('role manager', '1', 1), ('profile', '1', 1)
GO
CREATE TABLE [aspnet_Users] (
    [ApplicationId] CHAR(36) NOT NULL,
    [UserId] CHAR(36) NOT NULL,
    [UserName] NVARCHAR(256) NOT NULL,
    [LoweredUserName] NVARCHAR(256) NOT NULL,
    [MobileAlias] NVARCHAR(16),
    [IsAnonymous] TINYINT(1) NOT NULL DEFAULT 0,
    [LastActivityDate] DATETIME NOT NULL,
    [OpenId] NVARCHAR(128),
    [OpenIdType] NVARCHAR(64),
    PRIMARY KEY ([UserId]),
    UNIQUE KEY [UQ_aspnet_Users_App_Name] ([ApplicationId], [LoweredUserName])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [aspnet_Membership] (
    [ApplicationId] CHAR(36) NOT NULL,
    [UserId] CHAR(36) NOT NULL,
    [Password] NVARCHAR(128) NOT NULL,
    [PasswordFormat] INT NOT NULL DEFAULT 0,
    [PasswordSalt] NVARCHAR(128) NOT NULL,
    [MobilePIN] NVARCHAR(16),
    [Email] NVARCHAR(256),
    [LoweredEmail] NVARCHAR(256),
    [PasswordQuestion] NVARCHAR(256),
    [PasswordAnswer] NVARCHAR(128),
    [IsApproved] TINYINT(1) NOT NULL,
    [IsLockedOut] TINYINT(1) NOT NULL,
    [CreateDate] DATETIME NOT NULL,
    [LastLoginDate] DATETIME NOT NULL,
    [LastPasswordChangedDate] DATETIME NOT NULL,
    [LastLockoutDate] DATETIME NOT NULL,
    [FailedPasswordAttemptCount] INT NOT NULL,
    [FailedPasswordAttemptWindowStart] DATETIME NOT NULL,
    [FailedPasswordAnswerAttemptCount] INT NOT NULL,
    [FailedPasswordAnswerAttemptWindowStart] DATETIME NOT NULL,
    [Comment] LONGTEXT,
    PRIMARY KEY ([UserId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [aspnet_Roles] (
    [ApplicationId] CHAR(36) NOT NULL,
    [RoleId] CHAR(36) NOT NULL,
    [RoleName] NVARCHAR(256) NOT NULL,
    [LoweredRoleName] NVARCHAR(256) NOT NULL,
    [Description] NVARCHAR(256),
    PRIMARY KEY ([RoleId]),
    UNIQUE KEY [UQ_aspnet_Roles_App_Name] ([ApplicationId], [LoweredRoleName])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [aspnet_UsersInRoles] (
    [UserId] CHAR(36) NOT NULL,
    [RoleId] CHAR(36) NOT NULL,
    PRIMARY KEY ([UserId], [RoleId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [aspnet_Profile] (
    [UserId] CHAR(36) NOT NULL,
    [PropertyNames] LONGTEXT NOT NULL,
    [PropertyValuesString] LONGTEXT NOT NULL,
    [PropertyValuesBinary] LONGBLOB NOT NULL,
    [LastUpdatedDate] DATETIME NOT NULL,
    PRIMARY KEY ([UserId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_SiteSettings] (
    [SettingsId] INT NOT NULL AUTO_INCREMENT,
    [SettingsKey] CHAR(36) NOT NULL,
    [ApplicationName] NVARCHAR(256) NOT NULL,
    [SiteUrl] NVARCHAR(512),
    [Disabled] TINYINT(1) NOT NULL DEFAULT 0,
    [SettingsXml] LONGTEXT,
    PRIMARY KEY ([SettingsId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_UserProfile] (
    [UserId] INT NOT NULL AUTO_INCREMENT,
    [MembershipUserId] CHAR(36) NOT NULL,
    [UserAccountStatus] INT NOT NULL DEFAULT 0,
    [IsAnonymous] TINYINT(1) NOT NULL DEFAULT 0,
    [IsIgnored] TINYINT(1) NOT NULL DEFAULT 0,
    [ForceLogin] TINYINT(1) NOT NULL DEFAULT 0,
    [AppUserToken] NVARCHAR(256),
    [LastAction] NVARCHAR(1024),
    [LastActivity] DATETIME,
    [BirthDate] DATETIME,
    [Gender] INT NOT NULL DEFAULT 0,
    [PropertyNames] LONGTEXT,
    [PropertyValues] LONGTEXT,
    [TimeZone] DOUBLE NOT NULL DEFAULT 0,
    [IsAvatarApproved] TINYINT(1) NOT NULL DEFAULT 0,
    [EnableAvatar] TINYINT(1) NOT NULL DEFAULT 0,
    [EnableDisplayInMemberList] TINYINT(1) NOT NULL DEFAULT 1,
    [EnablePrivateMessages] TINYINT(1) NOT NULL DEFAULT 1,
    [EnableOnlineStatus] TINYINT(1) NOT NULL DEFAULT 1,
    [EnableEmail] TINYINT(1) NOT NULL DEFAULT 1,
    [EnableHtmlEmail] TINYINT(1) NOT NULL DEFAULT 1,
    [EnableTradePassword] TINYINT(1) NOT NULL DEFAULT 0,
    [TradePassword] NVARCHAR(128),
    [TradePasswordSalt] NVARCHAR(128),
    [TradePasswordFormat] INT NOT NULL DEFAULT 0,
    [RealName] NVARCHAR(64),
    [RegionId] INT NOT NULL DEFAULT 0,
    [Address] NVARCHAR(512),
    [QQ] NVARCHAR(64),
    [MSN] NVARCHAR(128),
    [TelPhone] NVARCHAR(64),
    [CellPhone] NVARCHAR(64),
    [UserRank] INT,
    [ParentUserId] INT,
    [ReferralUserId] INT,
    [Points] INT NOT NULL DEFAULT 0,
    [Expenditure] DECIMAL(18,2) NOT NULL DEFAULT 0,
    [OrderNumber] INT NOT NULL DEFAULT 0,
    [Balance] DECIMAL(18,2) NOT NULL DEFAULT 0,
    [RequestBalance] DECIMAL(18,2) NOT NULL DEFAULT 0,
    [Agent_Expires] DATETIME,
    [Agent_Footer] LONGTEXT,
    [Agent_IsUrlBindApproved] TINYINT(1) NOT NULL DEFAULT 0,
    [Agent_LogoUrl] NVARCHAR(512),
    [Agent_SiteDescription] NVARCHAR(1024),
    [Agent_SiteName] NVARCHAR(256),
    [Agent_SiteUrl] NVARCHAR(256),
    [Agent_Theme] NVARCHAR(128),
    [Agent_IsShowTQServer] TINYINT(1) NOT NULL DEFAULT 0,
    [Agent_TQServices] LONGTEXT,
    [Agent_OnlineServices] LONGTEXT,
    PRIMARY KEY ([UserId]),
    UNIQUE KEY [UQ_Lanvoza_UserProfile_Membership] ([MembershipUserId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Members] (
    [UserId] INT NOT NULL,
    [TempletId] INT NOT NULL DEFAULT 0,
    [UserRank] INT,
    [ParentUserId] INT NOT NULL DEFAULT 0,
    [ReferralUserId] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([UserId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Agents] (
    [UserId] INT NOT NULL,
    [TempletId] INT NOT NULL DEFAULT 0,
    [AgentRank] INT,
    [Expires] DATETIME,
    [IsUrlBindApproved] TINYINT(1) NOT NULL DEFAULT 0,
    [SiteUrl] NVARCHAR(256),
    [LogoUrl] NVARCHAR(512),
    [Footer] LONGTEXT,
    [SiteName] NVARCHAR(256),
    [SiteDescription] NVARCHAR(1024),
    [Theme] NVARCHAR(128),
    PRIMARY KEY ([UserId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_UserRanks] (
    [RankId] INT NOT NULL AUTO_INCREMENT,
    [Name] NVARCHAR(64) NOT NULL,
    [Description] NVARCHAR(512),
    [IsAgentRank] TINYINT(1) NOT NULL DEFAULT 0,
    [IsMemberCreated] TINYINT(1) NOT NULL DEFAULT 0,
    [CreatorUserId] INT,
    [IsDefault] TINYINT(1) NOT NULL DEFAULT 0,
    [Point] INT NOT NULL DEFAULT 0,
    [Expenditure] DECIMAL(18,2) NOT NULL DEFAULT 0,
    [OrderQuantity] INT NOT NULL DEFAULT 0,
    [DiscountRate] INT NOT NULL DEFAULT 100,
    [PriceType] INT NOT NULL DEFAULT 0,
    [PriceOperations] NVARCHAR(8),
    [PriceValue] DECIMAL(18,2) NOT NULL DEFAULT 0,
    PRIMARY KEY ([RankId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_MemberRanks] (
    [RankId] INT NOT NULL AUTO_INCREMENT,
    [Name] NVARCHAR(64) NOT NULL,
    [Description] NVARCHAR(512),
    [CreatorUserId] INT,
    [IsMemberCreated] TINYINT(1) NOT NULL DEFAULT 0,
    [IsDefault] TINYINT(1) NOT NULL DEFAULT 0,
    [Point] INT NOT NULL DEFAULT 0,
    [Expenditure] DECIMAL(18,2) NOT NULL DEFAULT 0,
    [OrderQuantity] INT NOT NULL DEFAULT 0,
    [DiscountRate] INT NOT NULL DEFAULT 100,
    PRIMARY KEY ([RankId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_AgentialRanks] (
    [RankId] INT NOT NULL AUTO_INCREMENT,
    [Name] NVARCHAR(64) NOT NULL,
    [Description] NVARCHAR(512),
    [CreatorUserId] INT,
    [IsMemberCreated] TINYINT(1) NOT NULL DEFAULT 0,
    [DiscountRate] INT NOT NULL DEFAULT 100,
    PRIMARY KEY ([RankId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Privilege] (
    [PrivilegeId] INT NOT NULL AUTO_INCREMENT,
    [ResourceId] INT NOT NULL,
    [OperationId] INT NOT NULL,
    PRIMARY KEY ([PrivilegeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PrivilegeInRoles] (
    [RoleId] CHAR(36) NOT NULL,
    [Privilege] INT NOT NULL DEFAULT 0,
    [PrivilegeId] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([RoleId], [Privilege], [PrivilegeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Resources] (
    [ResourceId] INT NOT NULL,
    [GroupId] INT NOT NULL,
    [ResourceName] NVARCHAR(128) NOT NULL,
    PRIMARY KEY ([ResourceId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ResourceGroups] (
    [GroupId] INT NOT NULL,
    [ParentId] INT,
    [GroupName] NVARCHAR(128) NOT NULL,
    [DisplaySequence] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([GroupId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Operation] (
    [OperationId] INT NOT NULL,
    [OperationName] NVARCHAR(128) NOT NULL,
    PRIMARY KEY ([OperationId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Logs] (
    [LogId] BIGINT NOT NULL AUTO_INCREMENT,
    [PageUrl] NVARCHAR(1024),
    [AddedTime] DATETIME NOT NULL,
    [UserName] NVARCHAR(256),
    [IPAddress] NVARCHAR(64),
    [Privilege] INT NOT NULL DEFAULT 0,
    [ResourceId] INT NOT NULL DEFAULT 0,
    [OperationId] INT NOT NULL DEFAULT 0,
    [Description] LONGTEXT,
    PRIMARY KEY ([LogId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Exceptions] (
    [ExceptionID] INT NOT NULL AUTO_INCREMENT,
    [ExceptionHash] NVARCHAR(128) NOT NULL,
    [Category] INT NOT NULL DEFAULT 0,
    [Exception] LONGTEXT,
    [ExceptionMessage] LONGTEXT,
    [UserAgent] NVARCHAR(512),
    [IPAddress] NVARCHAR(64),
    [HttpReferrer] NVARCHAR(1024),
    [HttpVerb] NVARCHAR(24),
    [PathAndQuery] NVARCHAR(1024),
    [DateCreated] DATETIME NOT NULL,
    [DateLastOccurred] DATETIME NOT NULL,
    [Frequency] INT NOT NULL DEFAULT 1,
    PRIMARY KEY ([ExceptionID])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_EventLog] (
    [EntryId] INT NOT NULL AUTO_INCREMENT,
    [EventType] INT NOT NULL DEFAULT 0,
    [EventId] INT NOT NULL DEFAULT 0,
    [Message] LONGTEXT,
    [Category] NVARCHAR(256),
    [MachineName] NVARCHAR(256),
    [EventDate] DATETIME NOT NULL,
    PRIMARY KEY ([EntryId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Currencys] (
    [Code] NVARCHAR(20) NOT NULL,
    [Name] NVARCHAR(64) NOT NULL,
    [Symbol] NVARCHAR(20) NOT NULL,
    [ExchangeRate] DECIMAL(18,4) NOT NULL DEFAULT 1,
    PRIMARY KEY ([Code])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Images] (
    [ImageId] INT NOT NULL AUTO_INCREMENT,
    [Content] LONGBLOB,
    [ContentType] NVARCHAR(64),
    [ContentSize] INT NOT NULL DEFAULT 0,
    [DateLastUpdated] DATETIME,
    PRIMARY KEY ([ImageId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_UserAvatars] (
    [UserId] INT NOT NULL,
    [ImageId] INT NOT NULL,
    PRIMARY KEY ([UserId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_EmailQueue] (
    [EmailId] CHAR(36) NOT NULL,
    [EmailPriority] INT NOT NULL DEFAULT 0,
    [IsBodyHtml] TINYINT(1) NOT NULL DEFAULT 0,
    [EmailTo] LONGTEXT NOT NULL,
    [EmailCc] LONGTEXT,
    [EmailBcc] LONGTEXT,
    [EmailFrom] NVARCHAR(256),
    [EmailSubject] NVARCHAR(1024),
    [EmailBody] LONGTEXT,
    [NextTryTime] DATETIME NOT NULL,
    [NumberOfTries] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([EmailId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_EmailTemplet] (
    [EmailType] NVARCHAR(64) NOT NULL,
    [EmailDescription] NVARCHAR(256),
    [EmailSubject] NVARCHAR(1024),
    [EmailBody] LONGTEXT,
    [EmailPriority] INT NOT NULL DEFAULT 2,
    [IsBodyHtml] TINYINT(1) NOT NULL DEFAULT 1,
    PRIMARY KEY ([EmailType])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_BannedAddresses] (
    [NetworkAddress] NVARCHAR(64) NOT NULL,
    [BannedDate] DATETIME NOT NULL,
    PRIMARY KEY ([NetworkAddress])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_BannedNetworks] (
    [BannedNetworkID] INT NOT NULL AUTO_INCREMENT,
    [StartingAddress] NVARCHAR(64) NOT NULL,
    [EndingAddress] NVARCHAR(64) NOT NULL,
    [BannedDate] DATETIME NOT NULL,
    PRIMARY KEY ([BannedNetworkID])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_DisallowedNames] (
    [DisallowedName] NVARCHAR(64) NOT NULL,
    [Replacement] NVARCHAR(64),
    PRIMARY KEY ([DisallowedName])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PageVisits] (
    [IP] NVARCHAR(64) NOT NULL,
    [VisitDate] DATE NOT NULL,
    [VisitCount] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([IP], [VisitDate])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Regions] (
    [RegionId] INT NOT NULL,
    [RegionName] NVARCHAR(128) NOT NULL,
    [ParentId] INT,
    [Depth] INT NOT NULL DEFAULT 1,
    [Path] NVARCHAR(256),
    [DisplaySequence] INT NOT NULL DEFAULT 0,
    [AreaId] INT,
    PRIMARY KEY ([RegionId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Statistics] (
    [DateCreated] DATETIME NOT NULL,
    [TotalUsers] INT NOT NULL DEFAULT 0,
    [NewUsersInPast24Hours] INT NOT NULL DEFAULT 0,
    [NewestUserId] INT NOT NULL DEFAULT 0,
    [WaitConfirms] INT NOT NULL DEFAULT 0,
    [WaitSendGoods] INT NOT NULL DEFAULT 0,
    [BuyerRefunds] INT NOT NULL DEFAULT 0,
    [DrawRequests] INT NOT NULL DEFAULT 0,
    [OrderMessages] INT NOT NULL DEFAULT 0,
    [ProductArrivalNotices] INT NOT NULL DEFAULT 0,
    [ProductConsultations] INT NOT NULL DEFAULT 0,
    [ProductReviews] INT NOT NULL DEFAULT 0,
    [ReviewReports] INT NOT NULL DEFAULT 0,
    [StockWarns] INT NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_AdvPositions] (
    [AdvPositionId] BIGINT NOT NULL AUTO_INCREMENT,
    [AdvHtml] LONGTEXT,
    [AdvPositionName] NVARCHAR(255),
    [Height] INT,
    [RepeatColumns] INT,
    [ShowType] INT,
    [Width] INT,
    PRIMARY KEY ([AdvPositionId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Advertisements] (
    [AdvertisementId] BIGINT NOT NULL AUTO_INCREMENT,
    [AdvPositionId] BIGINT,
    [AdvertisementName] NVARCHAR(255),
    [AlternateText] LONGTEXT,
    [ImageUrl] NVARCHAR(255),
    [Impressions] INT,
    [NavigateUrl] NVARCHAR(255),
    PRIMARY KEY ([AdvertisementId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Affiche] (
    [AfficheId] INT NOT NULL AUTO_INCREMENT,
    [AddedDate] DATETIME,
    [Content] LONGTEXT,
    [Title] NVARCHAR(255),
    [UserId] INT,
    PRIMARY KEY ([AfficheId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ArticleCategories] (
    [CategoryId] INT NOT NULL AUTO_INCREMENT,
    [Description] LONGTEXT,
    [DisplaySequence] INT,
    [IconUrl] NVARCHAR(255),
    [Name] NVARCHAR(255),
    PRIMARY KEY ([CategoryId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Articles] (
    [ArticleId] INT NOT NULL AUTO_INCREMENT,
    [AddedDate] DATETIME,
    [CategoryId] INT,
    [Content] LONGTEXT,
    [Description] LONGTEXT,
    [Title] NVARCHAR(255),
    [UserId] INT,
    PRIMARY KEY ([ArticleId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_AttributeValues] (
    [ListItemId] INT NOT NULL AUTO_INCREMENT,
    [AttributeId] INT,
    [DisplayName] NVARCHAR(255),
    [LookupListId] INT,
    [ValueStr] NVARCHAR(255),
    PRIMARY KEY ([ListItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Attributes] (
    [AttributeId] INT NOT NULL AUTO_INCREMENT,
    [AttributeName] NVARCHAR(255),
    [CategoryId] INT,
    [DisplaySequence] INT,
    [Name] NVARCHAR(255),
    [TypeId] INT,
    [UsageMode] INT,
    [AllowSearch] TINYINT(1) DEFAULT 0,
    [CustomerHelp] NVARCHAR(255),
    [LookupListId] INT,
    PRIMARY KEY ([AttributeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_BalanceDetails] (
    [JournalNumber] BIGINT NOT NULL AUTO_INCREMENT,
    [Balance] DECIMAL(18,2),
    [Expenses] DECIMAL(18,2),
    [Income] DECIMAL(18,2),
    [Payee] INT,
    [Payer] INT,
    [TradeDate] DATETIME,
    [TradeType] INT,
    [UserId] INT,
    [VerifyCode] NVARCHAR(255),
    [Remark] LONGTEXT,
    PRIMARY KEY ([JournalNumber])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_BalanceDrawRequest] (
    [JournalNumber] BIGINT NOT NULL AUTO_INCREMENT,
    [Amount] DECIMAL(18,2),
    [Applicant] INT,
    [MerchantCode] NVARCHAR(255),
    [Remark] LONGTEXT,
    [RequestStatus] INT,
    [RequestTime] DATETIME,
    [VerifyCode] NVARCHAR(255),
    PRIMARY KEY ([JournalNumber])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_BalanceFreezeDetails] (
    [JournalNumber] BIGINT NOT NULL AUTO_INCREMENT,
    [Amount] DECIMAL(18,2),
    [FreezeTime] DATETIME,
    [UserId] INT,
    [FreezeType] INT,
    [Remark] LONGTEXT,
    [VerifyCode] NVARCHAR(255),
    PRIMARY KEY ([JournalNumber])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_BrandCategories] (
    [BrandId] INT NOT NULL AUTO_INCREMENT,
    [BrandName] NVARCHAR(255),
    [DisplaySequence] INT,
    [CompanyUrl] NVARCHAR(255),
    [Description] LONGTEXT,
    [Logo] NVARCHAR(255),
    PRIMARY KEY ([BrandId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Categories] (
    [CategoryId] INT NOT NULL AUTO_INCREMENT,
    [Depth] INT,
    [DisplaySequence] INT,
    [Name] NVARCHAR(255),
    [ParentCategoryId] INT,
    [Path] NVARCHAR(255),
    [RewriteName] NVARCHAR(255),
    [Theme] NVARCHAR(255),
    [TypeId] INT,
    [AttributeXml] LONGTEXT,
    [Description] LONGTEXT,
    [DisplayHotsale] TINYINT(1) DEFAULT 0,
    [DisplayLatest] TINYINT(1) DEFAULT 0,
    [DisplayRecommend] TINYINT(1) DEFAULT 0,
    [DisplaySpecial] TINYINT(1) DEFAULT 0,
    [IconUrl] NVARCHAR(255),
    [IndexChar] NVARCHAR(255),
    [Meta_Description] LONGTEXT,
    [Meta_Keywords] LONGTEXT,
    [Notes1] LONGTEXT,
    [Notes2] LONGTEXT,
    [Notes3] LONGTEXT,
    [Notes4] LONGTEXT,
    [Notes5] LONGTEXT,
    PRIMARY KEY ([CategoryId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_CategoryProductPriceGlobalSetLog] (
    [RecordId] INT NOT NULL AUTO_INCREMENT,
    [CategoryId] INT,
    [CostPrice] DECIMAL(18,2),
    [CostPriceOperate] INT,
    [MarketPrice] DECIMAL(18,2),
    [MarketPriceOperate] INT,
    [OperateDate] DATETIME,
    [Remark] LONGTEXT,
    [SalePrice] DECIMAL(18,2),
    [SalePriceOperate] INT,
    [UserId] INT,
    PRIMARY KEY ([RecordId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_CategoryRankPrice] (
    [CategoryId] INT,
    [PriceOperations] INT,
    [PriceType] INT,
    [PriceValue] DECIMAL(18,2),
    [RankId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ClaimedCoupons] (
    [ClaimCode] NVARCHAR(255),
    [DateClaimed] DATETIME,
    [UserId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_CountDown] (
    [CountDownId] INT NOT NULL AUTO_INCREMENT,
    [Content] LONGTEXT,
    [CountDownPrice] DECIMAL(18,2),
    [DisplaySequence] INT,
    [EndDate] DATETIME,
    [ProductId] INT,
    PRIMARY KEY ([CountDownId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_CouponItems] (
    [ClaimCode] NVARCHAR(255) NOT NULL,
    [CouponId] INT,
    [EmailAddress] NVARCHAR(255),
    [GenerateTime] DATETIME,
    [UserId] INT,
    PRIMARY KEY ([ClaimCode])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Coupons] (
    [CouponId] INT NOT NULL AUTO_INCREMENT,
    [ClosingTime] DATETIME,
    [EnabledTimes] INT,
    [Name] NVARCHAR(255),
    [NeedPoint] INT,
    [Amount] DECIMAL(18,2),
    [Description] LONGTEXT,
    [DiscountValue] DECIMAL(18,2),
    PRIMARY KEY ([CouponId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_DeductRequest] (
    [DeductId] INT NOT NULL AUTO_INCREMENT,
    [DeductDate] DATETIME,
    [DeductType] INT,
    [DeductValues] DECIMAL(18,2),
    [KidUserId] INT,
    [OrderId] NVARCHAR(255),
    [UserId] INT,
    PRIMARY KEY ([DeductId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Favorite] (
    [FavoriteId] INT NOT NULL AUTO_INCREMENT,
    [ProductId] INT,
    [Remark] LONGTEXT,
    [Tags] NVARCHAR(255),
    [UserId] INT,
    PRIMARY KEY ([FavoriteId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_FriendlyLinks] (
    [LinkId] INT NOT NULL AUTO_INCREMENT,
    [Visible] TINYINT(1) DEFAULT 0,
    [DisplaySequence] INT,
    [ImageUrl] NVARCHAR(255),
    [LinkUrl] NVARCHAR(255),
    [Title] NVARCHAR(255),
    PRIMARY KEY ([LinkId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Gifts] (
    [GiftId] INT NOT NULL AUTO_INCREMENT,
    [GiftType] INT,
    [Name] NVARCHAR(255),
    [AttributeXml] LONGTEXT,
    [CostPrice] DECIMAL(18,2),
    [Deleted] TINYINT(1) DEFAULT 0,
    [Enabled] TINYINT(1) DEFAULT 0,
    [ExchangePoints] INT,
    [InFocusImageUrl] NVARCHAR(255),
    [LongDescription] LONGTEXT,
    [MarketPrice] DECIMAL(18,2),
    [Meta_Description] LONGTEXT,
    [Meta_Keywords] LONGTEXT,
    [NeedPoint] INT,
    [SKU] NVARCHAR(255),
    [SalePrice] DECIMAL(18,2),
    [ShortDescription] LONGTEXT,
    [Stock] INT,
    [ThumbnailsUrl] NVARCHAR(255),
    [Title] NVARCHAR(255),
    [Unit] NVARCHAR(255),
    [Weight] INT,
    PRIMARY KEY ([GiftId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Gifts_RechargeableCard] (
    [CardId] BIGINT NOT NULL AUTO_INCREMENT,
    [DueTime] DATETIME,
    [GiftId] INT,
    [Numero] NVARCHAR(255),
    [Password] NVARCHAR(255),
    [WarehousingTime] DATETIME,
    PRIMARY KEY ([CardId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_GroupBuy] (
    [GroupBuyId] INT NOT NULL AUTO_INCREMENT,
    [Content] LONGTEXT,
    [Count] INT,
    [DisplaySequence] INT,
    [EndDate] DATETIME,
    [MaxCount] INT,
    [NeedPrice] DECIMAL(18,2),
    [Price] DECIMAL(18,2),
    [ProductId] INT,
    [Status] INT,
    PRIMARY KEY ([GroupBuyId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_GroupPurchaseRecords] (
    [GroupPurchaseStatus] INT,
    [ProductId] INT,
    [Quantity] INT,
    [UserId] INT,
    [Price] DECIMAL(18,2),
    [ThumbnailsUrl] NVARCHAR(255),
    [TradeTime] DATETIME
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_HelpCategories] (
    [CategoryId] INT NOT NULL AUTO_INCREMENT,
    [Description] LONGTEXT,
    [DisplaySequence] INT,
    [IconUrl] NVARCHAR(255),
    [Name] NVARCHAR(255),
    PRIMARY KEY ([CategoryId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Helps] (
    [HelpId] INT NOT NULL AUTO_INCREMENT,
    [AddedDate] DATETIME,
    [CategoryId] INT,
    [Content] LONGTEXT,
    [Description] LONGTEXT,
    [IsShowFooter] TINYINT(1) DEFAULT 0,
    [Title] NVARCHAR(255),
    [UserId] INT,
    PRIMARY KEY ([HelpId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Hotkeywords] (
    [Hid] INT NOT NULL AUTO_INCREMENT,
    [Keywords] LONGTEXT,
    PRIMARY KEY ([Hid])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_InpourRequest] (
    [InpourId] BIGINT NOT NULL AUTO_INCREMENT,
    [InpourBlance] DECIMAL(18,2),
    [PaymentGateway] NVARCHAR(255),
    [TradeDate] DATETIME,
    [UserId] INT,
    [VerifyCode] NVARCHAR(255),
    PRIMARY KEY ([InpourId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OnlineServiceItem] (
    [ServiceId] INT NOT NULL AUTO_INCREMENT,
    [IsShowItem] TINYINT(1) DEFAULT 0,
    [DisplaySequence] INT,
    [ServiceAccount] NVARCHAR(255),
    [ServiceName] NVARCHAR(255),
    [ServiceType] INT,
    PRIMARY KEY ([ServiceId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OptionItems] (
    [CLLItemId] INT NOT NULL AUTO_INCREMENT,
    [CLListId] INT,
    [Stock] INT,
    [CostPrice] DECIMAL(18,2),
    [ImageUrl] NVARCHAR(255),
    [ItemValue] NVARCHAR(255),
    [MarketPrice] DECIMAL(18,2),
    [SalePrice] DECIMAL(18,2),
    [Weight] INT,
    PRIMARY KEY ([CLLItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Options] (
    [CLListId] INT NOT NULL AUTO_INCREMENT,
    [CategoryId] INT,
    [Name] NVARCHAR(255),
    PRIMARY KEY ([CLListId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderActionHistorys] (
    [ActionCode] NVARCHAR(255),
    [OrderId] NVARCHAR(255),
    [ActionDate] DATETIME,
    [UserId] INT,
    [Username] NVARCHAR(255)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderChargeFree] (
    [OrderId] NVARCHAR(255) NOT NULL,
    [ActivityId] INT,
    [ActivityName] NVARCHAR(255),
    [Amount] DECIMAL(18,2),
    [EightFree] TINYINT(1) DEFAULT 0,
    [ProcedureFeeFree] TINYINT(1) DEFAULT 0,
    PRIMARY KEY ([OrderId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderDiscount] (
    [OrderId] NVARCHAR(255) NOT NULL,
    [DiscountId] INT,
    [DiscountName] NVARCHAR(255),
    [DiscountType] INT,
    [DiscountValue] DECIMAL(18,2),
    [Amount] DECIMAL(18,2),
    PRIMARY KEY ([OrderId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderGifts] (
    [AdjustedPrice] DECIMAL(18,2),
    [CostPrice] DECIMAL(18,2),
    [GiftId] INT,
    [GiftName] NVARCHAR(255),
    [OrderId] NVARCHAR(255),
    [Weight] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderItemValues] (
    [AdjustedPrice] DECIMAL(18,2),
    [CLLItemId] INT,
    [CostPrice] DECIMAL(18,2),
    [ImageUrl] NVARCHAR(255),
    [ItemDescription] LONGTEXT,
    [ItemId] BIGINT,
    [ListDescription] LONGTEXT,
    [ListPrice] DECIMAL(18,2),
    [Weight] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderItems] (
    [ItemId] BIGINT NOT NULL AUTO_INCREMENT,
    [AdjustedPrice] DECIMAL(18,2),
    [CostPrice] DECIMAL(18,2),
    [Deduct] DECIMAL(18,2),
    [ItemAdjustedPrice] DECIMAL(18,2),
    [ItemAttribute] LONGTEXT,
    [ItemDescription] LONGTEXT,
    [ItemListPrice] DECIMAL(18,2),
    [ListPrice] DECIMAL(18,2),
    [OrderId] NVARCHAR(255),
    [ProductId] INT,
    [Quantity] INT,
    [Remark] LONGTEXT,
    [SKU] NVARCHAR(255),
    [ShipmentQuantity] INT,
    [ThumbnailsUrl] NVARCHAR(255),
    [Weight] INT,
    [AuctionType] INT,
    [Points] INT,
    [Stock] INT,
    PRIMARY KEY ([ItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderLeaveWords] (
    [LeaveId] INT NOT NULL AUTO_INCREMENT,
    [IsAdminVisited] TINYINT(1) DEFAULT 0,
    [IsAgentVisited] TINYINT(1) DEFAULT 0,
    [IsMemberVisited] TINYINT(1) DEFAULT 0,
    [OrderId] NVARCHAR(255),
    [PublishContent] LONGTEXT,
    [PublishDate] DATETIME,
    [UserId] INT,
    [AddedDate] DATETIME,
    [Content] LONGTEXT,
    [MessageId] INT,
    [Title] NVARCHAR(255),
    PRIMARY KEY ([LeaveId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderLookupItems] (
    [LookupItemId] INT NOT NULL AUTO_INCREMENT,
    [AppendMoney] DECIMAL(18,2),
    [CalculateMode] INT,
    [IsUserInputRequired] TINYINT(1) DEFAULT 0,
    [LookupListId] INT,
    [Name] NVARCHAR(255),
    [Remark] LONGTEXT,
    [UserInputTitle] NVARCHAR(255),
    [AllowInputNothing] TINYINT(1) DEFAULT 0,
    [UserInputContent] LONGTEXT,
    PRIMARY KEY ([LookupItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderLookupLists] (
    [LookupListId] INT NOT NULL AUTO_INCREMENT,
    [Description] LONGTEXT,
    [Name] NVARCHAR(255),
    [SelectMode] INT,
    PRIMARY KEY ([LookupListId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderOptions] (
    [AdjustedPrice] DECIMAL(18,2),
    [CustomerDescription] LONGTEXT,
    [CustomerTitle] NVARCHAR(255),
    [ItemDescription] LONGTEXT,
    [ListDescription] LONGTEXT,
    [LookupItemId] INT,
    [LookupListId] INT,
    [OrderId] NVARCHAR(255)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderRemark] (
    [RemarkId] BIGINT NOT NULL AUTO_INCREMENT,
    [LastDate] DATETIME,
    [OrderId] NVARCHAR(255),
    [Remark] LONGTEXT,
    [RemarkDate] DATETIME,
    [UserId] INT,
    PRIMARY KEY ([RemarkId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderStatusChanges] (
    [OrderId] NVARCHAR(255),
    [StatusCode] NVARCHAR(255),
    [StatusDate] DATETIME,
    [StatusMessage] LONGTEXT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Orders] (
    [OrderId] NVARCHAR(255) NOT NULL,
    [ActivityName] NVARCHAR(255),
    [ActivityStatus] INT,
    [Address] LONGTEXT,
    [AdjustedDiscount] DECIMAL(18,2),
    [AdjustedFreight] DECIMAL(18,2),
    [AdjustedPayCharge] DECIMAL(18,2),
    [Amount] DECIMAL(18,2),
    [CellPhone] NVARCHAR(255),
    [CostPrice] DECIMAL(18,2),
    [CouponAmount] DECIMAL(18,2),
    [CouponCode] NVARCHAR(255),
    [CouponName] NVARCHAR(255),
    [CouponValue] DECIMAL(18,2),
    [CurrencyCode] NVARCHAR(255),
    [CurrencyName] NVARCHAR(255),
    [DiscountAmount] DECIMAL(18,2),
    [DiscountName] NVARCHAR(255),
    [DiscountValue] DECIMAL(18,2),
    [DiscountValueType] INT,
    [EightFree] TINYINT(1) DEFAULT 0,
    [EmailAddress] NVARCHAR(255),
    [ExpressCompanyAbb] NVARCHAR(255),
    [ExpressCompanyName] NVARCHAR(255),
    [FeeFreeAmount] DECIMAL(18,2),
    [Freight] DECIMAL(18,2),
    [GroupBuyStatus] INT,
    [IsPOD] TINYINT(1) DEFAULT 0,
    [IsTemporary] TINYINT(1) DEFAULT 0,
    [ModeName] NVARCHAR(255),
    [OptionPrice] DECIMAL(18,2),
    [OrderDate] DATETIME,
    [OrderOptionFree] TINYINT(1) DEFAULT 0,
    [OrderPoint] INT,
    [OrderProfit] DECIMAL(18,2),
    [OrderTotal] DECIMAL(18,2),
    [PayCharge] DECIMAL(18,2),
    [PaymentGateway] NVARCHAR(255),
    [PaymentStatus] INT,
    [PaymentType] NVARCHAR(255),
    [PaymentTypeId] INT,
    [ProcedureFeeFree] TINYINT(1) DEFAULT 0,
    [ProductId] INT,
    [RealModeName] NVARCHAR(255),
    [RealShippingModeId] INT,
    [RegionId] INT,
    [Remark] LONGTEXT,
    [ShipOrderNumber] NVARCHAR(255),
    [ShipTo] NVARCHAR(255),
    [ShippingModeId] INT,
    [ShippingRegion] NVARCHAR(255),
    [ShippingStatus] INT,
    [TelPhone] NVARCHAR(255),
    [UserId] INT,
    [VerifyCode] NVARCHAR(255),
    [Weight] INT,
    [ZipCode] NVARCHAR(255),
    [IsManagerCreated] TINYINT(1) DEFAULT 0,
    [OrderType] INT,
    [StatusCode] NVARCHAR(255),
    [UserName] NVARCHAR(255),
    PRIMARY KEY ([OrderId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PackageItems] (
    [PackageProductId] INT,
    [ProductId] INT,
    [Quantity] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PaymentCurrencys] (
    [Code] NVARCHAR(255),
    [ModeId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PaymentModes] (
    [ModeId] INT NOT NULL AUTO_INCREMENT,
    [AllowRecharge] TINYINT(1) DEFAULT 0,
    [Charge] DECIMAL(18,2),
    [Description] LONGTEXT,
    [DisplaySequence] INT,
    [EmailAddress] NVARCHAR(255),
    [Gateway] NVARCHAR(255),
    [IsPercent] TINYINT(1) DEFAULT 0,
    [MerchantCode] NVARCHAR(255),
    [Name] NVARCHAR(255),
    [Partner] NVARCHAR(255),
    [Password] NVARCHAR(255),
    [SecondKey] NVARCHAR(255),
    [SecretKey] NVARCHAR(255),
    PRIMARY KEY ([ModeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PhotoCategories] (
    [CategoryId] INT NOT NULL AUTO_INCREMENT,
    [CategoryName] NVARCHAR(255),
    PRIMARY KEY ([CategoryId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PointDetails] (
    [JournalNumber] BIGINT NOT NULL AUTO_INCREMENT,
    [Increased] INT,
    [Points] INT,
    [Reduced] INT,
    [Remark] LONGTEXT,
    [TradeDate] DATETIME,
    [TradeType] INT,
    [UserId] INT,
    [VerifyCode] NVARCHAR(255),
    PRIMARY KEY ([JournalNumber])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PriceChangeLogs] (
    [RecordId] INT NOT NULL AUTO_INCREMENT,
    [CategoryId] INT,
    [OperateDate] DATETIME,
    [PriceRemark] LONGTEXT,
    [Remark] LONGTEXT,
    [UserId] INT,
    PRIMARY KEY ([RecordId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PriceTemplets] (
    [TempletId] INT NOT NULL AUTO_INCREMENT,
    [CreatorUserId] INT,
    [IsMemberCreated] TINYINT(1) DEFAULT 0,
    [Name] NVARCHAR(255),
    [Remark] LONGTEXT,
    PRIMARY KEY ([TempletId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductAccessories] (
    [ProductAccessoriesId] INT,
    [ProductAccessoriesSKU] NVARCHAR(255),
    [ProductId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductAgentPrices] (
    [ProductId] INT,
    [RankId] INT,
    [SalePrice] DECIMAL(18,2)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductAttributes] (
    [AttributeId] INT,
    [ProductId] INT,
    [ValueStr] NVARCHAR(255)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductConsultations] (
    [ConsultationId] INT NOT NULL AUTO_INCREMENT,
    [ConsultationDate] DATETIME,
    [ConsultationText] LONGTEXT,
    [ProductId] INT,
    [ReplyDate] DATETIME,
    [ReplyText] LONGTEXT,
    [ReplyUserId] INT,
    [UserEmail] NVARCHAR(255),
    [UserId] INT,
    [UserName] NVARCHAR(255),
    PRIMARY KEY ([ConsultationId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductExtendCategories] (
    [CategoryId] INT,
    [ProductId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductImage] (
    [ImageId] INT NOT NULL AUTO_INCREMENT,
    [Content] LONGBLOB,
    [ContentType] NVARCHAR(255),
    [DateLastUpdated] DATETIME,
    [Height] INT,
    [Length] INT,
    [Width] INT,
    PRIMARY KEY ([ImageId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductImageTypes] (
    [ImageTypeId] INT NOT NULL AUTO_INCREMENT,
    [Name] NVARCHAR(255),
    PRIMARY KEY ([ImageTypeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductImages] (
    [ProductImageId] INT NOT NULL AUTO_INCREMENT,
    [Description] LONGTEXT,
    [ImageTypeId] INT,
    [ImageUrl] NVARCHAR(255),
    [ProductId] INT,
    PRIMARY KEY ([ProductImageId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductListItems] (
    [DisplaySequence] INT,
    [ItemDescription] LONGTEXT,
    [ProductId] INT,
    [ProductListId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductLists] (
    [ProductListId] INT NOT NULL AUTO_INCREMENT,
    [ListName] NVARCHAR(255),
    PRIMARY KEY ([ProductListId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductMemberPrices] (
    [ProductId] INT,
    [RankId] INT,
    [SalePrice] DECIMAL(18,2)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductNotify] (
    [Email] NVARCHAR(255),
    [ProductId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductOptions] (
    [CLLItemId] INT,
    [CLListId] INT,
    [Description] LONGTEXT,
    [IsDefault] TINYINT(1) DEFAULT 0,
    [ParticipateInDiscount] TINYINT(1) DEFAULT 0,
    [ProductId] INT,
    [SalePrice] DECIMAL(18,2),
    [RankId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductPrices] (
    [ProductId] INT,
    [RankId] INT,
    [SalePrice] DECIMAL(18,2)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductReviewReplys] (
    [ReplyId] BIGINT NOT NULL AUTO_INCREMENT,
    [ReplyContent] LONGTEXT,
    [ReplyDate] DATETIME,
    [ReplyType] INT,
    [ReviewId] INT,
    [UserId] INT,
    PRIMARY KEY ([ReplyId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductReviews] (
    [ReviewId] INT NOT NULL AUTO_INCREMENT,
    [IsTopReview] TINYINT(1) DEFAULT 0,
    [ProductId] INT,
    [RatingValue] INT,
    [ReviewDate] DATETIME,
    [ReviewLastDate] DATETIME,
    [ReviewText] LONGTEXT,
    [ReviewTitle] NVARCHAR(255),
    [ReviewType] INT,
    [UserId] INT,
    PRIMARY KEY ([ReviewId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductTempletPrices] (
    [ProductId] INT,
    [SalePrice] DECIMAL(18,2),
    [TempletId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductTypeBrands] (
    [BrandId] INT,
    [ProductTypeId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductTypes] (
    [TypeId] INT NOT NULL AUTO_INCREMENT,
    [Remark] LONGTEXT,
    [TypeName] NVARCHAR(255),
    PRIMARY KEY ([TypeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Products] (
    [ProductId] INT NOT NULL AUTO_INCREMENT,
    [AddedDate] DATETIME,
    [AuctionType] INT,
    [BrandId] INT,
    [CategoryId] INT,
    [ClosingTime] DATETIME,
    [CostPrice] DECIMAL(18,2),
    [Deleted] TINYINT(1) DEFAULT 0,
    [Description] LONGTEXT,
    [DisplaySequence] INT,
    [GroupQuantity] INT,
    [Hotsale] TINYINT(1) DEFAULT 0,
    [InFocusImageUrl] NVARCHAR(255),
    [Latest] TINYINT(1) DEFAULT 0,
    [MarketPrice] DECIMAL(18,2),
    [Meta_Description] LONGTEXT,
    [Meta_Keywords] LONGTEXT,
    [MinQuantity] INT,
    [ProductName] NVARCHAR(255),
    [ProductType] INT,
    [QuantityLimit] INT,
    [Recommended] TINYINT(1) DEFAULT 0,
    [ReviewCounts] INT,
    [SKU] NVARCHAR(255),
    [SalePrice] DECIMAL(18,2),
    [ShortDescription] LONGTEXT,
    [SpecialOffer] TINYINT(1) DEFAULT 0,
    [Stock] INT,
    [SupplierId] INT,
    [ThumbnailsUrl] NVARCHAR(255),
    [Title] NVARCHAR(255),
    [TypeId] INT,
    [Unit] NVARCHAR(255),
    [UpSelling] TINYINT(1) DEFAULT 0,
    [VistiCounts] INT,
    [Weight] INT,
    [xml] NVARCHAR(255),
    PRIMARY KEY ([ProductId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales] (
    [ActivityId] INT NOT NULL AUTO_INCREMENT,
    [ClosingTime] DATETIME,
    [Description] LONGTEXT,
    [Name] NVARCHAR(255),
    [PromoteType] INT,
    [StartTime] DATETIME,
    PRIMARY KEY ([ActivityId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales_Discount] (
    [ActivityId] INT NOT NULL AUTO_INCREMENT,
    [Amount] DECIMAL(18,2),
    [DiscountValue] DECIMAL(18,2),
    [ValueType] INT,
    PRIMARY KEY ([ActivityId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales_Fee] (
    [ActivityId] INT NOT NULL AUTO_INCREMENT,
    [Amount] DECIMAL(18,2),
    [PackingChargeFree] TINYINT(1) DEFAULT 0,
    [ServiceChargeFree] TINYINT(1) DEFAULT 0,
    [ShipChargeFree] TINYINT(1) DEFAULT 0,
    PRIMARY KEY ([ActivityId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales_Gifts] (
    [ActivityId] INT,
    [GiftId] INT,
    [GiftPrice] DECIMAL(18,2)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales_Give] (
    [ActivityId] INT NOT NULL AUTO_INCREMENT,
    [BuyQuantity] INT,
    [GiveQuantity] INT,
    PRIMARY KEY ([ActivityId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales_Present] (
    [ActivityId] INT NOT NULL AUTO_INCREMENT,
    [Amount] DECIMAL(18,2),
    [PresenteCount] INT,
    PRIMARY KEY ([ActivityId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales_Products] (
    [ActivityId] INT,
    [ProductId] INT,
    [Type] INT,
    [ProductType] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PromoteSales_QuantityDiscount] (
    [ActivityId] INT NOT NULL AUTO_INCREMENT,
    [DiscountValue] DECIMAL(18,2),
    [Quantity] INT,
    PRIMARY KEY ([ActivityId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_RechargeableCards] (
    [CardId] BIGINT NOT NULL AUTO_INCREMENT,
    [DueTime] DATETIME,
    [Numero] NVARCHAR(255),
    [Password] NVARCHAR(255),
    [ProductId] INT,
    [WarehousingTime] DATETIME,
    PRIMARY KEY ([CardId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_RefundOrderItems] (
    [ItemId] BIGINT,
    [OrderId] NVARCHAR(255),
    [Quantity] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_RefundOrders] (
    [OrderId] NVARCHAR(255) NOT NULL,
    [IsOrderRefund] TINYINT(1) DEFAULT 0,
    [Remark] LONGTEXT,
    [TotalBalance] DECIMAL(18,2),
    PRIMARY KEY ([OrderId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_RelatedProductTypes] (
    [RelatedTypeId] INT NOT NULL AUTO_INCREMENT,
    [Name] NVARCHAR(255),
    PRIMARY KEY ([RelatedTypeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_RelatedProducts] (
    [ProductId] INT,
    [RelatedProductId] INT,
    [RelatedTypeId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_SKUs] (
    [SKU] NVARCHAR(255) NOT NULL,
    [AttributeNames] LONGTEXT,
    [AttributeValues] LONGTEXT,
    [Price] DECIMAL(18,2),
    [ProductId] INT,
    [Stock] INT,
    PRIMARY KEY ([SKU])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ShippingAreas] (
    [AreaId] INT NOT NULL AUTO_INCREMENT,
    [Name] NVARCHAR(255),
    PRIMARY KEY ([AreaId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ShippingModeGroups] (
    [GroupId] INT NOT NULL AUTO_INCREMENT,
    [AddPrice] DECIMAL(18,2),
    [ModeId] INT,
    [Price] DECIMAL(18,2),
    PRIMARY KEY ([GroupId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ShippingModes] (
    [ModeId] INT NOT NULL AUTO_INCREMENT,
    [AddPrice] DECIMAL(18,2),
    [AddWeight] INT,
    [Description] LONGTEXT,
    [DisplaySequence] INT,
    [ExpressCompanyAbb] NVARCHAR(255),
    [ExpressCompanyName] NVARCHAR(255),
    [Name] NVARCHAR(255),
    [Price] DECIMAL(18,2),
    [Weight] INT,
    PRIMARY KEY ([ModeId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ShippingRegions] (
    [GroupId] INT,
    [ModeId] INT,
    [RegionId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ShoppingCarts] (
    [ItemType] INT,
    [LineItemId] INT,
    [Quantity] INT,
    [UserId] INT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Suppliers] (
    [SupplierId] INT NOT NULL AUTO_INCREMENT,
    [Address] LONGTEXT,
    [CellPhone] NVARCHAR(255),
    [Contact] NVARCHAR(255),
    [Name] NVARCHAR(255),
    [Remark] LONGTEXT,
    [TelPhone] NVARCHAR(255),
    PRIMARY KEY ([SupplierId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_TakeCardRecords] (
    [RecordId] INT NOT NULL AUTO_INCREMENT,
    [DueTime] DATETIME,
    [ItemId] BIGINT,
    [Numero] NVARCHAR(255),
    [Password] NVARCHAR(255),
    PRIMARY KEY ([RecordId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_UserShippingAddresses] (
    [ShippingId] INT NOT NULL AUTO_INCREMENT,
    [RegionId] INT,
    [Address] LONGTEXT,
    [CellPhone] NVARCHAR(255),
    [EmailAddress] NVARCHAR(255),
    [ShipTo] NVARCHAR(255),
    [TelPhone] NVARCHAR(255),
    [UserId] INT,
    [Zipcode] NVARCHAR(255),
    PRIMARY KEY ([ShippingId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_VoteItems] (
    [VoteItemId] BIGINT NOT NULL AUTO_INCREMENT,
    [ItemCount] INT,
    [VoteId] BIGINT,
    [VoteItemName] NVARCHAR(255),
    PRIMARY KEY ([VoteItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Votes] (
    [VoteId] BIGINT NOT NULL AUTO_INCREMENT,
    [IsBackup] TINYINT(1) DEFAULT 0,
    [MaxCheck] INT,
    [VoteName] NVARCHAR(255),
    PRIMARY KEY ([VoteId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE FUNCTION GETDATE() RETURNS DATETIME NOT DETERMINISTIC RETURN NOW()
GO
CREATE FUNCTION NEWID() RETURNS CHAR(36) NOT DETERMINISTIC RETURN UUID()
GO
CREATE VIEW [vw_Users_FullUser] AS
SELECT p.[UserId] AS [hi_UserId], u.[UserId] AS [UserId], u.[ApplicationId] AS [ApplicationId], u.[UserName] AS [UserName],
    u.[LoweredUserName] AS [LoweredUserName], u.[IsAnonymous] AS [IsAnonymous], u.[LastActivityDate] AS [LastActivityDate],
    u.[OpenId] AS [OpenId], u.[OpenIdType] AS [OpenIdType],
    m.[Email] AS [Email], m.[PasswordQuestion] AS [PasswordQuestion], m.[Comment] AS [Comment], m.[IsApproved] AS [IsApproved],
    m.[IsLockedOut] AS [IsLockedOut], m.[CreateDate] AS [CreateDate], m.[LastLoginDate] AS [LastLoginDate],
    m.[LastPasswordChangedDate] AS [LastPasswordChangedDate], m.[LastLockoutDate] AS [LastLockoutDate], m.[PasswordFormat] AS [PasswordFormat],
    p.[UserAccountStatus] AS [hi_UserAccountStatus], p.[IsIgnored] AS [IsIgnored], p.[ForceLogin] AS [ForceLogin],
    p.[AppUserToken] AS [AppUserToken], p.[LastAction] AS [LastAction], p.[BirthDate] AS [BirthDate], p.[Gender] AS [Gender],
    p.[PropertyNames] AS [PropertyNames], p.[PropertyValues] AS [PropertyValues], p.[TimeZone] AS [TimeZone],
    p.[IsAvatarApproved] AS [IsAvatarApproved], p.[EnableAvatar] AS [EnableAvatar],
    p.[EnableDisplayInMemberList] AS [EnableDisplayInMemberList], p.[EnablePrivateMessages] AS [EnablePrivateMessages],
    p.[EnableOnlineStatus] AS [EnableOnlineStatus], p.[EnableEmail] AS [EnableEmail], p.[EnableHtmlEmail] AS [EnableHtmlEmail],
    p.[EnableTradePassword] AS [EnableTradePassword], p.[TradePassword] AS [TradePassword], p.[TradePasswordSalt] AS [TradePasswordSalt],
    p.[TradePasswordFormat] AS [TradePasswordFormat], p.[RealName] AS [RealName], p.[RegionId] AS [RegionId], p.[Address] AS [Address],
    p.[QQ] AS [QQ], p.[MSN] AS [MSN], p.[TelPhone] AS [TelPhone], p.[CellPhone] AS [CellPhone],
    p.[UserRank] AS [UserRank], p.[UserRank] AS [AgentRank], p.[ParentUserId] AS [ParentUserId], p.[ReferralUserId] AS [ReferralUserId],
    p.[Points] AS [Points], p.[Points] AS [UserPoints], p.[Expenditure] AS [Expenditure], p.[OrderNumber] AS [OrderNumber],
    p.[Balance] AS [Balance], p.[RequestBalance] AS [RequestBalance],
    p.[Agent_Expires] AS [Agent_Expires], p.[Agent_Footer] AS [Agent_Footer], p.[Agent_IsUrlBindApproved] AS [Agent_IsUrlBindApproved],
    p.[Agent_LogoUrl] AS [Agent_LogoUrl], p.[Agent_SiteDescription] AS [Agent_SiteDescription], p.[Agent_SiteName] AS [Agent_SiteName],
    p.[Agent_SiteUrl] AS [Agent_SiteUrl], p.[Agent_Theme] AS [Agent_Theme], p.[Agent_IsShowTQServer] AS [Agent_IsShowTQServer],
    p.[Agent_TQServices] AS [Agent_TQServices], p.[Agent_OnlineServices] AS [Agent_OnlineServices]
FROM [aspnet_Users] u
INNER JOIN [Lanvoza_UserProfile] p ON p.[MembershipUserId] = u.[UserId]
LEFT JOIN [aspnet_Membership] m ON m.[UserId] = u.[UserId]
GO
CREATE VIEW [vw_Users_FullUserMember] AS
SELECT f.*, mb.[TempletId] AS [TempletId]
FROM [vw_Users_FullUser] f
INNER JOIN [Lanvoza_Members] mb ON mb.[UserId] = f.[hi_UserId]
GO
CREATE VIEW [vw_Users_FullUserAgent] AS
SELECT f.[hi_UserId], f.[UserId], f.[UserName], f.[Email], f.[CreateDate], f.[LastActivityDate], f.[LastLoginDate], f.[IsApproved],
    f.[hi_UserAccountStatus], f.[RealName], f.[RegionId], f.[Address], f.[QQ], f.[MSN], f.[TelPhone], f.[CellPhone], f.[BirthDate], f.[Gender],
    f.[Points], f.[Balance], f.[Expenditure], f.[EnableDisplayInMemberList], f.[EnableTradePassword], f.[ParentUserId], f.[ReferralUserId],
    a.[TempletId] AS [TempletId], a.[AgentRank] AS [AgentRank], a.[AgentRank] AS [UserRank], a.[Expires] AS [Expires],
    a.[IsUrlBindApproved] AS [IsUrlBindApproved], a.[SiteUrl] AS [SiteUrl], a.[LogoUrl] AS [LogoUrl], a.[Footer] AS [Footer],
    a.[SiteName] AS [SiteName], a.[SiteDescription] AS [SiteDescription], a.[Theme] AS [Theme]
FROM [vw_Users_FullUser] f
INNER JOIN [Lanvoza_Agents] a ON a.[UserId] = f.[hi_UserId]
GO
CREATE PROCEDURE lz_PopulateIds(IN SqlText LONGTEXT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS lz_PageIds;
    CREATE TEMPORARY TABLE lz_PageIds (IndexId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Id VARCHAR(64) NOT NULL);
    SET @lz_sql = CONCAT('INSERT INTO lz_PageIds (Id) ', REGEXP_REPLACE(SqlText, '(?i)^\\s*SET\\s+TRANSACTION\\s+ISOLATION\\s+LEVEL\\s+READ\\s+UNCOMMITTED\\s*;?', ''));
    PREPARE lz_stmt FROM @lz_sql;
    EXECUTE lz_stmt;
    DEALLOCATE PREPARE lz_stmt;
END
GO
CREATE PROCEDURE sp_SiteSettings_Get()
BEGIN
    SELECT s.[SettingsId], s.[SettingsKey], s.[ApplicationName], s.[SiteUrl], s.[Disabled], s.[SettingsXml]
    FROM [Lanvoza_SiteSettings] s ORDER BY s.[SettingsId] LIMIT 1;
END
GO
CREATE PROCEDURE sp_SiteSettings_Save(IN ApplicationName NVARCHAR(256), IN Disabled SMALLINT, IN SettingsXML LONGTEXT)
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_SiteSettings] s WHERE s.[ApplicationName] = ApplicationName) THEN
        UPDATE [Lanvoza_SiteSettings] s SET s.[Disabled] = IFNULL(Disabled, 0), s.[SettingsXml] = SettingsXML WHERE s.[ApplicationName] = ApplicationName;
    ELSE
        INSERT INTO [Lanvoza_SiteSettings] ([SettingsKey], [ApplicationName], [Disabled], [SettingsXml]) VALUES (UUID(), ApplicationName, IFNULL(Disabled, 0), SettingsXML);
    END IF;
END
GO
CREATE PROCEDURE sp_GetAnonymousUserID(OUT UserId INT)
BEGIN
    SELECT p.[UserId] INTO UserId FROM [Lanvoza_UserProfile] p INNER JOIN [aspnet_Users] u ON u.[UserId] = p.[MembershipUserId]
    WHERE u.[LoweredUserName] = 'anonymous' ORDER BY p.[UserId] LIMIT 1;
    IF UserId IS NULL THEN
        SET UserId = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_user_Get(IN UserName NVARCHAR(256), IN UserId INT, IN IsOnline TINYINT(1), IN LastAction NVARCHAR(1024))
BEGIN
    DECLARE vId INT DEFAULT NULL;
    IF UserName IS NOT NULL AND UserName <> '' THEN
        SELECT f.[hi_UserId] INTO vId FROM [vw_Users_FullUser] f WHERE f.[LoweredUserName] = LOWER(UserName) LIMIT 1;
    ELSE
        SET vId = UserId;
    END IF;
    IF IsOnline = 1 AND vId IS NOT NULL THEN
        UPDATE [Lanvoza_UserProfile] p SET p.[LastAction] = LastAction, p.[LastActivity] = UTC_TIMESTAMP() WHERE p.[UserId] = vId;
        UPDATE [aspnet_Users] u INNER JOIN [Lanvoza_UserProfile] p ON p.[MembershipUserId] = u.[UserId]
            SET u.[LastActivityDate] = UTC_TIMESTAMP() WHERE p.[UserId] = vId;
    END IF;
    SELECT f.* FROM [vw_Users_FullUser] f WHERE f.[hi_UserId] = vId;
END
GO
CREATE PROCEDURE sp_UserMember_Get(IN UserName NVARCHAR(256), IN UserId INT, IN IsOnline TINYINT(1), IN LastAction NVARCHAR(1024))
BEGIN
    DECLARE vId INT DEFAULT NULL;
    IF UserName IS NOT NULL AND UserName <> '' THEN
        SELECT f.[hi_UserId] INTO vId FROM [vw_Users_FullUser] f WHERE f.[LoweredUserName] = LOWER(UserName) LIMIT 1;
    ELSE
        SET vId = UserId;
    END IF;
    IF IsOnline = 1 AND vId IS NOT NULL THEN
        UPDATE [Lanvoza_UserProfile] p SET p.[LastAction] = LastAction, p.[LastActivity] = UTC_TIMESTAMP() WHERE p.[UserId] = vId;
    END IF;
    SELECT f.* FROM [vw_Users_FullUserMember] f WHERE f.[hi_UserId] = vId;
END
GO
CREATE PROCEDURE sp_UserAgent_Get(IN UserName NVARCHAR(256), IN UserId INT, IN IsOnline TINYINT(1), IN LastAction NVARCHAR(1024))
BEGIN
    DECLARE vId INT DEFAULT NULL;
    IF UserName IS NOT NULL AND UserName <> '' THEN
        SELECT f.[hi_UserId] INTO vId FROM [vw_Users_FullUser] f WHERE f.[LoweredUserName] = LOWER(UserName) LIMIT 1;
    ELSE
        SET vId = UserId;
    END IF;
    IF IsOnline = 1 AND vId IS NOT NULL THEN
        UPDATE [Lanvoza_UserProfile] p SET p.[LastAction] = LastAction, p.[LastActivity] = UTC_TIMESTAMP() WHERE p.[UserId] = vId;
    END IF;
    SELECT f.* FROM [vw_Users_FullUserAgent] f WHERE f.[hi_UserId] = vId;
END
GO
CREATE PROCEDURE sp_User_CreateUpdateDelete(
    IN Action INT, INOUT hi_UserId INT, IN UserId CHAR(36), IN UserAccountStatus INT, IN IsAnonymous TINYINT(1), IN IsIgnored TINYINT(1),
    IN ForceLogin TINYINT(1), IN AppUserToken NVARCHAR(256), IN BirthDate DATETIME, IN Gender INT,
    IN PropertyNames LONGTEXT, IN PropertyValues LONGTEXT, IN TimeZone DOUBLE, IN IsAvatarApproved INT, IN EnableAvatar INT,
    IN EnableDisplayInMemberList INT, IN EnablePrivateMessages INT, IN EnableOnlineStatus INT, IN EnableEmail INT, IN EnableHtmlEmail INT,
    IN EnableTradePassword TINYINT(1), IN RealName NVARCHAR(64), IN RegionId INT, IN UserRank INT, IN ParentUserId INT, IN ReferralUserId INT,
    IN Agent_Expires DATETIME, IN Agent_Footer LONGTEXT, IN Agent_IsUrlBindApproved TINYINT(1), IN Agent_LogoUrl NVARCHAR(512),
    IN Agent_SiteDescription NVARCHAR(1024), IN Agent_SiteName NVARCHAR(256), IN Agent_SiteUrl NVARCHAR(256), IN Agent_Theme NVARCHAR(128),
    IN Agent_OnlineServices LONGTEXT, IN Address NVARCHAR(512), IN QQ NVARCHAR(64), IN MSN NVARCHAR(128), IN TelPhone NVARCHAR(64),
    IN CellPhone NVARCHAR(64), IN TradePassword NVARCHAR(128), IN TradePasswordSalt NVARCHAR(128), IN TradePasswordFormat INT)
BEGIN
    DECLARE vRank INT DEFAULT NULL;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_UserProfile] p WHERE p.[MembershipUserId] = UserId) THEN
            SELECT 5;
        ELSE
            SET vRank = UserRank;
            IF vRank IS NULL THEN
                SELECT r.[RankId] INTO vRank FROM [Lanvoza_UserRanks] r WHERE r.[IsDefault] = 1 AND r.[IsAgentRank] = 0 ORDER BY r.[RankId] LIMIT 1;
            END IF;
            INSERT INTO [Lanvoza_UserProfile] ([MembershipUserId], [UserAccountStatus], [IsAnonymous], [IsIgnored], [ForceLogin], [AppUserToken],
                [BirthDate], [Gender], [PropertyNames], [PropertyValues], [TimeZone], [IsAvatarApproved], [EnableAvatar],
                [EnableDisplayInMemberList], [EnablePrivateMessages], [EnableOnlineStatus], [EnableEmail], [EnableHtmlEmail],
                [EnableTradePassword], [RealName], [RegionId], [UserRank], [ParentUserId], [ReferralUserId],
                [Agent_Expires], [Agent_Footer], [Agent_IsUrlBindApproved], [Agent_LogoUrl], [Agent_SiteDescription], [Agent_SiteName],
                [Agent_SiteUrl], [Agent_Theme], [Agent_OnlineServices], [Address], [QQ], [MSN], [TelPhone], [CellPhone],
                [TradePassword], [TradePasswordSalt], [TradePasswordFormat], [LastActivity])
            VALUES (UserId, IFNULL(UserAccountStatus, 2), IFNULL(IsAnonymous, 0), IFNULL(IsIgnored, 0), IFNULL(ForceLogin, 0), AppUserToken,
                BirthDate, IFNULL(Gender, 0), PropertyNames, PropertyValues, IFNULL(TimeZone, 0), IFNULL(IsAvatarApproved, 0), IFNULL(EnableAvatar, 0),
                IFNULL(EnableDisplayInMemberList, 1), IFNULL(EnablePrivateMessages, 1), IFNULL(EnableOnlineStatus, 1), IFNULL(EnableEmail, 1), IFNULL(EnableHtmlEmail, 1),
                IFNULL(EnableTradePassword, 0), RealName, IFNULL(RegionId, 0), vRank, ParentUserId, ReferralUserId,
                Agent_Expires, Agent_Footer, IFNULL(Agent_IsUrlBindApproved, 0), Agent_LogoUrl, Agent_SiteDescription, Agent_SiteName,
                Agent_SiteUrl, Agent_Theme, Agent_OnlineServices, Address, QQ, MSN, TelPhone, CellPhone,
                TradePassword, TradePasswordSalt, IFNULL(TradePasswordFormat, 0), UTC_TIMESTAMP());
            SET hi_UserId = LAST_INSERT_ID();
            SELECT 1;
        END IF;
    ELSEIF Action = 1 THEN
        IF NOT EXISTS (SELECT 1 FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = hi_UserId) THEN
            SELECT 0;
        ELSE
            UPDATE [Lanvoza_UserProfile] p SET
                p.[UserAccountStatus] = IFNULL(UserAccountStatus, p.[UserAccountStatus]), p.[IsAnonymous] = IFNULL(IsAnonymous, p.[IsAnonymous]),
                p.[IsIgnored] = IFNULL(IsIgnored, p.[IsIgnored]), p.[ForceLogin] = IFNULL(ForceLogin, p.[ForceLogin]), p.[AppUserToken] = AppUserToken,
                p.[BirthDate] = BirthDate, p.[Gender] = IFNULL(Gender, p.[Gender]),
                p.[PropertyNames] = IFNULL(PropertyNames, p.[PropertyNames]), p.[PropertyValues] = IFNULL(PropertyValues, p.[PropertyValues]),
                p.[TimeZone] = IFNULL(TimeZone, p.[TimeZone]), p.[IsAvatarApproved] = IFNULL(IsAvatarApproved, p.[IsAvatarApproved]),
                p.[EnableAvatar] = IFNULL(EnableAvatar, p.[EnableAvatar]),
                p.[EnableDisplayInMemberList] = IFNULL(EnableDisplayInMemberList, p.[EnableDisplayInMemberList]),
                p.[EnablePrivateMessages] = IFNULL(EnablePrivateMessages, p.[EnablePrivateMessages]),
                p.[EnableOnlineStatus] = IFNULL(EnableOnlineStatus, p.[EnableOnlineStatus]), p.[EnableEmail] = IFNULL(EnableEmail, p.[EnableEmail]),
                p.[EnableHtmlEmail] = IFNULL(EnableHtmlEmail, p.[EnableHtmlEmail]), p.[EnableTradePassword] = IFNULL(EnableTradePassword, p.[EnableTradePassword]),
                p.[RealName] = RealName, p.[RegionId] = IFNULL(RegionId, p.[RegionId]),
                p.[UserRank] = IFNULL(UserRank, p.[UserRank]), p.[ParentUserId] = IFNULL(ParentUserId, p.[ParentUserId]),
                p.[ReferralUserId] = IFNULL(ReferralUserId, p.[ReferralUserId]),
                p.[Agent_Expires] = IFNULL(Agent_Expires, p.[Agent_Expires]), p.[Agent_Footer] = IFNULL(Agent_Footer, p.[Agent_Footer]),
                p.[Agent_IsUrlBindApproved] = IFNULL(Agent_IsUrlBindApproved, p.[Agent_IsUrlBindApproved]),
                p.[Agent_LogoUrl] = IFNULL(Agent_LogoUrl, p.[Agent_LogoUrl]), p.[Agent_SiteDescription] = IFNULL(Agent_SiteDescription, p.[Agent_SiteDescription]),
                p.[Agent_SiteName] = IFNULL(Agent_SiteName, p.[Agent_SiteName]), p.[Agent_SiteUrl] = IFNULL(Agent_SiteUrl, p.[Agent_SiteUrl]),
                p.[Agent_Theme] = IFNULL(Agent_Theme, p.[Agent_Theme]), p.[Agent_OnlineServices] = IFNULL(Agent_OnlineServices, p.[Agent_OnlineServices]),
                p.[Address] = Address, p.[QQ] = QQ, p.[MSN] = MSN, p.[TelPhone] = TelPhone, p.[CellPhone] = CellPhone,
                p.[TradePassword] = IFNULL(TradePassword, p.[TradePassword]), p.[TradePasswordSalt] = IFNULL(TradePasswordSalt, p.[TradePasswordSalt]),
                p.[TradePasswordFormat] = IFNULL(TradePasswordFormat, p.[TradePasswordFormat])
            WHERE p.[UserId] = hi_UserId;
            SELECT 2;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_Members] WHERE [Lanvoza_Members].[UserId] = hi_UserId;
        DELETE FROM [Lanvoza_Agents] WHERE [Lanvoza_Agents].[UserId] = hi_UserId;
        DELETE FROM [Lanvoza_UserProfile] WHERE [Lanvoza_UserProfile].[UserId] = hi_UserId;
        SELECT 3;
    ELSE
        SELECT 0;
    END IF;
END
GO
CREATE PROCEDURE sp_User_GetByEmail(IN Email NVARCHAR(256))
BEGIN
    SELECT f.* FROM [vw_Users_FullUser] f WHERE LOWER(f.[Email]) = LOWER(Email) LIMIT 1;
END
GO
CREATE PROCEDURE sp_GetUserIDByAppToken(IN AppUserToken NVARCHAR(256))
BEGIN
    SELECT p.[UserId] FROM [Lanvoza_UserProfile] p WHERE p.[AppUserToken] = AppUserToken LIMIT 1;
END
GO
CREATE PROCEDURE sp_User_PasswordAnswer_Change(IN UserId INT, IN PasswordQuestion NVARCHAR(256), IN PasswordAnswer NVARCHAR(128))
BEGIN
    UPDATE [aspnet_Membership] m INNER JOIN [Lanvoza_UserProfile] p ON p.[MembershipUserId] = m.[UserId]
    SET m.[PasswordQuestion] = PasswordQuestion, m.[PasswordAnswer] = PasswordAnswer
    WHERE p.[UserId] = UserId;
END
GO
CREATE PROCEDURE sp_Users_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT, IN SearchText NVARCHAR(256))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    SET @SearchText = SearchText;
    CALL lz_PopulateIds(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUser] f INNER JOIN lz_PageIds t ON t.Id = f.[hi_UserId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + IFNULL(PageSize, 10) ORDER BY t.IndexId;
    SELECT COUNT(*) INTO vTotal FROM lz_PageIds;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spb_Users_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT, IN SearchText NVARCHAR(256))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    SET @SearchText = SearchText;
    CALL lz_PopulateIds(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUser] f INNER JOIN lz_PageIds t ON t.Id = f.[hi_UserId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + IFNULL(PageSize, 10) ORDER BY t.IndexId;
    SELECT COUNT(*) INTO vTotal FROM lz_PageIds;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_UserMembers_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT, IN SearchText NVARCHAR(256))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    SET @SearchText = SearchText;
    CALL lz_PopulateIds(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUserMember] f INNER JOIN lz_PageIds t ON t.Id = f.[hi_UserId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + IFNULL(PageSize, 10) ORDER BY t.IndexId;
    SELECT COUNT(*) INTO vTotal FROM lz_PageIds;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_UserAgents_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT, IN SearchText NVARCHAR(256))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    SET @SearchText = SearchText;
    CALL lz_PopulateIds(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUserAgent] f INNER JOIN lz_PageIds t ON t.Id = f.[hi_UserId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + IFNULL(PageSize, 10) ORDER BY t.IndexId;
    SELECT COUNT(*) INTO vTotal FROM lz_PageIds;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_Users_UsersInRole_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    CALL lz_PopulateIds(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUser] f INNER JOIN lz_PageIds t ON t.Id = f.[hi_UserId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + IFNULL(PageSize, 10) ORDER BY t.IndexId;
    SELECT COUNT(*) INTO vTotal FROM lz_PageIds;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_Users_Count_Get()
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    SELECT COUNT(*) INTO vTotal FROM [Lanvoza_UserProfile] p WHERE p.[IsAnonymous] = 0;
    SELECT vTotal AS [TotalUsers];
END
GO
CREATE PROCEDURE sp_User_ToggleSettings(IN UserId INT, IN UserAccountStatus INT, IN ForceLogin TINYINT(1))
BEGIN
    UPDATE [Lanvoza_UserProfile] p SET p.[UserAccountStatus] = IFNULL(UserAccountStatus, p.[UserAccountStatus]), p.[ForceLogin] = IFNULL(ForceLogin, 0)
    WHERE p.[UserId] = UserId;
END
GO
CREATE PROCEDURE sp_Users_ValidateAnswereAnswer(IN UserId CHAR(36), IN PasswordAnswer NVARCHAR(128), OUT IsValid TINYINT(1))
BEGIN
    SET IsValid = 0;
    IF EXISTS (SELECT 1 FROM [aspnet_Membership] m WHERE m.[UserId] = UserId AND LOWER(m.[PasswordAnswer]) = LOWER(PasswordAnswer)) THEN
        SET IsValid = 1;
    END IF;
END
GO
CREATE PROCEDURE sp_User_ValidTradePassword(IN Username NVARCHAR(256), IN TradePassword NVARCHAR(128), OUT IsValid TINYINT(1))
BEGIN
    SET IsValid = 0;
    IF EXISTS (SELECT 1 FROM [vw_Users_FullUser] f WHERE f.[LoweredUserName] = LOWER(Username) AND f.[EnableTradePassword] = 1
               AND f.[TradePassword] = TradePassword) THEN
        SET IsValid = 1;
    END IF;
END
GO
CREATE PROCEDURE sp_User_SetDealPassword(IN Username NVARCHAR(256), IN NewPassword NVARCHAR(128), IN TradePasswordFormat INT,
    IN TradePasswordSalt NVARCHAR(128), OUT Success TINYINT(1))
BEGIN
    UPDATE [Lanvoza_UserProfile] p INNER JOIN [aspnet_Users] u ON u.[UserId] = p.[MembershipUserId]
    SET p.[TradePassword] = NewPassword, p.[TradePasswordFormat] = IFNULL(TradePasswordFormat, 0), p.[TradePasswordSalt] = TradePasswordSalt,
        p.[EnableTradePassword] = 1
    WHERE u.[LoweredUserName] = LOWER(Username);
    SET Success = IF(ROW_COUNT() > 0, 1, 0);
END
GO
CREATE PROCEDURE sp_User_Delete(IN UserId INT, OUT Status INT)
BEGIN
    DECLARE vGuid CHAR(36) DEFAULT NULL;
    SELECT p.[MembershipUserId] INTO vGuid FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = UserId;
    IF vGuid IS NULL THEN
        SET Status = 1;
    ELSE
        DELETE FROM [Lanvoza_Members] WHERE [Lanvoza_Members].[UserId] = UserId;
        DELETE FROM [Lanvoza_Agents] WHERE [Lanvoza_Agents].[UserId] = UserId;
        DELETE FROM [Lanvoza_UserProfile] WHERE [Lanvoza_UserProfile].[UserId] = UserId;
        DELETE FROM [aspnet_UsersInRoles] WHERE [aspnet_UsersInRoles].[UserId] = vGuid;
        DELETE FROM [aspnet_Profile] WHERE [aspnet_Profile].[UserId] = vGuid;
        DELETE FROM [aspnet_Membership] WHERE [aspnet_Membership].[UserId] = vGuid;
        DELETE FROM [aspnet_Users] WHERE [aspnet_Users].[UserId] = vGuid;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_User_Avatar(IN UserId INT)
BEGIN
    SELECT i.[ImageId], i.[Content], i.[ContentType], i.[ContentSize], i.[ContentSize] AS [Length], i.[DateLastUpdated]
    FROM [Lanvoza_Images] i INNER JOIN [Lanvoza_UserAvatars] a ON a.[ImageId] = i.[ImageId] WHERE a.[UserId] = UserId;
END
GO
CREATE PROCEDURE sp_Image_CreateUpdateDelete(IN UserID INT, IN Content LONGBLOB, IN ContentType NVARCHAR(64), IN ContentSize INT,
    IN Action INT, IN DateLastUpdated DATETIME)
BEGIN
    DECLARE vImage INT DEFAULT NULL;
    SELECT a.[ImageId] INTO vImage FROM [Lanvoza_UserAvatars] a WHERE a.[UserId] = UserID;
    IF Action = 2 THEN
        DELETE FROM [Lanvoza_UserAvatars] WHERE [Lanvoza_UserAvatars].[UserId] = UserID;
        DELETE FROM [Lanvoza_Images] WHERE [Lanvoza_Images].[ImageId] = vImage;
    ELSEIF vImage IS NULL THEN
        INSERT INTO [Lanvoza_Images] ([Content], [ContentType], [ContentSize], [DateLastUpdated]) VALUES (Content, ContentType, IFNULL(ContentSize, 0), DateLastUpdated);
        INSERT INTO [Lanvoza_UserAvatars] ([UserId], [ImageId]) VALUES (UserID, LAST_INSERT_ID());
    ELSE
        UPDATE [Lanvoza_Images] i SET i.[Content] = Content, i.[ContentType] = ContentType, i.[ContentSize] = IFNULL(ContentSize, 0),
            i.[DateLastUpdated] = DateLastUpdated WHERE i.[ImageId] = vImage;
    END IF;
END
GO
CREATE PROCEDURE sp_ImageData_CreateUpdateDelete(INOUT ImageId INT, IN Action INT, IN Content LONGBLOB, IN ContentType NVARCHAR(64),
    IN ContentSize INT, IN DateLastUpdated DATETIME)
BEGIN
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_Images] ([Content], [ContentType], [ContentSize], [DateLastUpdated]) VALUES (Content, ContentType, IFNULL(ContentSize, 0), DateLastUpdated);
        SET ImageId = LAST_INSERT_ID();
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_Images] i SET i.[Content] = Content, i.[ContentType] = ContentType, i.[ContentSize] = IFNULL(ContentSize, 0),
            i.[DateLastUpdated] = DateLastUpdated WHERE i.[ImageId] = ImageId;
    ELSE
        DELETE FROM [Lanvoza_Images] WHERE [Lanvoza_Images].[ImageId] = ImageId;
    END IF;
END
GO
CREATE PROCEDURE sp_Roles_Get(IN UserId INT)
BEGIN
    SELECT r.[RoleId], r.[RoleName], r.[RoleName] AS [Name], r.[Description]
    FROM [aspnet_Roles] r INNER JOIN [aspnet_UsersInRoles] ur ON ur.[RoleId] = r.[RoleId]
    INNER JOIN [Lanvoza_UserProfile] p ON p.[MembershipUserId] = ur.[UserId]
    WHERE p.[UserId] = UserId ORDER BY r.[RoleName];
END
GO
CREATE PROCEDURE sp_Role_Get(IN RoleId CHAR(36), IN RoleName NVARCHAR(256))
BEGIN
    IF RoleId IS NOT NULL THEN
        SELECT r.[RoleId], r.[RoleName], r.[RoleName] AS [Name], r.[Description] FROM [aspnet_Roles] r WHERE r.[RoleId] = RoleId;
    ELSE
        SELECT r.[RoleId], r.[RoleName], r.[RoleName] AS [Name], r.[Description] FROM [aspnet_Roles] r WHERE r.[LoweredRoleName] = LOWER(RoleName);
    END IF;
END
GO
CREATE PROCEDURE sp_Roles_CreateUpdateDelete(INOUT RoleId CHAR(36), IN DeleteRole TINYINT(1), IN Name NVARCHAR(256), IN Description NVARCHAR(256))
BEGIN
    DECLARE vApp CHAR(36) DEFAULT NULL;
    IF DeleteRole = 1 THEN
        DELETE FROM [Lanvoza_PrivilegeInRoles] WHERE [Lanvoza_PrivilegeInRoles].[RoleId] = RoleId;
        DELETE FROM [aspnet_UsersInRoles] WHERE [aspnet_UsersInRoles].[RoleId] = RoleId;
        DELETE FROM [aspnet_Roles] WHERE [aspnet_Roles].[RoleId] = RoleId;
    ELSEIF RoleId IS NULL THEN
        SELECT a.[ApplicationId] INTO vApp FROM [aspnet_Applications] a INNER JOIN [Lanvoza_SiteSettings] s ON LOWER(s.[ApplicationName]) = a.[LoweredApplicationName] LIMIT 1;
        IF vApp IS NULL THEN
            SELECT a.[ApplicationId] INTO vApp FROM [aspnet_Applications] a LIMIT 1;
        END IF;
        SET RoleId = UUID();
        INSERT INTO [aspnet_Roles] ([ApplicationId], [RoleId], [RoleName], [LoweredRoleName], [Description]) VALUES (vApp, RoleId, Name, LOWER(Name), Description);
    ELSE
        UPDATE [aspnet_Roles] r SET r.[RoleName] = Name, r.[LoweredRoleName] = LOWER(Name), r.[Description] = Description WHERE r.[RoleId] = RoleId;
    END IF;
END
GO
CREATE PROCEDURE sp_PrivilegeInRoles_AddDelete(IN RoleId CHAR(36), IN Privilege NVARCHAR(64))
BEGIN
    DELETE FROM [Lanvoza_PrivilegeInRoles] WHERE [Lanvoza_PrivilegeInRoles].[RoleId] = RoleId;
    IF Privilege IS NOT NULL AND Privilege <> '' THEN
        SET @lz_sql = CONCAT('INSERT INTO Lanvoza_PrivilegeInRoles (RoleId, Privilege, PrivilegeId) SELECT DISTINCT ?, CAST(j.v AS INT), 0 FROM JSON_TABLE(?, ''$[*]'' COLUMNS (v VARCHAR(32) PATH ''$'')) j WHERE TRIM(j.v) <> ''''');
        SET @lz_role = RoleId;
        SET @lz_list = CONCAT('["', REPLACE(REPLACE(Privilege, ' ', ''), ',', '","'), '"]');
        PREPARE lz_stmt FROM @lz_sql;
        EXECUTE lz_stmt USING @lz_role, @lz_list;
        DEALLOCATE PREPARE lz_stmt;
    END IF;
END
GO
CREATE PROCEDURE spb_PrivilegeInRoles_AddDelete(IN RoleId CHAR(36), IN ResourceId INT, IN OperationId INT, IN Action INT)
BEGIN
    DECLARE vPriv INT DEFAULT NULL;
    SELECT pv.[PrivilegeId] INTO vPriv FROM [Lanvoza_Privilege] pv WHERE pv.[ResourceId] = ResourceId AND pv.[OperationId] = OperationId LIMIT 1;
    IF vPriv IS NOT NULL THEN
        IF Action = 2 THEN
            DELETE FROM [Lanvoza_PrivilegeInRoles] WHERE [Lanvoza_PrivilegeInRoles].[RoleId] = RoleId AND [Lanvoza_PrivilegeInRoles].[PrivilegeId] = vPriv;
        ELSEIF NOT EXISTS (SELECT 1 FROM [Lanvoza_PrivilegeInRoles] x WHERE x.[RoleId] = RoleId AND x.[PrivilegeId] = vPriv) THEN
            INSERT INTO [Lanvoza_PrivilegeInRoles] ([RoleId], [Privilege], [PrivilegeId]) VALUES (RoleId, 0, vPriv);
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_UserPrivileges_Get(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256))
BEGIN
    SELECT DISTINCT pr.[Privilege]
    FROM [Lanvoza_PrivilegeInRoles] pr
    INNER JOIN [aspnet_UsersInRoles] ur ON ur.[RoleId] = pr.[RoleId]
    INNER JOIN [aspnet_Users] u ON u.[UserId] = ur.[UserId]
    INNER JOIN [aspnet_Applications] a ON a.[ApplicationId] = u.[ApplicationId]
    WHERE u.[LoweredUserName] = LOWER(UserName) AND a.[LoweredApplicationName] = LOWER(ApplicationName) AND pr.[Privilege] <> 0;
END
GO
CREATE PROCEDURE spb_UserPrivileges_Get(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256))
BEGIN
    SELECT DISTINCT pv.[ResourceId], pv.[OperationId], pv.[PrivilegeId]
    FROM [Lanvoza_PrivilegeInRoles] pr
    INNER JOIN [Lanvoza_Privilege] pv ON pv.[PrivilegeId] = pr.[PrivilegeId]
    INNER JOIN [aspnet_UsersInRoles] ur ON ur.[RoleId] = pr.[RoleId]
    INNER JOIN [aspnet_Users] u ON u.[UserId] = ur.[UserId]
    INNER JOIN [aspnet_Applications] a ON a.[ApplicationId] = u.[ApplicationId]
    WHERE u.[LoweredUserName] = LOWER(UserName) AND a.[LoweredApplicationName] = LOWER(ApplicationName);
END
GO
CREATE PROCEDURE sp_ManageLogs_Add(IN PageUrl NVARCHAR(1024), IN AddedTime DATETIME, IN UserName NVARCHAR(256), IN IPAddress NVARCHAR(64),
    IN Privilege INT, IN Description LONGTEXT)
BEGIN
    INSERT INTO [Lanvoza_Logs] ([PageUrl], [AddedTime], [UserName], [IPAddress], [Privilege], [Description])
    VALUES (PageUrl, IFNULL(AddedTime, NOW()), UserName, IPAddress, IFNULL(Privilege, 0), Description);
END
GO
CREATE PROCEDURE spb_ManageLogs_Add(IN ResourceId INT, IN OperationId INT, IN PageUrl NVARCHAR(1024), IN AddedTime DATETIME,
    IN UserName NVARCHAR(256), IN IPAddress NVARCHAR(64), IN Description LONGTEXT)
BEGIN
    INSERT INTO [Lanvoza_Logs] ([PageUrl], [AddedTime], [UserName], [IPAddress], [ResourceId], [OperationId], [Description])
    VALUES (PageUrl, IFNULL(AddedTime, NOW()), UserName, IPAddress, IFNULL(ResourceId, 0), IFNULL(OperationId, 0), Description);
END
GO
CREATE PROCEDURE sp_ManageLogs_Delete(IN LogId BIGINT)
BEGIN
    DELETE FROM [Lanvoza_Logs] WHERE [Lanvoza_Logs].[LogId] = LogId;
END
GO
CREATE PROCEDURE spb_ManageLogs_Delete(IN LogId BIGINT)
BEGIN
    DELETE FROM [Lanvoza_Logs] WHERE [Lanvoza_Logs].[LogId] = LogId;
END
GO
CREATE PROCEDURE sp_ManageLogsQuery_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    CALL lz_PopulateIds(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT l.* FROM [Lanvoza_Logs] l INNER JOIN lz_PageIds t ON t.Id = l.[LogId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + IFNULL(PageSize, 10) ORDER BY t.IndexId;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lz_PageIds;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_ManageLogsQuery_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    CALL lz_PopulateIds(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT l.* FROM [Lanvoza_Logs] l INNER JOIN lz_PageIds t ON t.Id = l.[LogId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + IFNULL(PageSize, 10) ORDER BY t.IndexId;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lz_PageIds;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE sp_cg_BannedAddress_CreateUpdateDelete(IN NetworkAddress NVARCHAR(64), IN BannedDate DATETIME, IN ActionType INT)
BEGIN
    IF ActionType = 2 THEN
        DELETE FROM [Lanvoza_BannedAddresses] WHERE [Lanvoza_BannedAddresses].[NetworkAddress] = NetworkAddress;
    ELSE
        INSERT INTO [Lanvoza_BannedAddresses] ([NetworkAddress], [BannedDate]) VALUES (NetworkAddress, IFNULL(BannedDate, NOW()))
        ON DUPLICATE KEY UPDATE [BannedDate] = IFNULL(BannedDate, NOW());
    END IF;
END
GO
CREATE PROCEDURE sp_cg_BannedNetwork_CreateUpdateDelete(IN StartingAddress NVARCHAR(64), IN EndingAddress NVARCHAR(64), IN BannedDate DATETIME,
    IN BannedNetworkID INT, IN ActionType INT)
BEGIN
    IF ActionType = 0 THEN
        INSERT INTO [Lanvoza_BannedNetworks] ([StartingAddress], [EndingAddress], [BannedDate]) VALUES (StartingAddress, EndingAddress, IFNULL(BannedDate, NOW()));
    ELSEIF ActionType = 1 THEN
        UPDATE [Lanvoza_BannedNetworks] b SET b.[StartingAddress] = StartingAddress, b.[EndingAddress] = EndingAddress, b.[BannedDate] = IFNULL(BannedDate, b.[BannedDate])
        WHERE b.[BannedNetworkID] = BannedNetworkID;
    ELSE
        DELETE FROM [Lanvoza_BannedNetworks] WHERE [Lanvoza_BannedNetworks].[BannedNetworkID] = BannedNetworkID;
    END IF;
END
GO
CREATE PROCEDURE sp_cg_BannedAddresses_Get()
BEGIN
    SELECT b.[NetworkAddress], b.[BannedDate] FROM [Lanvoza_BannedAddresses] b;
END
GO
CREATE PROCEDURE sp_cg_BannedNetworks_Get()
BEGIN
    SELECT b.[BannedNetworkID], b.[StartingAddress], b.[EndingAddress], b.[BannedDate] FROM [Lanvoza_BannedNetworks] b;
END
GO
CREATE PROCEDURE aspnet_OpenId_Bind(IN UserName NVARCHAR(256), IN OpenId NVARCHAR(128), IN OpenIdType NVARCHAR(64))
BEGIN
    UPDATE [aspnet_Users] u SET u.[OpenId] = OpenId, u.[OpenIdType] = OpenIdType WHERE u.[LoweredUserName] = LOWER(UserName);
END
GO
CREATE PROCEDURE sp_Emails_Enqueue(IN EmailTo LONGTEXT, IN EmailCc LONGTEXT, IN EmailBcc LONGTEXT, IN EmailFrom NVARCHAR(256),
    IN EmailSubject NVARCHAR(1024), IN EmailBody LONGTEXT, IN EmailPriority INT, IN IsBodyHtml TINYINT(1))
BEGIN
    INSERT INTO [Lanvoza_EmailQueue] ([EmailId], [EmailPriority], [IsBodyHtml], [EmailTo], [EmailCc], [EmailBcc], [EmailFrom], [EmailSubject], [EmailBody], [NextTryTime], [NumberOfTries])
    VALUES (UUID(), IFNULL(EmailPriority, 0), IFNULL(IsBodyHtml, 0), EmailTo, EmailCc, EmailBcc, EmailFrom, EmailSubject, EmailBody, NOW(), 0);
END
GO
CREATE PROCEDURE spb_Emails_Enqueue(IN EmailTo LONGTEXT, IN EmailCc LONGTEXT, IN EmailBcc LONGTEXT, IN EmailFrom NVARCHAR(256),
    IN EmailSubject NVARCHAR(1024), IN EmailBody LONGTEXT, IN EmailPriority INT, IN IsBodyHtml TINYINT(1))
BEGIN
    INSERT INTO [Lanvoza_EmailQueue] ([EmailId], [EmailPriority], [IsBodyHtml], [EmailTo], [EmailCc], [EmailBcc], [EmailFrom], [EmailSubject], [EmailBody], [NextTryTime], [NumberOfTries])
    VALUES (UUID(), IFNULL(EmailPriority, 0), IFNULL(IsBodyHtml, 0), EmailTo, EmailCc, EmailBcc, EmailFrom, EmailSubject, EmailBody, NOW(), 0);
END
GO
CREATE PROCEDURE sp_Emails_Dequeue()
BEGIN
    SELECT q.* FROM [Lanvoza_EmailQueue] q WHERE q.[NextTryTime] <= NOW() ORDER BY q.[EmailPriority] DESC, q.[NextTryTime];
END
GO
CREATE PROCEDURE spb_Emails_Dequeue()
BEGIN
    SELECT q.* FROM [Lanvoza_EmailQueue] q WHERE q.[NextTryTime] <= NOW() ORDER BY q.[EmailPriority] DESC, q.[NextTryTime];
END
GO
CREATE PROCEDURE sp_EmailQueue_Delete(IN EmailId CHAR(36))
BEGIN
    DELETE FROM [Lanvoza_EmailQueue] WHERE [Lanvoza_EmailQueue].[EmailId] = EmailId;
END
GO
CREATE PROCEDURE spb_EmailQueue_Delete(IN EmailId CHAR(36))
BEGIN
    DELETE FROM [Lanvoza_EmailQueue] WHERE [Lanvoza_EmailQueue].[EmailId] = EmailId;
END
GO
CREATE PROCEDURE sp_EmailQueue_Failure(IN EmailId CHAR(36), IN FailureInterval INT, IN MaxNumberOfTries INT)
BEGIN
    UPDATE [Lanvoza_EmailQueue] q SET q.[NumberOfTries] = q.[NumberOfTries] + 1,
        q.[NextTryTime] = DATE_ADD(NOW(), INTERVAL IFNULL(FailureInterval, 0) MINUTE) WHERE q.[EmailId] = EmailId;
    DELETE FROM [Lanvoza_EmailQueue] WHERE [Lanvoza_EmailQueue].[EmailId] = EmailId AND [Lanvoza_EmailQueue].[NumberOfTries] >= IFNULL(MaxNumberOfTries, 1);
END
GO
CREATE PROCEDURE spb_EmailQueue_Failure(IN EmailId CHAR(36), IN FailureInterval INT, IN MaxNumberOfTries INT)
BEGIN
    UPDATE [Lanvoza_EmailQueue] q SET q.[NumberOfTries] = q.[NumberOfTries] + 1,
        q.[NextTryTime] = DATE_ADD(NOW(), INTERVAL IFNULL(FailureInterval, 0) MINUTE) WHERE q.[EmailId] = EmailId;
    DELETE FROM [Lanvoza_EmailQueue] WHERE [Lanvoza_EmailQueue].[EmailId] = EmailId AND [Lanvoza_EmailQueue].[NumberOfTries] >= IFNULL(MaxNumberOfTries, 1);
END
GO
CREATE PROCEDURE sp_System_UpdateSite(IN UpdateWindow INT)
BEGIN
    INSERT INTO [Lanvoza_Statistics] ([DateCreated], [TotalUsers], [NewUsersInPast24Hours], [NewestUserId])
    SELECT NOW(),
        (SELECT COUNT(*) FROM [Lanvoza_UserProfile] p WHERE p.[IsAnonymous] = 0),
        (SELECT COUNT(*) FROM [aspnet_Membership] m WHERE m.[CreateDate] >= DATE_SUB(UTC_TIMESTAMP(), INTERVAL 1 DAY)),
        IFNULL((SELECT MAX(p.[UserId]) FROM [Lanvoza_UserProfile] p WHERE p.[IsAnonymous] = 0), 0);
END
GO
CREATE PROCEDURE sp_Site_Statistics()
BEGIN
    SELECT s.* FROM [Lanvoza_Statistics] s ORDER BY s.[DateCreated] DESC LIMIT 1;
END
GO
CREATE PROCEDURE spb_EventLog_Add(IN EventType INT, IN EventId INT, IN Message LONGTEXT, IN Category NVARCHAR(256),
    IN MachineName NVARCHAR(256), IN EventDate DATETIME)
BEGIN
    INSERT INTO [Lanvoza_EventLog] ([EventType], [EventId], [Message], [Category], [MachineName], [EventDate])
    VALUES (IFNULL(EventType, 0), IFNULL(EventId, 0), Message, Category, MachineName, IFNULL(EventDate, NOW()));
END
GO
CREATE PROCEDURE spb_EventLog_GetEntry(IN EntryId INT)
BEGIN
    SELECT e.* FROM [Lanvoza_EventLog] e WHERE e.[EntryId] = EntryId;
END
GO
CREATE PROCEDURE spb_EventLog_GetEntries()
BEGIN
    SELECT e.* FROM [Lanvoza_EventLog] e ORDER BY e.[EventDate] DESC;
END
GO
CREATE PROCEDURE spb_EventLog_Clear(IN Date DATETIME)
BEGIN
    DELETE FROM [Lanvoza_EventLog] WHERE [Lanvoza_EventLog].[EventDate] < Date;
END
GO
CREATE PROCEDURE sp_Exceptions_Log(IN ExceptionHash NVARCHAR(128), IN Category INT, IN Exception LONGTEXT, IN ExceptionMessage LONGTEXT,
    IN UserAgent NVARCHAR(512), IN IPAddress NVARCHAR(64), IN HttpReferrer NVARCHAR(1024), IN HttpVerb NVARCHAR(24),
    IN PathAndQuery NVARCHAR(1024), IN DateCreated DATETIME, IN DateLastOccurred DATETIME)
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_Exceptions] e WHERE e.[ExceptionHash] = ExceptionHash) THEN
        UPDATE [Lanvoza_Exceptions] e SET e.[Frequency] = e.[Frequency] + 1, e.[DateLastOccurred] = IFNULL(DateLastOccurred, NOW())
        WHERE e.[ExceptionHash] = ExceptionHash;
    ELSE
        INSERT INTO [Lanvoza_Exceptions] ([ExceptionHash], [Category], [Exception], [ExceptionMessage], [UserAgent], [IPAddress], [HttpReferrer],
            [HttpVerb], [PathAndQuery], [DateCreated], [DateLastOccurred], [Frequency])
        VALUES (ExceptionHash, IFNULL(Category, 0), Exception, ExceptionMessage, UserAgent, IPAddress, HttpReferrer, HttpVerb, PathAndQuery,
            IFNULL(DateCreated, NOW()), IFNULL(DateLastOccurred, NOW()), 1);
    END IF;
END
GO
CREATE PROCEDURE spb_Exceptions_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SELECT e.* FROM [Lanvoza_Exceptions] e ORDER BY e.[DateLastOccurred] DESC LIMIT vStart, vSize;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM [Lanvoza_Exceptions];
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE sp_DisallowedNames_Get()
BEGIN
    SELECT d.[DisallowedName], d.[Replacement] FROM [Lanvoza_DisallowedNames] d;
END
GO
CREATE PROCEDURE sp_DisallowedName_CreateUpdateDelete(IN DeleteName TINYINT(1), IN Name NVARCHAR(64), IN Replacement NVARCHAR(64))
BEGIN
    IF DeleteName = 1 THEN
        DELETE FROM [Lanvoza_DisallowedNames] WHERE [Lanvoza_DisallowedNames].[DisallowedName] = Name;
    ELSE
        INSERT INTO [Lanvoza_DisallowedNames] ([DisallowedName], [Replacement]) VALUES (Name, Replacement)
        ON DUPLICATE KEY UPDATE [Replacement] = Replacement;
    END IF;
END
GO
CREATE PROCEDURE sp_Page_Visits_Add(IN IP NVARCHAR(64), IN VisitCount INT)
BEGIN
    INSERT INTO [Lanvoza_PageVisits] ([IP], [VisitDate], [VisitCount]) VALUES (IP, CURDATE(), IFNULL(VisitCount, 0))
    ON DUPLICATE KEY UPDATE [VisitCount] = [Lanvoza_PageVisits].[VisitCount] + VALUES([VisitCount]);
END
GO
CREATE PROCEDURE sp_Currency_CreateUpdateDelete(IN Action INT, OUT Status INT, IN Code NVARCHAR(20), IN Name NVARCHAR(64),
    IN Symbol NVARCHAR(20), IN ExchangeRate DECIMAL(18,4))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Currencys] c WHERE LOWER(c.[Code]) = LOWER(Code)) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_Currencys] ([Code], [Name], [Symbol], [ExchangeRate]) VALUES (Code, Name, Symbol, IFNULL(ExchangeRate, 1));
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_Currencys] c SET c.[Name] = Name, c.[Symbol] = Symbol, c.[ExchangeRate] = IFNULL(ExchangeRate, c.[ExchangeRate])
        WHERE LOWER(c.[Code]) = LOWER(Code);
        SET Status = 0;
    ELSE
        DELETE FROM [Lanvoza_Currencys] WHERE LOWER([Lanvoza_Currencys].[Code]) = LOWER(Code);
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE lz_EnsureApplication(IN ApplicationName NVARCHAR(256), OUT ApplicationId CHAR(36))
BEGIN
    SET ApplicationId = NULL;
    SELECT a.[ApplicationId] INTO ApplicationId FROM [aspnet_Applications] a WHERE a.[LoweredApplicationName] = LOWER(ApplicationName);
    IF ApplicationId IS NULL THEN
        SET ApplicationId = UUID();
        INSERT INTO [aspnet_Applications] ([ApplicationId], [ApplicationName], [LoweredApplicationName]) VALUES (ApplicationId, ApplicationName, LOWER(ApplicationName));
    END IF;
END
GO
CREATE FUNCTION lz_AppId(AppName NVARCHAR(256)) RETURNS CHAR(36) READS SQL DATA
RETURN (SELECT a.[ApplicationId] FROM [aspnet_Applications] a WHERE a.[LoweredApplicationName] = LOWER(AppName) LIMIT 1)
GO
CREATE FUNCTION lz_UserId(AppName NVARCHAR(256), UName NVARCHAR(256)) RETURNS CHAR(36) READS SQL DATA
RETURN (SELECT u.[UserId] FROM [aspnet_Users] u INNER JOIN [aspnet_Applications] a ON a.[ApplicationId] = u.[ApplicationId]
        WHERE a.[LoweredApplicationName] = LOWER(AppName) AND u.[LoweredUserName] = LOWER(UName) LIMIT 1)
GO
CREATE PROCEDURE aspnet_CheckSchemaVersion(IN Feature NVARCHAR(128), IN CompatibleSchemaVersion NVARCHAR(128))
BEGIN
    IF EXISTS (SELECT 1 FROM [aspnet_SchemaVersions] v WHERE v.[Feature] = LOWER(Feature) AND v.[CompatibleSchemaVersion] = CompatibleSchemaVersion) THEN
        SET @RETURN_VALUE = 0;
    ELSE
        SET @RETURN_VALUE = 1;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_CreateUser(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN [Password] NVARCHAR(128),
    IN PasswordSalt NVARCHAR(128), IN Email NVARCHAR(256), IN PasswordQuestion NVARCHAR(256), IN PasswordAnswer NVARCHAR(128),
    IN IsApproved TINYINT(1), IN CurrentTimeUtc DATETIME, IN CreateDate DATETIME, IN UniqueEmail INT, IN PasswordFormat INT, INOUT UserId CHAR(36))
BEGIN
    DECLARE vApp CHAR(36);
    DECLARE vNow DATETIME;
    SET vNow = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP());
    CALL lz_EnsureApplication(ApplicationName, vApp);
    IF EXISTS (SELECT 1 FROM [aspnet_Users] u WHERE u.[ApplicationId] = vApp AND u.[LoweredUserName] = LOWER(UserName)) THEN
        SET @RETURN_VALUE = 6;
    ELSEIF UserId IS NOT NULL AND EXISTS (SELECT 1 FROM [aspnet_Users] u WHERE u.[UserId] = UserId) THEN
        SET @RETURN_VALUE = 10;
    ELSEIF IFNULL(UniqueEmail, 0) = 1 AND EXISTS (SELECT 1 FROM [aspnet_Membership] m WHERE m.[ApplicationId] = vApp AND m.[LoweredEmail] = LOWER(Email)) THEN
        SET @RETURN_VALUE = 7;
    ELSE
        IF UserId IS NULL THEN
            SET UserId = UUID();
        END IF;
        INSERT INTO [aspnet_Users] ([ApplicationId], [UserId], [UserName], [LoweredUserName], [IsAnonymous], [LastActivityDate])
        VALUES (vApp, UserId, UserName, LOWER(UserName), 0, IFNULL(CreateDate, vNow));
        INSERT INTO [aspnet_Membership] ([ApplicationId], [UserId], [Password], [PasswordFormat], [PasswordSalt], [Email], [LoweredEmail],
            [PasswordQuestion], [PasswordAnswer], [IsApproved], [IsLockedOut], [CreateDate], [LastLoginDate], [LastPasswordChangedDate],
            [LastLockoutDate], [FailedPasswordAttemptCount], [FailedPasswordAttemptWindowStart], [FailedPasswordAnswerAttemptCount],
            [FailedPasswordAnswerAttemptWindowStart])
        VALUES (vApp, UserId, [Password], IFNULL(PasswordFormat, 0), IFNULL(PasswordSalt, ''), Email, LOWER(Email), PasswordQuestion, PasswordAnswer,
            IFNULL(IsApproved, 1), 0, IFNULL(CreateDate, vNow), IFNULL(CreateDate, vNow), IFNULL(CreateDate, vNow),
            '1754-01-01', 0, '1754-01-01', 0, '1754-01-01');
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Users_DeleteUser(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN TablesToDeleteFrom INT,
    OUT NumTablesDeletedFrom INT)
BEGIN
    DECLARE vUser CHAR(36);
    SET NumTablesDeletedFrom = 0;
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NOT NULL THEN
        IF (IFNULL(TablesToDeleteFrom, 15) & 1) <> 0 THEN
            DELETE FROM [aspnet_Membership] WHERE [aspnet_Membership].[UserId] = vUser;
            SET NumTablesDeletedFrom = NumTablesDeletedFrom + 1;
        END IF;
        IF (IFNULL(TablesToDeleteFrom, 15) & 2) <> 0 THEN
            DELETE FROM [aspnet_UsersInRoles] WHERE [aspnet_UsersInRoles].[UserId] = vUser;
            SET NumTablesDeletedFrom = NumTablesDeletedFrom + 1;
        END IF;
        IF (IFNULL(TablesToDeleteFrom, 15) & 4) <> 0 THEN
            DELETE FROM [aspnet_Profile] WHERE [aspnet_Profile].[UserId] = vUser;
            SET NumTablesDeletedFrom = NumTablesDeletedFrom + 1;
        END IF;
        IF (IFNULL(TablesToDeleteFrom, 15) & 1) <> 0 AND NOT EXISTS (SELECT 1 FROM [Lanvoza_UserProfile] p WHERE p.[MembershipUserId] = vUser) THEN
            DELETE FROM [aspnet_Users] WHERE [aspnet_Users].[UserId] = vUser;
            SET NumTablesDeletedFrom = NumTablesDeletedFrom + 1;
        END IF;
    END IF;
    SET @RETURN_VALUE = 0;
END
GO
CREATE PROCEDURE lz_Membership_Page(IN ApplicationName NVARCHAR(256), IN NameLike NVARCHAR(256), IN EmailLike NVARCHAR(256), IN PageIndex INT, IN PageSize INT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = GREATEST(IFNULL(PageIndex, 0), 0) * vSize;
    SELECT COUNT(*) INTO vTotal FROM [aspnet_Users] u INNER JOIN [aspnet_Membership] m ON m.[UserId] = u.[UserId]
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName) AND (NameLike IS NULL OR u.[LoweredUserName] LIKE LOWER(NameLike))
        AND (EmailLike IS NULL OR m.[LoweredEmail] LIKE LOWER(EmailLike));
    SELECT u.[UserName], m.[Email], m.[PasswordQuestion], m.[Comment], m.[IsApproved], m.[CreateDate], m.[LastLoginDate], u.[LastActivityDate],
        m.[LastPasswordChangedDate], u.[UserId], m.[IsLockedOut], m.[LastLockoutDate]
    FROM [aspnet_Users] u INNER JOIN [aspnet_Membership] m ON m.[UserId] = u.[UserId]
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName) AND (NameLike IS NULL OR u.[LoweredUserName] LIKE LOWER(NameLike))
        AND (EmailLike IS NULL OR m.[LoweredEmail] LIKE LOWER(EmailLike))
    ORDER BY u.[UserName] LIMIT vStart, vSize;
    SET @RETURN_VALUE = vTotal;
END
GO
CREATE PROCEDURE aspnet_Membership_FindUsersByEmail(IN ApplicationName NVARCHAR(256), IN EmailToMatch NVARCHAR(256), IN PageIndex INT, IN PageSize INT)
BEGIN
    CALL lz_Membership_Page(ApplicationName, NULL, IFNULL(EmailToMatch, '%'), PageIndex, PageSize);
END
GO
CREATE PROCEDURE aspnet_Membership_FindUsersByName(IN ApplicationName NVARCHAR(256), IN UserNameToMatch NVARCHAR(256), IN PageIndex INT, IN PageSize INT)
BEGIN
    CALL lz_Membership_Page(ApplicationName, IFNULL(UserNameToMatch, '%'), NULL, PageIndex, PageSize);
END
GO
CREATE PROCEDURE aspnet_Membership_GetAllUsers(IN ApplicationName NVARCHAR(256), IN PageIndex INT, IN PageSize INT)
BEGIN
    CALL lz_Membership_Page(ApplicationName, NULL, NULL, PageIndex, PageSize);
END
GO
CREATE PROCEDURE aspnet_Membership_GetNumberOfUsersOnline(IN ApplicationName NVARCHAR(256), IN MinutesSinceLastInActive INT, IN CurrentTimeUtc DATETIME)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    SELECT COUNT(*) INTO vTotal FROM [aspnet_Users] u
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName)
        AND u.[LastActivityDate] > DATE_SUB(IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()), INTERVAL IFNULL(MinutesSinceLastInActive, 20) MINUTE);
    SET @RETURN_VALUE = vTotal;
END
GO
CREATE PROCEDURE lz_Membership_AnswerFailed(IN vUser CHAR(36), IN MaxInvalidPasswordAttempts INT, IN PasswordAttemptWindow INT, IN vNow DATETIME)
BEGIN
    UPDATE [aspnet_Membership] m SET
        m.[FailedPasswordAnswerAttemptCount] = IF(vNow > DATE_ADD(m.[FailedPasswordAnswerAttemptWindowStart], INTERVAL IFNULL(PasswordAttemptWindow, 10) MINUTE), 1, m.[FailedPasswordAnswerAttemptCount] + 1),
        m.[FailedPasswordAnswerAttemptWindowStart] = vNow
    WHERE m.[UserId] = vUser;
    UPDATE [aspnet_Membership] m SET m.[IsLockedOut] = 1, m.[LastLockoutDate] = vNow
    WHERE m.[UserId] = vUser AND m.[FailedPasswordAnswerAttemptCount] >= IFNULL(MaxInvalidPasswordAttempts, 5);
END
GO
CREATE PROCEDURE aspnet_Membership_GetPassword(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN MaxInvalidPasswordAttempts INT,
    IN PasswordAttemptWindow INT, IN CurrentTimeUtc DATETIME, IN PasswordAnswer NVARCHAR(128))
BEGIN
    DECLARE vUser CHAR(36);
    DECLARE vLocked TINYINT DEFAULT 0;
    DECLARE vAnswer NVARCHAR(128);
    SET vUser = lz_UserId(ApplicationName, UserName);
    SELECT m.[IsLockedOut], m.[PasswordAnswer] INTO vLocked, vAnswer FROM [aspnet_Membership] m WHERE m.[UserId] = vUser;
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSEIF vLocked = 1 THEN
        SET @RETURN_VALUE = 99;
    ELSEIF PasswordAnswer IS NOT NULL AND (vAnswer IS NULL OR LOWER(vAnswer) <> LOWER(PasswordAnswer)) THEN
        CALL lz_Membership_AnswerFailed(vUser, MaxInvalidPasswordAttempts, PasswordAttemptWindow, IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()));
        SET @RETURN_VALUE = 3;
    ELSE
        UPDATE [aspnet_Membership] m SET m.[FailedPasswordAnswerAttemptCount] = 0 WHERE m.[UserId] = vUser;
        SELECT m.[Password], m.[PasswordFormat] FROM [aspnet_Membership] m WHERE m.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_GetPasswordWithFormat(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256),
    IN UpdateLastLoginActivityDate TINYINT(1), IN CurrentTimeUtc DATETIME)
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSE
        IF UpdateLastLoginActivityDate = 1 THEN
            UPDATE [aspnet_Users] u SET u.[LastActivityDate] = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()) WHERE u.[UserId] = vUser;
            UPDATE [aspnet_Membership] m SET m.[LastLoginDate] = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()) WHERE m.[UserId] = vUser AND m.[IsApproved] = 1;
        END IF;
        SELECT m.[Password], m.[PasswordFormat], m.[PasswordSalt], m.[FailedPasswordAttemptCount], m.[FailedPasswordAnswerAttemptCount],
            m.[IsApproved], m.[LastLoginDate], u.[LastActivityDate]
        FROM [aspnet_Membership] m INNER JOIN [aspnet_Users] u ON u.[UserId] = m.[UserId] WHERE m.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_GetUserByName(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN CurrentTimeUtc DATETIME,
    IN UpdateLastActivity TINYINT(1))
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = -1;
    ELSE
        IF UpdateLastActivity = 1 THEN
            UPDATE [aspnet_Users] u SET u.[LastActivityDate] = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()) WHERE u.[UserId] = vUser;
        END IF;
        SELECT m.[Email], m.[PasswordQuestion], m.[Comment], m.[IsApproved], m.[CreateDate], m.[LastLoginDate], u.[LastActivityDate],
            m.[LastPasswordChangedDate], u.[UserId], m.[IsLockedOut], m.[LastLockoutDate]
        FROM [aspnet_Users] u INNER JOIN [aspnet_Membership] m ON m.[UserId] = u.[UserId] WHERE u.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_GetUserByUserId(IN UserId CHAR(36), IN CurrentTimeUtc DATETIME, IN UpdateLastActivity TINYINT(1))
BEGIN
    IF UpdateLastActivity = 1 THEN
        UPDATE [aspnet_Users] u SET u.[LastActivityDate] = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()) WHERE u.[UserId] = UserId;
    END IF;
    SELECT m.[Email], m.[PasswordQuestion], m.[Comment], m.[IsApproved], m.[CreateDate], m.[LastLoginDate], u.[LastActivityDate],
        m.[LastPasswordChangedDate], u.[UserName], m.[IsLockedOut], m.[LastLockoutDate]
    FROM [aspnet_Users] u INNER JOIN [aspnet_Membership] m ON m.[UserId] = u.[UserId] WHERE u.[UserId] = UserId;
    SET @RETURN_VALUE = IF(FOUND_ROWS() > 0, 0, -1);
END
GO
CREATE PROCEDURE aspnet_Membership_GetUserByEmail(IN ApplicationName NVARCHAR(256), IN Email NVARCHAR(256))
BEGIN
    SELECT u.[UserName] FROM [aspnet_Users] u INNER JOIN [aspnet_Membership] m ON m.[UserId] = u.[UserId]
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName) AND ((Email IS NULL AND m.[LoweredEmail] IS NULL) OR m.[LoweredEmail] = LOWER(Email));
    SET @RETURN_VALUE = 0;
END
GO
CREATE PROCEDURE aspnet_Membership_ResetPassword(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN NewPassword NVARCHAR(128),
    IN MaxInvalidPasswordAttempts INT, IN PasswordAttemptWindow INT, IN PasswordSalt NVARCHAR(128), IN CurrentTimeUtc DATETIME,
    IN PasswordFormat INT, IN PasswordAnswer NVARCHAR(128))
BEGIN
    DECLARE vUser CHAR(36);
    DECLARE vLocked TINYINT DEFAULT 0;
    DECLARE vAnswer NVARCHAR(128);
    SET vUser = lz_UserId(ApplicationName, UserName);
    SELECT m.[IsLockedOut], m.[PasswordAnswer] INTO vLocked, vAnswer FROM [aspnet_Membership] m WHERE m.[UserId] = vUser;
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSEIF vLocked = 1 THEN
        SET @RETURN_VALUE = 99;
    ELSEIF PasswordAnswer IS NOT NULL AND (vAnswer IS NULL OR LOWER(vAnswer) <> LOWER(PasswordAnswer)) THEN
        CALL lz_Membership_AnswerFailed(vUser, MaxInvalidPasswordAttempts, PasswordAttemptWindow, IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()));
        SET @RETURN_VALUE = 3;
    ELSE
        UPDATE [aspnet_Membership] m SET m.[Password] = NewPassword, m.[PasswordSalt] = IFNULL(PasswordSalt, ''), m.[PasswordFormat] = IFNULL(PasswordFormat, 0),
            m.[LastPasswordChangedDate] = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()), m.[FailedPasswordAnswerAttemptCount] = 0
        WHERE m.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_UpdateUser(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN Email NVARCHAR(256),
    IN Comment LONGTEXT, IN IsApproved TINYINT(1), IN LastLoginDate DATETIME, IN LastActivityDate DATETIME, IN UniqueEmail INT,
    IN CurrentTimeUtc DATETIME)
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSEIF IFNULL(UniqueEmail, 0) = 1 AND EXISTS (SELECT 1 FROM [aspnet_Membership] m WHERE m.[ApplicationId] = lz_AppId(ApplicationName)
            AND m.[UserId] <> vUser AND m.[LoweredEmail] = LOWER(Email)) THEN
        SET @RETURN_VALUE = 7;
    ELSE
        UPDATE [aspnet_Users] u SET u.[LastActivityDate] = IFNULL(LastActivityDate, u.[LastActivityDate]) WHERE u.[UserId] = vUser;
        UPDATE [aspnet_Membership] m SET m.[Email] = Email, m.[LoweredEmail] = LOWER(Email), m.[Comment] = Comment,
            m.[IsApproved] = IFNULL(IsApproved, m.[IsApproved]), m.[LastLoginDate] = IFNULL(LastLoginDate, m.[LastLoginDate])
        WHERE m.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_UnlockUser(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256))
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSE
        UPDATE [aspnet_Membership] m SET m.[IsLockedOut] = 0, m.[FailedPasswordAttemptCount] = 0, m.[FailedPasswordAttemptWindowStart] = '1754-01-01',
            m.[FailedPasswordAnswerAttemptCount] = 0, m.[FailedPasswordAnswerAttemptWindowStart] = '1754-01-01', m.[LastLockoutDate] = '1754-01-01'
        WHERE m.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_UpdateUserInfo(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN IsPasswordCorrect TINYINT(1),
    IN UpdateLastLoginActivityDate TINYINT(1), IN MaxInvalidPasswordAttempts INT, IN PasswordAttemptWindow INT, IN CurrentTimeUtc DATETIME,
    IN LastLoginDate DATETIME, IN LastActivityDate DATETIME)
BEGIN
    DECLARE vUser CHAR(36);
    DECLARE vLocked TINYINT DEFAULT 0;
    DECLARE vNow DATETIME;
    SET vNow = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP());
    SET vUser = lz_UserId(ApplicationName, UserName);
    SELECT m.[IsLockedOut] INTO vLocked FROM [aspnet_Membership] m WHERE m.[UserId] = vUser;
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSEIF vLocked = 1 THEN
        SET @RETURN_VALUE = 99;
    ELSEIF IsPasswordCorrect = 1 THEN
        UPDATE [aspnet_Membership] m SET m.[FailedPasswordAttemptCount] = 0, m.[FailedPasswordAttemptWindowStart] = '1754-01-01',
            m.[LastLoginDate] = IF(UpdateLastLoginActivityDate = 1, IFNULL(LastLoginDate, vNow), m.[LastLoginDate])
        WHERE m.[UserId] = vUser;
        IF UpdateLastLoginActivityDate = 1 THEN
            UPDATE [aspnet_Users] u SET u.[LastActivityDate] = IFNULL(LastActivityDate, vNow) WHERE u.[UserId] = vUser;
        END IF;
        SET @RETURN_VALUE = 0;
    ELSE
        UPDATE [aspnet_Membership] m SET
            m.[FailedPasswordAttemptCount] = IF(vNow > DATE_ADD(m.[FailedPasswordAttemptWindowStart], INTERVAL IFNULL(PasswordAttemptWindow, 10) MINUTE), 1, m.[FailedPasswordAttemptCount] + 1),
            m.[FailedPasswordAttemptWindowStart] = vNow
        WHERE m.[UserId] = vUser;
        UPDATE [aspnet_Membership] m SET m.[IsLockedOut] = 1, m.[LastLockoutDate] = vNow
        WHERE m.[UserId] = vUser AND m.[FailedPasswordAttemptCount] >= IFNULL(MaxInvalidPasswordAttempts, 5);
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_SetPassword(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN NewPassword NVARCHAR(128),
    IN PasswordFormat INT, IN PasswordSalt NVARCHAR(128), IN CurrentTimeUtc DATETIME)
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSE
        UPDATE [aspnet_Membership] m SET m.[Password] = NewPassword, m.[PasswordFormat] = IFNULL(PasswordFormat, 0), m.[PasswordSalt] = IFNULL(PasswordSalt, ''),
            m.[LastPasswordChangedDate] = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP())
        WHERE m.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Membership_ChangePasswordQuestionAndAnswer(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256),
    IN NewPasswordQuestion NVARCHAR(256), IN NewPasswordAnswer NVARCHAR(128))
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSE
        UPDATE [aspnet_Membership] m SET m.[PasswordQuestion] = NewPasswordQuestion, m.[PasswordAnswer] = NewPasswordAnswer WHERE m.[UserId] = vUser;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Roles_CreateRole(IN ApplicationName NVARCHAR(256), IN RoleName NVARCHAR(256))
BEGIN
    DECLARE vApp CHAR(36);
    CALL lz_EnsureApplication(ApplicationName, vApp);
    IF EXISTS (SELECT 1 FROM [aspnet_Roles] r WHERE r.[ApplicationId] = vApp AND r.[LoweredRoleName] = LOWER(RoleName)) THEN
        SET @RETURN_VALUE = 1;
    ELSE
        INSERT INTO [aspnet_Roles] ([ApplicationId], [RoleId], [RoleName], [LoweredRoleName]) VALUES (vApp, UUID(), RoleName, LOWER(RoleName));
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Roles_DeleteRole(IN ApplicationName NVARCHAR(256), IN RoleName NVARCHAR(256), IN DeleteOnlyIfRoleIsEmpty TINYINT(1))
BEGIN
    DECLARE vRole CHAR(36) DEFAULT NULL;
    SELECT r.[RoleId] INTO vRole FROM [aspnet_Roles] r WHERE r.[ApplicationId] = lz_AppId(ApplicationName) AND r.[LoweredRoleName] = LOWER(RoleName);
    IF vRole IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSEIF DeleteOnlyIfRoleIsEmpty = 1 AND EXISTS (SELECT 1 FROM [aspnet_UsersInRoles] ur WHERE ur.[RoleId] = vRole) THEN
        SET @RETURN_VALUE = 2;
    ELSE
        DELETE FROM [aspnet_UsersInRoles] WHERE [aspnet_UsersInRoles].[RoleId] = vRole;
        DELETE FROM [Lanvoza_PrivilegeInRoles] WHERE [Lanvoza_PrivilegeInRoles].[RoleId] = vRole;
        DELETE FROM [aspnet_Roles] WHERE [aspnet_Roles].[RoleId] = vRole;
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Roles_RoleExists(IN ApplicationName NVARCHAR(256), IN RoleName NVARCHAR(256))
BEGIN
    IF EXISTS (SELECT 1 FROM [aspnet_Roles] r WHERE r.[ApplicationId] = lz_AppId(ApplicationName) AND r.[LoweredRoleName] = LOWER(RoleName)) THEN
        SET @RETURN_VALUE = 1;
    ELSE
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Roles_GetAllRoles(IN ApplicationName NVARCHAR(256))
BEGIN
    SELECT r.[RoleName] FROM [aspnet_Roles] r WHERE r.[ApplicationId] = lz_AppId(ApplicationName) ORDER BY r.[RoleName];
    SET @RETURN_VALUE = 0;
END
GO
CREATE PROCEDURE aspnet_UsersInRoles_GetRolesForUser(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256))
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    SELECT r.[RoleName] FROM [aspnet_Roles] r INNER JOIN [aspnet_UsersInRoles] ur ON ur.[RoleId] = r.[RoleId]
    WHERE ur.[UserId] = vUser ORDER BY r.[RoleName];
    SET @RETURN_VALUE = IF(vUser IS NULL, 1, 0);
END
GO
CREATE PROCEDURE aspnet_UsersInRoles_GetUsersInRoles(IN ApplicationName NVARCHAR(256), IN RoleName NVARCHAR(256))
BEGIN
    SELECT u.[UserName] FROM [aspnet_Users] u INNER JOIN [aspnet_UsersInRoles] ur ON ur.[UserId] = u.[UserId]
    INNER JOIN [aspnet_Roles] r ON r.[RoleId] = ur.[RoleId]
    WHERE r.[ApplicationId] = lz_AppId(ApplicationName) AND r.[LoweredRoleName] = LOWER(RoleName) ORDER BY u.[UserName];
    SET @RETURN_VALUE = 0;
END
GO
CREATE PROCEDURE aspnet_UsersInRoles_FindUsersInRole(IN ApplicationName NVARCHAR(256), IN RoleName NVARCHAR(256), IN UserNameToMatch NVARCHAR(256))
BEGIN
    SELECT u.[UserName] FROM [aspnet_Users] u INNER JOIN [aspnet_UsersInRoles] ur ON ur.[UserId] = u.[UserId]
    INNER JOIN [aspnet_Roles] r ON r.[RoleId] = ur.[RoleId]
    WHERE r.[ApplicationId] = lz_AppId(ApplicationName) AND r.[LoweredRoleName] = LOWER(RoleName)
        AND u.[LoweredUserName] LIKE LOWER(IFNULL(UserNameToMatch, '%')) ORDER BY u.[UserName];
    SET @RETURN_VALUE = 0;
END
GO
CREATE PROCEDURE aspnet_UsersInRoles_IsUserInRole(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN RoleName NVARCHAR(256))
BEGIN
    DECLARE vUser CHAR(36);
    DECLARE vRole CHAR(36) DEFAULT NULL;
    SET vUser = lz_UserId(ApplicationName, UserName);
    SELECT r.[RoleId] INTO vRole FROM [aspnet_Roles] r WHERE r.[ApplicationId] = lz_AppId(ApplicationName) AND r.[LoweredRoleName] = LOWER(RoleName);
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 2;
    ELSEIF vRole IS NULL THEN
        SET @RETURN_VALUE = 3;
    ELSEIF EXISTS (SELECT 1 FROM [aspnet_UsersInRoles] ur WHERE ur.[UserId] = vUser AND ur.[RoleId] = vRole) THEN
        SET @RETURN_VALUE = 1;
    ELSE
        SET @RETURN_VALUE = 0;
    END IF;
END
GO
CREATE PROCEDURE aspnet_UsersInRoles_AddUsersToRoles(IN ApplicationName NVARCHAR(256), IN UserNames LONGTEXT, IN RoleNames LONGTEXT, IN CurrentTimeUtc DATETIME)
BEGIN
    DECLARE vApp CHAR(36);
    DECLARE vUsers LONGTEXT;
    DECLARE vRoles LONGTEXT;
    DECLARE vUserName NVARCHAR(256);
    DECLARE vRoleName NVARCHAR(256);
    DECLARE vUser CHAR(36);
    DECLARE vRole CHAR(36);
    CALL lz_EnsureApplication(ApplicationName, vApp);
    SET @RETURN_VALUE = 0;
    SET vRoles = RoleNames;
    roles_loop: WHILE vRoles IS NOT NULL AND vRoles <> '' DO
        SET vRoleName = TRIM(SUBSTRING_INDEX(vRoles, ',', 1));
        SET vRoles = IF(LOCATE(',', vRoles) > 0, SUBSTRING(vRoles, LOCATE(',', vRoles) + 1), '');
        SET vRole = NULL;
        SELECT r.[RoleId] INTO vRole FROM [aspnet_Roles] r WHERE r.[ApplicationId] = vApp AND r.[LoweredRoleName] = LOWER(vRoleName);
        IF vRole IS NULL THEN
            SET @RETURN_VALUE = 2;
            LEAVE roles_loop;
        END IF;
        SET vUsers = UserNames;
        WHILE vUsers IS NOT NULL AND vUsers <> '' DO
            SET vUserName = TRIM(SUBSTRING_INDEX(vUsers, ',', 1));
            SET vUsers = IF(LOCATE(',', vUsers) > 0, SUBSTRING(vUsers, LOCATE(',', vUsers) + 1), '');
            SET vUser = lz_UserId(ApplicationName, vUserName);
            IF vUser IS NULL THEN
                SET vUser = UUID();
                INSERT INTO [aspnet_Users] ([ApplicationId], [UserId], [UserName], [LoweredUserName], [IsAnonymous], [LastActivityDate])
                VALUES (vApp, vUser, vUserName, LOWER(vUserName), 0, IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()));
            END IF;
            INSERT IGNORE INTO [aspnet_UsersInRoles] ([UserId], [RoleId]) VALUES (vUser, vRole);
        END WHILE;
    END WHILE;
END
GO
CREATE PROCEDURE aspnet_UsersInRoles_RemoveUsersFromRoles(IN ApplicationName NVARCHAR(256), IN UserNames LONGTEXT, IN RoleNames LONGTEXT)
BEGIN
    DECLARE vUsers LONGTEXT;
    DECLARE vRoles LONGTEXT;
    DECLARE vRoleName NVARCHAR(256);
    DECLARE vUserName NVARCHAR(256);
    SET vRoles = RoleNames;
    WHILE vRoles IS NOT NULL AND vRoles <> '' DO
        SET vRoleName = TRIM(SUBSTRING_INDEX(vRoles, ',', 1));
        SET vRoles = IF(LOCATE(',', vRoles) > 0, SUBSTRING(vRoles, LOCATE(',', vRoles) + 1), '');
        SET vUsers = UserNames;
        WHILE vUsers IS NOT NULL AND vUsers <> '' DO
            SET vUserName = TRIM(SUBSTRING_INDEX(vUsers, ',', 1));
            SET vUsers = IF(LOCATE(',', vUsers) > 0, SUBSTRING(vUsers, LOCATE(',', vUsers) + 1), '');
            DELETE ur FROM [aspnet_UsersInRoles] ur INNER JOIN [aspnet_Roles] r ON r.[RoleId] = ur.[RoleId]
            WHERE ur.[UserId] = lz_UserId(ApplicationName, vUserName) AND r.[ApplicationId] = lz_AppId(ApplicationName) AND r.[LoweredRoleName] = LOWER(vRoleName);
        END WHILE;
    END WHILE;
    SET @RETURN_VALUE = 0;
END
GO
CREATE PROCEDURE aspnet_Profile_GetProperties(IN ApplicationName NVARCHAR(256), IN UserName NVARCHAR(256), IN CurrentTimeUtc DATETIME)
BEGIN
    DECLARE vUser CHAR(36);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NOT NULL THEN
        SELECT pf.[PropertyNames], pf.[PropertyValuesString], pf.[PropertyValuesBinary] FROM [aspnet_Profile] pf WHERE pf.[UserId] = vUser;
        UPDATE [aspnet_Users] u SET u.[LastActivityDate] = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP()) WHERE u.[UserId] = vUser;
    END IF;
END
GO
CREATE PROCEDURE aspnet_Profile_SetProperties(IN ApplicationName NVARCHAR(256), IN PropertyNames LONGTEXT, IN PropertyValuesString LONGTEXT,
    IN PropertyValuesBinary LONGBLOB, IN UserName NVARCHAR(256), IN IsUserAnonymous TINYINT(1), IN CurrentTimeUtc DATETIME)
BEGIN
    DECLARE vApp CHAR(36);
    DECLARE vUser CHAR(36);
    DECLARE vNow DATETIME;
    SET vNow = IFNULL(CurrentTimeUtc, UTC_TIMESTAMP());
    CALL lz_EnsureApplication(ApplicationName, vApp);
    SET vUser = lz_UserId(ApplicationName, UserName);
    IF vUser IS NULL THEN
        SET vUser = UUID();
        INSERT INTO [aspnet_Users] ([ApplicationId], [UserId], [UserName], [LoweredUserName], [IsAnonymous], [LastActivityDate])
        VALUES (vApp, vUser, UserName, LOWER(UserName), IFNULL(IsUserAnonymous, 0), vNow);
    END IF;
    INSERT INTO [aspnet_Profile] ([UserId], [PropertyNames], [PropertyValuesString], [PropertyValuesBinary], [LastUpdatedDate])
    VALUES (vUser, IFNULL(PropertyNames, ''), IFNULL(PropertyValuesString, ''), IFNULL(PropertyValuesBinary, ''), vNow)
    ON DUPLICATE KEY UPDATE [PropertyNames] = VALUES([PropertyNames]), [PropertyValuesString] = VALUES([PropertyValuesString]),
        [PropertyValuesBinary] = VALUES([PropertyValuesBinary]), [LastUpdatedDate] = VALUES([LastUpdatedDate]);
    UPDATE [aspnet_Users] u SET u.[LastActivityDate] = vNow WHERE u.[UserId] = vUser;
    SET @RETURN_VALUE = 0;
END
GO
CREATE PROCEDURE aspnet_Profile_DeleteProfiles(IN ApplicationName NVARCHAR(256), IN UserNames LONGTEXT)
BEGIN
    DECLARE vUsers LONGTEXT;
    DECLARE vUserName NVARCHAR(256);
    DECLARE vCount INT DEFAULT 0;
    SET vUsers = UserNames;
    WHILE vUsers IS NOT NULL AND vUsers <> '' DO
        SET vUserName = TRIM(SUBSTRING_INDEX(vUsers, ',', 1));
        SET vUsers = IF(LOCATE(',', vUsers) > 0, SUBSTRING(vUsers, LOCATE(',', vUsers) + 1), '');
        DELETE FROM [aspnet_Profile] WHERE [aspnet_Profile].[UserId] = lz_UserId(ApplicationName, vUserName);
        SET vCount = vCount + ROW_COUNT();
    END WHILE;
    SELECT vCount;
    SET @RETURN_VALUE = vCount;
END
GO
CREATE PROCEDURE aspnet_Profile_DeleteInactiveProfiles(IN ApplicationName NVARCHAR(256), IN ProfileAuthOptions INT, IN InactiveSinceDate DATETIME)
BEGIN
    DECLARE vCount INT DEFAULT 0;
    DELETE pf FROM [aspnet_Profile] pf INNER JOIN [aspnet_Users] u ON u.[UserId] = pf.[UserId]
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName) AND u.[LastActivityDate] <= InactiveSinceDate
        AND (ProfileAuthOptions = 2 OR (ProfileAuthOptions = 0 AND u.[IsAnonymous] = 1) OR (ProfileAuthOptions = 1 AND u.[IsAnonymous] = 0));
    SET vCount = ROW_COUNT();
    SELECT vCount;
    SET @RETURN_VALUE = vCount;
END
GO
CREATE PROCEDURE aspnet_Profile_GetNumberOfInactiveProfiles(IN ApplicationName NVARCHAR(256), IN ProfileAuthOptions INT, IN InactiveSinceDate DATETIME)
BEGIN
    DECLARE vCount INT DEFAULT 0;
    SELECT COUNT(*) INTO vCount FROM [aspnet_Profile] pf INNER JOIN [aspnet_Users] u ON u.[UserId] = pf.[UserId]
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName) AND u.[LastActivityDate] <= InactiveSinceDate
        AND (ProfileAuthOptions = 2 OR (ProfileAuthOptions = 0 AND u.[IsAnonymous] = 1) OR (ProfileAuthOptions = 1 AND u.[IsAnonymous] = 0));
    SELECT vCount;
    SET @RETURN_VALUE = vCount;
END
GO
CREATE PROCEDURE aspnet_Profile_GetProfiles(IN ApplicationName NVARCHAR(256), IN ProfileAuthOptions INT, IN PageIndex INT, IN PageSize INT,
    IN UserNameToMatch NVARCHAR(256), IN InactiveSinceDate DATETIME)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = GREATEST(IFNULL(PageIndex, 0), 0) * vSize;
    SELECT COUNT(*) INTO vTotal FROM [aspnet_Profile] pf INNER JOIN [aspnet_Users] u ON u.[UserId] = pf.[UserId]
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName) AND (InactiveSinceDate IS NULL OR u.[LastActivityDate] <= InactiveSinceDate)
        AND (UserNameToMatch IS NULL OR u.[LoweredUserName] LIKE LOWER(UserNameToMatch))
        AND (ProfileAuthOptions = 2 OR (ProfileAuthOptions = 0 AND u.[IsAnonymous] = 1) OR (ProfileAuthOptions = 1 AND u.[IsAnonymous] = 0));
    SELECT u.[UserName], u.[IsAnonymous], u.[LastActivityDate], pf.[LastUpdatedDate],
        CAST(LENGTH(pf.[PropertyNames]) + LENGTH(pf.[PropertyValuesString]) + LENGTH(pf.[PropertyValuesBinary]) AS INT) AS [Size]
    FROM [aspnet_Profile] pf INNER JOIN [aspnet_Users] u ON u.[UserId] = pf.[UserId]
    WHERE u.[ApplicationId] = lz_AppId(ApplicationName) AND (InactiveSinceDate IS NULL OR u.[LastActivityDate] <= InactiveSinceDate)
        AND (UserNameToMatch IS NULL OR u.[LoweredUserName] LIKE LOWER(UserNameToMatch))
        AND (ProfileAuthOptions = 2 OR (ProfileAuthOptions = 0 AND u.[IsAnonymous] = 1) OR (ProfileAuthOptions = 1 AND u.[IsAnonymous] = 0))
    ORDER BY u.[UserName] LIMIT vStart, vSize;
    SELECT vTotal;
    SET @RETURN_VALUE = vTotal;
END
GO
CREATE PROCEDURE sp_System_CreateShop(IN ApplicationName NVARCHAR(512), IN SiteUrl NVARCHAR(512), IN AdminEmail NVARCHAR(256),
    IN AdminUserName NVARCHAR(256), IN AdminPassword NVARCHAR(256), IN PasswordFormat INT, IN CreateSamples TINYINT(1),
    IN DefaultCurrencyCode NVARCHAR(20), IN DefaultCurrencyName NVARCHAR(20), IN DefaultCurrencySymbol NVARCHAR(20), OUT Status INT)
BEGIN
    DECLARE vApp CHAR(36);
    DECLARE vAdmin CHAR(36);
    DECLARE vAnon CHAR(36);
    DECLARE vNow DATETIME;
    SET vNow = UTC_TIMESTAMP();
    SET Status = 1;
    IF AdminUserName IS NULL OR AdminUserName = '' OR AdminPassword IS NULL OR AdminPassword = ''
        OR EXISTS (SELECT 1 FROM [Lanvoza_SiteSettings] s WHERE LOWER(s.[ApplicationName]) = LOWER(ApplicationName)) THEN
        SET Status = 1;
    ELSE
        CALL lz_EnsureApplication(ApplicationName, vApp);
        INSERT INTO [Lanvoza_SiteSettings] ([SettingsKey], [ApplicationName], [SiteUrl], [Disabled], [SettingsXml])
        VALUES (UUID(), ApplicationName, SiteUrl, 0, NULL);
        INSERT IGNORE INTO [aspnet_Roles] ([ApplicationId], [RoleId], [RoleName], [LoweredRoleName], [Description]) VALUES
            (vApp, UUID(), 'SystemAdministrator', 'systemadministrator', '系统管理员'),
            (vApp, UUID(), 'Manager', 'manager', '管理员'),
            (vApp, UUID(), 'Everyone', 'everyone', '所有用户'),
            (vApp, UUID(), 'Registered Users', 'registered users', '注册用户');
        SET vAnon = UUID();
        INSERT INTO [aspnet_Users] ([ApplicationId], [UserId], [UserName], [LoweredUserName], [IsAnonymous], [LastActivityDate])
        VALUES (vApp, vAnon, 'Anonymous', 'anonymous', 1, vNow);
        INSERT INTO [aspnet_Membership] ([ApplicationId], [UserId], [Password], [PasswordFormat], [PasswordSalt], [Email], [LoweredEmail],
            [IsApproved], [IsLockedOut], [CreateDate], [LastLoginDate], [LastPasswordChangedDate], [LastLockoutDate],
            [FailedPasswordAttemptCount], [FailedPasswordAttemptWindowStart], [FailedPasswordAnswerAttemptCount], [FailedPasswordAnswerAttemptWindowStart])
        VALUES (vApp, vAnon, UUID(), 0, UUID(), NULL, NULL, 0, 0, vNow, vNow, vNow, '1754-01-01', 0, '1754-01-01', 0, '1754-01-01');
        INSERT INTO [Lanvoza_UserProfile] ([MembershipUserId], [UserAccountStatus], [IsAnonymous], [EnableDisplayInMemberList], [LastActivity])
        VALUES (vAnon, 2, 1, 0, vNow);
        SET vAdmin = UUID();
        INSERT INTO [aspnet_Users] ([ApplicationId], [UserId], [UserName], [LoweredUserName], [IsAnonymous], [LastActivityDate])
        VALUES (vApp, vAdmin, AdminUserName, LOWER(AdminUserName), 0, vNow);
        INSERT INTO [aspnet_Membership] ([ApplicationId], [UserId], [Password], [PasswordFormat], [PasswordSalt], [Email], [LoweredEmail],
            [IsApproved], [IsLockedOut], [CreateDate], [LastLoginDate], [LastPasswordChangedDate], [LastLockoutDate],
            [FailedPasswordAttemptCount], [FailedPasswordAttemptWindowStart], [FailedPasswordAnswerAttemptCount], [FailedPasswordAnswerAttemptWindowStart])
        VALUES (vApp, vAdmin, AdminPassword, IFNULL(PasswordFormat, 0), '', AdminEmail, LOWER(AdminEmail),
            1, 0, vNow, vNow, vNow, '1754-01-01', 0, '1754-01-01', 0, '1754-01-01');
        INSERT INTO [Lanvoza_UserProfile] ([MembershipUserId], [UserAccountStatus], [IsAnonymous], [LastActivity])
        VALUES (vAdmin, 2, 0, vNow);
        INSERT INTO [aspnet_UsersInRoles] ([UserId], [RoleId])
        SELECT vAdmin, r.[RoleId] FROM [aspnet_Roles] r
        WHERE r.[ApplicationId] = vApp AND r.[LoweredRoleName] IN ('systemadministrator', 'manager', 'registered users');
        IF DefaultCurrencyCode IS NOT NULL AND DefaultCurrencyCode <> '' THEN
            INSERT INTO [Lanvoza_Currencys] ([Code], [Name], [Symbol], [ExchangeRate])
            VALUES (DefaultCurrencyCode, IFNULL(DefaultCurrencyName, DefaultCurrencyCode), IFNULL(DefaultCurrencySymbol, ''), 1)
            ON DUPLICATE KEY UPDATE [Name] = VALUES([Name]), [Symbol] = VALUES([Symbol]);
        END IF;
        SET Status = 0;
    END IF;
END
GO