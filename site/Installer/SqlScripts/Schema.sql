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
    [Point] INT DEFAULT 0,
    [Expenditure] DECIMAL(18,2) NOT NULL DEFAULT 0,
    [OrderQuantity] INT NOT NULL DEFAULT 0,
    [DiscountRate] DECIMAL(18,2) NOT NULL DEFAULT 10,
    -- a rank written with no price rule (the older parts' ranks, through the views below) gives the sale price
    [PriceType] NVARCHAR(32) DEFAULT 'SalePrice',
    [PriceOperations] NVARCHAR(8) DEFAULT '+',
    [PriceValue] DECIMAL(18,2) NOT NULL DEFAULT 0,
    [NumberOfMemberRanks] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([RankId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
-- The older parts' member ranks and agent ranks are the rows of Lanvoza_UserRanks: one rank is one row, under one id.
CREATE VIEW [Lanvoza_MemberRanks] AS
SELECT r.[RankId], r.[Name], r.[Description], r.[CreatorUserId], r.[IsMemberCreated], r.[IsDefault], r.[Point], r.[Expenditure],
    r.[OrderQuantity], r.[DiscountRate]
FROM [Lanvoza_UserRanks] r WHERE r.[IsAgentRank] = 0
GO
CREATE VIEW [Lanvoza_AgentialRanks] AS
SELECT r.[RankId], r.[Name], r.[Description], r.[CreatorUserId], r.[IsMemberCreated], r.[DiscountRate], 0 AS [NumberOfAgentialRanks],
    r.[NumberOfMemberRanks], 0 AS [NumberOfPriceTemplets]
FROM [Lanvoza_UserRanks] r WHERE r.[IsAgentRank] = 1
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
CREATE TABLE [Lanvoza_Shippers] (
    [ShipperId] INT NOT NULL AUTO_INCREMENT,
    [IsDefault] TINYINT(1) NOT NULL DEFAULT 0,
    [ShipperTag] NVARCHAR(64),
    [ShipperName] NVARCHAR(64),
    [RegionId] INT NOT NULL DEFAULT 0,
    [Address] NVARCHAR(512),
    [CellPhone] NVARCHAR(64),
    [TelPhone] NVARCHAR(64),
    [Zipcode] NVARCHAR(32),
    [Remark] NVARCHAR(1024),
    PRIMARY KEY ([ShipperId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ExpressTemplates] (
    [ExpressId] INT NOT NULL AUTO_INCREMENT,
    [ExpressName] NVARCHAR(128),
    [XmlFile] NVARCHAR(256),
    [IsUse] TINYINT(1) NOT NULL DEFAULT 1,
    PRIMARY KEY ([ExpressId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_SendedMessages] (
    [SendMessageId] BIGINT NOT NULL AUTO_INCREMENT,
    [AddresserId] INT NOT NULL DEFAULT 0,
    [AddresseeId] INT NOT NULL DEFAULT 0,
    [Title] NVARCHAR(255),
    [PublishContent] LONGTEXT,
    [PublishDate] DATETIME NOT NULL,
    [ReceiveMessageId] BIGINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([SendMessageId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ReceivedMessages] (
    [ReceiveMessageId] BIGINT NOT NULL AUTO_INCREMENT,
    [AddresserId] INT NOT NULL DEFAULT 0,
    [AddresseeId] INT NOT NULL DEFAULT 0,
    [Title] NVARCHAR(255),
    [PublishContent] LONGTEXT,
    [PublishDate] DATETIME NOT NULL,
    [IsRead] TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY ([ReceiveMessageId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_LeaveComments] (
    [LeaveId] BIGINT NOT NULL AUTO_INCREMENT,
    [UserId] INT NOT NULL DEFAULT 0,
    [UserName] NVARCHAR(256),
    [Title] NVARCHAR(255),
    [PublishContent] LONGTEXT,
    [PublishDate] DATETIME NOT NULL,
    PRIMARY KEY ([LeaveId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_LeaveCommentReplys] (
    [ReplyId] BIGINT NOT NULL AUTO_INCREMENT,
    [LeaveId] BIGINT NOT NULL,
    [UserId] INT NOT NULL DEFAULT 0,
    [ReplyTitle] NVARCHAR(255),
    [ReplyContent] LONGTEXT,
    [ReplyDate] DATETIME NOT NULL,
    PRIMARY KEY ([ReplyId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_IntegrationForum] (
    [IntegrationForumId] INT NOT NULL AUTO_INCREMENT,
    [IntegrationForumName] NVARCHAR(255),
    [ApplicationName] NVARCHAR(128),
    [IntegrationForumURL] NVARCHAR(512),
    [IntegrationForumXML] LONGTEXT,
    [IsOff] TINYINT(1) NOT NULL DEFAULT 0,
    [IsUsing] TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY ([IntegrationForumId])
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
    [UserId] INT NOT NULL DEFAULT 0,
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
    [IconUrl] NVARCHAR(255),
    [Meta_Description] LONGTEXT,
    [Meta_Keywords] LONGTEXT,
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
-- The type attributes (Lanvoza.Commodities.Data) write AttributeName and ValueStr only; the older category pages (Lanvoza.SqlBackstageDataProvider) read Name and DisplayName.
CREATE TRIGGER lz_Attributes_Insert BEFORE INSERT ON [Lanvoza_Attributes] FOR EACH ROW SET NEW.[Name] = IFNULL(NEW.[Name], NEW.[AttributeName]);
GO
CREATE TRIGGER lz_Attributes_Update BEFORE UPDATE ON [Lanvoza_Attributes] FOR EACH ROW SET NEW.[Name] = IF(NEW.[Name] <=> OLD.[Name], NEW.[AttributeName], NEW.[Name]);
GO
CREATE TRIGGER lz_AttributeValues_Insert BEFORE INSERT ON [Lanvoza_AttributeValues] FOR EACH ROW SET NEW.[DisplayName] = IFNULL(NEW.[DisplayName], NEW.[ValueStr]);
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
-- The balance the pages read follows the newest balance row: the older parts (the commission modules, Lanvoza.SqlCommonDataProvider's InsertBalanceDetail)
-- write the row with the new balance and nothing else; the procedures that update the profile write the balance it already holds,
-- which is left alone (so their INSERT ... SELECT from the profile does not update the table it reads).
CREATE TRIGGER lz_BalanceDetails_Insert AFTER INSERT ON [Lanvoza_BalanceDetails] FOR EACH ROW
BEGIN
    IF NEW.[Balance] IS NOT NULL AND NOT (NEW.[Balance] <=> (SELECT p.[Balance] FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = NEW.[UserId])) THEN
        UPDATE [Lanvoza_UserProfile] p SET p.[Balance] = NEW.[Balance] WHERE p.[UserId] = NEW.[UserId];
    END IF;
END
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
-- A group-purchase deposit (FreezeType 2, spf_GroupPurchaseProducts_Destined) is held in RequestBalance until the balance job
-- (Lanvoza.Business BalanceJob) or the deletion of its reservation (lz_GroupPurchaseRecords_Delete) drops its freeze row: then it is free again.
CREATE TRIGGER lz_BalanceFreezeDetails_Delete AFTER DELETE ON [Lanvoza_BalanceFreezeDetails] FOR EACH ROW
    UPDATE [Lanvoza_UserProfile] p SET p.[RequestBalance] = GREATEST(p.[RequestBalance] - OLD.[Amount], 0) WHERE p.[UserId] = OLD.[UserId] AND OLD.[FreezeType] = 2;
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
    [Notes] LONGTEXT,
    [Title] NVARCHAR(255),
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
    [PriceOperations] NVARCHAR(8),
    [PriceType] NVARCHAR(32),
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
    [IsMemberCreated] TINYINT(1) NOT NULL DEFAULT 0,
    [UserId] INT NOT NULL DEFAULT 0,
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
    [TradeTime] DATETIME,
    [ProductName] NVARCHAR(255),
    [Remark] LONGTEXT,
    [VerifyCode] NVARCHAR(255)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
-- A reservation that goes (its group-buy order is made, Lanvoza.Business.Controls SubmmitGroupPurchaseOrder) takes its deposit's freeze row with it,
-- matched as the balance job matches it (user, amount and time).
CREATE TRIGGER lz_GroupPurchaseRecords_Delete AFTER DELETE ON [Lanvoza_GroupPurchaseRecords] FOR EACH ROW
    DELETE FROM [Lanvoza_BalanceFreezeDetails] WHERE [UserId] = OLD.[UserId] AND [Amount] = OLD.[Price] AND [FreezeTime] = OLD.[TradeTime] AND [FreezeType] = 2;
GO
CREATE TABLE [Lanvoza_HelpCategories] (
    [CategoryId] INT NOT NULL AUTO_INCREMENT,
    [Description] LONGTEXT,
    [DisplaySequence] INT,
    [IconUrl] NVARCHAR(255),
    [Name] NVARCHAR(255),
    [IndexChar] NVARCHAR(255),
    [IsShowFooter] TINYINT(1) DEFAULT 0,
    [IsMemberCreated] TINYINT(1) NOT NULL DEFAULT 0,
    [UserId] INT NOT NULL DEFAULT 0,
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
    [Meta_Description] LONGTEXT,
    [Meta_Keywords] LONGTEXT,
    PRIMARY KEY ([HelpId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_Hotkeywords] (
    [Hid] INT NOT NULL AUTO_INCREMENT,
    [Keywords] LONGTEXT,
    [Frequency] INT NOT NULL DEFAULT 0,
    [SearchTime] DATETIME,
    [UserId] INT NOT NULL DEFAULT 0,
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
    [ServiceId] BIGINT NOT NULL AUTO_INCREMENT,
    [IsShowItem] TINYINT(1) DEFAULT 0,
    [DisplaySequence] INT,
    [ServiceAccount] NVARCHAR(255),
    [ServiceName] NVARCHAR(255),
    [ServiceType] INT,
    [UserId] INT NOT NULL DEFAULT 0,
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
    [Username] NVARCHAR(255),
    [Remark] LONGTEXT
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OrderChargeFree] (
    [OrderId] NVARCHAR(255) NOT NULL,
    [ActivityId] INT,
    [ActivityName] NVARCHAR(255),
    [Amount] DECIMAL(18,2),
    [EightFree] TINYINT(1) DEFAULT 0,
    [ProcedureFeeFree] TINYINT(1) DEFAULT 0,
    [OrderOptionFree] TINYINT(1) DEFAULT 0,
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
    [AuctionType] INT DEFAULT 0,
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
    [JournalNumber] BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [OrderId] NVARCHAR(255),
    [StatusCode] NVARCHAR(255),
    [StatusDate] DATETIME(3),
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
    [OrderType] INT DEFAULT 0,
    [StatusCode] NVARCHAR(255),
    [UserName] NVARCHAR(255),
    [PresentName] NVARCHAR(255),
    [RefundStatus] INT DEFAULT 0,
    [GatewayOrderId] NVARCHAR(255),
    [GroupBuyId] INT DEFAULT 0,
    [NeedPrice] DECIMAL(18,2),
    PRIMARY KEY ([OrderId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
-- One order, written by both kinds of order page: the older ones (Lanvoza.SqlCommonDataProvider, Lanvoza.SqlBackstageDataProvider, Lanvoza.SqlBusinessDataProvider, Lanvoza.Backstage.Controls) write its state as StatusCode (with
-- its journal, Lanvoza_OrderStatusChanges), its amounts as Amount and the charges, its payment mode as PaymentGateway; the
-- newer ones (Lanvoza.SalesManagement.Data, Lanvoza.Web.Management) read and write the payment, shipping, activity and refund statuses, OrderTotal and OrderProfit,
-- and PaymentTypeId. The columns a statement leaves alone follow the ones it writes.
CREATE PROCEDURE lzn_OrderStates(IN vFromCode TINYINT(1), INOUT vCode NVARCHAR(255), INOUT vPay INT, INOUT vShip INT, INOUT vActivity INT, INOUT vRefund INT)
BEGIN
    IF vFromCode THEN
        SET vPay = IFNULL(vPay, 0), vShip = IFNULL(vShip, 0), vActivity = IFNULL(vActivity, 0), vRefund = IFNULL(vRefund, 0);
        IF vCode IN ('WAIT_SELLER_CONFIRM_TRADE', 'WAIT_BUYER_PAY', 'WAIT_SELLER_SEND_GOODS') THEN
            SET vPay = (vCode = 'WAIT_SELLER_SEND_GOODS'), vShip = 0, vActivity = 0, vRefund = 0;
        ELSEIF vCode IN ('PREPARE_GOODS', 'WAIT_BUYER_CONFIRM_GOODS') THEN
            SET vShip = IF(vCode = 'PREPARE_GOODS', 2, 1), vActivity = 0, vRefund = 0;
        ELSEIF vCode IN ('TRADE_FINISHED', 'TRADE_CLOSED') THEN
            SET vPay = IF(vCode = 'TRADE_FINISHED', 1, vPay), vActivity = IF(vCode = 'TRADE_FINISHED', 2, 1);
        ELSE
            SET vRefund = CASE vCode WHEN 'BUYER_REFUND' THEN 1 WHEN 'REFUND_SUCCESS' THEN 2 WHEN 'REFUND_CLOSED' THEN 3 ELSE vRefund END;
        END IF;
    ELSE
        -- A refused refund (3) leaves the order where it was before the request, as the newer pages go on with it.
        SET vCode = CASE WHEN vActivity = 1 THEN 'TRADE_CLOSED' WHEN vActivity = 2 THEN 'TRADE_FINISHED' WHEN vRefund = 1 THEN 'BUYER_REFUND'
            WHEN vRefund = 2 THEN 'REFUND_SUCCESS' WHEN vShip = 1 THEN 'WAIT_BUYER_CONFIRM_GOODS' WHEN vShip = 2 THEN 'PREPARE_GOODS'
            WHEN vPay = 1 THEN 'WAIT_SELLER_SEND_GOODS' ELSE 'WAIT_BUYER_PAY' END;
    END IF;
END
GO
CREATE TRIGGER lz_Orders_Insert BEFORE INSERT ON [Lanvoza_Orders] FOR EACH ROW
    CALL lzn_OrderStates(NEW.[StatusCode] IS NOT NULL, NEW.[StatusCode], NEW.[PaymentStatus], NEW.[ShippingStatus], NEW.[ActivityStatus], NEW.[RefundStatus]);
GO
-- A statement that changes the amounts but not the totals (older code) gets the total as the older order computes it (Lanvoza.Common
-- OrderInfo.GetTotal) and the profit as the newer one does (Lanvoza.SalesManagement.Components OrderInfo.GetProfit).
CREATE TRIGGER lz_Orders_Update BEFORE UPDATE ON [Lanvoza_Orders] FOR EACH ROW
BEGIN
    DECLARE vCharges DECIMAL(18,2) DEFAULT IFNULL(NEW.[AdjustedFreight], 0) + IFNULL(NEW.[AdjustedPayCharge], 0) + IFNULL(NEW.[OptionPrice], 0);
    DECLARE vFromCode TINYINT(1) DEFAULT NOT (NEW.[StatusCode] <=> OLD.[StatusCode]);
    IF vFromCode XOR NOT ((NEW.[PaymentStatus], NEW.[ShippingStatus], NEW.[ActivityStatus], NEW.[RefundStatus])
        <=> (OLD.[PaymentStatus], OLD.[ShippingStatus], OLD.[ActivityStatus], OLD.[RefundStatus])) THEN
        CALL lzn_OrderStates(vFromCode, NEW.[StatusCode], NEW.[PaymentStatus], NEW.[ShippingStatus], NEW.[ActivityStatus], NEW.[RefundStatus]);
    END IF;
    IF (NEW.[OrderTotal], NEW.[OrderProfit]) <=> (OLD.[OrderTotal], OLD.[OrderProfit]) AND (OLD.[OrderTotal] IS NULL
        OR (NEW.[Amount], NEW.[CostPrice], vCharges, NEW.[DiscountName], NEW.[DiscountAmount], NEW.[DiscountValue], NEW.[DiscountValueType], NEW.[CouponCode], NEW.[CouponValue], NEW.[AdjustedDiscount])
        <=> (OLD.[Amount], OLD.[CostPrice], IFNULL(OLD.[AdjustedFreight], 0) + IFNULL(OLD.[AdjustedPayCharge], 0) + IFNULL(OLD.[OptionPrice], 0), OLD.[DiscountName], OLD.[DiscountAmount],
            OLD.[DiscountValue], OLD.[DiscountValueType], OLD.[CouponCode], OLD.[CouponValue], OLD.[AdjustedDiscount]) = 0) THEN
        SET NEW.[OrderTotal] = IF(IFNULL(NEW.[DiscountName], '') <> '' AND NEW.[DiscountAmount] > 0 AND NEW.[DiscountValue] > 0 AND NEW.[DiscountValueType] IN (0, 1),
                IF(NEW.[DiscountValueType] = 0, IFNULL(NEW.[Amount], 0) - NEW.[DiscountValue], IFNULL(NEW.[Amount], 0) * NEW.[DiscountValue] / 10), IFNULL(NEW.[Amount], 0))
            + vCharges - IF(IFNULL(NEW.[CouponCode], '') <> '', IFNULL(NEW.[CouponValue], 0), 0) + IFNULL(NEW.[AdjustedDiscount], 0);
        SET NEW.[OrderProfit] = NEW.[OrderTotal] - IFNULL(NEW.[CostPrice], 0) - vCharges;
    END IF;
    -- The older pages name the payment mode by its gateway, as their own look-up does (the first mode of that gateway).
    IF NEW.[PaymentTypeId] <=> OLD.[PaymentTypeId] AND NOT (NEW.[PaymentGateway] <=> OLD.[PaymentGateway]) THEN
        SET NEW.[PaymentTypeId] = IFNULL((SELECT m.[ModeId] FROM [Lanvoza_PaymentModes] m WHERE m.[Gateway] = NEW.[PaymentGateway] ORDER BY m.[ModeId] LIMIT 1), NEW.[PaymentTypeId]);
    END IF;
    -- A common order takes its stock when it is submitted: the older checkout takes its products' own, its SKUs' and
    -- gifts' go with it (paying takes none, sp_co_UpdatePayOrderStock).
    IF OLD.[IsTemporary] = 1 AND NEW.[IsTemporary] = 0 AND NEW.[OrderType] = 4 THEN
        CALL lzn_MoveOrderStock(NEW.[OrderId], -1);
    END IF;
    -- Closed unpaid (the member's 取消, the admin's 关闭), such an order gives back what its submission took.
    IF NEW.[ActivityStatus] = 1 AND NOT (OLD.[ActivityStatus] <=> 1) AND NEW.[PaymentStatus] = 0 AND NEW.[IsTemporary] = 0 AND NEW.[OrderType] = 4
        AND NEW.[VerifyCode] IS NOT NULL THEN
        CALL lzn_ReturnOrderStock(NEW.[OrderId]);
    END IF;
END
GO
-- The older pages read the last entry of the journal as the order's state: an entry sets StatusCode (some older code writes
-- the entry alone), and the state a newer page gave the order is entered.
CREATE TRIGGER lz_OrderStatusChanges_Insert AFTER INSERT ON [Lanvoza_OrderStatusChanges] FOR EACH ROW
    UPDATE [Lanvoza_Orders] o SET o.[StatusCode] = NEW.[StatusCode] WHERE o.[OrderId] = NEW.[OrderId];
GO
CREATE PROCEDURE lzn_OrderStatusJournal(IN vOrderId NVARCHAR(255), IN vDate DATETIME)
BEGIN
    DECLARE vCode NVARCHAR(255) DEFAULT (SELECT o.[StatusCode] FROM [Lanvoza_Orders] o WHERE o.[OrderId] = vOrderId);
    IF NOT (vCode <=> (SELECT s.[StatusCode] FROM [Lanvoza_OrderStatusChanges] s WHERE s.[OrderId] = vOrderId ORDER BY s.[JournalNumber] DESC LIMIT 1)) THEN
        INSERT INTO [Lanvoza_OrderStatusChanges] ([OrderId], [StatusCode], [StatusDate], [StatusMessage]) VALUES (vOrderId, vCode, IFNULL(vDate, UTC_TIMESTAMP()), '');
    END IF;
END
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
    [DisplaySequence] INT,
    PRIMARY KEY ([CategoryId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_PointDetails] (
    [JournalNumber] BIGINT NOT NULL AUTO_INCREMENT,
    [Increased] INT,
    [Points] INT,
    [Reduced] INT,
    [Remark] LONGTEXT,
    [TradeDate] DATETIME(3),
    [TradeType] INT,
    [UserId] INT,
    [VerifyCode] NVARCHAR(255),
    [OrderId] NVARCHAR(255),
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
    [CategoryId] INT,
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
-- Agent ranks are rows of Lanvoza_UserRanks like member ranks: their prices are the same rows, set and read under both names.
CREATE VIEW [Lanvoza_ProductAgentPrices] AS
SELECT pp.[ProductId], pp.[RankId], pp.[SalePrice] FROM [Lanvoza_ProductPrices] pp
GO
CREATE TABLE [Lanvoza_ProductReviewReplys] (
    [ReplyId] BIGINT NOT NULL AUTO_INCREMENT,
    [ReplyContent] LONGTEXT,
    [ReplyDate] DATETIME,
    [ReplyType] INT,
    [ReviewId] BIGINT,
    [UserId] INT,
    PRIMARY KEY ([ReplyId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductReviews] (
    [ReviewId] BIGINT NOT NULL AUTO_INCREMENT,
    [IsTopReview] TINYINT(1) DEFAULT 0,
    [ProductId] INT,
    [RatingValue] INT,
    [ReviewDate] DATETIME,
    [ReviewLastDate] DATETIME,
    [ReviewText] LONGTEXT,
    [ReviewTitle] NVARCHAR(255),
    [ReviewType] INT,
    [UserId] INT,
    [UserName] NVARCHAR(255),
    [UserEmail] NVARCHAR(255),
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
    [AuctionType] INT DEFAULT 0,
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
    [MinQuantity] INT DEFAULT 1,
    [ProductName] NVARCHAR(255),
    [ProductType] INT DEFAULT 4,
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
    [VistiCounts] INT DEFAULT 0,
    [Weight] INT,
    [xml] NVARCHAR(255),
    [Points] INT,
    [ParticipateInDiscount] TINYINT(1) NOT NULL DEFAULT 1,
    [StartTime] DATETIME,
    [OriginalPrice] DECIMAL(18,2),
    [AttributeXml] LONGTEXT,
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
    [AttributeNames] LONGTEXT DEFAULT '',
    [AttributeValues] LONGTEXT DEFAULT '',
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
CREATE TABLE [Lanvoza_ShippingPayments] (
    [ShippingModeId] INT,
    [PaymentModeId] INT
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
    [LineItemId] INT NOT NULL AUTO_INCREMENT,
    [Quantity] INT,
    [UserId] INT,
    [SKU] NVARCHAR(255),
    [Attributes] LONGTEXT,
    PRIMARY KEY ([LineItemId])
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
-- A member with no referrer is stored with ReferralUserId 0 (Lanvoza_Members) and read with none (NULL), as the referral module expects.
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
    p.[UserRank] AS [UserRank], p.[UserRank] AS [AgentRank], IFNULL(mb.[ParentUserId], p.[ParentUserId]) AS [ParentUserId],
    NULLIF(IFNULL(p.[ReferralUserId], mb.[ReferralUserId]), 0) AS [ReferralUserId],
    p.[Points] AS [Points], p.[Points] AS [UserPoints], p.[Expenditure] AS [Expenditure], p.[OrderNumber] AS [OrderNumber],
    p.[Balance] AS [Balance], p.[RequestBalance] AS [RequestBalance],
    p.[Agent_Expires] AS [Agent_Expires], p.[Agent_Footer] AS [Agent_Footer], p.[Agent_IsUrlBindApproved] AS [Agent_IsUrlBindApproved],
    p.[Agent_LogoUrl] AS [Agent_LogoUrl], p.[Agent_SiteDescription] AS [Agent_SiteDescription], p.[Agent_SiteName] AS [Agent_SiteName],
    p.[Agent_SiteUrl] AS [Agent_SiteUrl], p.[Agent_Theme] AS [Agent_Theme], p.[Agent_IsShowTQServer] AS [Agent_IsShowTQServer],
    p.[Agent_TQServices] AS [Agent_TQServices], p.[Agent_OnlineServices] AS [Agent_OnlineServices],
    r.[IsAgentRank] AS [IsAgentRank], r.[IsMemberCreated] AS [IsMemberCreated]
FROM [aspnet_Users] u
INNER JOIN [Lanvoza_UserProfile] p ON p.[MembershipUserId] = u.[UserId]
LEFT JOIN [aspnet_Membership] m ON m.[UserId] = u.[UserId]
LEFT JOIN [Lanvoza_UserRanks] r ON r.[RankId] = p.[UserRank]
LEFT JOIN [Lanvoza_Members] mb ON mb.[UserId] = p.[UserId]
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
    f.[TradePassword], f.[TradePasswordSalt], f.[TradePasswordFormat],
    a.[TempletId] AS [TempletId], f.[UserRank] AS [AgentRank], f.[UserRank] AS [UserRank], f.[Agent_Expires] AS [Expires],
    f.[Agent_IsUrlBindApproved] AS [IsUrlBindApproved], f.[Agent_SiteUrl] AS [SiteUrl], f.[Agent_LogoUrl] AS [LogoUrl], f.[Agent_Footer] AS [Footer],
    f.[Agent_SiteName] AS [SiteName], f.[Agent_SiteDescription] AS [SiteDescription], f.[Agent_Theme] AS [Theme]
FROM [vw_Users_FullUser] f
INNER JOIN [Lanvoza_Agents] a ON a.[UserId] = f.[hi_UserId]
GO
-- An agent's rank and own site, and a member's rank, are kept in the profile (the views above read them there); the
-- older parts write them into Lanvoza_Agents and Lanvoza_Members, so what such a row takes in is carried to the profile.
CREATE TRIGGER [tr_Lanvoza_Agents_Insert] AFTER INSERT ON [Lanvoza_Agents] FOR EACH ROW
    UPDATE [Lanvoza_UserProfile] p SET p.[UserRank] = IFNULL(NEW.[AgentRank], p.[UserRank]), p.[Agent_Expires] = NEW.[Expires],
        p.[Agent_IsUrlBindApproved] = NEW.[IsUrlBindApproved], p.[Agent_SiteUrl] = NEW.[SiteUrl], p.[Agent_LogoUrl] = NEW.[LogoUrl],
        p.[Agent_Footer] = NEW.[Footer], p.[Agent_SiteName] = NEW.[SiteName], p.[Agent_SiteDescription] = NEW.[SiteDescription],
        p.[Agent_Theme] = NEW.[Theme]
    WHERE p.[UserId] = NEW.[UserId]
GO
CREATE TRIGGER [tr_Lanvoza_Agents_Update] AFTER UPDATE ON [Lanvoza_Agents] FOR EACH ROW
    UPDATE [Lanvoza_UserProfile] p SET p.[UserRank] = IF(NEW.[AgentRank] <=> OLD.[AgentRank], p.[UserRank], NEW.[AgentRank]),
        p.[Agent_Expires] = IF(NEW.[Expires] <=> OLD.[Expires], p.[Agent_Expires], NEW.[Expires]),
        p.[Agent_IsUrlBindApproved] = IF(NEW.[IsUrlBindApproved] <=> OLD.[IsUrlBindApproved], p.[Agent_IsUrlBindApproved], NEW.[IsUrlBindApproved]),
        p.[Agent_SiteUrl] = IF(NEW.[SiteUrl] <=> OLD.[SiteUrl], p.[Agent_SiteUrl], NEW.[SiteUrl]),
        p.[Agent_LogoUrl] = IF(NEW.[LogoUrl] <=> OLD.[LogoUrl], p.[Agent_LogoUrl], NEW.[LogoUrl]),
        p.[Agent_Footer] = IF(NEW.[Footer] <=> OLD.[Footer], p.[Agent_Footer], NEW.[Footer]),
        p.[Agent_SiteName] = IF(NEW.[SiteName] <=> OLD.[SiteName], p.[Agent_SiteName], NEW.[SiteName]),
        p.[Agent_SiteDescription] = IF(NEW.[SiteDescription] <=> OLD.[SiteDescription], p.[Agent_SiteDescription], NEW.[SiteDescription]),
        p.[Agent_Theme] = IF(NEW.[Theme] <=> OLD.[Theme], p.[Agent_Theme], NEW.[Theme])
    WHERE p.[UserId] = NEW.[UserId]
GO
CREATE TRIGGER [tr_Lanvoza_Members_Insert] AFTER INSERT ON [Lanvoza_Members] FOR EACH ROW
    UPDATE [Lanvoza_UserProfile] p SET p.[UserRank] = IFNULL(NEW.[UserRank], p.[UserRank]) WHERE p.[UserId] = NEW.[UserId]
GO
CREATE TRIGGER [tr_Lanvoza_Members_Update] AFTER UPDATE ON [Lanvoza_Members] FOR EACH ROW
    UPDATE [Lanvoza_UserProfile] p SET p.[UserRank] = IF(NEW.[UserRank] <=> OLD.[UserRank], p.[UserRank], NEW.[UserRank]) WHERE p.[UserId] = NEW.[UserId]
GO
CREATE VIEW [vw_Orders_Price] AS
SELECT o.* FROM [Lanvoza_Orders] o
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
            -- A member made with a member rank (the newer parts' AddMember; registration sends no rank and writes the row itself)
            -- gets the Lanvoza_Members row the older parts read; its rank stays in the profile.
            IF EXISTS (SELECT 1 FROM [Lanvoza_UserRanks] r WHERE r.[RankId] = UserRank AND r.[IsAgentRank] = 0) THEN
                INSERT INTO [Lanvoza_Members] ([UserId], [ParentUserId], [ReferralUserId]) VALUES (hi_UserId, IFNULL(ParentUserId, 0), IFNULL(ReferralUserId, 0));
            END IF;
            SELECT 1;
        END IF;
    ELSEIF Action = 1 THEN
        IF NOT EXISTS (SELECT 1 FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = hi_UserId) THEN
            SELECT 0;
        ELSE
            UPDATE [Lanvoza_UserProfile] p SET
                p.[UserAccountStatus] = IFNULL(UserAccountStatus, p.[UserAccountStatus]), p.[IsAnonymous] = IFNULL(IsAnonymous, p.[IsAnonymous]),
                p.[IsIgnored] = IFNULL(IsIgnored, p.[IsIgnored]), p.[ForceLogin] = IFNULL(ForceLogin, p.[ForceLogin]), p.[AppUserToken] = AppUserToken,
                p.[BirthDate] = IFNULL(BirthDate, p.[BirthDate]), p.[Gender] = IFNULL(Gender, p.[Gender]),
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
                p.[Address] = IFNULL(Address, p.[Address]), p.[QQ] = IFNULL(QQ, p.[QQ]), p.[MSN] = IFNULL(MSN, p.[MSN]),
                p.[TelPhone] = IFNULL(TelPhone, p.[TelPhone]), p.[CellPhone] = IFNULL(CellPhone, p.[CellPhone]),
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
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUser] f INNER JOIN lzn_Rows t ON t.[hi_UserId] = f.[hi_UserId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spb_Users_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT, IN SearchText NVARCHAR(256))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    SET @SearchText = SearchText;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUser] f INNER JOIN lzn_Rows t ON t.[hi_UserId] = f.[hi_UserId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_UserMembers_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT, IN SearchText NVARCHAR(256))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    SET @SearchText = SearchText;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUserMember] f INNER JOIN lzn_Rows t ON t.[hi_UserId] = f.[hi_UserId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_UserAgents_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT, IN SearchText NVARCHAR(256))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    SET @SearchText = SearchText;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUserAgent] f INNER JOIN lzn_Rows t ON t.[hi_UserId] = f.[hi_UserId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_Users_UsersInRole_Get(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUser] f INNER JOIN lzn_Rows t ON t.[hi_UserId] = f.[hi_UserId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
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
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT l.* FROM [Lanvoza_Logs] l INNER JOIN lzn_Rows t ON t.[LogId] = l.[LogId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_ManageLogsQuery_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT l.* FROM [Lanvoza_Logs] l INNER JOIN lzn_Rows t ON t.[LogId] = l.[LogId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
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
    -- No answer is checked: the site's membership asks for none (requiresQuestionAndAnswer="false"), Mono's provider sends an
    -- encoded one all the same, and the site checks the answer to its question itself (sp_Users_ValidateAnswereAnswer).
    DECLARE vUser CHAR(36);
    DECLARE vLocked TINYINT DEFAULT 0;
    SET vUser = lz_UserId(ApplicationName, UserName);
    SELECT m.[IsLockedOut] INTO vLocked FROM [aspnet_Membership] m WHERE m.[UserId] = vUser;
    IF vUser IS NULL THEN
        SET @RETURN_VALUE = 1;
    ELSEIF vLocked = 1 THEN
        SET @RETURN_VALUE = 99;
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
            (vApp, UUID(), 'Registered Users', 'registered users', '注册用户'),
            (vApp, UUID(), 'Member', 'member', '会员'),
            (vApp, UUID(), 'Agent', 'agent', '代理商');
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
-- Stored procedures called by Lanvoza.SqlCommonDataProvider and Lanvoza.SqlBusinessDataProvider (older storefront providers).
CREATE TABLE [Lanvoza_ProductOptionTempletPrices] (
    [TempletId] INT NOT NULL,
    [ProductId] INT NOT NULL,
    [CLListId] INT NOT NULL,
    [CLLItemId] INT NOT NULL,
    [SalePrice] DECIMAL(18,2) NOT NULL,
    PRIMARY KEY ([TempletId], [ProductId], [CLLItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductOptionMemberPrices] (
    [RankId] INT NOT NULL,
    [ProductId] INT NOT NULL,
    [CLListId] INT NOT NULL,
    [CLLItemId] INT NOT NULL,
    [SalePrice] DECIMAL(18,2) NOT NULL,
    PRIMARY KEY ([RankId], [ProductId], [CLLItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_ProductOptionAgentPrices] (
    [RankId] INT NOT NULL,
    [ProductId] INT NOT NULL,
    [CLListId] INT NOT NULL,
    [CLLItemId] INT NOT NULL,
    [SalePrice] DECIMAL(18,2) NOT NULL,
    PRIMARY KEY ([RankId], [ProductId], [CLLItemId])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_TemporaryCustomers] (
    [CustomerId] INT NOT NULL AUTO_INCREMENT,
    [CustomerName] NVARCHAR(256) NOT NULL,
    [RegionId] INT,
    [Address] LONGTEXT,
    [ZipCode] NVARCHAR(64),
    [ShipTo] NVARCHAR(255),
    [TelPhone] NVARCHAR(64),
    [CellPhone] NVARCHAR(64),
    PRIMARY KEY ([CustomerId]),
    UNIQUE KEY [UQ_Lanvoza_TemporaryCustomers_Name] ([CustomerName])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE FUNCTION lzf_Int(Value DECIMAL(38,4)) RETURNS INT DETERMINISTIC RETURN ROUND(Value)
GO
CREATE PROCEDURE lzf_Exec(IN SqlText LONGTEXT, IN MaxRows INT)
BEGIN
    SET @lzf_sql = SqlText;
    IF MaxRows IS NOT NULL AND MaxRows > 0 THEN
        SET @lzf_sql = CONCAT(@lzf_sql, ' LIMIT ', MaxRows);
    END IF;
    PREPARE lzf_stmt FROM @lzf_sql;
    EXECUTE lzf_stmt;
    DEALLOCATE PREPARE lzf_stmt;
END
GO
-- The products as the older storefront reads their sale (sale type, price, closing time, group quantity): while a group buy the
-- admin made (Lanvoza_GroupBuy, status 1) or a count-down (Lanvoza_CountDown) runs on a product, the product is on group purchase
-- or panic buying at that price until its end date, on sale since the product was added.
CREATE VIEW [vw_lzn_SaleProducts] AS
SELECT p.[ProductId], p.[AddedDate], CASE WHEN g.[GroupBuyId] IS NOT NULL THEN 1 WHEN c.[CountDownId] IS NOT NULL THEN 3 ELSE p.[AuctionType] END AS [AuctionType],
    p.[BrandId], p.[CategoryId], COALESCE(g.[EndDate], c.[EndDate], p.[ClosingTime]) AS [ClosingTime], p.[CostPrice], p.[Deleted], p.[Description],
    p.[DisplaySequence], COALESCE(g.[Count], p.[GroupQuantity]) AS [GroupQuantity], p.[Hotsale], p.[InFocusImageUrl], p.[Latest], p.[MarketPrice],
    p.[Meta_Description], p.[Meta_Keywords], p.[MinQuantity], p.[ProductName], p.[ProductType], p.[QuantityLimit], p.[Recommended], p.[ReviewCounts],
    p.[SKU], COALESCE(g.[Price], c.[CountDownPrice], p.[SalePrice]) AS [SalePrice], p.[ShortDescription], p.[SpecialOffer], p.[Stock], p.[SupplierId],
    p.[ThumbnailsUrl], p.[Title], p.[TypeId], p.[Unit], p.[UpSelling], p.[VistiCounts], p.[Weight], p.[xml], p.[Points], p.[ParticipateInDiscount],
    IF(COALESCE(g.[GroupBuyId], c.[CountDownId]) IS NULL, p.[StartTime], p.[AddedDate]) AS [StartTime], p.[OriginalPrice], p.[AttributeXml]
FROM [Lanvoza_Products] p
LEFT JOIN [Lanvoza_GroupBuy] g ON g.[ProductId] = p.[ProductId] AND g.[Status] = 1 AND g.[EndDate] > NOW()
LEFT JOIN [Lanvoza_CountDown] c ON c.[ProductId] = p.[ProductId] AND c.[EndDate] > NOW()
GO
-- @DiscountRate is the rank's rate (out of 10: 9 is 10% off) in hundredths, a whole number, so DiscountRate / RateBase is
-- rate / 10: a decimal user variable would carry 38 decimals into every price worked out with it.
CREATE PROCEDURE lzf_SetPriceVars(IN UserId INT, IN UserKind INT, IN CategoryId INT)
BEGIN
    SET @TempletId = NULL, @AgentRank = NULL, @DiscountRate = NULL, @RateBase = 1000, @CategoryId = CategoryId, @Path = NULL;
    IF CategoryId IS NOT NULL THEN
        SET @Path = (SELECT c.[Path] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId LIMIT 1);
    END IF;
    IF UserKind = 1 AND UserId IS NOT NULL THEN
        SET @TempletId = (SELECT m.[TempletId] FROM [Lanvoza_Members] m WHERE m.[UserId] = UserId LIMIT 1);
        SET @AgentRank = (SELECT up.[UserRank] FROM [Lanvoza_UserProfile] up WHERE up.[UserId] = UserId LIMIT 1);
        SET @DiscountRate = CAST(IFNULL((SELECT r.[DiscountRate] FROM [Lanvoza_MemberRanks] r WHERE r.[RankId] = @AgentRank LIMIT 1), 10) * 100 AS SIGNED);
    ELSEIF UserKind = 2 AND UserId IS NOT NULL THEN
        SET @TempletId = (SELECT a.[TempletId] FROM [Lanvoza_Agents] a WHERE a.[UserId] = UserId LIMIT 1);
        SET @AgentRank = (SELECT up.[UserRank] FROM [Lanvoza_UserProfile] up WHERE up.[UserId] = UserId LIMIT 1);
        SET @DiscountRate = CAST(IFNULL((SELECT r.[DiscountRate] FROM [Lanvoza_AgentialRanks] r WHERE r.[RankId] = @AgentRank LIMIT 1), 10) * 100 AS SIGNED);
    END IF;
END
GO
CREATE PROCEDURE sp_CartProduct_GetByAgent(IN ProductId INT, IN UserId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    SELECT p.[ProductId], p.[ProductName] AS [Name], p.[AuctionType], p.[ProductType], p.[CostPrice], p.[Weight], p.[Points], p.[SKU],
        p.[ThumbnailsUrl] AS [ImageUrl], p.[MarketPrice], p.[ParticipateInDiscount], p.[SalePrice],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [vw_lzn_SaleProducts] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0;
END
GO
CREATE PROCEDURE sp_CartProduct_GetByMember(IN ProductId INT, IN UserId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    SELECT p.[ProductId], p.[ProductName] AS [Name], p.[AuctionType], p.[ProductType], p.[CostPrice], p.[Weight], p.[Points], p.[SKU],
        p.[ThumbnailsUrl] AS [ImageUrl], p.[MarketPrice], p.[ParticipateInDiscount], p.[SalePrice],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [vw_lzn_SaleProducts] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0;
END
GO
CREATE PROCEDURE sp_CartProduct_GetByAnonymous(IN ProductId INT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    SELECT p.[ProductId], p.[ProductName] AS [Name], p.[AuctionType], p.[ProductType], p.[CostPrice], p.[Weight], p.[Points], p.[SKU],
        p.[ThumbnailsUrl] AS [ImageUrl], p.[MarketPrice], p.[ParticipateInDiscount], p.[SalePrice],
        NULL AS [TemplatePrice], NULL AS [RankPrice], NULL AS [DiscountPrice]
    FROM [vw_lzn_SaleProducts] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0;
END
GO
CREATE PROCEDURE sp_CartOption_GetByAgent(IN ProductId INT, IN UserId INT, IN CLListId INT, IN CLLItemId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    SELECT po.[CLListId], po.[CLLItemId], oi.[ItemValue] AS [CLLItemName], o.[Name] AS [CLListName], po.[ParticipateInDiscount],
        IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], oi.[CostPrice], oi.[Weight], oi.[MarketPrice], oi.[ImageUrl],
        (SELECT t.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] t WHERE t.[TempletId] = @TempletId AND t.[ProductId] = po.[ProductId] AND t.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TemplatePrice],
        (SELECT r.[SalePrice] FROM [Lanvoza_ProductOptionAgentPrices] r WHERE r.[RankId] = @AgentRank AND r.[ProductId] = po.[ProductId] AND r.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [RankPrice],
        IFNULL(po.[SalePrice], oi.[SalePrice]) * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId AND po.[CLListId] = CLListId AND po.[CLLItemId] = CLLItemId LIMIT 1;
END
GO
CREATE PROCEDURE sp_CartOption_GetByMember(IN ProductId INT, IN UserId INT, IN CLListId INT, IN CLLItemId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    SELECT po.[CLListId], po.[CLLItemId], oi.[ItemValue] AS [CLLItemName], o.[Name] AS [CLListName], po.[ParticipateInDiscount],
        IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], oi.[CostPrice], oi.[Weight], oi.[MarketPrice], oi.[ImageUrl],
        (SELECT t.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] t WHERE t.[TempletId] = @TempletId AND t.[ProductId] = po.[ProductId] AND t.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TemplatePrice],
        (SELECT r.[SalePrice] FROM [Lanvoza_ProductOptionMemberPrices] r WHERE r.[RankId] = @AgentRank AND r.[ProductId] = po.[ProductId] AND r.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [RankPrice],
        IFNULL(po.[SalePrice], oi.[SalePrice]) * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId AND po.[CLListId] = CLListId AND po.[CLLItemId] = CLLItemId LIMIT 1;
END
GO
CREATE PROCEDURE sp_CartOption_GetByAnonymous(IN ProductId INT, IN CLListId INT, IN CLLItemId INT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    SELECT po.[CLListId], po.[CLLItemId], oi.[ItemValue] AS [CLLItemName], o.[Name] AS [CLListName], po.[ParticipateInDiscount],
        IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], oi.[CostPrice], oi.[Weight], oi.[MarketPrice], oi.[ImageUrl],
        NULL AS [TemplatePrice], NULL AS [RankPrice], NULL AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId AND po.[CLListId] = CLListId AND po.[CLLItemId] = CLLItemId LIMIT 1;
END
GO
CREATE PROCEDURE sp_CartOption_GetByGroupPurchase(IN ProductId INT, IN CLListId INT, IN CLLItemId INT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    SELECT po.[CLListId], po.[CLLItemId], oi.[ItemValue] AS [CLLItemName], o.[Name] AS [CLListName], po.[ParticipateInDiscount],
        IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], oi.[CostPrice], oi.[Weight], oi.[MarketPrice], oi.[ImageUrl],
        NULL AS [TemplatePrice], NULL AS [RankPrice], NULL AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId AND po.[CLListId] = CLListId AND po.[CLLItemId] = CLLItemId LIMIT 1;
END
GO
CREATE PROCEDURE sp_CartProduct_GetByGroupPurchase(IN ProductId INT)
BEGIN
    SELECT p.[ProductId], p.[ProductName] AS [Name], p.[AuctionType], p.[ProductType], p.[CostPrice], p.[Weight], p.[Points], p.[SKU],
        p.[ThumbnailsUrl] AS [ImageUrl], p.[MarketPrice], p.[ParticipateInDiscount], p.[SalePrice],
        NULL AS [TemplatePrice], NULL AS [RankPrice], NULL AS [DiscountPrice]
    FROM [vw_lzn_SaleProducts] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0;
    SELECT po.[CLListId], po.[CLLItemId], oi.[ItemValue] AS [CLLItemName], o.[Name] AS [CLListName], po.[ParticipateInDiscount],
        IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], oi.[CostPrice], oi.[Weight], oi.[MarketPrice], oi.[ImageUrl],
        NULL AS [TemplatePrice], NULL AS [RankPrice], NULL AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
END
GO
CREATE PROCEDURE sp_Update_Stock(IN OrderId NVARCHAR(255))
BEGIN
    UPDATE [Lanvoza_Products] p
        INNER JOIN (SELECT i.[ProductId] AS [ProductId], SUM(i.[ShipmentQuantity]) AS [Qty] FROM [Lanvoza_OrderItems] i WHERE i.[OrderId] = OrderId GROUP BY i.[ProductId]) q
        ON q.[ProductId] = p.[ProductId]
    SET p.[Stock] = IFNULL(p.[Stock], 0) - q.[Qty];
    UPDATE [Lanvoza_OptionItems] oi
        INNER JOIN (SELECT v.[CLLItemId] AS [CLLItemId], SUM(i.[ShipmentQuantity]) AS [Qty] FROM [Lanvoza_OrderItemValues] v
            INNER JOIN [Lanvoza_OrderItems] i ON i.[ItemId] = v.[ItemId] WHERE i.[OrderId] = OrderId GROUP BY v.[CLLItemId]) q
        ON q.[CLLItemId] = oi.[CLLItemId]
    SET oi.[Stock] = IFNULL(oi.[Stock], 0) - q.[Qty];
END
GO
CREATE PROCEDURE spf_SetCardToTakeCardRecord(IN CardId BIGINT, IN ItemId BIGINT, IN Numero NVARCHAR(255), IN PassWord NVARCHAR(255), IN DueTime DATETIME, OUT Status INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_RechargeableCards] c WHERE c.[CardId] = CardId) THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_TakeCardRecords] ([ItemId], [Numero], [Password], [DueTime]) VALUES (ItemId, Numero, PassWord, DueTime);
        DELETE FROM [Lanvoza_RechargeableCards] WHERE [Lanvoza_RechargeableCards].[CardId] = CardId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_OrderLookupLists_CreateUpDateDelete(IN Action INT, OUT Status INT, IN LookupListId INT, IN Name NVARCHAR(255), IN SelectMode INT, IN Description LONGTEXT)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_OrderLookupLists] l WHERE LOWER(l.[Name]) = LOWER(Name)) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_OrderLookupLists] ([Name], [SelectMode], [Description]) VALUES (Name, SelectMode, Description);
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_OrderLookupLists] l WHERE LOWER(l.[Name]) = LOWER(Name) AND l.[LookupListId] <> LookupListId) THEN
            SET Status = 1;
        ELSE
            UPDATE [Lanvoza_OrderLookupLists] l SET l.[Name] = Name, l.[SelectMode] = SelectMode, l.[Description] = Description WHERE l.[LookupListId] = LookupListId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_OrderLookupItems] WHERE [Lanvoza_OrderLookupItems].[LookupListId] = LookupListId;
        DELETE FROM [Lanvoza_OrderLookupLists] WHERE [Lanvoza_OrderLookupLists].[LookupListId] = LookupListId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_OrderLookupItems_CreateUpdateDelete(IN Action INT, OUT Status INT, IN LookupItemId INT, IN LookupListId INT, IN Name NVARCHAR(255),
    IN IsUserInputRequired TINYINT(1), IN UserInputTitle NVARCHAR(255), IN AllowInputNothing TINYINT(1), IN AppendMoney DECIMAL(18,2), IN CalculateMode INT, IN Remark LONGTEXT)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_OrderLookupItems] i WHERE i.[LookupListId] = LookupListId AND LOWER(i.[Name]) = LOWER(Name)) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_OrderLookupItems] ([LookupListId], [Name], [IsUserInputRequired], [UserInputTitle], [AllowInputNothing], [AppendMoney], [CalculateMode], [Remark])
            VALUES (LookupListId, Name, IFNULL(IsUserInputRequired, 0), UserInputTitle, IFNULL(AllowInputNothing, 0), AppendMoney, CalculateMode, Remark);
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_OrderLookupItems] i WHERE i.[LookupListId] = LookupListId AND LOWER(i.[Name]) = LOWER(Name) AND i.[LookupItemId] <> LookupItemId) THEN
            SET Status = 1;
        ELSE
            UPDATE [Lanvoza_OrderLookupItems] i SET i.[LookupListId] = LookupListId, i.[Name] = Name, i.[IsUserInputRequired] = IFNULL(IsUserInputRequired, 0),
                i.[UserInputTitle] = UserInputTitle, i.[AllowInputNothing] = IFNULL(AllowInputNothing, 0), i.[AppendMoney] = AppendMoney,
                i.[CalculateMode] = CalculateMode, i.[Remark] = Remark
            WHERE i.[LookupItemId] = LookupItemId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_OrderLookupItems] WHERE [Lanvoza_OrderLookupItems].[LookupItemId] = LookupItemId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_OrderOptionItem_Add(IN OrderId NVARCHAR(255), IN LookupListId INT, IN LookupItemId INT, IN ListDescription NVARCHAR(255), IN ItemDescription NVARCHAR(255),
    IN AdjustedPrice DECIMAL(18,2), IN CustomerTitle NVARCHAR(255), IN CustomerDescription LONGTEXT)
BEGIN
    INSERT INTO [Lanvoza_OrderOptions] ([OrderId], [LookupListId], [LookupItemId], [ListDescription], [ItemDescription], [AdjustedPrice], [CustomerTitle], [CustomerDescription])
    VALUES (OrderId, LookupListId, LookupItemId, ListDescription, ItemDescription, IFNULL(AdjustedPrice, 0), CustomerTitle, CustomerDescription);
END
GO
CREATE PROCEDURE sp_OrderChargeFreeItem_Add(IN OrderId NVARCHAR(255), IN ActivityId INT, IN ActivityName NVARCHAR(255), IN Amount DECIMAL(18,2),
    IN EightFree TINYINT(1), IN ProcedureFeeFree TINYINT(1), IN OrderOptionFree TINYINT(1))
BEGIN
    INSERT INTO [Lanvoza_OrderChargeFree] ([OrderId], [ActivityId], [ActivityName], [Amount], [EightFree], [ProcedureFeeFree], [OrderOptionFree])
    VALUES (OrderId, ActivityId, ActivityName, Amount, IFNULL(EightFree, 0), IFNULL(ProcedureFeeFree, 0), IFNULL(OrderOptionFree, 0));
END
GO
CREATE PROCEDURE sp_OrderGiftItem_Add(IN OrderId NVARCHAR(255), IN GiftId INT, IN GiftName NVARCHAR(255), IN CostPrice DECIMAL(18,2), IN AdjustedPrice DECIMAL(18,2))
BEGIN
    INSERT INTO [Lanvoza_OrderGifts] ([OrderId], [GiftId], [GiftName], [CostPrice], [AdjustedPrice], [Weight])
    VALUES (OrderId, GiftId, GiftName, CostPrice, AdjustedPrice, (SELECT g.[Weight] FROM [Lanvoza_Gifts] g WHERE g.[GiftId] = GiftId));
END
GO
CREATE PROCEDURE sp_CreateOrder(IN OrderId NVARCHAR(255), IN OrderDate DATETIME, IN EmailAddress NVARCHAR(255), IN UserId INT, IN UserName NVARCHAR(255), IN Remark LONGTEXT,
    IN AdjustedDiscount DECIMAL(18,2), IN IsManagerCreated TINYINT(1), IN OrderType INT, IN IsTemporary TINYINT(1), IN Weight INT, IN ActivityName NVARCHAR(255),
    IN FeeFreeAmount DECIMAL(18,2), IN EightFree TINYINT(1), IN ProcedureFeeFree TINYINT(1), IN OrderOptionFree TINYINT(1), IN DiscountName NVARCHAR(255),
    IN DiscountAmount DECIMAL(18,2), IN DiscountValue DECIMAL(18,2), IN DiscountValueType INT, IN CostPrice DECIMAL(18,2), IN Amount DECIMAL(18,2), IN OptionPrice DECIMAL(18,2))
BEGIN
    INSERT INTO [Lanvoza_Orders] ([OrderId], [OrderDate], [EmailAddress], [UserId], [UserName], [Remark], [AdjustedDiscount], [IsManagerCreated], [OrderType], [IsTemporary],
        [Weight], [ActivityName], [FeeFreeAmount], [EightFree], [ProcedureFeeFree], [OrderOptionFree], [DiscountName], [DiscountAmount], [DiscountValue], [DiscountValueType],
        [CostPrice], [Amount], [OptionPrice], [Freight], [AdjustedFreight], [PayCharge], [AdjustedPayCharge], [StatusCode])
    VALUES (OrderId, IFNULL(OrderDate, UTC_TIMESTAMP()), EmailAddress, UserId, UserName, Remark, IFNULL(AdjustedDiscount, 0), IFNULL(IsManagerCreated, 0), IFNULL(OrderType, 0), IFNULL(IsTemporary, 0),
        IFNULL(Weight, 0), ActivityName, FeeFreeAmount, IFNULL(EightFree, 0), IFNULL(ProcedureFeeFree, 0), IFNULL(OrderOptionFree, 0), DiscountName, DiscountAmount, DiscountValue, DiscountValueType,
        IFNULL(CostPrice, 0), IFNULL(Amount, 0), IFNULL(OptionPrice, 0), 0, 0, 0, 0, 'WAIT_BUYER_PAY');
END
GO
CREATE PROCEDURE spb_TemporaryCustomer_Save(IN CustomerName NVARCHAR(256), IN RegionId INT, IN Address LONGTEXT, IN ZipCode NVARCHAR(64), IN ShipTo NVARCHAR(255),
    IN TelPhone NVARCHAR(64), IN CellPhone NVARCHAR(64))
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_TemporaryCustomers] c WHERE c.[CustomerName] = CustomerName) THEN
        UPDATE [Lanvoza_TemporaryCustomers] c SET c.[RegionId] = RegionId, c.[Address] = Address, c.[ZipCode] = ZipCode, c.[ShipTo] = ShipTo,
            c.[TelPhone] = TelPhone, c.[CellPhone] = CellPhone WHERE c.[CustomerName] = CustomerName;
    ELSE
        INSERT INTO [Lanvoza_TemporaryCustomers] ([CustomerName], [RegionId], [Address], [ZipCode], [ShipTo], [TelPhone], [CellPhone])
        VALUES (CustomerName, RegionId, Address, ZipCode, ShipTo, TelPhone, CellPhone);
    END IF;
END
GO
CREATE PROCEDURE sp_Coupons_Get(IN ClaimCode NVARCHAR(255), IN DateTime DATETIME)
BEGIN
    SELECT c.[CouponId], c.[Name], c.[EnabledTimes], c.[ClosingTime], c.[Description], c.[Amount], c.[DiscountValue]
    FROM [Lanvoza_Coupons] c INNER JOIN [Lanvoza_CouponItems] ci ON ci.[CouponId] = c.[CouponId]
    WHERE ci.[ClaimCode] = ClaimCode AND (c.[ClosingTime] IS NULL OR c.[ClosingTime] >= IFNULL(DateTime, UTC_TIMESTAMP()))
        AND (IFNULL(c.[EnabledTimes], 0) <= 0 OR (SELECT COUNT(*) FROM [Lanvoza_ClaimedCoupons] cc WHERE cc.[ClaimCode] = ci.[ClaimCode]) < c.[EnabledTimes])
    LIMIT 1;
END
GO
CREATE PROCEDURE sp_GetOrderInfo(IN OrderId NVARCHAR(255))
BEGIN
    SELECT o.*, (SELECT s.[StatusCode] FROM [Lanvoza_OrderStatusChanges] s WHERE s.[OrderId] = o.[OrderId] ORDER BY s.[JournalNumber] DESC LIMIT 1) AS [LastStatusCode]
    FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId;
    SELECT op.* FROM [Lanvoza_OrderOptions] op WHERE op.[OrderId] = OrderId;
    SELECT g.* FROM [Lanvoza_OrderGifts] g WHERE g.[OrderId] = OrderId;
    SELECT v.* FROM [Lanvoza_OrderItemValues] v INNER JOIN [Lanvoza_OrderItems] i ON i.[ItemId] = v.[ItemId] WHERE i.[OrderId] = OrderId;
    SELECT i.* FROM [Lanvoza_OrderItems] i WHERE i.[OrderId] = OrderId ORDER BY i.[ItemId];
END
GO
CREATE PROCEDURE sp_OrderTemporary_Delete(IN OrderId NVARCHAR(255), OUT Status INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId AND o.[IsTemporary] = 1) THEN
        SET Status = 1;
    ELSE
        DELETE v FROM [Lanvoza_OrderItemValues] v INNER JOIN [Lanvoza_OrderItems] i ON i.[ItemId] = v.[ItemId] WHERE i.[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderItems] WHERE [Lanvoza_OrderItems].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderOptions] WHERE [Lanvoza_OrderOptions].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderGifts] WHERE [Lanvoza_OrderGifts].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderChargeFree] WHERE [Lanvoza_OrderChargeFree].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderDiscount] WHERE [Lanvoza_OrderDiscount].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderStatusChanges] WHERE [Lanvoza_OrderStatusChanges].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderActionHistorys] WHERE [Lanvoza_OrderActionHistorys].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_OrderRemark] WHERE [Lanvoza_OrderRemark].[OrderId] = OrderId;
        DELETE FROM [Lanvoza_Orders] WHERE [Lanvoza_Orders].[OrderId] = OrderId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_MemberRank_CreateUpdateDelete(IN Action INT, OUT Status INT, IN RankId INT, IN IsMemberCreated TINYINT(1), IN CreatorUserId INT,
    IN Name NVARCHAR(64), IN Description NVARCHAR(512), IN Point INT, IN Expenditure DECIMAL(18,2), IN OrderQuantity INT, IN DiscountRate DECIMAL(18,2), IN IsDefault TINYINT(1))
BEGIN
    DECLARE vId INT DEFAULT NULL;
    SET Status = 99;
    IF Action = 1 THEN
        -- an edited rank stays its owner's: the name check and the default below are among the owner's ranks
        SELECT r.[IsMemberCreated], r.[CreatorUserId] INTO IsMemberCreated, CreatorUserId FROM [Lanvoza_MemberRanks] r WHERE r.[RankId] = RankId;
    END IF;
    IF Action = 0 OR Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_MemberRanks] r WHERE LOWER(r.[Name]) = LOWER(Name) AND r.[IsMemberCreated] = IFNULL(IsMemberCreated, 0)
                AND IFNULL(r.[CreatorUserId], 0) = IFNULL(CreatorUserId, 0) AND (Action = 0 OR r.[RankId] <> RankId)) THEN
            SET Status = 1;
        ELSE
            IF IsDefault = 1 THEN
                UPDATE [Lanvoza_MemberRanks] r SET r.[IsDefault] = 0
                WHERE r.[IsMemberCreated] = IFNULL(IsMemberCreated, 0) AND IFNULL(r.[CreatorUserId], 0) = IFNULL(CreatorUserId, 0);
            END IF;
            IF Action = 0 THEN
                INSERT INTO [Lanvoza_MemberRanks] ([Name], [Description], [CreatorUserId], [IsMemberCreated], [IsDefault], [Point], [Expenditure], [OrderQuantity], [DiscountRate])
                VALUES (Name, Description, CreatorUserId, IFNULL(IsMemberCreated, 0), IFNULL(IsDefault, 0), IFNULL(Point, 0), IFNULL(Expenditure, 0), IFNULL(OrderQuantity, 0), IFNULL(DiscountRate, 10));
            ELSE
                UPDATE [Lanvoza_MemberRanks] r SET r.[Name] = Name, r.[Description] = Description, r.[IsDefault] = IFNULL(IsDefault, 0), r.[Point] = IFNULL(Point, 0),
                    r.[Expenditure] = IFNULL(Expenditure, 0), r.[OrderQuantity] = IFNULL(OrderQuantity, 0), r.[DiscountRate] = IFNULL(DiscountRate, 10)
                WHERE r.[RankId] = RankId;
            END IF;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_MemberRanks] r WHERE r.[RankId] = RankId AND r.[IsDefault] = 1) THEN
            SET Status = 6;
        ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_UserProfile] p WHERE p.[UserRank] = RankId) THEN
            SET Status = 4;
        ELSE
            DELETE FROM [Lanvoza_ProductMemberPrices] WHERE [Lanvoza_ProductMemberPrices].[RankId] = RankId;
            DELETE FROM [Lanvoza_ProductOptionMemberPrices] WHERE [Lanvoza_ProductOptionMemberPrices].[RankId] = RankId;
            DELETE FROM [Lanvoza_MemberRanks] WHERE [Lanvoza_MemberRanks].[RankId] = RankId;
            SET Status = 0;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_DefaultMemberRank_Get(IN IsMemberCreated TINYINT(1), IN CreatorUserId INT)
BEGIN
    SELECT r.[RankId] FROM [Lanvoza_MemberRanks] r
    WHERE r.[IsDefault] = 1 AND r.[IsMemberCreated] = IFNULL(IsMemberCreated, 0) AND (CreatorUserId IS NULL OR r.[CreatorUserId] = CreatorUserId)
    ORDER BY r.[RankId] LIMIT 1;
END
GO
CREATE PROCEDURE spb_AgentPriceTemplets_Update(IN UserId INT, IN TempletId INT)
BEGIN
    UPDATE [Lanvoza_Agents] a SET a.[TempletId] = IFNULL(TempletId, 0) WHERE a.[UserId] = UserId;
END
GO
CREATE PROCEDURE spb_MemberPriceTemplets_Update(IN UserId INT, IN TempletId INT)
BEGIN
    UPDATE [Lanvoza_Members] m SET m.[TempletId] = IFNULL(TempletId, 0) WHERE m.[UserId] = UserId;
END
GO
CREATE PROCEDURE sp_AccountSummary_Get(IN UserId INT)
BEGIN
    SELECT p.[Balance] AS [AccountAmount], p.[RequestBalance] AS [FreezeBalance], p.[Balance] - p.[RequestBalance] AS [UseableBalance]
    FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = UserId;
END
GO
CREATE PROCEDURE sp_BalanceDetails_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.*, (SELECT u.[UserName] FROM [vw_Users_FullUser] u WHERE u.[hi_UserId] = x.[UserId]) AS [UserName] FROM [Lanvoza_BalanceDetails] x INNER JOIN lzn_Rows t ON t.[JournalNumber] = x.[JournalNumber]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_BalanceDrawRequests_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.*, (SELECT u.[UserName] FROM [vw_Users_FullUser] u WHERE u.[hi_UserId] = x.[Applicant]) AS [UserName] FROM [Lanvoza_BalanceDrawRequest] x INNER JOIN lzn_Rows t ON t.[JournalNumber] = x.[JournalNumber]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_BalanceFreezeDetails_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.* FROM [Lanvoza_BalanceFreezeDetails] x INNER JOIN lzn_Rows t ON t.[JournalNumber] = x.[JournalNumber]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_DeductRequest_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.*, (SELECT u.[UserName] FROM [vw_Users_FullUser] u WHERE u.[hi_UserId] = x.[KidUserId]) AS [KidUserName] FROM [Lanvoza_DeductRequest] x INNER JOIN lzn_Rows t ON t.[DeductId] = x.[DeductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_RegisterMemberRank_Set(IN UserId INT, IN UserRank INT)
BEGIN
    UPDATE [Lanvoza_Members] m SET m.[UserRank] = UserRank WHERE m.[UserId] = UserId;
    UPDATE [Lanvoza_UserProfile] p SET p.[UserRank] = UserRank WHERE p.[UserId] = UserId;
END
GO
CREATE PROCEDURE sp_PriceTemplet_CreateUpdateDelete(IN Action INT, OUT Status INT, IN IsMemberCreated TINYINT(1), IN CreatorUserId INT, IN ApplyTempletId INT,
    IN TempletId INT, IN Name NVARCHAR(255), IN Remark LONGTEXT)
BEGIN
    DECLARE vId INT;
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_PriceTemplets] ([Name], [Remark], [IsMemberCreated], [CreatorUserId]) VALUES (Name, Remark, IFNULL(IsMemberCreated, 0), CreatorUserId);
        SET vId = LAST_INSERT_ID();
        IF ApplyTempletId IS NOT NULL THEN
            INSERT INTO [Lanvoza_ProductTempletPrices] ([TempletId], [ProductId], [SalePrice])
            SELECT vId, tp.[ProductId], tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = ApplyTempletId;
            INSERT INTO [Lanvoza_ProductOptionTempletPrices] ([TempletId], [ProductId], [CLListId], [CLLItemId], [SalePrice])
            SELECT vId, tp.[ProductId], tp.[CLListId], tp.[CLLItemId], tp.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] tp WHERE tp.[TempletId] = ApplyTempletId;
        END IF;
        SET Status = 0;
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_PriceTemplets] t SET t.[Name] = Name, t.[Remark] = Remark WHERE t.[TempletId] = TempletId;
        SET Status = 0;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_ProductTempletPrices] WHERE [Lanvoza_ProductTempletPrices].[TempletId] = TempletId;
        DELETE FROM [Lanvoza_ProductOptionTempletPrices] WHERE [Lanvoza_ProductOptionTempletPrices].[TempletId] = TempletId;
        UPDATE [Lanvoza_Members] m SET m.[TempletId] = 0 WHERE m.[TempletId] = TempletId;
        UPDATE [Lanvoza_Agents] a SET a.[TempletId] = 0 WHERE a.[TempletId] = TempletId;
        DELETE FROM [Lanvoza_PriceTemplets] WHERE [Lanvoza_PriceTemplets].[TempletId] = TempletId;
        -- the call reports the templets it deleted (the stand-in's SET NOCOUNT ON around the statements above)
        SET @lzn_RowCount = ROW_COUNT();
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_PriceTemplets_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.* FROM [Lanvoza_PriceTemplets] x INNER JOIN lzn_Rows t ON t.[TempletId] = x.[TempletId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_PriceTempletsList_Get(IN IsMemberCreated TINYINT(1), IN CreatorUserId INT)
BEGIN
    SELECT t.* FROM [Lanvoza_PriceTemplets] t
    WHERE t.[IsMemberCreated] = IFNULL(IsMemberCreated, 0) AND (IFNULL(IsMemberCreated, 0) = 0 OR CreatorUserId IS NULL OR t.[CreatorUserId] = CreatorUserId)
    ORDER BY t.[TempletId];
END
GO
CREATE PROCEDURE sp_ProductTempletPrices_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN TempletId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.[ProductId], x.[ProductName], x.[SKU], x.[SalePrice], x.[MarketPrice], x.[CostPrice], x.[Stock], x.[ThumbnailsUrl], x.[AddedDate], TempletId AS [TempletId], (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = TempletId AND tp.[ProductId] = x.[ProductId] LIMIT 1) AS [TempletPrice]
    FROM [Lanvoza_Products] x INNER JOIN lzn_Rows t ON t.[ProductId] = x.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_ProductMemberPrices_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN RankId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.[ProductId], x.[ProductName], x.[SKU], x.[SalePrice], x.[MarketPrice], x.[CostPrice], x.[Stock], x.[ThumbnailsUrl], x.[AddedDate], RankId AS [RankId], (SELECT mp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] mp WHERE mp.[RankId] = RankId AND mp.[ProductId] = x.[ProductId] LIMIT 1) AS [MemberPrice]
    FROM [Lanvoza_Products] x INNER JOIN lzn_Rows t ON t.[ProductId] = x.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_ProductTempletPrice_Set(IN TempletId INT, IN ProductId INT, IN SalePrice DECIMAL(18,2))
BEGIN
    DELETE FROM [Lanvoza_ProductTempletPrices] WHERE [Lanvoza_ProductTempletPrices].[TempletId] = TempletId AND [Lanvoza_ProductTempletPrices].[ProductId] = ProductId;
    IF SalePrice IS NOT NULL AND SalePrice > 0 THEN
        INSERT INTO [Lanvoza_ProductTempletPrices] ([TempletId], [ProductId], [SalePrice]) VALUES (TempletId, ProductId, SalePrice);
    END IF;
END
GO
CREATE PROCEDURE sp_ProductMemberPrice_Set(IN RankId INT, IN ProductId INT, IN SalePrice DECIMAL(18,2))
BEGIN
    DELETE FROM [Lanvoza_ProductMemberPrices] WHERE [Lanvoza_ProductMemberPrices].[RankId] = RankId AND [Lanvoza_ProductMemberPrices].[ProductId] = ProductId;
    IF SalePrice IS NOT NULL AND SalePrice > 0 THEN
        INSERT INTO [Lanvoza_ProductMemberPrices] ([RankId], [ProductId], [SalePrice]) VALUES (RankId, ProductId, SalePrice);
    END IF;
END
GO
CREATE PROCEDURE sp_ProductLookupListTempletPrices_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN TempletId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    DROP TEMPORARY TABLE IF EXISTS lzf_PageProducts;
    CREATE TEMPORARY TABLE lzf_PageProducts (IndexId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ProductId INT NOT NULL);
    INSERT INTO lzf_PageProducts (ProductId) SELECT t.[ProductId] FROM lzn_Rows t GROUP BY t.[ProductId] ORDER BY MIN(t.lzn_Index);
    SELECT COUNT(*) INTO vTotal FROM lzf_PageProducts;
    DELETE FROM lzf_PageProducts WHERE lzf_PageProducts.IndexId <= vStart OR lzf_PageProducts.IndexId > vEnd;
    SELECT x.[ProductId], x.[ProductName], x.[SKU], x.[SalePrice], x.[MarketPrice], x.[Stock]
    FROM [Lanvoza_Products] x INNER JOIN lzf_PageProducts pp ON pp.ProductId = x.[ProductId] ORDER BY pp.IndexId;
    SELECT DISTINCT po.[ProductId], po.[CLListId], o.[Name]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId] INNER JOIN lzf_PageProducts pp ON pp.ProductId = po.[ProductId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], oi.[ItemValue], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[ParticipateInDiscount], po.[Description],
        TempletId AS [TempletId],
        (SELECT pr.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] pr WHERE pr.[TempletId] = TempletId AND pr.[ProductId] = po.[ProductId] AND pr.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TempletPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId] INNER JOIN lzf_PageProducts pp ON pp.ProductId = po.[ProductId]
    ORDER BY pp.IndexId, po.[CLListId], po.[CLLItemId];
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_ProductLookupListMemberPrices_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN RankId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    DROP TEMPORARY TABLE IF EXISTS lzf_PageProducts;
    CREATE TEMPORARY TABLE lzf_PageProducts (IndexId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ProductId INT NOT NULL);
    INSERT INTO lzf_PageProducts (ProductId) SELECT t.[ProductId] FROM lzn_Rows t GROUP BY t.[ProductId] ORDER BY MIN(t.lzn_Index);
    SELECT COUNT(*) INTO vTotal FROM lzf_PageProducts;
    DELETE FROM lzf_PageProducts WHERE lzf_PageProducts.IndexId <= vStart OR lzf_PageProducts.IndexId > vEnd;
    SELECT x.[ProductId], x.[ProductName], x.[SKU], x.[SalePrice], x.[MarketPrice], x.[Stock]
    FROM [Lanvoza_Products] x INNER JOIN lzf_PageProducts pp ON pp.ProductId = x.[ProductId] ORDER BY pp.IndexId;
    SELECT DISTINCT po.[ProductId], po.[CLListId], o.[Name]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId] INNER JOIN lzf_PageProducts pp ON pp.ProductId = po.[ProductId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], oi.[ItemValue], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[ParticipateInDiscount], po.[Description],
        RankId AS [RankId],
        (SELECT pr.[SalePrice] FROM [Lanvoza_ProductOptionMemberPrices] pr WHERE pr.[RankId] = RankId AND pr.[ProductId] = po.[ProductId] AND pr.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [MemberPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId] INNER JOIN lzf_PageProducts pp ON pp.ProductId = po.[ProductId]
    ORDER BY pp.IndexId, po.[CLListId], po.[CLLItemId];
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_ProductLookupListTempletPrice_Set(IN TempletId INT, IN ProductId INT, IN CLListId INT, IN CLLItemId INT, IN SalePrice DECIMAL(18,2))
BEGIN
    DELETE FROM [Lanvoza_ProductOptionTempletPrices] WHERE [Lanvoza_ProductOptionTempletPrices].[TempletId] = TempletId AND [Lanvoza_ProductOptionTempletPrices].[ProductId] = ProductId AND [Lanvoza_ProductOptionTempletPrices].[CLLItemId] = CLLItemId;
    IF SalePrice IS NOT NULL AND SalePrice > 0 THEN
        INSERT INTO [Lanvoza_ProductOptionTempletPrices] ([TempletId], [ProductId], [CLListId], [CLLItemId], [SalePrice]) VALUES (TempletId, ProductId, CLListId, CLLItemId, SalePrice);
    END IF;
END
GO
CREATE PROCEDURE sp_ProductLookupListMemberPrice_Set(IN RankId INT, IN ProductId INT, IN CLListId INT, IN CLLItemId INT, IN SalePrice DECIMAL(18,2))
BEGIN
    DELETE FROM [Lanvoza_ProductOptionMemberPrices] WHERE [Lanvoza_ProductOptionMemberPrices].[RankId] = RankId AND [Lanvoza_ProductOptionMemberPrices].[ProductId] = ProductId AND [Lanvoza_ProductOptionMemberPrices].[CLLItemId] = CLLItemId;
    IF SalePrice IS NOT NULL AND SalePrice > 0 THEN
        INSERT INTO [Lanvoza_ProductOptionMemberPrices] ([RankId], [ProductId], [CLListId], [CLLItemId], [SalePrice]) VALUES (RankId, ProductId, CLListId, CLLItemId, SalePrice);
    END IF;
END
GO
CREATE PROCEDURE sp_Promote_Get(IN ActivityId INT)
BEGIN
    DECLARE vType INT DEFAULT NULL;
    SELECT s.[ActivityId], s.[Name], s.[PromoteType], s.[Description], s.[StartTime], s.[ClosingTime] FROM [Lanvoza_PromoteSales] s WHERE s.[ActivityId] = ActivityId;
    SET vType = (SELECT s.[PromoteType] FROM [Lanvoza_PromoteSales] s WHERE s.[ActivityId] = ActivityId);
    IF vType = 1 THEN
        SELECT x.* FROM [Lanvoza_PromoteSales_Present] x WHERE x.[ActivityId] = ActivityId;
    ELSEIF vType = 2 THEN
        SELECT x.* FROM [Lanvoza_PromoteSales_Discount] x WHERE x.[ActivityId] = ActivityId;
    ELSEIF vType = 3 THEN
        SELECT x.* FROM [Lanvoza_PromoteSales_Fee] x WHERE x.[ActivityId] = ActivityId;
    ELSEIF vType = 4 THEN
        SELECT x.* FROM [Lanvoza_PromoteSales_Give] x WHERE x.[ActivityId] = ActivityId;
    ELSEIF vType = 5 THEN
        SELECT x.* FROM [Lanvoza_PromoteSales_QuantityDiscount] x WHERE x.[ActivityId] = ActivityId;
    END IF;
END
GO
CREATE PROCEDURE sp_ArticleCategory_Get(IN CategoryId INT)
BEGIN
    SELECT c.* FROM [Lanvoza_ArticleCategories] c WHERE c.[CategoryId] = CategoryId;
END
GO
CREATE PROCEDURE sp_ArticleCategory_MainCategory()
BEGIN
    SELECT c.* FROM [Lanvoza_ArticleCategories] c ORDER BY c.[DisplaySequence], c.[CategoryId];
END
GO
CREATE PROCEDURE spb_Help_Search(IN Keywords NVARCHAR(255), IN StartTime DATETIME, IN EndTime DATETIME, IN CategoryId INT, IN PageIndex INT, IN PageSize INT,
    IN IsCount INT, IN SortBy NVARCHAR(64), IN SortOrder NVARCHAR(8))
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vDesc INT DEFAULT 0;
    SET vDesc = IF(LOWER(IFNULL(SortOrder, '')) = 'desc', 1, 0);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    DROP TEMPORARY TABLE IF EXISTS lzf_Rows;
    CREATE TEMPORARY TABLE lzf_Rows (IndexId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, HelpId INT NOT NULL);
    INSERT INTO lzf_Rows (HelpId)
    SELECT h.[HelpId] FROM [Lanvoza_Helps] h
    WHERE (Keywords IS NULL OR h.[Title] LIKE CONCAT('%', Keywords, '%') OR h.[Content] LIKE CONCAT('%', Keywords, '%'))
        AND (StartTime IS NULL OR h.[AddedDate] >= StartTime) AND (EndTime IS NULL OR h.[AddedDate] <= EndTime)
        AND (CategoryId IS NULL OR h.[CategoryId] = CategoryId)
    ORDER BY
        CASE WHEN vDesc = 0 AND LOWER(IFNULL(SortBy, '')) = 'title' THEN h.[Title] END,
        CASE WHEN vDesc = 1 AND LOWER(IFNULL(SortBy, '')) = 'title' THEN h.[Title] END DESC,
        CASE WHEN vDesc = 0 THEN h.[AddedDate] END,
        CASE WHEN vDesc = 1 THEN h.[AddedDate] END DESC,
        h.[HelpId];
    SELECT h.*, c.[Name] FROM [Lanvoza_Helps] h INNER JOIN lzf_Rows t ON t.[HelpId] = h.[HelpId] LEFT JOIN [Lanvoza_HelpCategories] c ON c.[CategoryId] = h.[CategoryId]
    WHERE t.[IndexId] > vStart AND t.[IndexId] <= vEnd ORDER BY t.[IndexId];
    SELECT COUNT(*) INTO vTotal FROM lzf_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_BrandCategorie_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1))
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    DECLARE vTotal INT DEFAULT 0;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SELECT b.* FROM [Lanvoza_BrandCategories] b ORDER BY b.[DisplaySequence], b.[BrandId] LIMIT vStart, vSize;
    SELECT COUNT(*) INTO vTotal FROM [Lanvoza_BrandCategories];
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE sp_Gift_Get(IN GiftId INT)
BEGIN
    SELECT g.* FROM [Lanvoza_Gifts] g WHERE g.[GiftId] = GiftId;
END
GO
CREATE PROCEDURE sp_Product_Add(OUT Status INT, OUT ProductId INT, IN ProductType INT, IN AuctionType INT, IN CategoryId INT, IN AddedDate DATETIME, IN BrandId INT, IN SKU NVARCHAR(255), IN SupplierId INT, IN SupplierName NVARCHAR(255), IN ProductName NVARCHAR(255), IN ShortDescription LONGTEXT, IN Unit NVARCHAR(255), IN Points INT, IN Description LONGTEXT, IN Title NVARCHAR(255), IN Meta_Description LONGTEXT, IN Meta_Keywords LONGTEXT, IN ThumbnailsUrl NVARCHAR(255), IN InFocusImageUrl NVARCHAR(255), IN Recommended TINYINT(1), IN Latest TINYINT(1), IN Hotsale TINYINT(1), IN SpecialOffer TINYINT(1), IN CostPrice DECIMAL(18,2), IN MarketPrice DECIMAL(18,2), IN AttributeXml LONGTEXT, IN GroupQuantity INT, IN ParticipateInDiscount TINYINT(1), IN SalePrice DECIMAL(18,2), IN Weight INT, IN StartTime DATETIME, IN ClosingTime DATETIME, IN QuantityLimit INT, IN OriginalPrice DECIMAL(18,2), IN Stock INT, IN Upselling TINYINT(1))
BEGIN
    DECLARE vSupplier INT DEFAULT NULL;
    SET Status = 99;
    IF SKU IS NOT NULL AND SKU <> '' AND EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[SKU] = SKU AND p.[Deleted] = 0) THEN
        SET Status = 1;
    ELSE
    SET vSupplier = SupplierId;
    IF vSupplier IS NULL AND SupplierName IS NOT NULL AND SupplierName <> '' THEN
        SET vSupplier = (SELECT s.[SupplierId] FROM [Lanvoza_Suppliers] s WHERE s.[Name] = SupplierName LIMIT 1);
        IF vSupplier IS NULL THEN
            INSERT INTO [Lanvoza_Suppliers] ([Name]) VALUES (SupplierName);
            SET vSupplier = LAST_INSERT_ID();
        END IF;
    END IF;
        INSERT INTO [Lanvoza_Products] ([ProductType], [AuctionType], [CategoryId], [AddedDate], [BrandId], [SKU], [SupplierId], [ProductName], [ShortDescription], [Unit], [Points],
            [Description], [Title], [Meta_Description], [Meta_Keywords], [ThumbnailsUrl], [InFocusImageUrl], [Recommended], [Latest], [Hotsale], [SpecialOffer], [CostPrice],
            [MarketPrice], [AttributeXml], [GroupQuantity], [ParticipateInDiscount], [SalePrice], [Weight], [StartTime], [ClosingTime], [QuantityLimit], [OriginalPrice],
            [Stock], [UpSelling], [Deleted], [VistiCounts], [ReviewCounts], [DisplaySequence])
        VALUES (IFNULL(ProductType, 0), IFNULL(AuctionType, 0), CategoryId, IFNULL(AddedDate, UTC_TIMESTAMP()), BrandId, SKU, vSupplier, ProductName, ShortDescription, Unit, Points,
            Description, Title, Meta_Description, Meta_Keywords, ThumbnailsUrl, InFocusImageUrl, IFNULL(Recommended, 0), IFNULL(Latest, 0), IFNULL(Hotsale, 0), IFNULL(SpecialOffer, 0), CostPrice,
            MarketPrice, AttributeXml, GroupQuantity, IFNULL(ParticipateInDiscount, 1), IFNULL(SalePrice, 0), Weight, StartTime, ClosingTime, QuantityLimit, OriginalPrice,
            IFNULL(Stock, 0), IFNULL(Upselling, 0), 0, 0, 0, 0);
        SET ProductId = LAST_INSERT_ID();
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_Product_Update(OUT Status INT, IN ProductId INT, IN BrandId INT, IN SKU NVARCHAR(255), IN SupplierId INT, IN SupplierName NVARCHAR(255), IN ProductName NVARCHAR(255), IN ShortDescription LONGTEXT, IN Unit NVARCHAR(255), IN Points INT, IN Description LONGTEXT, IN Title NVARCHAR(255), IN Meta_Description LONGTEXT, IN Meta_Keywords LONGTEXT, IN ThumbnailsUrl NVARCHAR(255), IN InFocusImageUrl NVARCHAR(255), IN Recommended TINYINT(1), IN Latest TINYINT(1), IN Hotsale TINYINT(1), IN SpecialOffer TINYINT(1), IN CostPrice DECIMAL(18,2), IN MarketPrice DECIMAL(18,2), IN AttributeXml LONGTEXT, IN GroupQuantity INT, IN ParticipateInDiscount TINYINT(1), IN SalePrice DECIMAL(18,2), IN Weight INT, IN StartTime DATETIME, IN ClosingTime DATETIME, IN QuantityLimit INT, IN OriginalPrice DECIMAL(18,2), IN Stock INT, IN Upselling TINYINT(1))
BEGIN
    DECLARE vSupplier INT DEFAULT NULL;
    SET Status = 99;
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId) THEN
        SET Status = 99;
    ELSEIF SKU IS NOT NULL AND SKU <> '' AND EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[SKU] = SKU AND p.[Deleted] = 0 AND p.[ProductId] <> ProductId) THEN
        SET Status = 1;
    ELSE
    SET vSupplier = SupplierId;
    IF vSupplier IS NULL AND SupplierName IS NOT NULL AND SupplierName <> '' THEN
        SET vSupplier = (SELECT s.[SupplierId] FROM [Lanvoza_Suppliers] s WHERE s.[Name] = SupplierName LIMIT 1);
        IF vSupplier IS NULL THEN
            INSERT INTO [Lanvoza_Suppliers] ([Name]) VALUES (SupplierName);
            SET vSupplier = LAST_INSERT_ID();
        END IF;
    END IF;
        UPDATE [Lanvoza_Products] p SET p.[BrandId] = BrandId, p.[SKU] = SKU, p.[SupplierId] = vSupplier, p.[ProductName] = ProductName, p.[ShortDescription] = ShortDescription,
            p.[Unit] = Unit, p.[Points] = Points, p.[Description] = Description, p.[Title] = Title, p.[Meta_Description] = Meta_Description, p.[Meta_Keywords] = Meta_Keywords,
            p.[ThumbnailsUrl] = ThumbnailsUrl, p.[InFocusImageUrl] = InFocusImageUrl, p.[Recommended] = IFNULL(Recommended, 0), p.[Latest] = IFNULL(Latest, 0),
            p.[Hotsale] = IFNULL(Hotsale, 0), p.[SpecialOffer] = IFNULL(SpecialOffer, 0), p.[CostPrice] = CostPrice, p.[MarketPrice] = MarketPrice, p.[AttributeXml] = AttributeXml,
            p.[GroupQuantity] = GroupQuantity, p.[ParticipateInDiscount] = IFNULL(ParticipateInDiscount, 1), p.[SalePrice] = IFNULL(SalePrice, 0), p.[Weight] = Weight,
            p.[StartTime] = StartTime, p.[ClosingTime] = ClosingTime, p.[QuantityLimit] = QuantityLimit, p.[OriginalPrice] = OriginalPrice,
            p.[Stock] = IFNULL(Stock, p.[Stock]), p.[UpSelling] = IFNULL(Upselling, 0)
        WHERE p.[ProductId] = ProductId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_Product_Delete(OUT Status INT, IN ProductId INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId) THEN
        SET Status = 99;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_OrderItems] i WHERE i.[ProductId] = ProductId) THEN
        UPDATE [Lanvoza_Products] p SET p.[Deleted] = 1, p.[UpSelling] = 0 WHERE p.[ProductId] = ProductId;
        SET Status = 0;
    ELSE
        DELETE FROM [Lanvoza_ProductAttributes] WHERE [Lanvoza_ProductAttributes].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductOptions] WHERE [Lanvoza_ProductOptions].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductImages] WHERE [Lanvoza_ProductImages].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductExtendCategories] WHERE [Lanvoza_ProductExtendCategories].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_RelatedProducts] WHERE [Lanvoza_RelatedProducts].[ProductId] = ProductId OR [Lanvoza_RelatedProducts].[RelatedProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductTempletPrices] WHERE [Lanvoza_ProductTempletPrices].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductMemberPrices] WHERE [Lanvoza_ProductMemberPrices].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductAgentPrices] WHERE [Lanvoza_ProductAgentPrices].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductOptionTempletPrices] WHERE [Lanvoza_ProductOptionTempletPrices].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductOptionMemberPrices] WHERE [Lanvoza_ProductOptionMemberPrices].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ProductOptionAgentPrices] WHERE [Lanvoza_ProductOptionAgentPrices].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_Favorite] WHERE [Lanvoza_Favorite].[ProductId] = ProductId;
        DELETE FROM [Lanvoza_ShoppingCarts] WHERE [Lanvoza_ShoppingCarts].[LineItemId] = ProductId;
        DELETE FROM [Lanvoza_Products] WHERE [Lanvoza_Products].[ProductId] = ProductId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_ProductTempletAndCategory_Update(IN ProductId INT, IN CategoryId INT)
BEGIN
    UPDATE [Lanvoza_Products] p SET p.[CategoryId] = CategoryId, p.[TypeId] = (SELECT c.[TypeId] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId)
    WHERE p.[ProductId] = ProductId;
END
GO
CREATE PROCEDURE spb_ProductAttributeAndOptions_Clear(IN ProductId INT)
BEGIN
    DELETE FROM [Lanvoza_ProductAttributes] WHERE [Lanvoza_ProductAttributes].[ProductId] = ProductId;
    DELETE FROM [Lanvoza_ProductOptions] WHERE [Lanvoza_ProductOptions].[ProductId] = ProductId;
    DELETE FROM [Lanvoza_RelatedProducts] WHERE [Lanvoza_RelatedProducts].[ProductId] = ProductId;
    DELETE FROM [Lanvoza_ProductExtendCategories] WHERE [Lanvoza_ProductExtendCategories].[ProductId] = ProductId;
END
GO
CREATE PROCEDURE sp_Product_Get(IN ProductId INT, IN IncludeExtra TINYINT(1))
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    SELECT p.* FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId;
    IF IncludeExtra IS NULL OR IncludeExtra = 1 THEN
    SELECT pa.[ProductId], pa.[AttributeId], pa.[ValueStr], a.[Name] AS [AttributeDisplayName] FROM [Lanvoza_ProductAttributes] pa LEFT JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId] WHERE pa.[ProductId] = ProductId;
    SELECT i.[ProductImageId], i.[ProductId], i.[ImageTypeId], i.[Description], i.[ImageUrl] FROM [Lanvoza_ProductImages] i WHERE i.[ProductId] = ProductId ORDER BY i.[ProductImageId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[Description], po.[ParticipateInDiscount], po.[IsDefault],
        oi.[ItemValue], o.[Name] AS [LookupListDisplayName], oi.[Weight], oi.[Stock], oi.[ImageUrl], oi.[MarketPrice], oi.[CostPrice],
        NULL AS [TemplatePrice], NULL AS [RankPrice], NULL AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
    SELECT r.[ProductId], r.[RelatedProductId], r.[RelatedTypeId] FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId;
    SELECT g.[GiftId], g.[Name], g.[ThumbnailsUrl], g.[SalePrice], pg.[GiftPrice], s.[ActivityId], s.[Name] AS [ActivityName] FROM [Lanvoza_PromoteSales_Products] sp
        INNER JOIN [Lanvoza_PromoteSales] s ON s.[ActivityId] = sp.[ActivityId] INNER JOIN [Lanvoza_PromoteSales_Gifts] pg ON pg.[ActivityId] = s.[ActivityId]
        INNER JOIN [Lanvoza_Gifts] g ON g.[GiftId] = pg.[GiftId] WHERE sp.[ProductId] = ProductId AND g.[Deleted] = 0 AND g.[Enabled] = 1;
    END IF;
END
GO
CREATE PROCEDURE sp_ProductDetails_Get(IN ProductId INT, IN UserId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    SELECT p.*,
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId;
    SELECT pa.[ProductId], pa.[AttributeId], pa.[ValueStr], a.[Name] AS [AttributeDisplayName] FROM [Lanvoza_ProductAttributes] pa LEFT JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId] WHERE pa.[ProductId] = ProductId;
    SELECT i.[ProductImageId], i.[ProductId], i.[ImageTypeId], i.[Description], i.[ImageUrl] FROM [Lanvoza_ProductImages] i WHERE i.[ProductId] = ProductId ORDER BY i.[ProductImageId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[Description], po.[ParticipateInDiscount], po.[IsDefault],
        oi.[ItemValue], o.[Name] AS [LookupListDisplayName], oi.[Weight], oi.[Stock], oi.[ImageUrl], oi.[MarketPrice], oi.[CostPrice],
        (SELECT t.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] t WHERE t.[TempletId] = @TempletId AND t.[ProductId] = po.[ProductId] AND t.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TemplatePrice], (SELECT r.[SalePrice] FROM [Lanvoza_ProductOptionMemberPrices] r WHERE r.[RankId] = @AgentRank AND r.[ProductId] = po.[ProductId] AND r.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [RankPrice], IFNULL(po.[SalePrice], oi.[SalePrice]) * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
    SELECT r.[ProductId], r.[RelatedProductId], r.[RelatedTypeId] FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId;
    SELECT g.[GiftId], g.[Name], g.[ThumbnailsUrl], g.[SalePrice], pg.[GiftPrice], s.[ActivityId], s.[Name] AS [ActivityName] FROM [Lanvoza_PromoteSales_Products] sp
        INNER JOIN [Lanvoza_PromoteSales] s ON s.[ActivityId] = sp.[ActivityId] INNER JOIN [Lanvoza_PromoteSales_Gifts] pg ON pg.[ActivityId] = s.[ActivityId]
        INNER JOIN [Lanvoza_Gifts] g ON g.[GiftId] = pg.[GiftId] WHERE sp.[ProductId] = ProductId AND g.[Deleted] = 0 AND g.[Enabled] = 1;
END
GO
CREATE PROCEDURE sp_ProductDetails_GetByAgent(IN ProductId INT, IN UserId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    SELECT p.*,
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId;
    SELECT pa.[ProductId], pa.[AttributeId], pa.[ValueStr], a.[Name] AS [AttributeDisplayName] FROM [Lanvoza_ProductAttributes] pa LEFT JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId] WHERE pa.[ProductId] = ProductId;
    SELECT i.[ProductImageId], i.[ProductId], i.[ImageTypeId], i.[Description], i.[ImageUrl] FROM [Lanvoza_ProductImages] i WHERE i.[ProductId] = ProductId ORDER BY i.[ProductImageId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[Description], po.[ParticipateInDiscount], po.[IsDefault],
        oi.[ItemValue], o.[Name] AS [LookupListDisplayName], oi.[Weight], oi.[Stock], oi.[ImageUrl], oi.[MarketPrice], oi.[CostPrice],
        (SELECT t.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] t WHERE t.[TempletId] = @TempletId AND t.[ProductId] = po.[ProductId] AND t.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TemplatePrice], (SELECT r.[SalePrice] FROM [Lanvoza_ProductOptionAgentPrices] r WHERE r.[RankId] = @AgentRank AND r.[ProductId] = po.[ProductId] AND r.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [RankPrice], IFNULL(po.[SalePrice], oi.[SalePrice]) * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
    SELECT r.[ProductId], r.[RelatedProductId], r.[RelatedTypeId] FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId;
    SELECT g.[GiftId], g.[Name], g.[ThumbnailsUrl], g.[SalePrice], pg.[GiftPrice], s.[ActivityId], s.[Name] AS [ActivityName] FROM [Lanvoza_PromoteSales_Products] sp
        INNER JOIN [Lanvoza_PromoteSales] s ON s.[ActivityId] = sp.[ActivityId] INNER JOIN [Lanvoza_PromoteSales_Gifts] pg ON pg.[ActivityId] = s.[ActivityId]
        INNER JOIN [Lanvoza_Gifts] g ON g.[GiftId] = pg.[GiftId] WHERE sp.[ProductId] = ProductId AND g.[Deleted] = 0 AND g.[Enabled] = 1;
END
GO
CREATE PROCEDURE spb_ProductOptions_Get(IN ProductId INT, IN UserId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, IF(UserId IS NULL, 0, 1), NULL);
    SELECT DISTINCT o.[CLListId], o.[Name], o.[CategoryId] FROM [Lanvoza_Options] o INNER JOIN [Lanvoza_ProductOptions] po ON po.[CLListId] = o.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY o.[CLListId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[Description], po.[ParticipateInDiscount], po.[IsDefault],
        oi.[ItemValue], o.[Name] AS [LookupListDisplayName], oi.[Weight], oi.[Stock], oi.[ImageUrl], oi.[MarketPrice], oi.[CostPrice],
        (SELECT t.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] t WHERE t.[TempletId] = @TempletId AND t.[ProductId] = po.[ProductId] AND t.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TemplatePrice], (SELECT r.[SalePrice] FROM [Lanvoza_ProductOptionMemberPrices] r WHERE r.[RankId] = @AgentRank AND r.[ProductId] = po.[ProductId] AND r.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [RankPrice], IFNULL(po.[SalePrice], oi.[SalePrice]) * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
END
GO
CREATE PROCEDURE spb_ProductExpandCategory_Add(IN ProductId INT, IN CategoryId INT)
BEGIN
    INSERT INTO [Lanvoza_ProductExtendCategories] ([ProductId], [CategoryId]) VALUES (ProductId, CategoryId);
END
GO
CREATE PROCEDURE spb_ProductAttribute_Add(IN ProductId INT, IN AttributeId INT, IN ValueStr LONGTEXT)
BEGIN
    INSERT INTO [Lanvoza_ProductAttributes] ([ProductId], [AttributeId], [ValueStr]) VALUES (ProductId, AttributeId, ValueStr);
END
GO
CREATE PROCEDURE sp_ProductLookupItem_Add(IN ProductId INT, IN CLListId INT, IN CLLItemId INT, IN SalePrice DECIMAL(18,2), IN ParticipateInDiscount TINYINT(1), IN Description LONGTEXT)
BEGIN
    INSERT INTO [Lanvoza_ProductOptions] ([ProductId], [CLListId], [CLLItemId], [SalePrice], [ParticipateInDiscount], [Description], [IsDefault])
    VALUES (ProductId, CLListId, IFNULL(CLLItemId, 0), SalePrice, IFNULL(ParticipateInDiscount, 0), Description,
        IF(EXISTS (SELECT 1 FROM [Lanvoza_ProductOptions] po WHERE po.[ProductId] = ProductId AND po.[CLListId] = CLListId), 0, 1));
END
GO
CREATE PROCEDURE spb_RelatedProduct_Add(IN ProductId INT, IN RelatedTypeId INT, IN RelatedProductId INT)
BEGIN
    INSERT INTO [Lanvoza_RelatedProducts] ([ProductId], [RelatedProductId], [RelatedTypeId]) VALUES (ProductId, RelatedProductId, RelatedTypeId);
END
GO
CREATE PROCEDURE spb_Product_SaleSelect(IN ProductId INT, IN SelectName NVARCHAR(64))
BEGIN
    IF LOWER(SelectName) = 'recommended' THEN
        UPDATE [Lanvoza_Products] p SET p.[Recommended] = 1 - IFNULL(p.[Recommended], 0) WHERE p.[ProductId] = ProductId;
    ELSEIF LOWER(SelectName) = 'latest' THEN
        UPDATE [Lanvoza_Products] p SET p.[Latest] = 1 - IFNULL(p.[Latest], 0) WHERE p.[ProductId] = ProductId;
    ELSEIF LOWER(SelectName) = 'hotsale' THEN
        UPDATE [Lanvoza_Products] p SET p.[Hotsale] = 1 - IFNULL(p.[Hotsale], 0) WHERE p.[ProductId] = ProductId;
    ELSEIF LOWER(SelectName) = 'specialoffer' THEN
        UPDATE [Lanvoza_Products] p SET p.[SpecialOffer] = 1 - IFNULL(p.[SpecialOffer], 0) WHERE p.[ProductId] = ProductId;
    ELSEIF LOWER(SelectName) = 'upselling' THEN
        UPDATE [Lanvoza_Products] p SET p.[UpSelling] = 1 - IFNULL(p.[UpSelling], 0) WHERE p.[ProductId] = ProductId;
    END IF;
END
GO
CREATE PROCEDURE spb_ProductStock_Update(IN ProductId INT, IN Stock INT)
BEGIN
    UPDATE [Lanvoza_Products] p SET p.[Stock] = IFNULL(Stock, (SELECT SUM(oi.[Stock]) FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId] WHERE po.[ProductId] = ProductId))
    WHERE p.[ProductId] = ProductId;
END
GO
CREATE PROCEDURE spf_ReviewsAndReplys_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT Total INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.[ReviewId], x.[IsTopReview], x.[ProductId], x.[RatingValue], x.[ReviewDate], x.[ReviewLastDate], x.[ReviewText], x.[ReviewTitle], x.[ReviewType],
        x.[UserId], x.[UserEmail], IFNULL(x.[UserName], (SELECT u.[UserName] FROM [vw_Users_FullUser] u WHERE u.[hi_UserId] = x.[UserId])) AS [UserName]
    FROM [Lanvoza_ProductReviews] x INNER JOIN lzn_Rows t ON t.[ReviewId] = x.[ReviewId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT r.*, (SELECT u.[UserName] FROM [vw_Users_FullUser] u WHERE u.[hi_UserId] = r.[UserId]) AS [UserName]
    FROM [Lanvoza_ProductReviewReplys] r INNER JOIN lzn_Rows t ON t.[ReviewId] = r.[ReviewId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd AND r.[ReplyType] = 1 ORDER BY r.[ReplyDate];
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SET Total = vTotal;
END
GO
CREATE PROCEDURE sp_ProductReviews_Get(IN PageIndex INT, IN PageSize INT, IN ProductId INT, IN IsCount TINYINT(1))
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    DECLARE vTotal INT DEFAULT 0;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SELECT r.*, (SELECT u.[UserName] FROM [vw_Users_FullUser] u WHERE u.[hi_UserId] = r.[UserId]) AS [UserName]
    FROM [Lanvoza_ProductReviews] r WHERE r.[ProductId] = ProductId ORDER BY r.[IsTopReview] DESC, r.[ReviewDate] DESC LIMIT vStart, vSize;
    SELECT COUNT(*) INTO vTotal FROM [Lanvoza_ProductReviews] r WHERE r.[ProductId] = ProductId;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_ConsultationsAndReplys_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT Total INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.* FROM [Lanvoza_ProductConsultations] x INNER JOIN lzn_Rows t ON t.[ConsultationId] = x.[ConsultationId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT x.[ConsultationId], x.[ReplyText], x.[ReplyDate], x.[ReplyUserId] FROM [Lanvoza_ProductConsultations] x INNER JOIN lzn_Rows t ON t.[ConsultationId] = x.[ConsultationId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd AND x.[ReplyText] IS NOT NULL ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SET Total = vTotal;
END
GO
CREATE PROCEDURE sp_Hotkeywords_Log(IN Keywords NVARCHAR(255), IN SearchTime DATETIME)
BEGIN
    IF Keywords IS NOT NULL AND Keywords <> '' THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Hotkeywords] h WHERE h.[Keywords] = Keywords) THEN
            UPDATE [Lanvoza_Hotkeywords] h SET h.[Frequency] = h.[Frequency] + 1, h.[SearchTime] = SearchTime WHERE h.[Keywords] = Keywords;
        ELSE
            INSERT INTO [Lanvoza_Hotkeywords] ([Keywords], [Frequency], [SearchTime]) VALUES (Keywords, 1, SearchTime);
        END IF;
    END IF;
END
GO
CREATE PROCEDURE spf_Favorites_GetByAgent(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN UserId INT, IN SqlPopulate LONGTEXT, OUT TotalFavorites INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT f.[FavoriteId], f.[UserId], IFNULL(f.[Tags], '') AS [Tags], f.[Remark], p.[ProductId], p.[ProductName], p.[ShortDescription], p.[ThumbnailsUrl],
        p.[MarketPrice], p.[SalePrice], p.[Stock], p.[ClosingTime], p.[ParticipateInDiscount], p.[AuctionType],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_Favorite] f INNER JOIN lzn_Rows t ON t.[FavoriteId] = f.[FavoriteId] INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = f.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
    SET TotalFavorites = vTotal;
END
GO
CREATE PROCEDURE spf_Favorites_GetByMember(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN UserId INT, IN SqlPopulate LONGTEXT, OUT TotalFavorites INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT f.[FavoriteId], f.[UserId], IFNULL(f.[Tags], '') AS [Tags], f.[Remark], p.[ProductId], p.[ProductName], p.[ShortDescription], p.[ThumbnailsUrl],
        p.[MarketPrice], p.[SalePrice], p.[Stock], p.[ClosingTime], p.[ParticipateInDiscount], p.[AuctionType],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_Favorite] f INNER JOIN lzn_Rows t ON t.[FavoriteId] = f.[FavoriteId] INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = f.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
    SET TotalFavorites = vTotal;
END
GO
CREATE PROCEDURE sp_ShippingAddress_CreateUpdateDelete(IN Action INT, OUT Status INT, IN ShippingId INT, IN RegionId INT, IN UserId INT, IN ShipTo NVARCHAR(255),
    IN Address LONGTEXT, IN Zipcode NVARCHAR(64), IN EmailAddress NVARCHAR(255), IN TelPhone NVARCHAR(64), IN CellPhone NVARCHAR(64))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_UserShippingAddresses] ([RegionId], [UserId], [ShipTo], [Address], [Zipcode], [EmailAddress], [TelPhone], [CellPhone])
        VALUES (RegionId, UserId, ShipTo, Address, Zipcode, EmailAddress, TelPhone, CellPhone);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_UserShippingAddresses] a SET a.[RegionId] = RegionId, a.[ShipTo] = ShipTo, a.[Address] = Address, a.[Zipcode] = Zipcode,
            a.[EmailAddress] = EmailAddress, a.[TelPhone] = TelPhone, a.[CellPhone] = CellPhone
        WHERE a.[ShippingId] = ShippingId AND a.[UserId] = UserId;
        SET Status = 0;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_UserShippingAddresses] WHERE [Lanvoza_UserShippingAddresses].[ShippingId] = ShippingId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_PaymentMode_CreateUpdateDelete(IN Action INT, OUT Status INT, INOUT ModeId INT, IN MerchantCode NVARCHAR(255), IN EmailAddress NVARCHAR(255),
    IN SecretKey NVARCHAR(255), IN SecondKey NVARCHAR(255), IN Password NVARCHAR(255), IN Partner NVARCHAR(255), IN Name NVARCHAR(255), IN Description LONGTEXT,
    IN Gateway NVARCHAR(255), IN DisplaySequence INT, IN Charge DECIMAL(18,2), IN IsPercent TINYINT(1))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PaymentModes] m WHERE LOWER(m.[Name]) = LOWER(Name)) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_PaymentModes] ([MerchantCode], [EmailAddress], [SecretKey], [SecondKey], [Password], [Partner], [Name], [Description], [Gateway],
                [DisplaySequence], [Charge], [IsPercent])
            VALUES (MerchantCode, EmailAddress, SecretKey, SecondKey, Password, Partner, Name, Description, Gateway,
                IFNULL(DisplaySequence, (SELECT IFNULL(MAX(m.[DisplaySequence]), 0) + 1 FROM [Lanvoza_PaymentModes] m)), IFNULL(Charge, 0), IFNULL(IsPercent, 0));
            SET ModeId = LAST_INSERT_ID();
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PaymentModes] m WHERE LOWER(m.[Name]) = LOWER(Name) AND m.[ModeId] <> ModeId) THEN
            SET Status = 1;
        ELSE
            UPDATE [Lanvoza_PaymentModes] m SET m.[MerchantCode] = MerchantCode, m.[EmailAddress] = EmailAddress, m.[SecretKey] = SecretKey, m.[SecondKey] = SecondKey,
                m.[Password] = Password, m.[Partner] = Partner, m.[Name] = Name, m.[Description] = Description, m.[Gateway] = Gateway,
                m.[DisplaySequence] = IFNULL(DisplaySequence, m.[DisplaySequence]), m.[Charge] = IFNULL(Charge, 0), m.[IsPercent] = IFNULL(IsPercent, 0)
            WHERE m.[ModeId] = ModeId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_PaymentCurrencys] WHERE [Lanvoza_PaymentCurrencys].[ModeId] = ModeId;
        DELETE FROM [Lanvoza_PaymentModes] WHERE [Lanvoza_PaymentModes].[ModeId] = ModeId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_UserOrders_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalUserOrders INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.*, IFNULL((SELECT s.[StatusCode] FROM [Lanvoza_OrderStatusChanges] s WHERE s.[OrderId] = x.[OrderId] ORDER BY s.[JournalNumber] DESC LIMIT 1), x.[StatusCode]) AS [OrderStatus]
    FROM [Lanvoza_Orders] x INNER JOIN lzn_Rows t ON t.[OrderId] = x.[OrderId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY x.[OrderDate] DESC;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SET TotalUserOrders = vTotal;
END
GO
CREATE PROCEDURE spf_Order_UserOption(IN OrderId NVARCHAR(255), IN StatusCode NVARCHAR(255), IN StatusMessage LONGTEXT, IN ActionCode NVARCHAR(255), IN UserId INT,
    IN Username NVARCHAR(255), IN ChangeDate DATETIME(3), OUT Status INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId) THEN
        SET Status = 99;
    ELSE
    INSERT INTO [Lanvoza_OrderStatusChanges] ([OrderId], [StatusCode], [StatusDate], [StatusMessage]) VALUES (OrderId, StatusCode, IFNULL(ChangeDate, UTC_TIMESTAMP()), StatusMessage);
    INSERT INTO [Lanvoza_OrderActionHistorys] ([OrderId], [ActionCode], [ActionDate], [UserId], [Username]) VALUES (OrderId, ActionCode, IFNULL(ChangeDate, UTC_TIMESTAMP()), UserId, Username);
    UPDATE [Lanvoza_Orders] o SET o.[StatusCode] = StatusCode WHERE o.[OrderId] = OrderId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_Order_UserPay(IN OrderId NVARCHAR(255), IN StatusCode NVARCHAR(255), IN StatusMessage LONGTEXT, IN UserId INT, IN Username NVARCHAR(255),
    IN ActionCode NVARCHAR(255), IN ChangeDate DATETIME(3), IN Expenses DECIMAL(18,2), IN Balance DECIMAL(18,2), IN VerifyCode NVARCHAR(255), OUT Status INT)
BEGIN
    DECLARE vBalance DECIMAL(18,2) DEFAULT NULL;
    SET vBalance = (SELECT p.[Balance] FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = UserId);
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId) OR vBalance IS NULL THEN
        SET Status = 99;
    ELSEIF vBalance - IFNULL(Expenses, 0) < 0 THEN
        SET Status = 1;
    ELSE
        UPDATE [Lanvoza_UserProfile] p SET p.[Balance] = vBalance - IFNULL(Expenses, 0) WHERE p.[UserId] = UserId;
        INSERT INTO [Lanvoza_BalanceDetails] ([UserId], [TradeDate], [TradeType], [Income], [Expenses], [Balance], [Payer], [Payee], [Remark], [VerifyCode])
        VALUES (UserId, IFNULL(ChangeDate, UTC_TIMESTAMP()), 6, 0, Expenses, vBalance - IFNULL(Expenses, 0), UserId, NULL, CONCAT('Order ', OrderId), VerifyCode);
        UPDATE [Lanvoza_Orders] o SET o.[PaymentStatus] = 1 WHERE o.[OrderId] = OrderId;
    INSERT INTO [Lanvoza_OrderStatusChanges] ([OrderId], [StatusCode], [StatusDate], [StatusMessage]) VALUES (OrderId, StatusCode, IFNULL(ChangeDate, UTC_TIMESTAMP()), StatusMessage);
    INSERT INTO [Lanvoza_OrderActionHistorys] ([OrderId], [ActionCode], [ActionDate], [UserId], [Username]) VALUES (OrderId, ActionCode, IFNULL(ChangeDate, UTC_TIMESTAMP()), UserId, Username);
    UPDATE [Lanvoza_Orders] o SET o.[StatusCode] = StatusCode WHERE o.[OrderId] = OrderId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_AgentBalaneToMember(IN AgentId INT, IN AgentExpenses DECIMAL(18,2), IN AgentBalance DECIMAL(18,2), IN AgentVerifyCode NVARCHAR(255),
    IN MemberId INT, IN MemberIncome DECIMAL(18,2), IN MemberBalance DECIMAL(18,2), IN MemberVerifyCode NVARCHAR(255), IN ChangeDate DATETIME, IN Remark LONGTEXT, OUT Status INT)
BEGIN
    DECLARE vAgent DECIMAL(18,2) DEFAULT NULL;
    DECLARE vMember DECIMAL(18,2) DEFAULT NULL;
    SET vAgent = (SELECT p.[Balance] FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = AgentId);
    SET vMember = (SELECT p.[Balance] FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = MemberId);
    IF vAgent IS NULL OR vMember IS NULL OR IFNULL(AgentExpenses, 0) <= 0 THEN
        SET Status = 99;
    ELSEIF vAgent - AgentExpenses < 0 THEN
        SET Status = 1;
    ELSE
        UPDATE [Lanvoza_UserProfile] p SET p.[Balance] = vAgent - AgentExpenses WHERE p.[UserId] = AgentId;
        UPDATE [Lanvoza_UserProfile] p SET p.[Balance] = vMember + IFNULL(MemberIncome, 0) WHERE p.[UserId] = MemberId;
        INSERT INTO [Lanvoza_BalanceDetails] ([UserId], [TradeDate], [TradeType], [Income], [Expenses], [Balance], [Payer], [Payee], [Remark], [VerifyCode])
        VALUES (AgentId, IFNULL(ChangeDate, UTC_TIMESTAMP()), 4, 0, AgentExpenses, vAgent - AgentExpenses, AgentId, MemberId, Remark, AgentVerifyCode);
        INSERT INTO [Lanvoza_BalanceDetails] ([UserId], [TradeDate], [TradeType], [Income], [Expenses], [Balance], [Payer], [Payee], [Remark], [VerifyCode])
        VALUES (MemberId, IFNULL(ChangeDate, UTC_TIMESTAMP()), 3, MemberIncome, 0, vMember + IFNULL(MemberIncome, 0), AgentId, MemberId, Remark, MemberVerifyCode);
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_UserPoints_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, IN UserId INT, OUT Total INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT x.* FROM [Lanvoza_PointDetails] x INNER JOIN lzn_Rows t ON t.[JournalNumber] = x.[JournalNumber]
    WHERE x.[UserId] = UserId AND t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SET Total = vTotal;
END
GO
CREATE PROCEDURE spf_UserReviewsAndReplys_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN UserId INT, IN sqlPopulate LONGTEXT, OUT Total INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    DELETE FROM lzn_Rows WHERE lzn_Rows.lzn_Index <= vStart OR lzn_Rows.lzn_Index > vEnd;
    SELECT p.[ProductId], p.[ProductName], p.[ThumbnailsUrl], p.[SalePrice], p.[MarketPrice]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId] ORDER BY t.lzn_Index;
    SELECT r.* FROM [Lanvoza_ProductReviews] r INNER JOIN lzn_Rows t ON t.[ProductId] = r.[ProductId] WHERE r.[UserId] = UserId ORDER BY r.[ReviewDate] DESC;
    SELECT rr.* FROM [Lanvoza_ProductReviewReplys] rr INNER JOIN [Lanvoza_ProductReviews] r ON r.[ReviewId] = rr.[ReviewId] INNER JOIN lzn_Rows t ON t.[ProductId] = r.[ProductId]
    WHERE r.[UserId] = UserId ORDER BY rr.[ReplyDate];
    SET Total = vTotal;
END
GO
CREATE PROCEDURE spf_MyGroupPurchaseProductLists_Get(IN UserId INT, IN GroupPurchaseStatus INT)
BEGIN
    SELECT u.[UserName], g.[UserId], g.[TradeTime], g.[Quantity], g.[Price], IFNULL(g.[ProductName], p.[ProductName]) AS [ProductName], g.[ProductId],
        IFNULL(g.[ThumbnailsUrl], p.[ThumbnailsUrl]) AS [ThumbnailsUrl], g.[GroupPurchaseStatus],
        IFNULL(p.[ClosingTime], (SELECT MAX(b.[EndDate]) FROM [Lanvoza_GroupBuy] b WHERE b.[ProductId] = g.[ProductId])) AS [ClosingTime]
    FROM [Lanvoza_GroupPurchaseRecords] g LEFT JOIN [Lanvoza_Products] p ON p.[ProductId] = g.[ProductId] LEFT JOIN [vw_Users_FullUser] u ON u.[hi_UserId] = g.[UserId]
    WHERE g.[UserId] = UserId AND (IFNULL(GroupPurchaseStatus, 0) = 0 OR g.[GroupPurchaseStatus] = GroupPurchaseStatus) ORDER BY g.[TradeTime] DESC;
END
GO
CREATE PROCEDURE spf_GroupPurchaseRecords_Get(IN ProductId INT)
BEGIN
    SELECT u.[UserName], g.[UserId], g.[TradeTime], g.[Quantity], g.[Price], IFNULL(g.[ProductName], p.[ProductName]) AS [ProductName], g.[ProductId],
        IFNULL(g.[ThumbnailsUrl], p.[ThumbnailsUrl]) AS [ThumbnailsUrl], g.[GroupPurchaseStatus],
        IFNULL(p.[ClosingTime], (SELECT MAX(b.[EndDate]) FROM [Lanvoza_GroupBuy] b WHERE b.[ProductId] = g.[ProductId])) AS [ClosingTime]
    FROM [Lanvoza_GroupPurchaseRecords] g LEFT JOIN [Lanvoza_Products] p ON p.[ProductId] = g.[ProductId] LEFT JOIN [vw_Users_FullUser] u ON u.[hi_UserId] = g.[UserId]
    WHERE g.[ProductId] = ProductId ORDER BY g.[TradeTime] DESC;
END
GO
CREATE PROCEDURE spf_GroupPurchaseProducts_Destined(IN UserId INT, IN ProductId INT, IN ProductName NVARCHAR(255), IN ThumbnailsUrl NVARCHAR(255), IN Quantity INT,
    IN Price DECIMAL(18,2), IN GroupPurchaseStatus INT, IN GroupTime DATETIME, IN Remark LONGTEXT, IN VerifyCode NVARCHAR(255), OUT Status INT)
BEGIN
    DECLARE vBalance DECIMAL(18,2) DEFAULT NULL;
    DECLARE vAmount DECIMAL(18,2);
    SET vAmount = IFNULL(Price, 0);
    SET vBalance = (SELECT p.[Balance] - p.[RequestBalance] FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = UserId);
    IF vBalance IS NULL OR IFNULL(Quantity, 0) <= 0 OR NOT EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0) THEN
        SET Status = 99;
    ELSEIF vBalance < vAmount THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_GroupPurchaseRecords] ([UserId], [ProductId], [ProductName], [ThumbnailsUrl], [Quantity], [Price], [GroupPurchaseStatus], [TradeTime], [Remark], [VerifyCode])
        VALUES (UserId, ProductId, ProductName, ThumbnailsUrl, Quantity, Price, IFNULL(GroupPurchaseStatus, 1), IFNULL(GroupTime, UTC_TIMESTAMP()), Remark, VerifyCode);
        INSERT INTO [Lanvoza_BalanceFreezeDetails] ([UserId], [FreezeType], [FreezeTime], [Amount], [Remark], [VerifyCode])
        VALUES (UserId, 2, IFNULL(GroupTime, UTC_TIMESTAMP()), vAmount, Remark, VerifyCode);
        UPDATE [Lanvoza_UserProfile] p SET p.[RequestBalance] = p.[RequestBalance] + vAmount WHERE p.[UserId] = UserId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_BalanceDetails_Create(OUT Status INT, IN UserId INT, IN TradeDate DATETIME, IN TradeType INT, IN Income DECIMAL(18,2), IN Balance DECIMAL(18,2),
    IN Remark LONGTEXT, IN VerifyCode NVARCHAR(255), IN InpourId BIGINT)
BEGIN
    DECLARE vBalance DECIMAL(18,2) DEFAULT NULL;
    SET vBalance = (SELECT p.[Balance] FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = UserId);
    IF vBalance IS NULL OR IFNULL(Income, 0) <= 0 THEN
        SET Status = 99;
    ELSEIF InpourId IS NOT NULL AND InpourId > 0 AND NOT EXISTS (SELECT 1 FROM [Lanvoza_InpourRequest] r WHERE r.[InpourId] = InpourId AND r.[UserId] = UserId) THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_BalanceDetails] ([UserId], [TradeDate], [TradeType], [Income], [Expenses], [Balance], [Payer], [Payee], [Remark], [VerifyCode])
        VALUES (UserId, IFNULL(TradeDate, UTC_TIMESTAMP()), TradeType, Income, 0, vBalance + Income, NULL, UserId, Remark, VerifyCode);
        UPDATE [Lanvoza_UserProfile] p SET p.[Balance] = vBalance + Income WHERE p.[UserId] = UserId;
        IF InpourId IS NOT NULL AND InpourId > 0 THEN
            DELETE FROM [Lanvoza_InpourRequest] WHERE [Lanvoza_InpourRequest].[InpourId] = InpourId;
        END IF;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_BalanceDraw_Request(IN RequestTime DATETIME, IN Amount DECIMAL(18,2), IN Applicant INT, IN RequestStatus INT, IN MerchantCode NVARCHAR(255),
    IN Remark LONGTEXT, IN VerifyCode NVARCHAR(255), OUT Status INT)
BEGIN
    DECLARE vUseable DECIMAL(18,2) DEFAULT NULL;
    SET vUseable = (SELECT p.[Balance] - p.[RequestBalance] FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = Applicant);
    IF vUseable IS NULL OR IFNULL(Amount, 0) <= 0 THEN
        SET Status = 99;
    ELSEIF vUseable < Amount THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_BalanceDrawRequest] ([RequestTime], [Amount], [Applicant], [RequestStatus], [MerchantCode], [Remark], [VerifyCode])
        VALUES (IFNULL(RequestTime, UTC_TIMESTAMP()), Amount, Applicant, RequestStatus, MerchantCode, Remark, VerifyCode);
        INSERT INTO [Lanvoza_BalanceFreezeDetails] ([UserId], [FreezeType], [FreezeTime], [Amount], [Remark], [VerifyCode])
        VALUES (Applicant, 1, IFNULL(RequestTime, UTC_TIMESTAMP()), Amount, Remark, VerifyCode);
        UPDATE [Lanvoza_UserProfile] p SET p.[RequestBalance] = p.[RequestBalance] + Amount WHERE p.[UserId] = Applicant;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_InpourRequest_Create(OUT Status INT, OUT InpourId BIGINT, IN TradeDate DATETIME, IN InpourBlance DECIMAL(18,2), IN UserId INT,
    IN PaymentGateway NVARCHAR(255), IN VerifyCode NVARCHAR(255))
BEGIN
    SET InpourId = 0;
    IF IFNULL(InpourBlance, 0) <= 0 OR NOT EXISTS (SELECT 1 FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = UserId) THEN
        SET Status = 99;
    ELSE
        INSERT INTO [Lanvoza_InpourRequest] ([TradeDate], [InpourBlance], [UserId], [PaymentGateway], [VerifyCode])
        VALUES (IFNULL(TradeDate, UTC_TIMESTAMP()), InpourBlance, UserId, PaymentGateway, VerifyCode);
        SET InpourId = LAST_INSERT_ID();
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spf_InpourRequest_Delete(OUT Status INT, IN InpourId BIGINT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_InpourRequest] r WHERE r.[InpourId] = InpourId) THEN
        SET Status = 99;
    ELSE
        DELETE FROM [Lanvoza_InpourRequest] WHERE [Lanvoza_InpourRequest].[InpourId] = InpourId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_OrderCartItem_Get(IN PageSize INT, IN PageIndex INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT i.[ItemId], i.[OrderId], i.[ProductId], i.[ItemDescription], i.[ThumbnailsUrl], i.[Quantity], i.[ItemAdjustedPrice], o.[OrderDate],
        r.[RecordId], r.[Numero], r.[Password], r.[DueTime]
    FROM [Lanvoza_OrderItems] i INNER JOIN lzn_Rows t ON t.[ItemId] = i.[ItemId] INNER JOIN [Lanvoza_Orders] o ON o.[OrderId] = i.[OrderId]
        LEFT JOIN [Lanvoza_TakeCardRecords] r ON r.[ItemId] = i.[ItemId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_ProductBrowseList_GetByAgent(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN UserId INT, IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(UserId, 2, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_ProductBrowseList_GetByMember(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN UserId INT, IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(UserId, 1, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_ProductBrowseList_GetByAnonymous(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_PanicBuyingProductLists_Get(IN PageIndex INT, IN PageSize INT, IN IsCount INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    CALL lzn_PopulateRows(REPLACE(SqlPopulate, 'FROM Lanvoza_Products p', 'FROM vw_lzn_SaleProducts p'));
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [vw_lzn_SaleProducts] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_GroupPurchaseProductLists_Get(IN PageIndex INT, IN PageSize INT, IN IsCount INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    CALL lzn_PopulateRows(REPLACE(SqlPopulate, 'FROM Lanvoza_Products p', 'FROM vw_lzn_SaleProducts p'));
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [vw_lzn_SaleProducts] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_PackageSalesProductLists_Get(IN PageIndex INT, IN PageSize INT, IN IsCount INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vStart INT;
    DECLARE vEnd INT;
    DECLARE vTotal INT DEFAULT 0;
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    CALL lzn_PopulateRows(SqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SET vEnd = vStart + IFNULL(PageSize, 10);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT pi.[ProductId], pi.[PackageProductId] AS [ItemProductId], pi.[Quantity], ip.[ProductName], ip.[SKU], ip.[SalePrice], ip.[MarketPrice], ip.[ThumbnailsUrl]
    FROM [Lanvoza_PackageItems] pi INNER JOIN lzn_Rows t ON t.[ProductId] = pi.[ProductId] INNER JOIN [Lanvoza_Products] ip ON ip.[ProductId] = pi.[PackageProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vEnd ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spf_ProductDetails_GetByAgent(IN ProductId INT, IN UserId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [vw_lzn_SaleProducts] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0;
    SELECT pa.[ProductId], pa.[AttributeId], pa.[ValueStr], a.[Name] AS [AttributeDisplayName] FROM [Lanvoza_ProductAttributes] pa
        INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId] WHERE pa.[ProductId] = ProductId ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT i.[ProductImageId], i.[ProductId], i.[ImageTypeId], i.[Description], i.[ImageUrl] FROM [Lanvoza_ProductImages] i WHERE i.[ProductId] = ProductId ORDER BY i.[ProductImageId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[Description], po.[ParticipateInDiscount], po.[IsDefault],
        oi.[ItemValue], o.[Name] AS [LookupListDisplayName], oi.[Weight], oi.[Stock], oi.[ImageUrl], oi.[MarketPrice], oi.[CostPrice],
        (SELECT t.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] t WHERE t.[TempletId] = @TempletId AND t.[ProductId] = po.[ProductId] AND t.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TemplatePrice], (SELECT r.[SalePrice] FROM [Lanvoza_ProductOptionAgentPrices] r WHERE r.[RankId] = @AgentRank AND r.[ProductId] = po.[ProductId] AND r.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [RankPrice], IFNULL(po.[SalePrice], oi.[SalePrice]) * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
    SELECT r.[ProductId], r.[RelatedProductId], r.[RelatedTypeId] FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId;
END
GO
CREATE PROCEDURE spf_ProductDetails_GetByMember(IN ProductId INT, IN UserId INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [vw_lzn_SaleProducts] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0;
    SELECT pa.[ProductId], pa.[AttributeId], pa.[ValueStr], a.[Name] AS [AttributeDisplayName] FROM [Lanvoza_ProductAttributes] pa
        INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId] WHERE pa.[ProductId] = ProductId ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT i.[ProductImageId], i.[ProductId], i.[ImageTypeId], i.[Description], i.[ImageUrl] FROM [Lanvoza_ProductImages] i WHERE i.[ProductId] = ProductId ORDER BY i.[ProductImageId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[Description], po.[ParticipateInDiscount], po.[IsDefault],
        oi.[ItemValue], o.[Name] AS [LookupListDisplayName], oi.[Weight], oi.[Stock], oi.[ImageUrl], oi.[MarketPrice], oi.[CostPrice],
        (SELECT t.[SalePrice] FROM [Lanvoza_ProductOptionTempletPrices] t WHERE t.[TempletId] = @TempletId AND t.[ProductId] = po.[ProductId] AND t.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [TemplatePrice], (SELECT r.[SalePrice] FROM [Lanvoza_ProductOptionMemberPrices] r WHERE r.[RankId] = @AgentRank AND r.[ProductId] = po.[ProductId] AND r.[CLLItemId] = po.[CLLItemId] LIMIT 1) AS [RankPrice], IFNULL(po.[SalePrice], oi.[SalePrice]) * @DiscountRate / @RateBase AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
    SELECT r.[ProductId], r.[RelatedProductId], r.[RelatedTypeId] FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId;
END
GO
CREATE PROCEDURE spf_ProductDetails_GetByAnonymous(IN ProductId INT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [vw_lzn_SaleProducts] p WHERE p.[ProductId] = ProductId AND p.[Deleted] = 0;
    SELECT pa.[ProductId], pa.[AttributeId], pa.[ValueStr], a.[Name] AS [AttributeDisplayName] FROM [Lanvoza_ProductAttributes] pa
        INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId] WHERE pa.[ProductId] = ProductId ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT i.[ProductImageId], i.[ProductId], i.[ImageTypeId], i.[Description], i.[ImageUrl] FROM [Lanvoza_ProductImages] i WHERE i.[ProductId] = ProductId ORDER BY i.[ProductImageId];
    SELECT po.[ProductId], po.[CLListId], po.[CLLItemId], IFNULL(po.[SalePrice], oi.[SalePrice]) AS [SalePrice], po.[Description], po.[ParticipateInDiscount], po.[IsDefault],
        oi.[ItemValue], o.[Name] AS [LookupListDisplayName], oi.[Weight], oi.[Stock], oi.[ImageUrl], oi.[MarketPrice], oi.[CostPrice],
        NULL AS [TemplatePrice], NULL AS [RankPrice], NULL AS [DiscountPrice]
    FROM [Lanvoza_ProductOptions] po INNER JOIN [Lanvoza_OptionItems] oi ON oi.[CLLItemId] = po.[CLLItemId]
    INNER JOIN [Lanvoza_Options] o ON o.[CLListId] = po.[CLListId]
    WHERE po.[ProductId] = ProductId ORDER BY po.[CLListId], po.[CLLItemId];
    SELECT r.[ProductId], r.[RelatedProductId], r.[RelatedTypeId] FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId;
END
GO
CREATE PROCEDURE spf_ProductSubjectBrowseList_GetByAgent(IN UserId INT, IN sqlPopulate LONGTEXT, IN DisplayNumber INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    CALL lzf_Exec(sqlPopulate, DisplayNumber);
END
GO
CREATE PROCEDURE spf_SaleTopProductBrowseList_GetByAgent(IN UserId INT, IN SqlPopulate LONGTEXT, IN DisplayNumber INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    CALL lzf_Exec(SqlPopulate, DisplayNumber);
END
GO
CREATE PROCEDURE spf_ProductSubjectBrowseList_GetByMember(IN UserId INT, IN sqlPopulate LONGTEXT, IN DisplayNumber INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    CALL lzf_Exec(sqlPopulate, DisplayNumber);
END
GO
CREATE PROCEDURE spf_SaleTopProductBrowseList_GetByMember(IN UserId INT, IN SqlPopulate LONGTEXT, IN DisplayNumber INT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    CALL lzf_Exec(SqlPopulate, DisplayNumber);
END
GO
CREATE PROCEDURE spf_ProductSubjectBrowseList_GetByAnonymous(IN sqlPopulate LONGTEXT, IN DisplayNumber INT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    CALL lzf_Exec(sqlPopulate, DisplayNumber);
END
GO
CREATE PROCEDURE spf_SaleTopProductBrowseList_GetByAnonymous(IN SqlPopulate LONGTEXT, IN DisplayNumber INT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    CALL lzf_Exec(SqlPopulate, DisplayNumber);
END
GO
CREATE PROCEDURE spf_ProductListItems_GetByAgent(IN UserId INT, IN ProductListId INT, IN DisplayNumber INT)
BEGIN
    DECLARE vLimit INT;
    SET vLimit = IF(IFNULL(DisplayNumber, 0) > 0, DisplayNumber, 2147483647);
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_ProductListItems] li INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = li.[ProductId]
    WHERE li.[ProductListId] = ProductListId AND p.[Deleted] = 0 AND p.[UpSelling] = 1
    ORDER BY li.[DisplaySequence], p.[ProductId] LIMIT vLimit;
END
GO
CREATE PROCEDURE spf_ProductListItems_GetByMember(IN UserId INT, IN ProductListId INT, IN DisplayNumber INT)
BEGIN
    DECLARE vLimit INT;
    SET vLimit = IF(IFNULL(DisplayNumber, 0) > 0, DisplayNumber, 2147483647);
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_ProductListItems] li INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = li.[ProductId]
    WHERE li.[ProductListId] = ProductListId AND p.[Deleted] = 0 AND p.[UpSelling] = 1
    ORDER BY li.[DisplaySequence], p.[ProductId] LIMIT vLimit;
END
GO
CREATE PROCEDURE spf_ProductListItems_GetByAnonymous(IN ProductListId INT, IN DisplayNumber INT)
BEGIN
    DECLARE vLimit INT;
    SET vLimit = IF(IFNULL(DisplayNumber, 0) > 0, DisplayNumber, 2147483647);
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    SELECT p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_ProductListItems] li INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = li.[ProductId]
    WHERE li.[ProductListId] = ProductListId AND p.[Deleted] = 0 AND p.[UpSelling] = 1
    ORDER BY li.[DisplaySequence], p.[ProductId] LIMIT vLimit;
END
GO
CREATE PROCEDURE spf_RelatedProducts_GetByAgent(IN ProductId INT, IN UserId INT, IN MaxNum INT)
BEGIN
    DECLARE vLimit INT;
    SET vLimit = IF(IFNULL(MaxNum, 0) > 0, MaxNum, 2147483647);
    CALL lzf_SetPriceVars(UserId, 2, NULL);
    SELECT t.[RelatedTypeId], t.[Name] FROM [Lanvoza_RelatedProductTypes] t
    WHERE EXISTS (SELECT 1 FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId AND r.[RelatedTypeId] = t.[RelatedTypeId]) ORDER BY t.[RelatedTypeId];
    SELECT r.[RelatedTypeId], p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_RelatedProducts] r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[RelatedProductId]
    INNER JOIN [Lanvoza_RelatedProductTypes] rt ON rt.[RelatedTypeId] = r.[RelatedTypeId]
    WHERE r.[ProductId] = ProductId AND p.[Deleted] = 0 AND p.[UpSelling] = 1
    ORDER BY r.[RelatedTypeId], p.[ProductId] LIMIT vLimit;
END
GO
CREATE PROCEDURE spf_RelatedAutoProducts_GetByAgent(IN ProductId INT, IN UserId INT, IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 2, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT 0 AS [RelatedTypeId], '' AS [Name];
    SELECT 0 AS [RelatedTypeId], p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductAgentPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE p.[ProductId] <> ProductId AND p.[Deleted] = 0 ORDER BY t.lzn_Index;
END
GO
CREATE PROCEDURE spf_RelatedProducts_GetByMember(IN ProductId INT, IN UserId INT, IN MaxNum INT)
BEGIN
    DECLARE vLimit INT;
    SET vLimit = IF(IFNULL(MaxNum, 0) > 0, MaxNum, 2147483647);
    CALL lzf_SetPriceVars(UserId, 1, NULL);
    SELECT t.[RelatedTypeId], t.[Name] FROM [Lanvoza_RelatedProductTypes] t
    WHERE EXISTS (SELECT 1 FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId AND r.[RelatedTypeId] = t.[RelatedTypeId]) ORDER BY t.[RelatedTypeId];
    SELECT r.[RelatedTypeId], p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_RelatedProducts] r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[RelatedProductId]
    INNER JOIN [Lanvoza_RelatedProductTypes] rt ON rt.[RelatedTypeId] = r.[RelatedTypeId]
    WHERE r.[ProductId] = ProductId AND p.[Deleted] = 0 AND p.[UpSelling] = 1
    ORDER BY r.[RelatedTypeId], p.[ProductId] LIMIT vLimit;
END
GO
CREATE PROCEDURE spf_RelatedAutoProducts_GetByMember(IN ProductId INT, IN UserId INT, IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    CALL lzf_SetPriceVars(UserId, 1, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT 0 AS [RelatedTypeId], '' AS [Name];
    SELECT 0 AS [RelatedTypeId], p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        (SELECT tp.[SalePrice] FROM [Lanvoza_ProductTempletPrices] tp WHERE tp.[TempletId] = @TempletId AND tp.[ProductId] = p.[ProductId] LIMIT 1) AS [TemplatePrice],
        (SELECT rp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] rp WHERE rp.[RankId] = @AgentRank AND rp.[ProductId] = p.[ProductId] LIMIT 1) AS [RankPrice],
        p.[SalePrice] * @DiscountRate / @RateBase AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE p.[ProductId] <> ProductId AND p.[Deleted] = 0 ORDER BY t.lzn_Index;
END
GO
CREATE PROCEDURE spf_RelatedProducts_GetByAnonymous(IN ProductId INT, IN MaxNum INT)
BEGIN
    DECLARE vLimit INT;
    SET vLimit = IF(IFNULL(MaxNum, 0) > 0, MaxNum, 2147483647);
    CALL lzf_SetPriceVars(NULL, 0, NULL);
    SELECT t.[RelatedTypeId], t.[Name] FROM [Lanvoza_RelatedProductTypes] t
    WHERE EXISTS (SELECT 1 FROM [Lanvoza_RelatedProducts] r WHERE r.[ProductId] = ProductId AND r.[RelatedTypeId] = t.[RelatedTypeId]) ORDER BY t.[RelatedTypeId];
    SELECT r.[RelatedTypeId], p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_RelatedProducts] r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[RelatedProductId]
    INNER JOIN [Lanvoza_RelatedProductTypes] rt ON rt.[RelatedTypeId] = r.[RelatedTypeId]
    WHERE r.[ProductId] = ProductId AND p.[Deleted] = 0 AND p.[UpSelling] = 1
    ORDER BY r.[RelatedTypeId], p.[ProductId] LIMIT vLimit;
END
GO
CREATE PROCEDURE spf_RelatedAutoProducts_GetByAnonymous(IN ProductId INT, IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT 0 AS [RelatedTypeId], '' AS [Name];
    SELECT 0 AS [RelatedTypeId], p.[ProductType], p.[AuctionType], p.[ProductId], p.[CategoryId], p.[BrandId], p.[SKU], p.[ProductName], p.[ShortDescription], p.[Unit], p.[Points],
        p.[Description], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[Title], p.[Meta_Description], p.[Meta_Keywords], p.[Recommended], p.[Latest], p.[Hotsale],
        p.[SpecialOffer], p.[MarketPrice], p.[OriginalPrice], p.[CostPrice], p.[Weight],
        lzf_Int(CASE p.[ProductType] WHEN 5 THEN (SELECT COUNT(*) FROM [Lanvoza_RechargeableCards] rc WHERE rc.[ProductId] = p.[ProductId]) ELSE p.[Stock] END) AS [Stock],
        p.[StartTime], p.[ClosingTime], p.[QuantityLimit], p.[ParticipateInDiscount], p.[SalePrice], p.[AddedDate], p.[GroupQuantity], p.[VistiCounts],
        (SELECT c.[Name] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId]) AS [CategoryName],
        NULL AS [TemplatePrice],
        NULL AS [RankPrice],
        NULL AS [DiscountPrice],
        lzf_Int((SELECT COUNT(*) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [TotalReview],
        lzf_Int((SELECT AVG(pr.[RatingValue]) FROM [Lanvoza_ProductReviews] pr WHERE pr.[ProductId] = p.[ProductId])) AS [Rate],
        lzf_Int((SELECT SUM(g.[Quantity]) FROM [Lanvoza_GroupPurchaseRecords] g WHERE g.[ProductId] = p.[ProductId])) AS [PurchaseQuantity]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE p.[ProductId] <> ProductId AND p.[Deleted] = 0 ORDER BY t.lzn_Index;
END
GO
CREATE PROCEDURE spf_ProductTemplets_GetByCategory(IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT a.[AttributeId], a.[Name], a.[CategoryId], a.[DisplaySequence], a.[AllowSearch], a.[CustomerHelp], a.[LookupListId] FROM [Lanvoza_Attributes] a
    WHERE a.[CategoryId] = CategoryId AND a.[AllowSearch] = 1 ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT DISTINCT pa.[AttributeId], pa.[ValueStr] FROM [Lanvoza_ProductAttributes] pa INNER JOIN lzn_Rows t ON t.[ProductId] = pa.[ProductId]
        INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId]
    WHERE a.[CategoryId] = CategoryId AND a.[AllowSearch] = 1 AND pa.[ValueStr] IS NOT NULL AND pa.[ValueStr] <> '' ORDER BY pa.[AttributeId], pa.[ValueStr];
END
GO
CREATE PROCEDURE spf_ProductTemplets_GetByCategoryAndValue(IN CategoryId INT, IN SqlPopulateValue LONGTEXT)
BEGIN
    CALL lzf_SetPriceVars(NULL, 0, CategoryId);
    CALL lzn_PopulateRows(SqlPopulateValue);
    SELECT a.[AttributeId], a.[Name], a.[CategoryId], a.[DisplaySequence], a.[AllowSearch], a.[CustomerHelp], a.[LookupListId] FROM [Lanvoza_Attributes] a
        INNER JOIN lzn_Rows t ON t.[AttributeId] = a.[AttributeId]
    WHERE a.[CategoryId] = CategoryId AND a.[AllowSearch] = 1 ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT DISTINCT pa.[AttributeId], pa.[ValueStr] FROM [Lanvoza_ProductAttributes] pa INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId]
    WHERE a.[CategoryId] = CategoryId AND a.[AllowSearch] = 1 AND pa.[ValueStr] IS NOT NULL AND pa.[ValueStr] <> '' ORDER BY pa.[AttributeId], pa.[ValueStr];
END
GO
CREATE PROCEDURE sp_Articles_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SELECT a.[ArticleId], a.[CategoryId], a.[Title], a.[Description], a.[Content], a.[AddedDate], a.[UserId]
    FROM [Lanvoza_Articles] a WHERE CategoryId IS NULL OR a.[CategoryId] = CategoryId
    ORDER BY a.[AddedDate] DESC, a.[ArticleId] DESC LIMIT vStart, vSize;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM [Lanvoza_Articles] a WHERE CategoryId IS NULL OR a.[CategoryId] = CategoryId;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_Article_SearCh(IN Keywords NVARCHAR(256), IN StartArticleTime DATETIME, IN EndArticleTime DATETIME, IN CategoryId INT,
    IN PageIndex INT, IN PageSize INT, IN IsCount INT, IN SortBy NVARCHAR(64), IN SortOrder NVARCHAR(32))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    DECLARE vDesc INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SET vDesc = CASE WHEN SortOrder IS NULL OR LOWER(SortOrder) LIKE 'desc%' THEN 1 ELSE 0 END;
    SELECT a.[ArticleId], a.[CategoryId], a.[Title], a.[Description], a.[Content], a.[AddedDate], a.[UserId], c.[Name] AS [Name]
    FROM [Lanvoza_Articles] a LEFT JOIN [Lanvoza_ArticleCategories] c ON c.[CategoryId] = a.[CategoryId]
    WHERE (Keywords IS NULL OR a.[Title] LIKE CONCAT('%', Keywords, '%'))
        AND (StartArticleTime IS NULL OR a.[AddedDate] >= StartArticleTime)
        AND (EndArticleTime IS NULL OR a.[AddedDate] <= EndArticleTime)
        AND (CategoryId IS NULL OR a.[CategoryId] = CategoryId)
    ORDER BY
        CASE WHEN vDesc = 0 AND LOWER(SortBy) = 'title' THEN a.[Title] END ASC,
        CASE WHEN vDesc = 1 AND LOWER(SortBy) = 'title' THEN a.[Title] END DESC,
        CASE WHEN vDesc = 0 AND LOWER(SortBy) = 'articleid' THEN a.[ArticleId] END ASC,
        CASE WHEN vDesc = 1 AND LOWER(SortBy) = 'articleid' THEN a.[ArticleId] END DESC,
        CASE WHEN vDesc = 0 THEN a.[AddedDate] END ASC,
        CASE WHEN vDesc = 1 THEN a.[AddedDate] END DESC,
        a.[ArticleId] DESC
    LIMIT vStart, vSize;
    IF IsCount <> 0 THEN
        SELECT COUNT(*) INTO vTotal FROM [Lanvoza_Articles] a
        WHERE (Keywords IS NULL OR a.[Title] LIKE CONCAT('%', Keywords, '%'))
            AND (StartArticleTime IS NULL OR a.[AddedDate] >= StartArticleTime)
            AND (EndArticleTime IS NULL OR a.[AddedDate] <= EndArticleTime)
            AND (CategoryId IS NULL OR a.[CategoryId] = CategoryId);
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_Article_CreateUpdateDelete(IN Action INT, OUT Status INT, IN ArticleId INT, IN CategoryId INT, IN Title NVARCHAR(255),
    IN Description LONGTEXT, IN Content LONGTEXT, IN AddedDate DATETIME, IN UserId INT)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_Articles] ([CategoryId], [Title], [Description], [Content], [AddedDate], [UserId])
        VALUES (CategoryId, Title, Description, Content, IFNULL(AddedDate, NOW()), UserId);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Articles] a WHERE a.[ArticleId] = ArticleId) THEN
            UPDATE [Lanvoza_Articles] a SET a.[CategoryId] = CategoryId, a.[Title] = Title, a.[Description] = Description,
                a.[Content] = Content, a.[AddedDate] = IFNULL(AddedDate, a.[AddedDate]) WHERE a.[ArticleId] = ArticleId;
            SET Status = 0;
        ELSE
            SET Status = 1;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_Articles] WHERE [Lanvoza_Articles].[ArticleId] = ArticleId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_ArticleCategory_CreateUpdateDelete(IN Action INT, OUT Status INT, IN CategoryId INT, IN Name NVARCHAR(255),
    IN DisplaySequence INT, IN IconUrl NVARCHAR(255), IN Description LONGTEXT)
BEGIN
    DECLARE vSeq INT;
    SET Status = 99;
    IF Action = 0 THEN
        SET vSeq = DisplaySequence;
        IF vSeq IS NULL OR vSeq <= 0 THEN
            SELECT IFNULL(MAX(c.[DisplaySequence]), 0) + 1 INTO vSeq FROM [Lanvoza_ArticleCategories] c;
        END IF;
        INSERT INTO [Lanvoza_ArticleCategories] ([Name], [DisplaySequence], [IconUrl], [Description]) VALUES (Name, vSeq, IconUrl, Description);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_ArticleCategories] c WHERE c.[CategoryId] = CategoryId) THEN
            UPDATE [Lanvoza_ArticleCategories] c SET c.[Name] = Name, c.[DisplaySequence] = IFNULL(DisplaySequence, c.[DisplaySequence]),
                c.[IconUrl] = IconUrl, c.[Description] = Description WHERE c.[CategoryId] = CategoryId;
            SET Status = 0;
        ELSE
            SET Status = 1;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_Articles] WHERE [Lanvoza_Articles].[CategoryId] = CategoryId;
        DELETE FROM [Lanvoza_ArticleCategories] WHERE [Lanvoza_ArticleCategories].[CategoryId] = CategoryId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_ArticleCategory_SwapDisplaySequence(IN CategoryId INT, IN CategoryId2 INT)
BEGIN
    DECLARE vSeq1 INT;
    DECLARE vSeq2 INT;
    SELECT c.[DisplaySequence] INTO vSeq1 FROM [Lanvoza_ArticleCategories] c WHERE c.[CategoryId] = CategoryId;
    SELECT c.[DisplaySequence] INTO vSeq2 FROM [Lanvoza_ArticleCategories] c WHERE c.[CategoryId] = CategoryId2;
    UPDATE [Lanvoza_ArticleCategories] c SET c.[DisplaySequence] = vSeq2 WHERE c.[CategoryId] = CategoryId;
    UPDATE [Lanvoza_ArticleCategories] c SET c.[DisplaySequence] = vSeq1 WHERE c.[CategoryId] = CategoryId2;
END
GO
CREATE PROCEDURE spb_HelpCategory_CreateUpdateDelete(IN Action INT, OUT Status INT, IN CategoryId INT, IN Name NVARCHAR(255),
    IN DisplaySequence INT, IN IconUrl NVARCHAR(255), IN IndexChar NVARCHAR(255), IN Description LONGTEXT, IN IsShowFooter TINYINT(1))
BEGIN
    DECLARE vSeq INT;
    SET Status = 99;
    IF Action = 0 THEN
        SET vSeq = DisplaySequence;
        IF vSeq IS NULL OR vSeq <= 0 THEN
            SELECT IFNULL(MAX(c.[DisplaySequence]), 0) + 1 INTO vSeq FROM [Lanvoza_HelpCategories] c;
        END IF;
        INSERT INTO [Lanvoza_HelpCategories] ([Name], [DisplaySequence], [IconUrl], [IndexChar], [Description], [IsShowFooter])
        VALUES (Name, vSeq, IconUrl, IndexChar, Description, IFNULL(IsShowFooter, 0));
        SET Status = 0;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_HelpCategories] c WHERE c.[CategoryId] = CategoryId) THEN
            UPDATE [Lanvoza_HelpCategories] c SET c.[Name] = Name, c.[DisplaySequence] = IFNULL(DisplaySequence, c.[DisplaySequence]),
                c.[IconUrl] = IconUrl, c.[IndexChar] = IndexChar, c.[Description] = Description, c.[IsShowFooter] = IFNULL(IsShowFooter, 0)
            WHERE c.[CategoryId] = CategoryId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_Helps] WHERE [Lanvoza_Helps].[CategoryId] = CategoryId;
        DELETE FROM [Lanvoza_HelpCategories] WHERE [Lanvoza_HelpCategories].[CategoryId] = CategoryId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_Help_CreateUpdateDelete(IN Action INT, OUT Status INT, IN HelpId INT, IN CategoryId INT, IN Title NVARCHAR(255),
    IN Description LONGTEXT, IN Content LONGTEXT, IN IsShowFooter TINYINT(1), IN AddedDate DATETIME, IN UserId INT)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_Helps] ([CategoryId], [Title], [Description], [Content], [IsShowFooter], [AddedDate], [UserId])
        VALUES (CategoryId, Title, Description, Content, IFNULL(IsShowFooter, 0), IFNULL(AddedDate, NOW()), UserId);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Helps] h WHERE h.[HelpId] = HelpId) THEN
            UPDATE [Lanvoza_Helps] h SET h.[CategoryId] = CategoryId, h.[Title] = Title, h.[Description] = Description, h.[Content] = Content,
                h.[IsShowFooter] = IFNULL(IsShowFooter, 0), h.[AddedDate] = IFNULL(AddedDate, h.[AddedDate]) WHERE h.[HelpId] = HelpId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_Helps] WHERE [Lanvoza_Helps].[HelpId] = HelpId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_HelpCategory_Sequence(IN CategoryId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT;
    DECLARE vOtherId INT DEFAULT NULL;
    DECLARE vOtherSeq INT;
    SELECT c.[DisplaySequence] INTO vSeq FROM [Lanvoza_HelpCategories] c WHERE c.[CategoryId] = CategoryId;
    IF Sort = 1 THEN
        SELECT c.[CategoryId], c.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_HelpCategories] c
        WHERE c.[DisplaySequence] < vSeq ORDER BY c.[DisplaySequence] DESC LIMIT 1;
    ELSE
        SELECT c.[CategoryId], c.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_HelpCategories] c
        WHERE c.[DisplaySequence] > vSeq ORDER BY c.[DisplaySequence] LIMIT 1;
    END IF;
    IF vOtherId IS NOT NULL THEN
        UPDATE [Lanvoza_HelpCategories] c SET c.[DisplaySequence] = vOtherSeq WHERE c.[CategoryId] = CategoryId;
        UPDATE [Lanvoza_HelpCategories] c SET c.[DisplaySequence] = vSeq WHERE c.[CategoryId] = vOtherId;
    END IF;
END
GO
CREATE PROCEDURE spb_Affiche_CreateUpdateDelete(IN Action INT, OUT Status INT, IN AfficheId INT, IN Title NVARCHAR(255), IN Content LONGTEXT,
    IN AddedDate DATETIME, IN UserId INT)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_Affiche] ([Title], [Content], [AddedDate], [UserId]) VALUES (Title, Content, IFNULL(AddedDate, NOW()), UserId);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Affiche] f WHERE f.[AfficheId] = AfficheId) THEN
            UPDATE [Lanvoza_Affiche] f SET f.[Title] = Title, f.[Content] = Content, f.[AddedDate] = IFNULL(AddedDate, f.[AddedDate])
            WHERE f.[AfficheId] = AfficheId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_Affiche] WHERE [Lanvoza_Affiche].[AfficheId] = AfficheId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_AgentialRank_CreateUpdateDelete(IN Action INT, OUT Status INT, IN RankId INT, IN Name NVARCHAR(64), IN Description NVARCHAR(512),
    IN NumberOfAgentialRanks INT, IN NumberOfMemberRanks INT, IN NumberOfPriceTemplets INT, IN DiscountRate DECIMAL(18,2))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_AgentialRanks] r WHERE r.[Name] = Name AND r.[IsMemberCreated] = 0) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_AgentialRanks] ([Name], [Description], [IsMemberCreated], [NumberOfAgentialRanks], [NumberOfMemberRanks],
                [NumberOfPriceTemplets], [DiscountRate])
            VALUES (Name, Description, 0, IFNULL(NumberOfAgentialRanks, 0), IFNULL(NumberOfMemberRanks, 0), IFNULL(NumberOfPriceTemplets, 0),
                IFNULL(DiscountRate, 10));
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_AgentialRanks] r WHERE r.[Name] = Name AND r.[IsMemberCreated] = 0 AND r.[RankId] <> RankId) THEN
            SET Status = 1;
        ELSE
            UPDATE [Lanvoza_AgentialRanks] r SET r.[Name] = Name, r.[Description] = Description,
                r.[NumberOfAgentialRanks] = IFNULL(NumberOfAgentialRanks, r.[NumberOfAgentialRanks]),
                r.[NumberOfMemberRanks] = IFNULL(NumberOfMemberRanks, r.[NumberOfMemberRanks]),
                r.[NumberOfPriceTemplets] = IFNULL(NumberOfPriceTemplets, r.[NumberOfPriceTemplets]),
                r.[DiscountRate] = IFNULL(DiscountRate, r.[DiscountRate])
            WHERE r.[RankId] = RankId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Agents] a WHERE a.[AgentRank] = RankId) THEN
            SET Status = 2;
        ELSE
            DELETE FROM [Lanvoza_AgentialRanks] WHERE [Lanvoza_AgentialRanks].[RankId] = RankId;
            SET Status = 0;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE spb_Get_Users(IN PageIndex INT, IN PageSize INT, IN sqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    CALL lzn_PopulateRows(sqlPopulate);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IFNULL(PageSize, 10);
    SELECT f.* FROM [vw_Users_FullUser] f INNER JOIN lzn_Rows t ON t.[UserId] = f.[UserId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + IFNULL(PageSize, 10) ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
    SELECT vTotal AS [TotalRecords];
END
GO
CREATE PROCEDURE spb_UpgradeMemberToAgent(IN UserId INT, IN TempletId INT, IN AgentRank INT, IN Expires DATETIME, IN IsUrlBindApproved TINYINT(1), OUT Status INT)
BEGIN
    SET Status = 99;
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Members] m WHERE m.[UserId] = UserId) THEN
        SET Status = 1;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Agents] a WHERE a.[UserId] = UserId) THEN
        SET Status = 2;
    ELSE
        INSERT INTO [Lanvoza_Agents] ([UserId], [TempletId], [AgentRank], [Expires], [IsUrlBindApproved])
        VALUES (UserId, IFNULL(TempletId, 0), AgentRank, Expires, IFNULL(IsUrlBindApproved, 0));
        DELETE FROM [Lanvoza_Members] WHERE [Lanvoza_Members].[UserId] = UserId;
        UPDATE [Lanvoza_UserProfile] p SET p.[UserRank] = AgentRank, p.[Agent_Expires] = Expires,
            p.[Agent_IsUrlBindApproved] = IFNULL(IsUrlBindApproved, 0) WHERE p.[UserId] = UserId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_BalanceDrawRequest_Update(OUT Status INT, IN JournalNumber BIGINT, IN RequestStatus INT, IN VerifyCode NVARCHAR(255))
BEGIN
    DECLARE vAmount DECIMAL(18,2) DEFAULT NULL;
    DECLARE vUser INT;
    DECLARE vOld INT;
    DECLARE vBalance DECIMAL(18,2);
    SET Status = 99;
    SELECT r.[Amount], r.[Applicant], r.[RequestStatus] INTO vAmount, vUser, vOld FROM [Lanvoza_BalanceDrawRequest] r WHERE r.[JournalNumber] = JournalNumber;
    IF vAmount IS NOT NULL AND IFNULL(vOld, 0) IN (0, 1) THEN
        UPDATE [Lanvoza_BalanceDrawRequest] r SET r.[RequestStatus] = RequestStatus, r.[VerifyCode] = VerifyCode WHERE r.[JournalNumber] = JournalNumber;
        IF RequestStatus = 2 THEN
            UPDATE [Lanvoza_UserProfile] p SET p.[Balance] = p.[Balance] - vAmount, p.[RequestBalance] = GREATEST(p.[RequestBalance] - vAmount, 0)
            WHERE p.[UserId] = vUser;
            SELECT p.[Balance] INTO vBalance FROM [Lanvoza_UserProfile] p WHERE p.[UserId] = vUser;
            INSERT INTO [Lanvoza_BalanceDetails] ([UserId], [TradeDate], [TradeType], [Income], [Expenses], [Balance], [Payer], [Payee], [VerifyCode], [Remark])
            VALUES (vUser, NOW(), 4, 0, vAmount, vBalance, vUser, 0, VerifyCode, NULL);
        ELSEIF RequestStatus = 3 THEN
            UPDATE [Lanvoza_UserProfile] p SET p.[RequestBalance] = GREATEST(p.[RequestBalance] - vAmount, 0) WHERE p.[UserId] = vUser;
        END IF;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_ShippingMode_Create(IN Name NVARCHAR(255), IN Weight INT, OUT ModeId INT, OUT Status INT, IN AddWeight INT, IN Price DECIMAL(18,2),
    IN AddPrice DECIMAL(18,2), IN Description LONGTEXT, IN DisplaySequence INT)
BEGIN
    DECLARE vSeq INT;
    SET Status = 99;
    SET ModeId = 0;
    IF EXISTS (SELECT 1 FROM [Lanvoza_ShippingModes] m WHERE m.[Name] = Name) THEN
        SET Status = 1;
    ELSE
        SET vSeq = DisplaySequence;
        IF vSeq IS NULL OR vSeq <= 0 THEN
            SELECT IFNULL(MAX(m.[DisplaySequence]), 0) + 1 INTO vSeq FROM [Lanvoza_ShippingModes] m;
        END IF;
        INSERT INTO [Lanvoza_ShippingModes] ([Name], [Weight], [AddWeight], [Price], [AddPrice], [Description], [DisplaySequence])
        VALUES (Name, Weight, AddWeight, Price, AddPrice, Description, vSeq);
        SET ModeId = LAST_INSERT_ID();
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_ShippingMode_Get(IN ModeId INT, IN IncludeDetail TINYINT(1))
BEGIN
    SELECT m.[ModeId], m.[Name], m.[Weight], m.[AddWeight], m.[Price], m.[AddPrice], m.[Description], m.[DisplaySequence],
        m.[ExpressCompanyName], m.[ExpressCompanyAbb]
    FROM [Lanvoza_ShippingModes] m WHERE m.[ModeId] = ModeId;
    IF IncludeDetail = 1 THEN
        SELECT g.[GroupId], g.[ModeId], g.[Price], g.[AddPrice] FROM [Lanvoza_ShippingModeGroups] g WHERE g.[ModeId] = ModeId ORDER BY g.[GroupId];
        SELECT r.[GroupId], r.[ModeId], r.[RegionId], g.[RegionName] FROM [Lanvoza_ShippingRegions] r
        LEFT JOIN [Lanvoza_Regions] g ON g.[RegionId] = r.[RegionId] WHERE r.[ModeId] = ModeId ORDER BY r.[GroupId], r.[RegionId];
        SELECT p.[ShippingModeId], p.[PaymentModeId] FROM [Lanvoza_ShippingPayments] p WHERE p.[ShippingModeId] = ModeId;
    END IF;
END
GO
CREATE PROCEDURE sp_ShippingModes_Delete(IN ModeId INT, OUT Status INT)
BEGIN
    DELETE FROM [Lanvoza_ShippingRegions] WHERE [Lanvoza_ShippingRegions].[ModeId] = ModeId;
    DELETE FROM [Lanvoza_ShippingModeGroups] WHERE [Lanvoza_ShippingModeGroups].[ModeId] = ModeId;
    DELETE FROM [Lanvoza_ShippingPayments] WHERE [Lanvoza_ShippingPayments].[ShippingModeId] = ModeId;
    DELETE FROM [Lanvoza_ShippingModes] WHERE [Lanvoza_ShippingModes].[ModeId] = ModeId;
    SET Status = 0;
END
GO
CREATE PROCEDURE spb_ShippingMode_Update(IN Name NVARCHAR(255), IN Weight INT, IN ModeId INT, OUT Status INT, IN AddWeight INT, IN Price DECIMAL(18,2),
    IN AddPrice DECIMAL(18,2), IN Description LONGTEXT, IN DisplaySequence INT)
BEGIN
    SET Status = 99;
    IF EXISTS (SELECT 1 FROM [Lanvoza_ShippingModes] m WHERE m.[Name] = Name AND m.[ModeId] <> ModeId) THEN
        SET Status = 1;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_ShippingModes] m WHERE m.[ModeId] = ModeId) THEN
        UPDATE [Lanvoza_ShippingModes] m SET m.[Name] = Name, m.[Weight] = Weight, m.[AddWeight] = AddWeight, m.[Price] = Price,
            m.[AddPrice] = AddPrice, m.[Description] = Description, m.[DisplaySequence] = IFNULL(DisplaySequence, m.[DisplaySequence])
        WHERE m.[ModeId] = ModeId;
        DELETE FROM [Lanvoza_ShippingRegions] WHERE [Lanvoza_ShippingRegions].[ModeId] = ModeId;
        DELETE FROM [Lanvoza_ShippingModeGroups] WHERE [Lanvoza_ShippingModeGroups].[ModeId] = ModeId;
        DELETE FROM [Lanvoza_ShippingPayments] WHERE [Lanvoza_ShippingPayments].[ShippingModeId] = ModeId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_ShippingMode_Sequence(IN ModeId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT;
    DECLARE vOtherId INT DEFAULT NULL;
    DECLARE vOtherSeq INT;
    SELECT m.[DisplaySequence] INTO vSeq FROM [Lanvoza_ShippingModes] m WHERE m.[ModeId] = ModeId;
    IF Sort = 1 THEN
        SELECT m.[ModeId], m.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_ShippingModes] m
        WHERE m.[DisplaySequence] < vSeq ORDER BY m.[DisplaySequence] DESC LIMIT 1;
    ELSE
        SELECT m.[ModeId], m.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_ShippingModes] m
        WHERE m.[DisplaySequence] > vSeq ORDER BY m.[DisplaySequence] LIMIT 1;
    END IF;
    IF vOtherId IS NOT NULL THEN
        UPDATE [Lanvoza_ShippingModes] m SET m.[DisplaySequence] = vOtherSeq WHERE m.[ModeId] = ModeId;
        UPDATE [Lanvoza_ShippingModes] m SET m.[DisplaySequence] = vSeq WHERE m.[ModeId] = vOtherId;
    END IF;
END
GO
CREATE PROCEDURE spb_Orders_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalOrders INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT o.* FROM [Lanvoza_Orders] o INNER JOIN lzn_Rows t ON t.[OrderId] = o.[OrderId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO TotalOrders FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_Order_Option(IN OrderId NVARCHAR(255), IN StatusCode NVARCHAR(255), IN StatusMessage LONGTEXT, IN ActionCode NVARCHAR(255),
    IN UserId NVARCHAR(64), IN Username NVARCHAR(255), IN ChangeDate DATETIME(3), OUT Status INT)
BEGIN
    SET Status = 99;
    IF EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId) THEN
        UPDATE [Lanvoza_Orders] o SET o.[StatusCode] = StatusCode WHERE o.[OrderId] = OrderId;
        INSERT INTO [Lanvoza_OrderStatusChanges] ([OrderId], [StatusCode], [StatusDate], [StatusMessage])
        VALUES (OrderId, StatusCode, IFNULL(ChangeDate, UTC_TIMESTAMP()), StatusMessage);
        INSERT INTO [Lanvoza_OrderActionHistorys] ([OrderId], [ActionCode], [ActionDate], [UserId], [Username])
        VALUES (OrderId, ActionCode, IFNULL(ChangeDate, UTC_TIMESTAMP()), UserId, Username);
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_Promotes_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT, OUT TotalPromotes INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT s.* FROM [Lanvoza_PromoteSales] s INNER JOIN lzn_Rows t ON t.[ActivityId] = s.[ActivityId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO TotalPromotes FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_Promote_CreateUpdateDelete(IN Action INT, OUT Status INT, INOUT ActivityId INT, IN Name NVARCHAR(255), IN PromoteType INT,
    IN Description LONGTEXT, IN StartTime DATETIME, IN ClosingTime DATETIME)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales] s WHERE s.[Name] = Name) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_PromoteSales] ([Name], [PromoteType], [Description], [StartTime], [ClosingTime])
            VALUES (Name, PromoteType, Description, StartTime, ClosingTime);
            SET ActivityId = LAST_INSERT_ID();
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales] s WHERE s.[Name] = Name AND s.[ActivityId] <> ActivityId) THEN
            SET Status = 1;
        ELSE
            UPDATE [Lanvoza_PromoteSales] s SET s.[Name] = Name, s.[PromoteType] = PromoteType, s.[Description] = Description,
                s.[StartTime] = StartTime, s.[ClosingTime] = ClosingTime WHERE s.[ActivityId] = ActivityId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_PromoteSales] WHERE [Lanvoza_PromoteSales].[ActivityId] = ActivityId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_PromoteGifts_CreateDelete(IN ActivityId INT, IN GiftId INT, IN GiftPrice DECIMAL(18,2), IN Action INT, OUT Status INT)
BEGIN
    SET Status = 99;
    IF Action = 2 THEN
        DELETE FROM [Lanvoza_PromoteSales_Gifts] WHERE [Lanvoza_PromoteSales_Gifts].[ActivityId] = ActivityId AND [Lanvoza_PromoteSales_Gifts].[GiftId] = GiftId;
        SET Status = 0;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales_Gifts] g WHERE g.[ActivityId] = ActivityId AND g.[GiftId] = GiftId) THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_PromoteSales_Gifts] ([ActivityId], [GiftId], [GiftPrice]) VALUES (ActivityId, GiftId, IFNULL(GiftPrice, 0));
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_PromotProducts_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[CategoryId], p.[AuctionType], p.[ProductType], p.[MarketPrice], p.[SalePrice], p.[Stock],
        p.[ThumbnailsUrl], p.[AddedDate]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_PromoteProducts_CreateDelete(IN ActivityId INT, IN ProductId INT, IN Type INT, IN Action INT, OUT Status INT)
BEGIN
    SET Status = 99;
    IF Action = 2 THEN
        DELETE FROM [Lanvoza_PromoteSales_Products]
        WHERE [Lanvoza_PromoteSales_Products].[ActivityId] = ActivityId AND [Lanvoza_PromoteSales_Products].[ProductId] = ProductId;
        SET Status = 0;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales_Products] p WHERE p.[ActivityId] = ActivityId AND p.[ProductId] = ProductId) THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_PromoteSales_Products] ([ActivityId], [ProductId], [Type], [ProductType]) VALUES (ActivityId, ProductId, Type, Type);
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_Coupons_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT, OUT TotalCoupons INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT c.*, (SELECT COUNT(*) FROM [Lanvoza_CouponItems] i WHERE i.[CouponId] = c.[CouponId]) AS [CouponItems]
    FROM [Lanvoza_Coupons] c INNER JOIN lzn_Rows t ON t.[CouponId] = c.[CouponId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO TotalCoupons FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_Coupon_Create(IN Name NVARCHAR(255), IN EnabledTimes INT, IN ClosingTime DATETIME, IN Description LONGTEXT, IN Amount DECIMAL(18,2),
    IN DiscountValue DECIMAL(18,2), OUT Status INT)
BEGIN
    SET Status = 99;
    IF EXISTS (SELECT 1 FROM [Lanvoza_Coupons] c WHERE c.[Name] = Name) THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_Coupons] ([Name], [EnabledTimes], [ClosingTime], [Description], [Amount], [DiscountValue])
        VALUES (Name, EnabledTimes, ClosingTime, Description, Amount, DiscountValue);
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_Coupon_Update(IN CouponId INT, IN Name NVARCHAR(255), IN EnabledTimes INT, IN ClosingTime DATETIME, IN Description LONGTEXT,
    IN Amount DECIMAL(18,2), IN DiscountValue DECIMAL(18,2), OUT Status INT)
BEGIN
    SET Status = 99;
    IF EXISTS (SELECT 1 FROM [Lanvoza_Coupons] c WHERE c.[Name] = Name AND c.[CouponId] <> CouponId) THEN
        SET Status = 1;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Coupons] c WHERE c.[CouponId] = CouponId) THEN
        UPDATE [Lanvoza_Coupons] c SET c.[Name] = Name, c.[EnabledTimes] = EnabledTimes, c.[ClosingTime] = ClosingTime,
            c.[Description] = Description, c.[Amount] = Amount, c.[DiscountValue] = DiscountValue WHERE c.[CouponId] = CouponId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_Coupon_Delete(IN CouponId INT)
BEGIN
    DECLARE vResult INT DEFAULT 0;
    DELETE FROM [Lanvoza_CouponItems] WHERE [Lanvoza_CouponItems].[CouponId] = CouponId;
    DELETE FROM [Lanvoza_Coupons] WHERE [Lanvoza_Coupons].[CouponId] = CouponId;
    SELECT vResult AS [Status];
END
GO
CREATE PROCEDURE spb_PaymentMode_Sequence(IN ModeId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT;
    DECLARE vOtherId INT DEFAULT NULL;
    DECLARE vOtherSeq INT;
    SELECT m.[DisplaySequence] INTO vSeq FROM [Lanvoza_PaymentModes] m WHERE m.[ModeId] = ModeId;
    IF Sort = 1 THEN
        SELECT m.[ModeId], m.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_PaymentModes] m
        WHERE m.[DisplaySequence] < vSeq ORDER BY m.[DisplaySequence] DESC LIMIT 1;
    ELSE
        SELECT m.[ModeId], m.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_PaymentModes] m
        WHERE m.[DisplaySequence] > vSeq ORDER BY m.[DisplaySequence] LIMIT 1;
    END IF;
    IF vOtherId IS NOT NULL THEN
        UPDATE [Lanvoza_PaymentModes] m SET m.[DisplaySequence] = vOtherSeq WHERE m.[ModeId] = ModeId;
        UPDATE [Lanvoza_PaymentModes] m SET m.[DisplaySequence] = vSeq WHERE m.[ModeId] = vOtherId;
    END IF;
END
GO
CREATE PROCEDURE spb_PaymentMode_CreateUpdateDelete(IN Action INT, OUT Status INT, INOUT ModeId INT, IN MerchantCode NVARCHAR(255),
    IN EmailAddress NVARCHAR(255), IN SecretKey NVARCHAR(255), IN SecondKey NVARCHAR(255), IN [Password] NVARCHAR(255), IN Partner NVARCHAR(255),
    IN Name NVARCHAR(255), IN Description LONGTEXT, IN Gateway NVARCHAR(255), IN DisplaySequence INT, IN Charge DECIMAL(18,2), IN IsPercent TINYINT(1))
BEGIN
    DECLARE vSeq INT;
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PaymentModes] m WHERE m.[Name] = Name) THEN
            SET Status = 1;
        ELSE
            SET vSeq = DisplaySequence;
            IF vSeq IS NULL OR vSeq <= 0 THEN
                SELECT IFNULL(MAX(m.[DisplaySequence]), 0) + 1 INTO vSeq FROM [Lanvoza_PaymentModes] m;
            END IF;
            INSERT INTO [Lanvoza_PaymentModes] ([MerchantCode], [EmailAddress], [SecretKey], [SecondKey], [Password], [Partner], [Name],
                [Description], [Gateway], [DisplaySequence], [Charge], [IsPercent])
            VALUES (MerchantCode, EmailAddress, SecretKey, SecondKey, [Password], Partner, Name, Description, Gateway, vSeq,
                IFNULL(Charge, 0), IFNULL(IsPercent, 0));
            SET ModeId = LAST_INSERT_ID();
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PaymentModes] m WHERE m.[Name] = Name AND m.[ModeId] <> ModeId) THEN
            SET Status = 1;
        ELSE
            UPDATE [Lanvoza_PaymentModes] m SET m.[MerchantCode] = MerchantCode, m.[EmailAddress] = EmailAddress, m.[SecretKey] = SecretKey,
                m.[SecondKey] = SecondKey, m.[Password] = [Password], m.[Partner] = Partner, m.[Name] = Name, m.[Description] = Description,
                m.[Gateway] = Gateway, m.[DisplaySequence] = IFNULL(DisplaySequence, m.[DisplaySequence]), m.[Charge] = IFNULL(Charge, 0),
                m.[IsPercent] = IFNULL(IsPercent, 0)
            WHERE m.[ModeId] = ModeId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_PaymentCurrencys] WHERE [Lanvoza_PaymentCurrencys].[ModeId] = ModeId;
        DELETE FROM [Lanvoza_PaymentModes] WHERE [Lanvoza_PaymentModes].[ModeId] = ModeId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_Regions_CreateUpdateDelete(IN Action INT, OUT Status INT, IN RegionId INT, IN RegionName NVARCHAR(128), IN AreaId INT,
    IN ParentId INT, IN DisplaySequence INT)
BEGIN
    DECLARE vId INT;
    DECLARE vParent INT;
    DECLARE vDepth INT DEFAULT 1;
    DECLARE vPath NVARCHAR(256) DEFAULT NULL;
    DECLARE vOldPath NVARCHAR(256);
    SET Status = 99;
    IF Action = 2 THEN
        SELECT r.[Path] INTO vOldPath FROM [Lanvoza_Regions] r WHERE r.[RegionId] = RegionId;
        IF EXISTS (SELECT 1 FROM [Lanvoza_UserShippingAddresses] a INNER JOIN [Lanvoza_Regions] r ON r.[RegionId] = a.[RegionId]
                   WHERE r.[RegionId] = RegionId OR r.[Path] LIKE CONCAT(vOldPath, RegionId, ',%')) THEN
            SET Status = 2;
        ELSE
            DELETE FROM [Lanvoza_ShippingRegions] WHERE [Lanvoza_ShippingRegions].[RegionId] IN
                (SELECT r.[RegionId] FROM [Lanvoza_Regions] r WHERE r.[RegionId] = RegionId OR r.[Path] LIKE CONCAT(vOldPath, RegionId, ',%'));
            DELETE FROM [Lanvoza_Regions] WHERE [Lanvoza_Regions].[RegionId] = RegionId OR [Lanvoza_Regions].[Path] LIKE CONCAT(vOldPath, RegionId, ',%');
            SET Status = 0;
        END IF;
    ELSE
        SET vParent = CASE WHEN ParentId IS NULL OR ParentId = 0 THEN NULL ELSE ParentId END;
        IF EXISTS (SELECT 1 FROM [Lanvoza_Regions] r WHERE r.[RegionName] = RegionName AND IFNULL(r.[ParentId], 0) = IFNULL(vParent, 0)
                   AND (Action = 0 OR r.[RegionId] <> RegionId)) THEN
            SET Status = 1;
        ELSE
            IF vParent IS NOT NULL THEN
                SELECT r.[Depth] + 1, r.[Path] INTO vDepth, vPath FROM [Lanvoza_Regions] r WHERE r.[RegionId] = vParent;
            END IF;
            IF Action = 0 THEN
                SELECT IFNULL(MAX(r.[RegionId]), 0) + 1 INTO vId FROM [Lanvoza_Regions] r;
                INSERT INTO [Lanvoza_Regions] ([RegionId], [RegionName], [ParentId], [Depth], [Path], [DisplaySequence], [AreaId])
                VALUES (vId, RegionName, vParent, vDepth, CASE WHEN vPath IS NULL THEN '0,' ELSE CONCAT(vPath, vParent, ',') END,
                    IFNULL(DisplaySequence, 0), AreaId);
            ELSE
                UPDATE [Lanvoza_Regions] r SET r.[RegionName] = RegionName, r.[AreaId] = AreaId,
                    r.[DisplaySequence] = IFNULL(DisplaySequence, r.[DisplaySequence]) WHERE r.[RegionId] = RegionId;
            END IF;
            SET Status = 0;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE spb_MainRegions_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1))
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SELECT r.[RegionId], r.[RegionName], r.[ParentId], r.[Depth], r.[Path], r.[DisplaySequence], r.[AreaId], a.[Name] AS [AreaName]
    FROM [Lanvoza_Regions] r LEFT JOIN [Lanvoza_ShippingAreas] a ON a.[AreaId] = r.[AreaId]
    WHERE r.[ParentId] IS NULL OR r.[ParentId] = 0 ORDER BY r.[DisplaySequence], r.[RegionId] LIMIT vStart, vSize;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM [Lanvoza_Regions] r WHERE r.[ParentId] IS NULL OR r.[ParentId] = 0;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_SubRegions_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN ParentId INT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SELECT r.[RegionId], r.[RegionName], r.[ParentId], r.[Depth], r.[Path], r.[DisplaySequence], r.[AreaId], a.[Name] AS [AreaName]
    FROM [Lanvoza_Regions] r LEFT JOIN [Lanvoza_ShippingAreas] a ON a.[AreaId] = r.[AreaId]
    WHERE r.[ParentId] = ParentId ORDER BY r.[DisplaySequence], r.[RegionId] LIMIT vStart, vSize;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM [Lanvoza_Regions] r WHERE r.[ParentId] = ParentId;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_Regions_Sequence(IN RegionId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT;
    DECLARE vParent INT;
    DECLARE vOtherId INT DEFAULT NULL;
    DECLARE vOtherSeq INT;
    SELECT r.[DisplaySequence], IFNULL(r.[ParentId], 0) INTO vSeq, vParent FROM [Lanvoza_Regions] r WHERE r.[RegionId] = RegionId;
    IF Sort = 1 THEN
        SELECT r.[RegionId], r.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_Regions] r
        WHERE IFNULL(r.[ParentId], 0) = vParent AND r.[DisplaySequence] < vSeq ORDER BY r.[DisplaySequence] DESC LIMIT 1;
    ELSE
        SELECT r.[RegionId], r.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_Regions] r
        WHERE IFNULL(r.[ParentId], 0) = vParent AND r.[DisplaySequence] > vSeq ORDER BY r.[DisplaySequence] LIMIT 1;
    END IF;
    IF vOtherId IS NOT NULL THEN
        UPDATE [Lanvoza_Regions] r SET r.[DisplaySequence] = vOtherSeq WHERE r.[RegionId] = RegionId;
        UPDATE [Lanvoza_Regions] r SET r.[DisplaySequence] = vSeq WHERE r.[RegionId] = vOtherId;
    END IF;
END
GO
CREATE PROCEDURE spb_ProductLookupListAgentPrices_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN RankId INT,
    IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SET @CategoryId = CategoryId;
    SET @Path = (SELECT c.[Path] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    DROP TEMPORARY TABLE IF EXISTS lz_PageProducts;
    CREATE TEMPORARY TABLE lz_PageProducts (IndexId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ProductId INT NOT NULL);
    INSERT INTO lz_PageProducts (ProductId) SELECT r.ProductId FROM lzn_Rows r GROUP BY r.ProductId ORDER BY MIN(r.lzn_Index);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[SalePrice], p.[CategoryId]
    FROM [Lanvoza_Products] p INNER JOIN lz_PageProducts t ON t.ProductId = p.[ProductId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + vSize ORDER BY t.IndexId;
    SELECT DISTINCT o.[ProductId], o.[CLListId], l.[Name]
    FROM [Lanvoza_ProductOptions] o INNER JOIN lz_PageProducts t ON t.ProductId = o.[ProductId]
    INNER JOIN [Lanvoza_Options] l ON l.[CLListId] = o.[CLListId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + vSize AND IFNULL(o.[RankId], 0) = 0;
    SELECT o.[ProductId], o.[CLListId], o.[CLLItemId], i.[ItemValue], o.[SalePrice], o.[ParticipateInDiscount], o.[Description],
        (SELECT ap.[SalePrice] FROM [Lanvoza_ProductOptions] ap WHERE ap.[ProductId] = o.[ProductId] AND ap.[CLListId] = o.[CLListId]
            AND ap.[CLLItemId] = o.[CLLItemId] AND ap.[RankId] = RankId LIMIT 1) AS [AgentPrice]
    FROM [Lanvoza_ProductOptions] o INNER JOIN lz_PageProducts t ON t.ProductId = o.[ProductId]
    INNER JOIN [Lanvoza_OptionItems] i ON i.[CLLItemId] = o.[CLLItemId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + vSize AND IFNULL(o.[RankId], 0) = 0;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lz_PageProducts;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_ProductLookupListAgentPrice_Set(IN RankId INT, IN ProductId INT, IN CLListId INT, IN CLLItemId INT, IN SalePrice DECIMAL(18,2))
BEGIN
    DELETE FROM [Lanvoza_ProductOptions] WHERE [Lanvoza_ProductOptions].[RankId] = RankId AND [Lanvoza_ProductOptions].[ProductId] = ProductId
        AND [Lanvoza_ProductOptions].[CLListId] = CLListId AND [Lanvoza_ProductOptions].[CLLItemId] = CLLItemId;
    IF SalePrice IS NOT NULL THEN
        INSERT INTO [Lanvoza_ProductOptions] ([ProductId], [CLListId], [CLLItemId], [SalePrice], [RankId], [IsDefault], [ParticipateInDiscount])
        VALUES (ProductId, CLListId, CLLItemId, SalePrice, RankId, 0, 0);
    END IF;
END
GO
CREATE PROCEDURE spb_ProductAgentPrices_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN RankId INT,
    IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SET @CategoryId = CategoryId;
    SET @Path = (SELECT c.[Path] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT r.*, (SELECT ap.[SalePrice] FROM [Lanvoza_ProductAgentPrices] ap WHERE ap.[ProductId] = r.ProductId AND ap.[RankId] = RankId LIMIT 1) AS [AgentPrice]
    FROM lzn_Rows r WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_ProductAgentPrice_Set(IN RankId INT, IN ProductId INT, IN SalePrice DECIMAL(18,2))
BEGIN
    DELETE FROM [Lanvoza_ProductAgentPrices] WHERE [Lanvoza_ProductAgentPrices].[RankId] = RankId AND [Lanvoza_ProductAgentPrices].[ProductId] = ProductId;
    IF SalePrice IS NOT NULL THEN
        INSERT INTO [Lanvoza_ProductAgentPrices] ([ProductId], [RankId], [SalePrice]) VALUES (ProductId, RankId, SalePrice);
    END IF;
END
GO
CREATE PROCEDURE spb_Votes_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalVotes INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT v.[VoteId], v.[VoteName], v.[IsBackup], v.[MaxCheck],
        (SELECT IFNULL(SUM(i.[ItemCount]), 0) FROM [Lanvoza_VoteItems] i WHERE i.[VoteId] = v.[VoteId]) AS [VoteCounts]
    FROM [Lanvoza_Votes] v INNER JOIN lzn_Rows t ON t.[VoteId] = v.[VoteId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    SELECT COUNT(*) INTO TotalVotes FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_Vote_IsBackup(IN VoteId BIGINT)
BEGIN
    UPDATE [Lanvoza_Votes] v SET v.[IsBackup] = 1 WHERE v.[VoteId] = VoteId;
END
GO
CREATE PROCEDURE spb_Votes_Create(IN VoteName NVARCHAR(255), IN IsBackup TINYINT(1), IN MaxCheck INT, OUT VoteId BIGINT)
BEGIN
    SELECT IFNULL(MAX(v.[VoteId]), 0) + 1 INTO VoteId FROM [Lanvoza_Votes] v;
    INSERT INTO [Lanvoza_Votes] ([VoteId], [VoteName], [IsBackup], [MaxCheck]) VALUES (VoteId, VoteName, IFNULL(IsBackup, 0), IFNULL(MaxCheck, 1));
END
GO
CREATE PROCEDURE spb_FriendlyLink_CreateUpdateDelete(IN Action INT, OUT Status INT, IN LinkId INT, IN ImageUrl NVARCHAR(255), IN DisplaySequence INT,
    IN LinkUrl NVARCHAR(255), IN Title NVARCHAR(255), IN Visible TINYINT(1))
BEGIN
    DECLARE vSeq INT;
    SET Status = 99;
    IF Action = 0 THEN
        SET vSeq = DisplaySequence;
        IF vSeq IS NULL OR vSeq <= 0 THEN
            SELECT IFNULL(MAX(l.[DisplaySequence]), 0) + 1 INTO vSeq FROM [Lanvoza_FriendlyLinks] l;
        END IF;
        INSERT INTO [Lanvoza_FriendlyLinks] ([ImageUrl], [DisplaySequence], [LinkUrl], [Title], [Visible])
        VALUES (ImageUrl, vSeq, LinkUrl, Title, IFNULL(Visible, 0));
        SET Status = 0;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_FriendlyLinks] l WHERE l.[LinkId] = LinkId) THEN
            UPDATE [Lanvoza_FriendlyLinks] l SET l.[ImageUrl] = ImageUrl, l.[DisplaySequence] = IFNULL(DisplaySequence, l.[DisplaySequence]),
                l.[LinkUrl] = LinkUrl, l.[Title] = Title, l.[Visible] = IFNULL(Visible, 0) WHERE l.[LinkId] = LinkId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_FriendlyLinks] WHERE [Lanvoza_FriendlyLinks].[LinkId] = LinkId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_FriendlyLink_Sequence(IN LinkId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT;
    DECLARE vOtherId INT DEFAULT NULL;
    DECLARE vOtherSeq INT;
    SELECT l.[DisplaySequence] INTO vSeq FROM [Lanvoza_FriendlyLinks] l WHERE l.[LinkId] = LinkId;
    IF Sort = 1 THEN
        SELECT l.[LinkId], l.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_FriendlyLinks] l
        WHERE l.[DisplaySequence] < vSeq ORDER BY l.[DisplaySequence] DESC LIMIT 1;
    ELSE
        SELECT l.[LinkId], l.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_FriendlyLinks] l
        WHERE l.[DisplaySequence] > vSeq ORDER BY l.[DisplaySequence] LIMIT 1;
    END IF;
    IF vOtherId IS NOT NULL THEN
        UPDATE [Lanvoza_FriendlyLinks] l SET l.[DisplaySequence] = vOtherSeq WHERE l.[LinkId] = LinkId;
        UPDATE [Lanvoza_FriendlyLinks] l SET l.[DisplaySequence] = vSeq WHERE l.[LinkId] = vOtherId;
    END IF;
END
GO
CREATE PROCEDURE spb_ProductSales_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalProductSales INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT r.*, (SELECT p.[ProductName] FROM [Lanvoza_Products] p WHERE p.[ProductId] = r.ProductId) AS [ProductName]
    FROM lzn_Rows r WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) INTO TotalProductSales FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_RegionsUsers_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalRegionsUsers INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT r.* FROM lzn_Rows r WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) INTO TotalRegionsUsers FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_UserOrders_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalUserOrders INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT r.*, (SELECT f.[UserName] FROM [vw_Users_FullUser] f WHERE f.[hi_UserId] = r.UserId LIMIT 1) AS [UserName]
    FROM lzn_Rows r WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) INTO TotalUserOrders FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_OnlineServiceItem_CreateUpdateDelete(IN Action INT, OUT Status INT, IN ServiceId BIGINT, IN ServiceAccount NVARCHAR(255),
    IN ServiceType INT, IN DisplaySequence INT, IN IsShowItem TINYINT(1), IN ServiceName NVARCHAR(255))
BEGIN
    DECLARE vSeq INT;
    SET Status = 99;
    IF Action = 0 THEN
        SET vSeq = DisplaySequence;
        IF vSeq IS NULL OR vSeq <= 0 THEN
            SELECT IFNULL(MAX(s.[DisplaySequence]), 0) + 1 INTO vSeq FROM [Lanvoza_OnlineServiceItem] s;
        END IF;
        INSERT INTO [Lanvoza_OnlineServiceItem] ([ServiceAccount], [ServiceType], [DisplaySequence], [IsShowItem], [ServiceName])
        VALUES (ServiceAccount, ServiceType, vSeq, IFNULL(IsShowItem, 0), ServiceName);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_OnlineServiceItem] s WHERE s.[ServiceId] = ServiceId) THEN
            UPDATE [Lanvoza_OnlineServiceItem] s SET s.[ServiceAccount] = ServiceAccount, s.[ServiceType] = ServiceType,
                s.[DisplaySequence] = IFNULL(DisplaySequence, s.[DisplaySequence]), s.[IsShowItem] = IFNULL(IsShowItem, 0),
                s.[ServiceName] = ServiceName WHERE s.[ServiceId] = ServiceId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_OnlineServiceItem] WHERE [Lanvoza_OnlineServiceItem].[ServiceId] = ServiceId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_OnlineServiceItem_Sequence(IN ServiceId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT;
    DECLARE vOtherId INT DEFAULT NULL;
    DECLARE vOtherSeq INT;
    SELECT s.[DisplaySequence] INTO vSeq FROM [Lanvoza_OnlineServiceItem] s WHERE s.[ServiceId] = ServiceId;
    IF Sort = 1 THEN
        SELECT s.[ServiceId], s.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_OnlineServiceItem] s
        WHERE s.[DisplaySequence] < vSeq ORDER BY s.[DisplaySequence] DESC LIMIT 1;
    ELSE
        SELECT s.[ServiceId], s.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_OnlineServiceItem] s
        WHERE s.[DisplaySequence] > vSeq ORDER BY s.[DisplaySequence] LIMIT 1;
    END IF;
    IF vOtherId IS NOT NULL THEN
        UPDATE [Lanvoza_OnlineServiceItem] s SET s.[DisplaySequence] = vOtherSeq WHERE s.[ServiceId] = ServiceId;
        UPDATE [Lanvoza_OnlineServiceItem] s SET s.[DisplaySequence] = vSeq WHERE s.[ServiceId] = vOtherId;
    END IF;
END
GO
CREATE PROCEDURE sp_ProductUnder(IN DateTime DATETIME)
BEGIN
    UPDATE [Lanvoza_Products] p SET p.[UpSelling] = 0
    WHERE p.[UpSelling] = 1 AND p.[ClosingTime] IS NOT NULL AND p.[ClosingTime] <= IFNULL(DateTime, UTC_TIMESTAMP());
END
GO
CREATE PROCEDURE spb_ProductNotify(IN ProductId INT)
BEGIN
    SELECT n.[Email] FROM [Lanvoza_ProductNotify] n WHERE n.[ProductId] = ProductId AND n.[Email] IS NOT NULL;
    DELETE FROM [Lanvoza_ProductNotify] WHERE [Lanvoza_ProductNotify].[ProductId] = ProductId;
END
GO
CREATE PROCEDURE spb_CustomerLookupList_CreateUpdateDelete(IN Action INT, OUT Status INT, IN CLListId INT, IN CategoryId INT, IN Name NVARCHAR(255))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_Options] ([CategoryId], [Name]) VALUES (CategoryId, Name);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_Options] o SET o.[CategoryId] = CategoryId, o.[Name] = Name WHERE o.[CLListId] = CLListId;
        SET Status = 0;
    ELSEIF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_ProductOptions] po WHERE po.[CLListId] = CLListId) THEN
            SET Status = 1;
        ELSE
            SET Status = 0;
            DELETE FROM [Lanvoza_OptionItems] WHERE [Lanvoza_OptionItems].[CLListId] = CLListId;
            DELETE FROM [Lanvoza_Options] WHERE [Lanvoza_Options].[CLListId] = CLListId;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE spb_CustomerLookupLists_Get(IN CategoryId INT, IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SET @CategoryId = CategoryId;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT o.[CLListId], o.[CategoryId], o.[Name] FROM [Lanvoza_Options] o INNER JOIN lzn_Rows t ON t.[CLListId] = o.[CLListId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_CustomerLookupItem_CreateUpdateDelete(IN Action INT, OUT Status INT, IN CLLItemId INT, IN CLListId INT, IN ItemValue NVARCHAR(255),
    IN ImageUrl NVARCHAR(255), IN Weight INT, IN Stock INT, IN CostPrice DECIMAL(18,2), IN MarketPrice DECIMAL(18,2), IN SalePrice DECIMAL(18,2))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_OptionItems] ([CLListId], [ItemValue], [ImageUrl], [Weight], [Stock], [CostPrice], [MarketPrice], [SalePrice])
        VALUES (CLListId, ItemValue, ImageUrl, Weight, Stock, CostPrice, MarketPrice, SalePrice);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_OptionItems] i SET i.[CLListId] = CLListId, i.[ItemValue] = ItemValue, i.[ImageUrl] = ImageUrl, i.[Weight] = Weight,
            i.[Stock] = Stock, i.[CostPrice] = CostPrice, i.[MarketPrice] = MarketPrice, i.[SalePrice] = SalePrice WHERE i.[CLLItemId] = CLLItemId;
        SET Status = 0;
    ELSEIF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_ProductOptions] po WHERE po.[CLLItemId] = CLLItemId) THEN
            SET Status = 1;
        ELSE
            SET Status = 0;
            DELETE FROM [Lanvoza_OptionItems] WHERE [Lanvoza_OptionItems].[CLLItemId] = CLLItemId;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE spb_CustomerLookupItems_Get(IN CLListId INT)
BEGIN
    SELECT i.[CLLItemId], i.[CLListId], i.[ItemValue], i.[ImageUrl], i.[Weight], i.[Stock], i.[CostPrice], i.[MarketPrice], i.[SalePrice]
    FROM [Lanvoza_OptionItems] i WHERE i.[CLListId] = CLListId ORDER BY i.[CLLItemId];
END
GO
CREATE PROCEDURE spb_Attribute_AllowSearch(IN AttributeId INT)
BEGIN
    UPDATE [Lanvoza_Attributes] a SET a.[AllowSearch] = 1 - IFNULL(a.[AllowSearch], 0) WHERE a.[AttributeId] = AttributeId;
END
GO
CREATE PROCEDURE spb_Attributes_Get(IN CategoryId INT)
BEGIN
    SELECT a.[AttributeId], a.[Name], a.[CategoryId], IFNULL(a.[AllowSearch], 0) AS [AllowSearch], a.[CustomerHelp], a.[LookupListId], a.[DisplaySequence]
    FROM [Lanvoza_Attributes] a WHERE a.[CategoryId] = CategoryId ORDER BY a.[DisplaySequence], a.[AttributeId];
END
GO
CREATE PROCEDURE spb_Attribute_CreateUpdate(INOUT AttributeId INT, IN Name NVARCHAR(255), IN CategoryId INT, IN AllowSearch TINYINT(1), IN Action INT,
    OUT Status INT)
BEGIN
    DECLARE vCategory INT;
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Attributes] a WHERE a.[CategoryId] = CategoryId AND a.[Name] = Name) THEN
            SET Status = 3;
        ELSE
            INSERT INTO [Lanvoza_Attributes] ([Name], [AttributeName], [CategoryId], [AllowSearch], [DisplaySequence])
            VALUES (Name, Name, CategoryId, IFNULL(AllowSearch, 0),
                (SELECT IFNULL(MAX(x.[DisplaySequence]), 0) + 1 FROM [Lanvoza_Attributes] x WHERE x.[CategoryId] = CategoryId));
            SET AttributeId = LAST_INSERT_ID();
            SET Status = 0;
        END IF;
    ELSE
        SELECT a.[CategoryId] INTO vCategory FROM [Lanvoza_Attributes] a WHERE a.[AttributeId] = AttributeId;
        IF EXISTS (SELECT 1 FROM [Lanvoza_Attributes] a WHERE a.[CategoryId] = vCategory AND a.[Name] = Name AND a.[AttributeId] <> AttributeId) THEN
            SET Status = 3;
        ELSE
            UPDATE [Lanvoza_Attributes] a SET a.[Name] = Name, a.[AttributeName] = Name WHERE a.[AttributeId] = AttributeId;
            SET Status = 0;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE spb_Attribute_Delete(IN AttributeId INT, OUT Status INT)
BEGIN
    DELETE FROM [Lanvoza_ProductAttributes] WHERE [Lanvoza_ProductAttributes].[AttributeId] = AttributeId;
    DELETE FROM [Lanvoza_AttributeValues] WHERE [Lanvoza_AttributeValues].[AttributeId] = AttributeId;
    DELETE FROM [Lanvoza_Attributes] WHERE [Lanvoza_Attributes].[AttributeId] = AttributeId;
    SET Status = 0;
END
GO
CREATE PROCEDURE spb_AttributeValue_Delete(IN LookupListId INT, IN DeleteAll TINYINT(1), OUT Status INT)
BEGIN
    IF DeleteAll = 1 THEN
        DELETE FROM [Lanvoza_AttributeValues] WHERE [Lanvoza_AttributeValues].[LookupListId] = LookupListId;
    ELSE
        DELETE FROM [Lanvoza_AttributeValues] WHERE [Lanvoza_AttributeValues].[LookupListId] = LookupListId
            AND [Lanvoza_AttributeValues].[ListItemId] NOT IN (SELECT CAST(pa.[ValueStr] AS INT) FROM [Lanvoza_ProductAttributes] pa
                WHERE pa.[ValueStr] REGEXP '^[0-9]+$');
    END IF;
    SET Status = 0;
END
GO
CREATE PROCEDURE sp_Attribute_CreateUpdateDelete(IN Action INT, OUT Status INT, IN AttributeId INT, IN Name NVARCHAR(255), IN AllowSearch TINYINT(1),
    IN LookupListId INT, IN CategoryId INT, IN CustomerHelp NVARCHAR(255))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Attributes] a WHERE a.[CategoryId] = CategoryId AND a.[Name] = Name) THEN
            SET Status = 3;
        ELSE
            INSERT INTO [Lanvoza_Attributes] ([Name], [AttributeName], [AllowSearch], [LookupListId], [CategoryId], [CustomerHelp], [DisplaySequence])
            VALUES (Name, Name, IFNULL(AllowSearch, 0), LookupListId, CategoryId, CustomerHelp,
                (SELECT IFNULL(MAX(x.[DisplaySequence]), 0) + 1 FROM [Lanvoza_Attributes] x WHERE x.[CategoryId] = CategoryId));
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Attributes] a WHERE a.[CategoryId] = CategoryId AND a.[Name] = Name AND a.[AttributeId] <> AttributeId) THEN
            SET Status = 3;
        ELSE
            UPDATE [Lanvoza_Attributes] a SET a.[Name] = Name, a.[AttributeName] = Name, a.[AllowSearch] = IFNULL(AllowSearch, 0),
                a.[LookupListId] = LookupListId, a.[CategoryId] = CategoryId, a.[CustomerHelp] = CustomerHelp WHERE a.[AttributeId] = AttributeId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_ProductAttributes] WHERE [Lanvoza_ProductAttributes].[AttributeId] = AttributeId;
        DELETE FROM [Lanvoza_AttributeValues] WHERE [Lanvoza_AttributeValues].[AttributeId] = AttributeId;
        DELETE FROM [Lanvoza_Attributes] WHERE [Lanvoza_Attributes].[AttributeId] = AttributeId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_AttributeListItem_CreateUpdateDelete(IN Action INT, OUT Status INT, IN ListItemId INT, IN AttributeId INT, IN DisplayName NVARCHAR(255))
BEGIN
    SET Status = 99;
    IF Action = 2 THEN
        DELETE FROM [Lanvoza_AttributeValues] WHERE [Lanvoza_AttributeValues].[ListItemId] = ListItemId;
        SET Status = 0;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_AttributeValues] v WHERE v.[AttributeId] = AttributeId AND v.[DisplayName] = DisplayName
                   AND (Action = 0 OR v.[ListItemId] <> ListItemId)) THEN
        SET Status = 2;
    ELSEIF Action = 0 THEN
        INSERT INTO [Lanvoza_AttributeValues] ([AttributeId], [DisplayName], [ValueStr]) VALUES (AttributeId, DisplayName, DisplayName);
        SET Status = 0;
    ELSE
        UPDATE [Lanvoza_AttributeValues] v SET v.[AttributeId] = AttributeId, v.[DisplayName] = DisplayName, v.[ValueStr] = DisplayName
        WHERE v.[ListItemId] = ListItemId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_AttributeListItems_Get(IN AttributeId INT)
BEGIN
    SELECT v.[ListItemId], v.[AttributeId], v.[DisplayName], v.[ValueStr] FROM [Lanvoza_AttributeValues] v
    WHERE v.[AttributeId] = AttributeId ORDER BY v.[ListItemId];
END
GO
CREATE PROCEDURE spb_Category_SwapDisplaySequence(IN CategoryId INT, IN CategoryId2 INT)
BEGIN
    DECLARE vSeq1 INT;
    DECLARE vSeq2 INT;
    SELECT c.[DisplaySequence] INTO vSeq1 FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId;
    SELECT c.[DisplaySequence] INTO vSeq2 FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId2;
    UPDATE [Lanvoza_Categories] c SET c.[DisplaySequence] = vSeq2 WHERE c.[CategoryId] = CategoryId;
    UPDATE [Lanvoza_Categories] c SET c.[DisplaySequence] = vSeq1 WHERE c.[CategoryId] = CategoryId2;
END
GO
CREATE PROCEDURE spb_Category_CreateUpdateDelete(IN Action INT, OUT Status INT, IN CategoryId INT, IN Name NVARCHAR(255), IN DisplaySequence INT,
    IN IconUrl NVARCHAR(255), IN IndexChar NVARCHAR(255), IN Meta_Description LONGTEXT, IN Meta_Keywords LONGTEXT, IN Description LONGTEXT,
    IN Notes LONGTEXT, IN ParentCategoryId INT, IN DisplayRecommend TINYINT(1), IN DisplayLatest TINYINT(1), IN DisplayHotsale TINYINT(1),
    IN DisplaySpecial TINYINT(1), IN RewriteName NVARCHAR(255))
BEGIN
    DECLARE vParent INT;
    DECLARE vDepth INT DEFAULT 0;
    DECLARE vPath NVARCHAR(255) DEFAULT NULL;
    DECLARE vOldPath NVARCHAR(255);
    DECLARE vOldDepth INT;
    DECLARE vNewPath NVARCHAR(255);
    DECLARE vId INT;
    DECLARE vSeq INT;
    SET Status = 99;
    IF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Categories] c WHERE c.[ParentCategoryId] = CategoryId) THEN
            SET Status = 2;
        ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[CategoryId] = CategoryId) THEN
            SET Status = 3;
        ELSE
            DELETE FROM [Lanvoza_ProductExtendCategories] WHERE [Lanvoza_ProductExtendCategories].[CategoryId] = CategoryId;
            DELETE FROM [Lanvoza_Categories] WHERE [Lanvoza_Categories].[CategoryId] = CategoryId;
            SET Status = 0;
        END IF;
    ELSE
        SET vParent = IFNULL(ParentCategoryId, 0);
        IF vParent > 0 THEN
            SELECT c.[Depth], c.[Path] INTO vDepth, vPath FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = vParent;
        END IF;
        IF EXISTS (SELECT 1 FROM [Lanvoza_Categories] c WHERE c.[Name] = Name AND IFNULL(c.[ParentCategoryId], 0) = vParent
                   AND (Action = 0 OR c.[CategoryId] <> CategoryId)) THEN
            SET Status = 1;
        ELSEIF Action = 0 THEN
            SET vSeq = DisplaySequence;
            IF vSeq IS NULL OR vSeq <= 0 THEN
                SELECT IFNULL(MAX(c.[DisplaySequence]), 0) + 1 INTO vSeq FROM [Lanvoza_Categories] c WHERE IFNULL(c.[ParentCategoryId], 0) = vParent;
            END IF;
            INSERT INTO [Lanvoza_Categories] ([Name], [DisplaySequence], [IconUrl], [IndexChar], [Meta_Description], [Meta_Keywords], [Description],
                [Notes], [ParentCategoryId], [Depth], [Path], [DisplayRecommend], [DisplayLatest], [DisplayHotsale], [DisplaySpecial], [RewriteName])
            VALUES (Name, vSeq, IconUrl, IndexChar, Meta_Description, Meta_Keywords, Description, Notes, vParent, IFNULL(vDepth, 0) + 1, NULL,
                IFNULL(DisplayRecommend, 0), IFNULL(DisplayLatest, 0), IFNULL(DisplayHotsale, 0), IFNULL(DisplaySpecial, 0), RewriteName);
            SET vId = LAST_INSERT_ID();
            UPDATE [Lanvoza_Categories] c SET c.[Path] = CASE WHEN vPath IS NULL THEN CAST(vId AS CHAR) ELSE CONCAT(vPath, '|', vId) END
            WHERE c.[CategoryId] = vId;
            SET Status = 0;
        ELSE
            SELECT c.[Path], c.[Depth] INTO vOldPath, vOldDepth FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId;
            IF vParent = CategoryId OR (vPath IS NOT NULL AND (vPath = vOldPath OR vPath LIKE CONCAT(vOldPath, '|%'))) THEN
                SET Status = 4;
            ELSE
                SET vNewPath = CASE WHEN vPath IS NULL THEN CAST(CategoryId AS CHAR) ELSE CONCAT(vPath, '|', CategoryId) END;
                UPDATE [Lanvoza_Categories] c SET c.[Name] = Name, c.[DisplaySequence] = IFNULL(DisplaySequence, c.[DisplaySequence]),
                    c.[IconUrl] = IconUrl, c.[IndexChar] = IndexChar, c.[Meta_Description] = Meta_Description, c.[Meta_Keywords] = Meta_Keywords,
                    c.[Description] = Description, c.[Notes] = Notes, c.[ParentCategoryId] = vParent, c.[Depth] = IFNULL(vDepth, 0) + 1,
                    c.[Path] = vNewPath, c.[DisplayRecommend] = IFNULL(DisplayRecommend, 0), c.[DisplayLatest] = IFNULL(DisplayLatest, 0),
                    c.[DisplayHotsale] = IFNULL(DisplayHotsale, 0), c.[DisplaySpecial] = IFNULL(DisplaySpecial, 0), c.[RewriteName] = RewriteName
                WHERE c.[CategoryId] = CategoryId;
                IF vOldPath IS NOT NULL AND vOldPath <> vNewPath THEN
                    UPDATE [Lanvoza_Categories] c SET c.[Path] = CONCAT(vNewPath, SUBSTRING(c.[Path], CHAR_LENGTH(vOldPath) + 1)),
                        c.[Depth] = c.[Depth] + (IFNULL(vDepth, 0) + 1 - IFNULL(vOldDepth, 1))
                    WHERE c.[Path] LIKE CONCAT(vOldPath, '|%');
                END IF;
                SET Status = 0;
            END IF;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_DisplaceCategory(IN fromCategoryId INT, IN toCategory INT)
BEGIN
    UPDATE [Lanvoza_Products] p SET p.[CategoryId] = toCategory WHERE p.[CategoryId] = fromCategoryId;
END
GO
CREATE PROCEDURE sp_BrandCategory_CreateUpdateDelete(IN Action INT, OUT Status INT, IN BrandId INT, IN BrandName NVARCHAR(255), IN Logo NVARCHAR(255),
    IN CompanyUrl NVARCHAR(255), IN Description LONGTEXT)
BEGIN
    SET Status = 99;
    IF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[BrandId] = BrandId) THEN
            SET Status = 3;
        ELSE
            DELETE FROM [Lanvoza_ProductTypeBrands] WHERE [Lanvoza_ProductTypeBrands].[BrandId] = BrandId;
            DELETE FROM [Lanvoza_BrandCategories] WHERE [Lanvoza_BrandCategories].[BrandId] = BrandId;
            SET Status = 0;
        END IF;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_BrandCategories] b WHERE b.[BrandName] = BrandName AND (Action = 0 OR b.[BrandId] <> BrandId)) THEN
        SET Status = 1;
    ELSEIF Action = 0 THEN
        INSERT INTO [Lanvoza_BrandCategories] ([BrandName], [Logo], [CompanyUrl], [Description], [DisplaySequence])
        VALUES (BrandName, Logo, CompanyUrl, Description, (SELECT IFNULL(MAX(x.[DisplaySequence]), 0) + 1 FROM [Lanvoza_BrandCategories] x));
        SET Status = 0;
    ELSE
        UPDATE [Lanvoza_BrandCategories] b SET b.[BrandName] = BrandName, b.[Logo] = Logo, b.[CompanyUrl] = CompanyUrl, b.[Description] = Description
        WHERE b.[BrandId] = BrandId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_RelatedProductType_CreateUpdateDelete(IN Action INT, OUT Status INT, IN RelatedTypeId INT, IN Name NVARCHAR(255))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_RelatedProductTypes] ([Name]) VALUES (Name);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_RelatedProductTypes] t SET t.[Name] = Name WHERE t.[RelatedTypeId] = RelatedTypeId;
        SET Status = 0;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_RelatedProducts] WHERE [Lanvoza_RelatedProducts].[RelatedTypeId] = RelatedTypeId;
        DELETE FROM [Lanvoza_RelatedProductTypes] WHERE [Lanvoza_RelatedProductTypes].[RelatedTypeId] = RelatedTypeId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_ProductImageType_CreateUpdateDelete(IN Action INT, OUT Status INT, IN ImageTypeId INT, IN Name NVARCHAR(255))
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_ProductImageTypes] ([Name]) VALUES (Name);
        SET Status = 0;
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_ProductImageTypes] t SET t.[Name] = Name WHERE t.[ImageTypeId] = ImageTypeId;
        SET Status = 0;
    ELSEIF Action = 2 THEN
        DELETE FROM [Lanvoza_ProductImages] WHERE [Lanvoza_ProductImages].[ImageTypeId] = ImageTypeId;
        DELETE FROM [Lanvoza_ProductImageTypes] WHERE [Lanvoza_ProductImageTypes].[ImageTypeId] = ImageTypeId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_Supplier_CreateUpdateDelete(IN Action INT, OUT Status INT, IN SupplierId INT, IN Name NVARCHAR(255), IN TelPhone NVARCHAR(255),
    IN CellPhone NVARCHAR(255), IN Address LONGTEXT, IN Remark LONGTEXT, IN Contact NVARCHAR(255))
BEGIN
    SET Status = 99;
    IF Action = 2 THEN
        UPDATE [Lanvoza_Products] p SET p.[SupplierId] = NULL WHERE p.[SupplierId] = SupplierId;
        DELETE FROM [Lanvoza_Suppliers] WHERE [Lanvoza_Suppliers].[SupplierId] = SupplierId;
        SET Status = 0;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Suppliers] s WHERE s.[Name] = Name AND (Action = 0 OR s.[SupplierId] <> SupplierId)) THEN
        SET Status = 1;
    ELSEIF Action = 0 THEN
        INSERT INTO [Lanvoza_Suppliers] ([Name], [TelPhone], [CellPhone], [Address], [Remark], [Contact])
        VALUES (Name, TelPhone, CellPhone, Address, Remark, Contact);
        SET Status = 0;
    ELSE
        UPDATE [Lanvoza_Suppliers] s SET s.[Name] = Name, s.[TelPhone] = TelPhone, s.[CellPhone] = CellPhone, s.[Address] = Address,
            s.[Remark] = Remark, s.[Contact] = Contact WHERE s.[SupplierId] = SupplierId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_Update_GiftsRechargeableCard(IN CardId BIGINT, IN GiftId INT, IN Numero NVARCHAR(255), IN [Password] NVARCHAR(255),
    IN WarehousingTime DATETIME, IN DueTime DATETIME, OUT Status INT)
BEGIN
    SET Status = 99;
    IF EXISTS (SELECT 1 FROM [Lanvoza_Gifts_RechargeableCard] r WHERE r.[GiftId] = GiftId AND r.[Numero] = Numero AND r.[CardId] <> CardId) THEN
        SET Status = 1;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Gifts_RechargeableCard] r WHERE r.[CardId] = CardId) THEN
        UPDATE [Lanvoza_Gifts_RechargeableCard] r SET r.[GiftId] = GiftId, r.[Numero] = Numero, r.[Password] = [Password],
            r.[WarehousingTime] = WarehousingTime, r.[DueTime] = DueTime WHERE r.[CardId] = CardId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_GiftsCard_Search(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT r.[CardId], r.[GiftId], r.[Numero], r.[Password], r.[WarehousingTime], r.[DueTime], g.[Name] AS [Name]
    FROM [Lanvoza_Gifts_RechargeableCard] r INNER JOIN lzn_Rows t ON t.[CardId] = r.[CardId] LEFT JOIN [Lanvoza_Gifts] g ON g.[GiftId] = r.[GiftId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE sp_Update_RechargeableCard(IN CardId BIGINT, IN ProductId INT, IN Numero NVARCHAR(255), IN [Password] NVARCHAR(255),
    IN WarehousingTime DATETIME, IN DueTime DATETIME, OUT Status INT)
BEGIN
    SET Status = 99;
    IF EXISTS (SELECT 1 FROM [Lanvoza_RechargeableCards] r WHERE r.[ProductId] = ProductId AND r.[Numero] = Numero AND r.[CardId] <> CardId) THEN
        SET Status = 1;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_RechargeableCards] r WHERE r.[CardId] = CardId) THEN
        UPDATE [Lanvoza_RechargeableCards] r SET r.[ProductId] = ProductId, r.[Numero] = Numero, r.[Password] = [Password],
            r.[WarehousingTime] = WarehousingTime, r.[DueTime] = DueTime WHERE r.[CardId] = CardId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_RechargeableCard_Search(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT r.[CardId], r.[ProductId], r.[Numero], r.[Password], r.[WarehousingTime], r.[DueTime], p.[ProductName] AS [ProductName]
    FROM [Lanvoza_RechargeableCards] r INNER JOIN lzn_Rows t ON t.[CardId] = r.[CardId] LEFT JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE sp_ProductList_CreateUpdateDelete(IN Action INT, OUT Status INT, INOUT ProductListId INT, IN CategoryId INT, IN ListName NVARCHAR(255))
BEGIN
    SET Status = 99;
    IF Action = 2 THEN
        DELETE FROM [Lanvoza_ProductListItems] WHERE [Lanvoza_ProductListItems].[ProductListId] = ProductListId;
        DELETE FROM [Lanvoza_ProductLists] WHERE [Lanvoza_ProductLists].[ProductListId] = ProductListId;
        SET Status = 0;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_ProductLists] l WHERE l.[ListName] = ListName AND (Action = 0 OR l.[ProductListId] <> ProductListId)) THEN
        SET Status = 1;
    ELSEIF Action = 0 THEN
        INSERT INTO [Lanvoza_ProductLists] ([CategoryId], [ListName]) VALUES (CategoryId, ListName);
        SET ProductListId = LAST_INSERT_ID();
        SET Status = 0;
    ELSE
        UPDATE [Lanvoza_ProductLists] l SET l.[CategoryId] = CategoryId, l.[ListName] = ListName WHERE l.[ProductListId] = ProductListId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_ProductListDetails_Get(IN ProductListId INT, IN UserId INT)
BEGIN
    SELECT l.[ProductListId], l.[CategoryId], l.[ListName] FROM [Lanvoza_ProductLists] l WHERE l.[ProductListId] = ProductListId;
    SELECT i.[ProductListId], i.[ProductId], i.[ItemDescription], i.[DisplaySequence], p.[ProductName], p.[SKU], p.[MarketPrice],
        IFNULL((SELECT mp.[SalePrice] FROM [Lanvoza_ProductMemberPrices] mp INNER JOIN [Lanvoza_UserProfile] u ON u.[UserRank] = mp.[RankId]
                WHERE mp.[ProductId] = p.[ProductId] AND u.[UserId] = UserId LIMIT 1), p.[SalePrice]) AS [SalePrice],
        p.[ThumbnailsUrl], p.[Stock]
    FROM [Lanvoza_ProductListItems] i INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = i.[ProductId]
    WHERE i.[ProductListId] = ProductListId AND p.[Deleted] = 0 ORDER BY i.[DisplaySequence];
END
GO
CREATE PROCEDURE sp_ProductList_Get(IN ProductListId INT)
BEGIN
    SELECT l.[ProductListId], l.[CategoryId], l.[ListName] FROM [Lanvoza_ProductLists] l WHERE l.[ProductListId] = ProductListId;
    SELECT i.[ProductListId], i.[ProductId], i.[ItemDescription], i.[DisplaySequence], p.[ProductName], p.[SKU], p.[SalePrice], p.[ThumbnailsUrl]
    FROM [Lanvoza_ProductListItems] i LEFT JOIN [Lanvoza_Products] p ON p.[ProductId] = i.[ProductId]
    WHERE i.[ProductListId] = ProductListId ORDER BY i.[DisplaySequence];
END
GO
CREATE PROCEDURE sp_ProductListItem_Add(IN ProductListId INT, IN ProductId INT, IN ItemDescription LONGTEXT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_ProductListItems] i WHERE i.[ProductListId] = ProductListId AND i.[ProductId] = ProductId) THEN
        INSERT INTO [Lanvoza_ProductListItems] ([ProductListId], [ProductId], [ItemDescription], [DisplaySequence])
        SELECT ProductListId, ProductId, ItemDescription, IFNULL(MAX(x.[DisplaySequence]), 0) + 1
        FROM [Lanvoza_ProductListItems] x WHERE x.[ProductListId] = ProductListId;
    END IF;
END
GO
CREATE PROCEDURE spb_productListItems_Get()
BEGIN
    SELECT l.[ProductListId], l.[CategoryId], l.[ListName] FROM [Lanvoza_ProductLists] l ORDER BY l.[ProductListId];
    SELECT i.[ProductListId], i.[ProductId], i.[ItemDescription], i.[DisplaySequence], p.[ProductName], p.[SKU], p.[SalePrice], p.[ThumbnailsUrl]
    FROM [Lanvoza_ProductListItems] i LEFT JOIN [Lanvoza_Products] p ON p.[ProductId] = i.[ProductId]
    ORDER BY i.[ProductListId], i.[DisplaySequence];
END
GO
CREATE PROCEDURE spb_ProductListItems_Sequence(IN ProductId INT, IN ProductListId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT;
    DECLARE vOtherId INT DEFAULT NULL;
    DECLARE vOtherSeq INT;
    SELECT i.[DisplaySequence] INTO vSeq FROM [Lanvoza_ProductListItems] i WHERE i.[ProductListId] = ProductListId AND i.[ProductId] = ProductId;
    IF Sort = 1 THEN
        SELECT i.[ProductId], i.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_ProductListItems] i
        WHERE i.[ProductListId] = ProductListId AND i.[DisplaySequence] < vSeq ORDER BY i.[DisplaySequence] DESC LIMIT 1;
    ELSE
        SELECT i.[ProductId], i.[DisplaySequence] INTO vOtherId, vOtherSeq FROM [Lanvoza_ProductListItems] i
        WHERE i.[ProductListId] = ProductListId AND i.[DisplaySequence] > vSeq ORDER BY i.[DisplaySequence] LIMIT 1;
    END IF;
    IF vOtherId IS NOT NULL THEN
        UPDATE [Lanvoza_ProductListItems] i SET i.[DisplaySequence] = vOtherSeq WHERE i.[ProductListId] = ProductListId AND i.[ProductId] = ProductId;
        UPDATE [Lanvoza_ProductListItems] i SET i.[DisplaySequence] = vSeq WHERE i.[ProductListId] = ProductListId AND i.[ProductId] = vOtherId;
    END IF;
END
GO
CREATE PROCEDURE spb_Gift_CreateUpdateDelete(IN Action INT, OUT Status INT, INOUT GiftId INT, IN Name NVARCHAR(255), IN SKU NVARCHAR(255),
    IN ShortDescription LONGTEXT, IN Unit NVARCHAR(255), IN LongDescription LONGTEXT, IN GiftType INT, IN Stock INT, IN Title NVARCHAR(255),
    IN Meta_Description LONGTEXT, IN Meta_Keywords LONGTEXT, IN ThumbnailsUrl NVARCHAR(255), IN InFocusImageUrl NVARCHAR(255),
    IN CostPrice DECIMAL(18,2), IN MarketPrice DECIMAL(18,2), IN Enabled TINYINT(1), IN AttributeXml LONGTEXT, IN SalePrice DECIMAL(18,2),
    IN Weight INT, IN ExchangePoints INT)
BEGIN
    SET Status = 99;
    IF Action = 2 THEN
        UPDATE [Lanvoza_Gifts] g SET g.[Deleted] = 1, g.[Enabled] = 0 WHERE g.[GiftId] = GiftId;
        SET Status = 0;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Gifts] g WHERE g.[Deleted] = 0 AND g.[Name] = Name AND (Action = 0 OR g.[GiftId] <> GiftId)) THEN
        SET Status = 1;
    ELSEIF SKU IS NOT NULL AND EXISTS (SELECT 1 FROM [Lanvoza_Gifts] g WHERE g.[Deleted] = 0 AND g.[SKU] = SKU AND (Action = 0 OR g.[GiftId] <> GiftId)) THEN
        SET Status = 2;
    ELSEIF Action = 0 THEN
        INSERT INTO [Lanvoza_Gifts] ([Name], [SKU], [ShortDescription], [Unit], [LongDescription], [GiftType], [Stock], [Title], [Meta_Description],
            [Meta_Keywords], [ThumbnailsUrl], [InFocusImageUrl], [CostPrice], [MarketPrice], [Enabled], [AttributeXml], [SalePrice], [Weight],
            [ExchangePoints], [NeedPoint], [Deleted])
        VALUES (Name, SKU, ShortDescription, Unit, LongDescription, GiftType, IFNULL(Stock, 0), Title, Meta_Description, Meta_Keywords, ThumbnailsUrl,
            InFocusImageUrl, CostPrice, MarketPrice, IFNULL(Enabled, 0), AttributeXml, SalePrice, IFNULL(Weight, 0), IFNULL(ExchangePoints, 0), IFNULL(ExchangePoints, 0), 0);
        SET GiftId = LAST_INSERT_ID();
        SET Status = 0;
    ELSE
        UPDATE [Lanvoza_Gifts] g SET g.[Name] = Name, g.[SKU] = SKU, g.[ShortDescription] = ShortDescription, g.[Unit] = Unit,
            g.[LongDescription] = LongDescription, g.[GiftType] = GiftType, g.[Stock] = IFNULL(Stock, g.[Stock]), g.[Title] = Title,
            g.[Meta_Description] = Meta_Description, g.[Meta_Keywords] = Meta_Keywords, g.[ThumbnailsUrl] = ThumbnailsUrl,
            g.[InFocusImageUrl] = InFocusImageUrl, g.[CostPrice] = CostPrice, g.[MarketPrice] = MarketPrice, g.[Enabled] = IFNULL(Enabled, 0),
            g.[AttributeXml] = AttributeXml, g.[SalePrice] = SalePrice, g.[Weight] = IFNULL(Weight, 0), g.[ExchangePoints] = IFNULL(ExchangePoints, 0),
            g.[NeedPoint] = IFNULL(ExchangePoints, 0)
        WHERE g.[GiftId] = GiftId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE spb_Gifts_Search(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vTotal INT DEFAULT 0;
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT g.* FROM [Lanvoza_Gifts] g INNER JOIN lzn_Rows t ON t.[GiftId] = g.[GiftId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    IF IsCount = 1 THEN
        SELECT COUNT(*) INTO vTotal FROM lzn_Rows;
        SELECT vTotal AS [TotalRecords];
    END IF;
END
GO
CREATE PROCEDURE spb_Set_Gift_Enable(IN GiftId INT)
BEGIN
    UPDATE [Lanvoza_Gifts] g SET g.[Enabled] = 1 - IFNULL(g.[Enabled], 0) WHERE g.[GiftId] = GiftId;
END
GO
CREATE PROCEDURE spb_ConsultationsReplyed_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT Total INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[SalePrice]
    FROM [Lanvoza_Products] p INNER JOIN lzn_Rows t ON t.[ProductId] = p.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize ORDER BY t.lzn_Index;
    SELECT c.[ConsultationId], c.[ProductId], c.[UserId], c.[UserName], c.[UserEmail], c.[ConsultationText], c.[ConsultationDate],
        c.[ReplyText], c.[ReplyDate], c.[ReplyUserId]
    FROM [Lanvoza_ProductConsultations] c INNER JOIN lzn_Rows t ON t.[ProductId] = c.[ProductId]
    WHERE t.lzn_Index > vStart AND t.lzn_Index <= vStart + vSize AND c.[ReplyText] IS NOT NULL ORDER BY c.[ConsultationDate] DESC;
    SELECT COUNT(*) INTO Total FROM lzn_Rows;
END
GO
CREATE PROCEDURE spb_ReviewProducts_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT Total INT, IN Status INT,
    IN CategoryId INT)
BEGIN
    DECLARE vStart INT;
    DECLARE vSize INT;
    SET vSize = IFNULL(PageSize, 10);
    SET vStart = (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * vSize;
    SET @CategoryId = CategoryId;
    SET @Path = (SELECT c.[Path] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId);
    CALL lzn_PopulateRows(sqlPopulate);
    DROP TEMPORARY TABLE IF EXISTS lz_ReviewedProducts;
    CREATE TEMPORARY TABLE lz_ReviewedProducts (IndexId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ProductId INT NOT NULL);
    INSERT INTO lz_ReviewedProducts (ProductId)
    SELECT t.[ProductId] FROM lzn_Rows t
    WHERE EXISTS (SELECT 1 FROM [Lanvoza_ProductReviews] r WHERE r.[ProductId] = t.[ProductId] AND (IFNULL(Status, 0) = 0 OR EXISTS (SELECT 1 FROM [Lanvoza_ProductReviewReplys] x
        WHERE x.[ReviewId] = r.[ReviewId] AND x.[ReplyType] = Status)))
    GROUP BY t.[ProductId] ORDER BY MIN(t.lzn_Index);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[SalePrice]
    FROM [Lanvoza_Products] p INNER JOIN lz_ReviewedProducts t ON t.ProductId = p.[ProductId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + vSize ORDER BY t.IndexId;
    SELECT r.[ReviewId], r.[ProductId], r.[UserId], r.[ReviewType], r.[RatingValue], r.[ReviewTitle], r.[ReviewText], r.[ReviewDate],
        r.[ReviewLastDate], r.[IsTopReview]
    FROM [Lanvoza_ProductReviews] r INNER JOIN lz_ReviewedProducts t ON t.ProductId = r.[ProductId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + vSize AND (IFNULL(Status, 0) = 0 OR EXISTS (SELECT 1 FROM [Lanvoza_ProductReviewReplys] x
        WHERE x.[ReviewId] = r.[ReviewId] AND x.[ReplyType] = Status)) ORDER BY r.[ReviewDate] DESC;
    SELECT y.[ReplyId], y.[ReviewId], y.[UserId], y.[ReplyType], y.[ReplyContent], y.[ReplyDate]
    FROM [Lanvoza_ProductReviewReplys] y INNER JOIN [Lanvoza_ProductReviews] r ON r.[ReviewId] = y.[ReviewId]
    INNER JOIN lz_ReviewedProducts t ON t.ProductId = r.[ProductId]
    WHERE t.IndexId > vStart AND t.IndexId <= vStart + vSize AND (IFNULL(Status, 0) = 0 OR EXISTS (SELECT 1 FROM [Lanvoza_ProductReviewReplys] x
        WHERE x.[ReviewId] = r.[ReviewId] AND x.[ReplyType] = Status)) ORDER BY y.[ReplyDate];
    SELECT COUNT(*) INTO Total FROM lz_ReviewedProducts;
END
GO
CREATE PROCEDURE spb_ProductNames_Get(IN ProductType INT, IN CategoryId INT)
BEGIN
    SELECT p.[ProductId], p.[ProductName] FROM [Lanvoza_Products] p
    WHERE p.[Deleted] = 0 AND p.[ProductName] IS NOT NULL AND (ProductType IS NULL OR p.[ProductType] = ProductType)
        AND (CategoryId IS NULL OR p.[CategoryId] = CategoryId)
    ORDER BY p.[DisplaySequence], p.[ProductId];
END
GO
CREATE PROCEDURE spb_Hotkeyword_SwapDisplaySequence(IN Hid INT, IN Hid2 INT)
BEGIN
    DECLARE vFreq1 INT;
    DECLARE vFreq2 INT;
    SELECT k.[Frequency] INTO vFreq1 FROM [Lanvoza_Hotkeywords] k WHERE k.[Hid] = Hid;
    SELECT k.[Frequency] INTO vFreq2 FROM [Lanvoza_Hotkeywords] k WHERE k.[Hid] = Hid2;
    UPDATE [Lanvoza_Hotkeywords] k SET k.[Frequency] = vFreq2 WHERE k.[Hid] = Hid;
    UPDATE [Lanvoza_Hotkeywords] k SET k.[Frequency] = vFreq1 WHERE k.[Hid] = Hid2;
END
GO
-- Stored procedures and views the newer SQL providers call (Lanvoza.Commodities.Data Commodities, Lanvoza.Promotions.Data Promotions, Lanvoza.SalesManagement.Data SalesManagement, Lanvoza.Shopping.Data Shopping).
CREATE TABLE [Lanvoza_GroupBuyCondition] (
    [GroupBuyId] INT NOT NULL,
    [Count] INT NOT NULL DEFAULT 0,
    [Price] DECIMAL(18,2),
    PRIMARY KEY ([GroupBuyId], [Count])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
-- The populate helper of every paging procedure: the rows of the SQL a caller hands in (translated to MariaDB by the SQL Server
-- stand-in), all selected columns, numbered in order in lzn_Rows.lzn_Index; @lzn_query keeps the SQL for a second run.
CREATE PROCEDURE lzn_PopulateRows(IN SqlText LONGTEXT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS lzn_Rows;
    SET @lzn_sql = REGEXP_REPLACE(IFNULL(SqlText, ''), '(?i)^\s*SET\s+TRANSACTION\s+ISOLATION\s+LEVEL\s+(READ\s+UNCOMMITTED|READ\s+COMMITTED|REPEATABLE\s+READ|SERIALIZABLE|SNAPSHOT)\s*;?', '');
    SET @lzn_sql = REGEXP_REPLACE(@lzn_sql, '(?i)(?<![\w.])(\d+)(AND|OR|ORDER|GROUP)\b', '\1 \2');
    SET @lzn_query = @lzn_sql;
    SET @lzn_sql = CONCAT('CREATE TEMPORARY TABLE lzn_Rows (lzn_Index INT NOT NULL AUTO_INCREMENT PRIMARY KEY) ', @lzn_sql);
    PREPARE lzn_stmt FROM @lzn_sql;
    EXECUTE lzn_stmt;
    DEALLOCATE PREPARE lzn_stmt;
END
GO
CREATE FUNCTION lzn_GroupBuyQuantity(vGroupBuyId INT) RETURNS INT READS SQL DATA
RETURN (SELECT IFNULL(SUM(oi.[Quantity]), 0) FROM [Lanvoza_OrderItems] oi INNER JOIN [Lanvoza_Orders] o ON o.[OrderId] = oi.[OrderId]
    WHERE o.[GroupBuyId] = vGroupBuyId AND IFNULL(o.[ActivityStatus], 0) <> 1)
GO
CREATE FUNCTION lzn_GroupBuyOrderCount(vGroupBuyId INT) RETURNS INT READS SQL DATA
RETURN (SELECT COUNT(*) FROM [Lanvoza_Orders] o WHERE o.[GroupBuyId] = vGroupBuyId AND IFNULL(o.[ActivityStatus], 0) <> 1)
GO
CREATE FUNCTION lzn_RankPrice(vProductId INT, vRankId INT) RETURNS DECIMAL(18,2) READS SQL DATA
RETURN IFNULL((SELECT pp.[SalePrice] FROM [Lanvoza_ProductPrices] pp WHERE pp.[ProductId] = vProductId AND pp.[RankId] = vRankId LIMIT 1),
    (SELECT p.[SalePrice] FROM [Lanvoza_Products] p WHERE p.[ProductId] = vProductId))
GO
CREATE VIEW [vw_Lanvoza_GroupBuy] AS
SELECT g.[GroupBuyId], g.[ProductId], g.[NeedPrice], g.[Count], g.[Price], g.[EndDate], g.[MaxCount], g.[Content], g.[Status], g.[DisplaySequence],
    p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[SalePrice], p.[MarketPrice], p.[SalePrice] AS [OldPrice],
    lzn_GroupBuyQuantity(g.[GroupBuyId]) AS [ProdcutQuantity], lzn_GroupBuyOrderCount(g.[GroupBuyId]) AS [OrderCount]
FROM [Lanvoza_GroupBuy] g
INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = g.[ProductId]
GO
CREATE VIEW [vw_Lanvoza_CountDown] AS
SELECT c.[CountDownId], c.[ProductId], c.[CountDownPrice], c.[EndDate], c.[Content], c.[DisplaySequence],
    p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[SalePrice], p.[MarketPrice], p.[SalePrice] AS [OldPrice], p.[Stock], p.[Upselling]
FROM [Lanvoza_CountDown] c
INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = c.[ProductId]
GO
CREATE PROCEDURE sp_cd_CreateOrder(IN OrderId NVARCHAR(255), IN OrderDate DATETIME, IN UserId INT, IN UserName NVARCHAR(255), IN EmailAddress NVARCHAR(255),
    IN Remark LONGTEXT, IN AdjustedDiscount DECIMAL(18,2), IN ActivityStatus INT, IN IsPOD TINYINT(1), IN ShippingRegion NVARCHAR(255), IN Address LONGTEXT,
    IN ZipCode NVARCHAR(255), IN ShipTo NVARCHAR(255), IN TelPhone NVARCHAR(255), IN CellPhone NVARCHAR(255), IN ShippingModeId INT, IN ModeName NVARCHAR(255),
    IN RegionId INT, IN Freight DECIMAL(18,2), IN AdjustedFreight DECIMAL(18,2), IN ShipOrderNumber NVARCHAR(255), IN Weight INT, IN ShippingStatus INT,
    IN ExpressCompanyAbb NVARCHAR(255), IN ExpressCompanyName NVARCHAR(255), IN PaymentTypeId INT, IN PaymentType NVARCHAR(255), IN CurrencyCode NVARCHAR(255),
    IN CurrencyName NVARCHAR(255), IN PayCharge DECIMAL(18,2), IN AdjustedPayCharge DECIMAL(18,2), IN RefundStatus INT, IN PaymentStatus INT,
    IN OrderTotal DECIMAL(18,2), IN OrderPoint INT, IN OrderCostPrice DECIMAL(18,2), IN OrderProfit DECIMAL(18,2), IN OptionPrice DECIMAL(18,2), IN Amount DECIMAL(18,2),
    IN ActivityName NVARCHAR(255), IN FeeFreeAmount DECIMAL(18,2), IN EightFree TINYINT(1), IN ProcedureFeeFree TINYINT(1), IN OrderOptionFree TINYINT(1),
    IN DiscountName NVARCHAR(255), IN DiscountAmount DECIMAL(18,2), IN DiscountValue DECIMAL(18,2), IN DiscountValueType INT,
    IN PresentName NVARCHAR(255), IN CouponName NVARCHAR(255), IN CouponCode NVARCHAR(255), IN CouponAmount DECIMAL(18,2), IN CouponValue DECIMAL(18,2),
    IN GroupBuyId INT, IN NeedPrice DECIMAL(18,2), IN GroupBuyStatus INT)
BEGIN
    INSERT INTO [Lanvoza_Orders] ([OrderId], [OrderDate], [UserId], [UserName], [EmailAddress], [Remark], [AdjustedDiscount], [ActivityStatus],
        [IsPOD], [ShippingRegion], [Address], [ZipCode], [ShipTo], [TelPhone], [CellPhone], [ShippingModeId], [ModeName], [RegionId], [Freight],
        [AdjustedFreight], [ShipOrderNumber], [Weight], [ShippingStatus], [ExpressCompanyAbb], [ExpressCompanyName], [PaymentTypeId], [PaymentType],
        [CurrencyCode], [CurrencyName], [PayCharge], [AdjustedPayCharge], [RefundStatus], [PaymentStatus], [OrderTotal], [OrderPoint], [CostPrice],
        [OrderProfit], [OptionPrice], [Amount], [ActivityName], [FeeFreeAmount], [EightFree], [ProcedureFeeFree], [OrderOptionFree], [DiscountName],
        [DiscountAmount], [DiscountValue], [DiscountValueType], [PresentName], [CouponName], [CouponCode], [CouponAmount], [CouponValue],
        [GroupBuyId], [NeedPrice], [GroupBuyStatus], [IsManagerCreated])
    VALUES (OrderId, IFNULL(OrderDate, NOW()), UserId, UserName, EmailAddress, Remark, IFNULL(AdjustedDiscount, 0), IFNULL(ActivityStatus, 0),
        IFNULL(IsPOD, 0), ShippingRegion, Address, ZipCode, ShipTo, TelPhone, CellPhone, ShippingModeId, ModeName, RegionId, IFNULL(Freight, 0),
        IFNULL(AdjustedFreight, 0), ShipOrderNumber, IFNULL(Weight, 0), IFNULL(ShippingStatus, 0), ExpressCompanyAbb, ExpressCompanyName, PaymentTypeId, PaymentType,
        CurrencyCode, CurrencyName, IFNULL(PayCharge, 0), IFNULL(AdjustedPayCharge, 0), IFNULL(RefundStatus, 0), IFNULL(PaymentStatus, 0), IFNULL(OrderTotal, 0),
        IFNULL(OrderPoint, 0), IFNULL(OrderCostPrice, 0), IFNULL(OrderProfit, 0), IFNULL(OptionPrice, 0), IFNULL(Amount, 0), ActivityName, FeeFreeAmount,
        IFNULL(EightFree, 0), IFNULL(ProcedureFeeFree, 0), IFNULL(OrderOptionFree, 0), DiscountName, DiscountAmount, DiscountValue, DiscountValueType,
        PresentName, CouponName, CouponCode, CouponAmount, CouponValue, IFNULL(GroupBuyId, 0), NeedPrice, GroupBuyStatus, 0);
END
GO
CREATE PROCEDURE sp_ShoppingCart_AddLineItem(IN UserId INT, IN Quantity INT, IN SKU NVARCHAR(255), IN ItemType INT, IN Attributes LONGTEXT)
BEGIN
    DECLARE vLineItemId INT DEFAULT NULL;
    SELECT c.[LineItemId] INTO vLineItemId FROM [Lanvoza_ShoppingCarts] c
    WHERE c.[UserId] = UserId AND c.[SKU] = SKU AND c.[ItemType] = IFNULL(ItemType, 0) ORDER BY c.[LineItemId] LIMIT 1;
    IF vLineItemId IS NULL THEN
        INSERT INTO [Lanvoza_ShoppingCarts] ([UserId], [SKU], [ItemType], [Quantity], [Attributes])
        VALUES (UserId, SKU, IFNULL(ItemType, 0), IFNULL(Quantity, 1), Attributes);
        SET vLineItemId = LAST_INSERT_ID();
    ELSE
        UPDATE [Lanvoza_ShoppingCarts] c SET c.[Quantity] = c.[Quantity] + IFNULL(Quantity, 1), c.[Attributes] = IFNULL(Attributes, c.[Attributes])
        WHERE c.[LineItemId] = vLineItemId;
    END IF;
    SET @RETURN_VALUE = vLineItemId;
END
GO
CREATE PROCEDURE sp_cd_ShoppingCartProducts_Get(IN UserId INT, IN Skus LONGTEXT)
BEGIN
    DECLARE vRank INT DEFAULT NULL;
    SELECT up.[UserRank] INTO vRank FROM [Lanvoza_UserProfile] up WHERE up.[UserId] = UserId;
    SELECT s.[SKU] AS [SKU], p.[ThumbnailsUrl] AS [ThumbnailsUrl], p.[ProductId] AS [ProductId], p.[ProductName] AS [ProductName],
        IFNULL(p.[CostPrice], 0) AS [CostPrice], IFNULL(pp.[SalePrice], IFNULL(p.[SalePrice], 0)) AS [SalePrice], IFNULL(s.[Price], 0) AS [SKUPrice],
        s.[Stock] AS [Stock], p.[QuantityLimit] AS [QuantityLimit], p.[MinQuantity] AS [MinQuantity], p.[Weight] AS [Weight],
        IFNULL(s.[AttributeNames], '') AS [AttributeNames], IFNULL(s.[AttributeValues], '') AS [AttributeValues]
    FROM [Lanvoza_SKUs] s
    INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = s.[ProductId]
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = vRank
    WHERE FIND_IN_SET(s.[SKU], Skus) > 0 AND p.[Upselling] = 1;
END
GO
CREATE PROCEDURE sp_cd_ShoppingCartGifts_Get(IN GiftIdList LONGTEXT)
BEGIN
    SELECT g.[GiftId], g.[ThumbnailsUrl], g.[Name], g.[CostPrice], g.[SalePrice], g.[Stock], g.[Weight], g.[NeedPoint]
    FROM [Lanvoza_Gifts] g WHERE FIND_IN_SET(g.[GiftId], GiftIdList) > 0;
END
GO
CREATE PROCEDURE sp_cd_ProductSkus_GetBySkus(IN Skus LONGTEXT)
BEGIN
    SELECT s.[SKU], s.[ProductId], s.[Stock], IFNULL(s.[Price], 0) AS [SKUPrice], s.[AttributeNames], s.[AttributeValues],
        p.[ProductName], p.[ThumbnailsUrl], p.[SalePrice], p.[UpSelling], p.[MinQuantity], p.[QuantityLimit]
    FROM [Lanvoza_SKUs] s INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = s.[ProductId]
    WHERE FIND_IN_SET(s.[SKU], Skus) > 0;
END
GO
CREATE PROCEDURE sp_co_GetOrderInfo(IN OrderId NVARCHAR(255))
BEGIN
    SELECT o.* FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId;
    SELECT oo.* FROM [Lanvoza_OrderOptions] oo WHERE oo.[OrderId] = OrderId;
    SELECT og.* FROM [Lanvoza_OrderGifts] og WHERE og.[OrderId] = OrderId;
    SELECT oi.[OrderId], oi.[ItemId], oi.[ProductId], oi.[SKU], oi.[Quantity], oi.[ShipmentQuantity], oi.[CostPrice], oi.[Weight],
        oi.[ListPrice], oi.[AdjustedPrice], oi.[ItemListPrice], oi.[ItemAdjustedPrice], oi.[ItemDescription], oi.[ItemAttribute],
        oi.[ThumbnailsUrl], oi.[Remark], oi.[Deduct], s.[Stock] AS [Stock]
    FROM [Lanvoza_OrderItems] oi LEFT JOIN [Lanvoza_SKUs] s ON s.[SKU] = oi.[SKU]
    WHERE oi.[OrderId] = OrderId ORDER BY oi.[ItemId];
END
GO
CREATE PROCEDURE sp_co_Order_UserOption(IN OrderId NVARCHAR(255), IN ActionCode NVARCHAR(255), IN UserId NVARCHAR(64), IN Username NVARCHAR(255),
    IN ChangeDate DATETIME, IN RefundStatus INT, IN ShippingStatus INT, IN PaymentStatus INT, IN ActivityStatus INT, IN Remark LONGTEXT)
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId) THEN
        UPDATE [Lanvoza_Orders] o SET o.[RefundStatus] = RefundStatus, o.[ShippingStatus] = ShippingStatus, o.[PaymentStatus] = PaymentStatus,
            o.[ActivityStatus] = ActivityStatus
        WHERE o.[OrderId] = OrderId;
        INSERT INTO [Lanvoza_OrderActionHistorys] ([OrderId], [ActionCode], [ActionDate], [UserId], [Username], [Remark])
        VALUES (OrderId, ActionCode, IFNULL(ChangeDate, NOW()), CAST(UserId AS SIGNED), Username, Remark);
        CALL lzn_OrderStatusJournal(OrderId, ChangeDate);
    END IF;
END
GO
CREATE PROCEDURE sp_co_Order_Option(IN OrderId NVARCHAR(255), IN ActionCode NVARCHAR(255), IN UserId NVARCHAR(64), IN Username NVARCHAR(255),
    IN ChangeDate DATETIME, IN RefundStatus INT, IN ShippingStatus INT, IN PaymentStatus INT, IN ActivityStatus INT)
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId) THEN
        UPDATE [Lanvoza_Orders] o SET o.[RefundStatus] = RefundStatus, o.[ShippingStatus] = ShippingStatus, o.[PaymentStatus] = PaymentStatus,
            o.[ActivityStatus] = ActivityStatus
        WHERE o.[OrderId] = OrderId;
        INSERT INTO [Lanvoza_OrderActionHistorys] ([OrderId], [ActionCode], [ActionDate], [UserId], [Username])
        VALUES (OrderId, ActionCode, IFNULL(ChangeDate, NOW()), CAST(UserId AS SIGNED), Username);
        CALL lzn_OrderStatusJournal(OrderId, ChangeDate);
    END IF;
END
GO
CREATE PROCEDURE sp_cs_MemberOrders_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalUserOrders INT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT o.* FROM lzn_Rows r INNER JOIN [Lanvoza_Orders] o ON o.[OrderId] = r.[OrderId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) INTO TotalUserOrders FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cs_Orders_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT, OUT TotalOrders INT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT o.* FROM lzn_Rows r INNER JOIN [Lanvoza_Orders] o ON o.[OrderId] = r.[OrderId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) INTO TotalOrders FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_co_Order_UserBalancePay(IN OrderId NVARCHAR(255), IN UserId INT, IN Username NVARCHAR(255), IN ActionCode NVARCHAR(255),
    IN ChangeDate DATETIME, IN Expenses DECIMAL(18,2), IN Balance DECIMAL(18,2), OUT Status INT)
BEGIN
    DECLARE vHave DECIMAL(18,2) DEFAULT NULL;
    DECLARE vPay INT DEFAULT NULL;
    DECLARE vActivity INT DEFAULT NULL;
    SET Status = 99;
    SELECT o.[PaymentStatus], o.[ActivityStatus] INTO vPay, vActivity FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId FOR UPDATE;
    SELECT up.[Balance] INTO vHave FROM [Lanvoza_UserProfile] up WHERE up.[UserId] = UserId FOR UPDATE;
    IF vPay IS NULL THEN
        SET Status = 1;
    ELSEIF vPay <> 0 OR IFNULL(vActivity, 0) <> 0 THEN
        SET Status = 2;
    ELSEIF vHave IS NULL OR IFNULL(Expenses, 0) < 0 OR vHave < IFNULL(Expenses, 0) THEN
        SET Status = 3;
    ELSE
        UPDATE [Lanvoza_UserProfile] up SET up.[Balance] = up.[Balance] - IFNULL(Expenses, 0) WHERE up.[UserId] = UserId;
        INSERT INTO [Lanvoza_BalanceDetails] ([UserId], [TradeDate], [TradeType], [Income], [Expenses], [Balance], [Payer], [Remark])
        SELECT UserId, IFNULL(ChangeDate, NOW()), 6, 0, IFNULL(Expenses, 0), up.[Balance], UserId, OrderId
        FROM [Lanvoza_UserProfile] up WHERE up.[UserId] = UserId;
        UPDATE [Lanvoza_Orders] o SET o.[PaymentStatus] = 1, o.[PaymentGateway] = 'balance' WHERE o.[OrderId] = OrderId;
        INSERT INTO [Lanvoza_OrderActionHistorys] ([OrderId], [ActionCode], [ActionDate], [UserId], [Username])
        VALUES (OrderId, ActionCode, IFNULL(ChangeDate, NOW()), UserId, Username);
        CALL lzn_OrderStatusJournal(OrderId, ChangeDate);
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_co_Order_UserGatewayPay(IN OrderId NVARCHAR(255), IN UserId INT, IN Username NVARCHAR(255), IN ActionCode NVARCHAR(255),
    IN ChangeDate DATETIME, IN GatewayOrderId NVARCHAR(255), OUT Status INT)
BEGIN
    DECLARE vPay INT DEFAULT NULL;
    DECLARE vActivity INT DEFAULT NULL;
    SELECT o.[PaymentStatus], o.[ActivityStatus] INTO vPay, vActivity FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId FOR UPDATE;
    IF vPay IS NULL THEN
        SET Status = 1;
    ELSEIF vPay <> 0 OR IFNULL(vActivity, 0) <> 0 THEN
        SET Status = 2;
    ELSE
        UPDATE [Lanvoza_Orders] o SET o.[PaymentStatus] = 1, o.[GatewayOrderId] = GatewayOrderId WHERE o.[OrderId] = OrderId;
        INSERT INTO [Lanvoza_OrderActionHistorys] ([OrderId], [ActionCode], [ActionDate], [UserId], [Username])
        VALUES (OrderId, ActionCode, IFNULL(ChangeDate, NOW()), UserId, Username);
        CALL lzn_OrderStatusJournal(OrderId, ChangeDate);
        SET Status = 0;
    END IF;
END
GO
-- An order's goods off its SKUs' stock and its gifts off theirs (vSign -1), or back on (vSign 1: a closed unpaid order,
-- a whole refund).
CREATE PROCEDURE lzn_MoveOrderStock(IN vOrderId NVARCHAR(255), IN vSign INT)
BEGIN
    UPDATE [Lanvoza_SKUs] s
    INNER JOIN (SELECT oi.[SKU] AS lzSku, SUM(oi.[Quantity]) AS lzQty FROM [Lanvoza_OrderItems] oi WHERE oi.[OrderId] = vOrderId GROUP BY oi.[SKU]) q
        ON q.lzSku = s.[SKU]
    SET s.[Stock] = s.[Stock] + vSign * q.lzQty
    WHERE s.[Stock] IS NOT NULL;
    UPDATE [Lanvoza_Gifts] g
    INNER JOIN (SELECT og.[GiftId] AS lzGid, COUNT(*) AS lzQty FROM [Lanvoza_OrderGifts] og WHERE og.[OrderId] = vOrderId GROUP BY og.[GiftId]) q
        ON q.lzGid = g.[GiftId]
    SET g.[Stock] = g.[Stock] + vSign * q.lzQty
    WHERE g.[Stock] IS NOT NULL;
END
GO
-- What an older order's submission took back again: its products' and options' own (Lanvoza.SqlCommonDataProvider UpdateStock, as sp_Update_Stock takes
-- it) and its SKUs' and gifts' (lzn_MoveOrderStock).
CREATE PROCEDURE lzn_ReturnOrderStock(IN vOrderId NVARCHAR(255))
BEGIN
    UPDATE [Lanvoza_Products] p
    INNER JOIN (SELECT oi.[ProductId] AS lzPid, SUM(oi.[ShipmentQuantity]) AS lzQty FROM [Lanvoza_OrderItems] oi WHERE oi.[OrderId] = vOrderId GROUP BY oi.[ProductId]) q
        ON q.lzPid = p.[ProductId]
    SET p.[Stock] = p.[Stock] + q.lzQty;
    UPDATE [Lanvoza_OptionItems] o
    INNER JOIN (SELECT v.[CLLItemId] AS lzItem, SUM(oi.[ShipmentQuantity]) AS lzQty FROM [Lanvoza_OrderItemValues] v
        INNER JOIN [Lanvoza_OrderItems] oi ON oi.[ItemId] = v.[ItemId] WHERE oi.[OrderId] = vOrderId GROUP BY v.[CLLItemId]) q
        ON q.lzItem = o.[CLLItemId]
    SET o.[Stock] = o.[Stock] + q.lzQty;
    CALL lzn_MoveOrderStock(vOrderId, 1);
END
GO
-- An order the older checkout submitted (its submission writes the VerifyCode) had its stock taken then (lz_Orders_Update).
CREATE PROCEDURE sp_co_UpdatePayOrderStock(IN OrderId NVARCHAR(255))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId AND o.[VerifyCode] IS NOT NULL) THEN
        CALL lzn_MoveOrderStock(OrderId, -1);
        UPDATE [Lanvoza_Products] p
        INNER JOIN (SELECT DISTINCT oi.[ProductId] AS lzPid FROM [Lanvoza_OrderItems] oi WHERE oi.[OrderId] = OrderId) q ON q.lzPid = p.[ProductId]
        SET p.[Stock] = (SELECT SUM(s.[Stock]) FROM [Lanvoza_SKUs] s WHERE s.[ProductId] = p.[ProductId])
        WHERE EXISTS (SELECT 1 FROM [Lanvoza_SKUs] s WHERE s.[ProductId] = p.[ProductId] AND s.[Stock] IS NOT NULL);
    END IF;
END
GO
CREATE PROCEDURE sp_co_UpdateRefundOrderStock(IN OrderId NVARCHAR(255))
BEGIN
    DECLARE vWhole TINYINT(1) DEFAULT 1;
    IF EXISTS (SELECT 1 FROM [Lanvoza_RefundOrders] ro WHERE ro.[OrderId] = OrderId AND ro.[IsOrderRefund] = 0)
        AND EXISTS (SELECT 1 FROM [Lanvoza_RefundOrderItems] ri WHERE ri.[OrderId] = OrderId) THEN
        SET vWhole = 0;
    END IF;
    IF vWhole = 1 THEN
        CALL lzn_MoveOrderStock(OrderId, 1);
    ELSE
        UPDATE [Lanvoza_SKUs] s
        INNER JOIN (SELECT oi.[SKU] AS lzSku, SUM(ri.[Quantity]) AS lzQty FROM [Lanvoza_RefundOrderItems] ri
            INNER JOIN [Lanvoza_OrderItems] oi ON oi.[ItemId] = ri.[ItemId] WHERE ri.[OrderId] = OrderId GROUP BY oi.[SKU]) q
            ON q.lzSku = s.[SKU]
        SET s.[Stock] = s.[Stock] + q.lzQty
        WHERE s.[Stock] IS NOT NULL;
    END IF;
    UPDATE [Lanvoza_Products] p
    INNER JOIN (SELECT DISTINCT oi.[ProductId] AS lzPid FROM [Lanvoza_OrderItems] oi WHERE oi.[OrderId] = OrderId) q ON q.lzPid = p.[ProductId]
    SET p.[Stock] = (SELECT SUM(s.[Stock]) FROM [Lanvoza_SKUs] s WHERE s.[ProductId] = p.[ProductId])
    WHERE EXISTS (SELECT 1 FROM [Lanvoza_SKUs] s WHERE s.[ProductId] = p.[ProductId] AND s.[Stock] IS NOT NULL);
END
GO
CREATE PROCEDURE sp_Order_Delete(IN OrderId NVARCHAR(255), OUT Status INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId) THEN
        SET Status = 1;
    ELSE
        DELETE oiv FROM [Lanvoza_OrderItemValues] oiv INNER JOIN [Lanvoza_OrderItems] oi ON oi.[ItemId] = oiv.[ItemId] WHERE oi.[OrderId] = OrderId;
        DELETE oi FROM [Lanvoza_OrderItems] oi WHERE oi.[OrderId] = OrderId;
        DELETE og FROM [Lanvoza_OrderGifts] og WHERE og.[OrderId] = OrderId;
        DELETE oo FROM [Lanvoza_OrderOptions] oo WHERE oo.[OrderId] = OrderId;
        DELETE h FROM [Lanvoza_OrderActionHistorys] h WHERE h.[OrderId] = OrderId;
        DELETE lw FROM [Lanvoza_OrderLeaveWords] lw WHERE lw.[OrderId] = OrderId;
        DELETE rm FROM [Lanvoza_OrderRemark] rm WHERE rm.[OrderId] = OrderId;
        DELETE ri FROM [Lanvoza_RefundOrderItems] ri WHERE ri.[OrderId] = OrderId;
        DELETE ro FROM [Lanvoza_RefundOrders] ro WHERE ro.[OrderId] = OrderId;
        DELETE o FROM [Lanvoza_Orders] o WHERE o.[OrderId] = OrderId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_OrderLeaveWords_Get(IN PageSize INT, IN PageIndex INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT w.*, u.[UserName] AS [UserName] FROM lzn_Rows r INNER JOIN [Lanvoza_OrderLeaveWords] w ON w.[LeaveId] = r.[LeaveId]
    LEFT JOIN [vw_Users_FullUser] u ON u.[hi_UserId] = w.[UserId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_ca_Coupon_Create(IN Name NVARCHAR(255), IN EnabledTimes INT, IN ClosingTime DATETIME, IN Description LONGTEXT,
    IN Amount DECIMAL(18,2), IN DiscountValue DECIMAL(18,2), IN NeedPoint INT, OUT Status INT)
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_Coupons] c WHERE c.[Name] = Name) THEN
        SET Status = 1;
    ELSE
        INSERT INTO [Lanvoza_Coupons] ([Name], [EnabledTimes], [ClosingTime], [Description], [Amount], [DiscountValue], [NeedPoint])
        VALUES (Name, IFNULL(EnabledTimes, 1), ClosingTime, Description, Amount, IFNULL(DiscountValue, 0), IFNULL(NeedPoint, 0));
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_ca_Coupon_Update(IN CouponId NVARCHAR(32), IN Name NVARCHAR(255), IN EnabledTimes INT, IN ClosingTime DATETIME, IN Description LONGTEXT,
    IN Amount DECIMAL(18,2), IN DiscountValue DECIMAL(18,2), IN NeedPoint INT, OUT Status INT)
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_Coupons] c WHERE c.[Name] = Name AND c.[CouponId] <> CAST(CouponId AS SIGNED)) THEN
        SET Status = 1;
    ELSEIF NOT EXISTS (SELECT 1 FROM [Lanvoza_Coupons] c WHERE c.[CouponId] = CAST(CouponId AS SIGNED)) THEN
        SET Status = 99;
    ELSE
        UPDATE [Lanvoza_Coupons] c SET c.[Name] = Name, c.[EnabledTimes] = IFNULL(EnabledTimes, 1), c.[ClosingTime] = ClosingTime,
            c.[Description] = Description, c.[Amount] = Amount, c.[DiscountValue] = IFNULL(DiscountValue, 0), c.[NeedPoint] = IFNULL(NeedPoint, 0)
        WHERE c.[CouponId] = CAST(CouponId AS SIGNED);
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_ca_Coupon_Delete(IN CouponId INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Coupons] c WHERE c.[CouponId] = CouponId) THEN
        SELECT 1 AS [Status];
    ELSE
        DELETE ci FROM [Lanvoza_CouponItems] ci WHERE ci.[CouponId] = CouponId;
        DELETE c FROM [Lanvoza_Coupons] c WHERE c.[CouponId] = CouponId;
        SELECT 0 AS [Status];
    END IF;
END
GO
CREATE PROCEDURE sp_ca_Coupons_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT, OUT TotalCoupons INT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT c.*,
        (SELECT COUNT(*) FROM [Lanvoza_CouponItems] ci WHERE ci.[CouponId] = c.[CouponId]) AS [ClaimCodeCount],
        (SELECT COUNT(*) FROM [Lanvoza_ClaimedCoupons] cc INNER JOIN [Lanvoza_CouponItems] ci ON ci.[ClaimCode] = cc.[ClaimCode]
            WHERE ci.[CouponId] = c.[CouponId]) AS [UsedCount]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Coupons] c ON c.[CouponId] = r.[CouponId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) INTO TotalCoupons FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_ca_Promote_Get(IN ActivityId INT)
BEGIN
    DECLARE vType INT DEFAULT NULL;
    SELECT ps.[PromoteType] INTO vType FROM [Lanvoza_PromoteSales] ps WHERE ps.[ActivityId] = ActivityId;
    SELECT ps.* FROM [Lanvoza_PromoteSales] ps WHERE ps.[ActivityId] = ActivityId;
    IF vType = 1 THEN
        SELECT t.* FROM [Lanvoza_PromoteSales_Present] t WHERE t.[ActivityId] = ActivityId;
    ELSEIF vType = 2 THEN
        SELECT t.* FROM [Lanvoza_PromoteSales_Discount] t WHERE t.[ActivityId] = ActivityId;
    ELSEIF vType = 3 THEN
        SELECT t.* FROM [Lanvoza_PromoteSales_Fee] t WHERE t.[ActivityId] = ActivityId;
    ELSEIF vType = 4 THEN
        SELECT t.* FROM [Lanvoza_PromoteSales_Give] t WHERE t.[ActivityId] = ActivityId;
    ELSEIF vType = 5 THEN
        SELECT t.* FROM [Lanvoza_PromoteSales_QuantityDiscount] t WHERE t.[ActivityId] = ActivityId;
    END IF;
END
GO
CREATE PROCEDURE sp_ca_Promotes_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT, OUT TotalPromotes INT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT ps.* FROM lzn_Rows r INNER JOIN [Lanvoza_PromoteSales] ps ON ps.[ActivityId] = r.[ActivityId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) INTO TotalPromotes FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_ca_Promote_CreateUpdateDelete(IN Action INT, OUT Status INT, INOUT ActivityId INT, IN Name NVARCHAR(255), IN PromoteType INT,
    IN Description LONGTEXT, IN StartTime DATETIME, IN ClosingTime DATETIME)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales] ps WHERE ps.[Name] = Name) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_PromoteSales] ([Name], [PromoteType], [Description], [StartTime], [ClosingTime])
            VALUES (Name, PromoteType, Description, StartTime, ClosingTime);
            SET ActivityId = LAST_INSERT_ID();
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales] ps WHERE ps.[Name] = Name AND ps.[ActivityId] <> ActivityId) THEN
            SET Status = 1;
        ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales] ps WHERE ps.[ActivityId] = ActivityId) THEN
            UPDATE [Lanvoza_PromoteSales] ps SET ps.[Name] = Name, ps.[PromoteType] = PromoteType, ps.[Description] = Description,
                ps.[StartTime] = StartTime, ps.[ClosingTime] = ClosingTime
            WHERE ps.[ActivityId] = ActivityId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_PromoteSales] ps WHERE ps.[ActivityId] = ActivityId) THEN
            DELETE ps FROM [Lanvoza_PromoteSales] ps WHERE ps.[ActivityId] = ActivityId;
            SET Status = 0;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_ca_Gift_CreateUpdateDelete(IN Action INT, OUT Status INT, INOUT GiftId INT, IN Name NVARCHAR(255), IN ShortDescription LONGTEXT,
    IN Unit NVARCHAR(255), IN LongDescription LONGTEXT, IN Stock INT, IN Title NVARCHAR(255), IN Meta_Description LONGTEXT, IN Meta_Keywords LONGTEXT,
    IN ThumbnailsUrl NVARCHAR(255), IN InFocusImageUrl NVARCHAR(255), IN CostPrice DECIMAL(18,2), IN MarketPrice DECIMAL(18,2), IN Enabled TINYINT(1),
    IN SalePrice DECIMAL(18,2), IN Weight INT, IN NeedPoint INT)
BEGIN
    SET Status = 99;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Gifts] g WHERE g.[Name] = Name) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_Gifts] ([Name], [ShortDescription], [Unit], [LongDescription], [Stock], [Title], [Meta_Description], [Meta_Keywords],
                [ThumbnailsUrl], [InFocusImageUrl], [CostPrice], [MarketPrice], [Enabled], [SalePrice], [Weight], [NeedPoint], [Deleted])
            VALUES (Name, ShortDescription, Unit, LongDescription, Stock, Title, Meta_Description, Meta_Keywords,
                ThumbnailsUrl, InFocusImageUrl, CostPrice, MarketPrice, IFNULL(Enabled, 0), SalePrice, IFNULL(Weight, 0), IFNULL(NeedPoint, 0), 0);
            SET GiftId = LAST_INSERT_ID();
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Gifts] g WHERE g.[Name] = Name AND g.[GiftId] <> GiftId) THEN
            SET Status = 1;
        ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Gifts] g WHERE g.[GiftId] = GiftId) THEN
            UPDATE [Lanvoza_Gifts] g SET g.[Name] = Name, g.[ShortDescription] = ShortDescription, g.[Unit] = Unit, g.[LongDescription] = LongDescription,
                g.[Stock] = Stock, g.[Title] = Title, g.[Meta_Description] = Meta_Description, g.[Meta_Keywords] = Meta_Keywords,
                g.[ThumbnailsUrl] = ThumbnailsUrl, g.[InFocusImageUrl] = InFocusImageUrl, g.[CostPrice] = CostPrice, g.[MarketPrice] = MarketPrice,
                g.[Enabled] = IFNULL(Enabled, 0), g.[SalePrice] = SalePrice, g.[Weight] = IFNULL(Weight, 0), g.[NeedPoint] = IFNULL(NeedPoint, 0)
            WHERE g.[GiftId] = GiftId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Gifts] g WHERE g.[GiftId] = GiftId) THEN
            DELETE pg FROM [Lanvoza_PromoteSales_Gifts] pg WHERE pg.[GiftId] = GiftId;
            DELETE g FROM [Lanvoza_Gifts] g WHERE g.[GiftId] = GiftId;
            SET Status = 0;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_ca_Gifts_Search(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT g.* FROM lzn_Rows r INNER JOIN [Lanvoza_Gifts] g ON g.[GiftId] = r.[GiftId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_ca_PromoteGifts_Get(IN PageIndex INT, IN PageSize INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT pg.[ActivityId], pg.[GiftPrice], g.* FROM lzn_Rows r
    INNER JOIN [Lanvoza_PromoteSales_Gifts] pg ON pg.[ActivityId] = r.[ActivityId] AND pg.[GiftId] = r.[GiftId]
    INNER JOIN [Lanvoza_Gifts] g ON g.[GiftId] = r.[GiftId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_ca_PromoteProducts_Get(IN PageIndex INT, IN PageSize INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT pp.[ActivityId], pp.[Type], p.[ProductId], p.[ProductName], p.[SKU], p.[SalePrice], p.[MarketPrice], p.[Stock], p.[ThumbnailsUrl], p.[Upselling]
    FROM lzn_Rows r
    INNER JOIN [Lanvoza_PromoteSales_Products] pp ON pp.[ActivityId] = r.[ActivityId] AND pp.[ProductId] = r.[ProductId]
    INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_ca_GroupBuys_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT v.* FROM lzn_Rows r INNER JOIN [vw_Lanvoza_GroupBuy] v ON v.[GroupBuyId] = r.[GroupBuyId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_ca_GroupBuy_Sequence(IN GroupBuyId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT DEFAULT NULL;
    DECLARE vOther INT DEFAULT NULL;
    DECLARE vOtherSeq INT DEFAULT NULL;
    SELECT g.[DisplaySequence] INTO vSeq FROM [Lanvoza_GroupBuy] g WHERE g.[GroupBuyId] = GroupBuyId;
    IF vSeq IS NOT NULL THEN
        IF Sort = 1 THEN
            SELECT g.[GroupBuyId], g.[DisplaySequence] INTO vOther, vOtherSeq FROM [Lanvoza_GroupBuy] g
            WHERE g.[DisplaySequence] > vSeq ORDER BY g.[DisplaySequence] ASC LIMIT 1;
        ELSE
            SELECT g.[GroupBuyId], g.[DisplaySequence] INTO vOther, vOtherSeq FROM [Lanvoza_GroupBuy] g
            WHERE g.[DisplaySequence] < vSeq ORDER BY g.[DisplaySequence] DESC LIMIT 1;
        END IF;
        IF vOther IS NOT NULL THEN
            UPDATE [Lanvoza_GroupBuy] g SET g.[DisplaySequence] = vOtherSeq WHERE g.[GroupBuyId] = GroupBuyId;
            UPDATE [Lanvoza_GroupBuy] g SET g.[DisplaySequence] = vSeq WHERE g.[GroupBuyId] = vOther;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_ca_CountDowns_Search(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT v.* FROM lzn_Rows r INNER JOIN [vw_Lanvoza_CountDown] v ON v.[CountDownId] = r.[CountDownId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_CountDown_SwapDisplaySequence(IN CountDownId INT, IN ReplaceCountDownId INT)
BEGIN
    DECLARE vSeq INT DEFAULT NULL;
    DECLARE vOtherSeq INT DEFAULT NULL;
    SELECT c.[DisplaySequence] INTO vSeq FROM [Lanvoza_CountDown] c WHERE c.[CountDownId] = CountDownId;
    SELECT c.[DisplaySequence] INTO vOtherSeq FROM [Lanvoza_CountDown] c WHERE c.[CountDownId] = ReplaceCountDownId;
    IF vSeq IS NOT NULL AND vOtherSeq IS NOT NULL THEN
        UPDATE [Lanvoza_CountDown] c SET c.[DisplaySequence] = vOtherSeq WHERE c.[CountDownId] = CountDownId;
        UPDATE [Lanvoza_CountDown] c SET c.[DisplaySequence] = vSeq WHERE c.[CountDownId] = ReplaceCountDownId;
    END IF;
END
GO
CREATE PROCEDURE sp_cc_Category_Create(OUT CategoryId INT, IN Name NVARCHAR(255), IN DisplaySequence INT, IN TypeId INT, IN IconUrl NVARCHAR(255),
    IN IndexChar NVARCHAR(255), IN Meta_Description LONGTEXT, IN Title NVARCHAR(255), IN Meta_Keywords LONGTEXT, IN Description LONGTEXT,
    IN Notes1 LONGTEXT, IN Notes2 LONGTEXT, IN Notes3 LONGTEXT, IN Notes4 LONGTEXT, IN Notes5 LONGTEXT, IN ParentCategoryId INT,
    IN DisplayRecommend TINYINT(1), IN DisplayLatest TINYINT(1), IN DisplayHotsale TINYINT(1), IN DisplaySpecial TINYINT(1), IN RewriteName NVARCHAR(255))
BEGIN
    DECLARE vParentPath NVARCHAR(255) DEFAULT NULL;
    DECLARE vParentDepth INT DEFAULT 0;
    DECLARE vId INT;
    IF IFNULL(ParentCategoryId, 0) > 0 THEN
        SELECT c.[Path], c.[Depth] INTO vParentPath, vParentDepth FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = ParentCategoryId;
    END IF;
    INSERT INTO [Lanvoza_Categories] ([Name], [DisplaySequence], [TypeId], [IconUrl], [IndexChar], [Meta_Description], [Title], [Meta_Keywords],
        [Description], [Notes1], [Notes2], [Notes3], [Notes4], [Notes5], [ParentCategoryId], [Depth], [DisplayRecommend], [DisplayLatest],
        [DisplayHotsale], [DisplaySpecial], [RewriteName])
    VALUES (Name, IFNULL(DisplaySequence, 0), TypeId, IconUrl, IndexChar, Meta_Description, Title, Meta_Keywords,
        Description, Notes1, Notes2, Notes3, Notes4, Notes5, IF(vParentPath IS NULL, 0, ParentCategoryId), IFNULL(vParentDepth, 0) + 1,
        IFNULL(DisplayRecommend, 0), IFNULL(DisplayLatest, 0), IFNULL(DisplayHotsale, 0), IFNULL(DisplaySpecial, 0), RewriteName);
    SET vId = LAST_INSERT_ID();
    UPDATE [Lanvoza_Categories] c SET c.[Path] = IF(vParentPath IS NULL, CAST(vId AS CHAR), CONCAT(vParentPath, '|', vId))
    WHERE c.[CategoryId] = vId;
    SET CategoryId = vId;
END
GO
CREATE PROCEDURE sp_cc_Category_Delete(OUT Status INT, IN CategoryId INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId) THEN
        SET Status = 99;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Categories] c WHERE c.[ParentCategoryId] = CategoryId) THEN
        SET Status = 2;
    ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[CategoryId] = CategoryId) THEN
        SET Status = 3;
    ELSE
        DELETE e FROM [Lanvoza_ProductExtendCategories] e WHERE e.[CategoryId] = CategoryId;
        DELETE rp FROM [Lanvoza_CategoryRankPrice] rp WHERE rp.[CategoryId] = CategoryId;
        DELETE c FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId;
        SET Status = 0;
    END IF;
END
GO
CREATE PROCEDURE sp_cc_Category_Update(IN CategoryId INT, IN Name NVARCHAR(255), IN TypeId INT, IN IconUrl NVARCHAR(255), IN IndexChar NVARCHAR(255),
    IN Title NVARCHAR(255), IN Meta_Description LONGTEXT, IN Meta_Keywords LONGTEXT, IN Description LONGTEXT,
    IN Notes1 LONGTEXT, IN Notes2 LONGTEXT, IN Notes3 LONGTEXT, IN Notes4 LONGTEXT, IN Notes5 LONGTEXT,
    IN DisplayRecommend TINYINT(1), IN DisplayLatest TINYINT(1), IN DisplayHotsale TINYINT(1), IN DisplaySpecial TINYINT(1), IN RewriteName NVARCHAR(255))
BEGIN
    UPDATE [Lanvoza_Categories] c SET c.[Name] = Name, c.[TypeId] = TypeId, c.[IconUrl] = IconUrl, c.[IndexChar] = IndexChar, c.[Title] = Title,
        c.[Meta_Description] = Meta_Description, c.[Meta_Keywords] = Meta_Keywords, c.[Description] = Description,
        c.[Notes1] = Notes1, c.[Notes2] = Notes2, c.[Notes3] = Notes3, c.[Notes4] = Notes4, c.[Notes5] = Notes5,
        c.[DisplayRecommend] = IFNULL(DisplayRecommend, 0), c.[DisplayLatest] = IFNULL(DisplayLatest, 0), c.[DisplayHotsale] = IFNULL(DisplayHotsale, 0),
        c.[DisplaySpecial] = IFNULL(DisplaySpecial, 0), c.[RewriteName] = RewriteName
    WHERE c.[CategoryId] = CategoryId;
END
GO
CREATE PROCEDURE sp_cc_DisplaceCategory(IN fromCategoryId INT, IN toCategory INT)
BEGIN
    UPDATE [Lanvoza_Products] p SET p.[CategoryId] = toCategory WHERE p.[CategoryId] = fromCategoryId;
END
GO
CREATE PROCEDURE sp_cc_Category_SwapDisplaySequence(IN CategoryId INT, IN ZIndex INT)
BEGIN
    DECLARE vSeq INT DEFAULT NULL;
    DECLARE vParent INT DEFAULT NULL;
    DECLARE vOther INT DEFAULT NULL;
    DECLARE vOtherSeq INT DEFAULT NULL;
    SELECT IFNULL(c.[DisplaySequence], 0), IFNULL(c.[ParentCategoryId], 0) INTO vSeq, vParent FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId;
    IF vSeq IS NOT NULL THEN
        IF ZIndex = 0 THEN
            SELECT c.[CategoryId], IFNULL(c.[DisplaySequence], 0) INTO vOther, vOtherSeq FROM [Lanvoza_Categories] c
            WHERE IFNULL(c.[ParentCategoryId], 0) = vParent AND c.[CategoryId] <> CategoryId
                AND (IFNULL(c.[DisplaySequence], 0) > vSeq OR (IFNULL(c.[DisplaySequence], 0) = vSeq AND c.[CategoryId] > CategoryId))
            ORDER BY IFNULL(c.[DisplaySequence], 0) ASC, c.[CategoryId] ASC LIMIT 1;
        ELSE
            SELECT c.[CategoryId], IFNULL(c.[DisplaySequence], 0) INTO vOther, vOtherSeq FROM [Lanvoza_Categories] c
            WHERE IFNULL(c.[ParentCategoryId], 0) = vParent AND c.[CategoryId] <> CategoryId
                AND (IFNULL(c.[DisplaySequence], 0) < vSeq OR (IFNULL(c.[DisplaySequence], 0) = vSeq AND c.[CategoryId] < CategoryId))
            ORDER BY IFNULL(c.[DisplaySequence], 0) DESC, c.[CategoryId] DESC LIMIT 1;
        END IF;
        IF vOther IS NOT NULL THEN
            IF vOtherSeq = vSeq THEN
                SET vOtherSeq = IF(ZIndex = 0, vSeq + 1, vSeq - 1);
            END IF;
            UPDATE [Lanvoza_Categories] c SET c.[DisplaySequence] = vOtherSeq WHERE c.[CategoryId] = CategoryId;
            UPDATE [Lanvoza_Categories] c SET c.[DisplaySequence] = vSeq WHERE c.[CategoryId] = vOther;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_cc_ProductExpandCategory_Add(IN ProductId INT, IN CategoryId INT)
BEGIN
    INSERT INTO [Lanvoza_ProductExtendCategories] ([ProductId], [CategoryId])
    SELECT ProductId, CategoryId FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM [Lanvoza_ProductExtendCategories] e WHERE e.[ProductId] = ProductId AND e.[CategoryId] = CategoryId)
        AND NOT EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId AND p.[CategoryId] = CategoryId)
        AND EXISTS (SELECT 1 FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId);
END
GO
CREATE PROCEDURE sp_cc_BrandCategory_CreateUpdateDelete(IN Action INT, OUT Status INT, OUT BrandIdOutPut INT, IN BrandId INT, IN BrandName NVARCHAR(255),
    IN Logo NVARCHAR(255), IN CompanyUrl NVARCHAR(255), IN Description LONGTEXT, IN DisplaySequence INT)
BEGIN
    SET Status = 99;
    SET BrandIdOutPut = NULL;
    IF Action = 0 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_BrandCategories] b WHERE b.[BrandName] = BrandName) THEN
            SET Status = 1;
        ELSE
            INSERT INTO [Lanvoza_BrandCategories] ([BrandName], [Logo], [CompanyUrl], [Description], [DisplaySequence])
            VALUES (BrandName, Logo, CompanyUrl, Description, IFNULL(DisplaySequence, 0));
            SET BrandIdOutPut = LAST_INSERT_ID();
            SET Status = 0;
        END IF;
    ELSEIF Action = 1 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_BrandCategories] b WHERE b.[BrandName] = BrandName AND b.[BrandId] <> BrandId) THEN
            SET Status = 1;
        ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_BrandCategories] b WHERE b.[BrandId] = BrandId) THEN
            UPDATE [Lanvoza_BrandCategories] b SET b.[BrandName] = BrandName, b.[Logo] = Logo, b.[CompanyUrl] = CompanyUrl,
                b.[Description] = Description, b.[DisplaySequence] = IFNULL(DisplaySequence, b.[DisplaySequence])
            WHERE b.[BrandId] = BrandId;
            SET BrandIdOutPut = BrandId;
            SET Status = 0;
        END IF;
    ELSEIF Action = 2 THEN
        IF EXISTS (SELECT 1 FROM [Lanvoza_Products] p WHERE p.[BrandId] = BrandId) THEN
            SET Status = 3;
        ELSEIF EXISTS (SELECT 1 FROM [Lanvoza_BrandCategories] b WHERE b.[BrandId] = BrandId) THEN
            DELETE tb FROM [Lanvoza_ProductTypeBrands] tb WHERE tb.[BrandId] = BrandId;
            DELETE b FROM [Lanvoza_BrandCategories] b WHERE b.[BrandId] = BrandId;
            SET BrandIdOutPut = BrandId;
            SET Status = 0;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_cc_BrandCategorie_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1))
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    SELECT b.* FROM [Lanvoza_BrandCategories] b ORDER BY b.[DisplaySequence], b.[BrandId] LIMIT vStart, vSize;
    SELECT COUNT(*) AS [TotalRecords] FROM [Lanvoza_BrandCategories];
END
GO
CREATE PROCEDURE sp_cc_BrandCategorie_Sequence(IN BrandId INT, IN Sort INT)
BEGIN
    DECLARE vSeq INT DEFAULT NULL;
    DECLARE vOther INT DEFAULT NULL;
    DECLARE vOtherSeq INT DEFAULT NULL;
    SELECT IFNULL(b.[DisplaySequence], 0) INTO vSeq FROM [Lanvoza_BrandCategories] b WHERE b.[BrandId] = BrandId;
    IF vSeq IS NOT NULL THEN
        IF Sort = 1 THEN
            SELECT b.[BrandId], IFNULL(b.[DisplaySequence], 0) INTO vOther, vOtherSeq FROM [Lanvoza_BrandCategories] b
            WHERE b.[BrandId] <> BrandId AND (IFNULL(b.[DisplaySequence], 0) > vSeq OR (IFNULL(b.[DisplaySequence], 0) = vSeq AND b.[BrandId] > BrandId))
            ORDER BY IFNULL(b.[DisplaySequence], 0) ASC, b.[BrandId] ASC LIMIT 1;
        ELSE
            SELECT b.[BrandId], IFNULL(b.[DisplaySequence], 0) INTO vOther, vOtherSeq FROM [Lanvoza_BrandCategories] b
            WHERE b.[BrandId] <> BrandId AND (IFNULL(b.[DisplaySequence], 0) < vSeq OR (IFNULL(b.[DisplaySequence], 0) = vSeq AND b.[BrandId] < BrandId))
            ORDER BY IFNULL(b.[DisplaySequence], 0) DESC, b.[BrandId] DESC LIMIT 1;
        END IF;
        IF vOther IS NOT NULL THEN
            IF vOtherSeq = vSeq THEN
                SET vOtherSeq = IF(Sort = 1, vSeq + 1, vSeq - 1);
            END IF;
            UPDATE [Lanvoza_BrandCategories] b SET b.[DisplaySequence] = vOtherSeq WHERE b.[BrandId] = BrandId;
            UPDATE [Lanvoza_BrandCategories] b SET b.[DisplaySequence] = vSeq WHERE b.[BrandId] = vOther;
        END IF;
    END IF;
END
GO
CREATE PROCEDURE sp_cc_ProductPrices_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN RankId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[CostPrice], p.[MarketPrice], p.[SalePrice], p.[Stock], p.[CategoryId],
        RankId AS [RankId], pp.[SalePrice] AS [RankSalePrice], IFNULL(pp.[SalePrice], p.[SalePrice]) AS [RankPrice]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = RankId
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_ProductPricesForAgent_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN AgentRankId INT, IN RankId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[CostPrice], p.[MarketPrice], p.[SalePrice], p.[Stock], p.[CategoryId],
        RankId AS [RankId], pp.[SalePrice] AS [RankSalePrice], IFNULL(pp.[SalePrice], p.[SalePrice]) AS [RankPrice],
        AgentRankId AS [AgentRankId], IFNULL(ap.[SalePrice], p.[SalePrice]) AS [AgentPrice]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    LEFT JOIN [Lanvoza_ProductMemberPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = RankId
    LEFT JOIN [Lanvoza_ProductPrices] ap ON ap.[ProductId] = p.[ProductId] AND ap.[RankId] = AgentRankId
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_ProductPrices_Set(IN RankId INT, IN ProductId INT, IN SalePrice DECIMAL(18,2))
BEGIN
    IF EXISTS (SELECT 1 FROM [Lanvoza_ProductPrices] pp WHERE pp.[ProductId] = ProductId AND pp.[RankId] = RankId) THEN
        UPDATE [Lanvoza_ProductPrices] pp SET pp.[SalePrice] = SalePrice WHERE pp.[ProductId] = ProductId AND pp.[RankId] = RankId;
    ELSE
        INSERT INTO [Lanvoza_ProductPrices] ([ProductId], [RankId], [SalePrice]) VALUES (ProductId, RankId, SalePrice);
    END IF;
END
GO
CREATE PROCEDURE sp_cc_CategoryProductPriceGlobalSet_Get(IN PageSize INT, IN PageIndex INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT l.*, c.[Name] AS [CategoryName], u.[UserName] AS [UserName]
    FROM lzn_Rows r INNER JOIN [Lanvoza_PriceChangeLogs] l ON l.[RecordId] = r.[RecordId]
    LEFT JOIN [Lanvoza_Categories] c ON c.[CategoryId] = l.[CategoryId]
    LEFT JOIN [vw_Users_FullUser] u ON u.[hi_UserId] = l.[UserId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_ProductPrices_ReSet(IN CategoryId NVARCHAR(32), IN BitNumber INT)
BEGIN
    DECLARE vCat INT DEFAULT CAST(CategoryId AS SIGNED);
    DECLARE vPath NVARCHAR(255) DEFAULT NULL;
    SELECT c.[Path] INTO vPath FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = vCat;
    DROP TEMPORARY TABLE IF EXISTS lzn_ReSetPrices;
    CREATE TEMPORARY TABLE lzn_ReSetPrices (ProductId INT NOT NULL, RankId INT NOT NULL, SalePrice DECIMAL(18,2), PRIMARY KEY (ProductId, RankId));
    INSERT IGNORE INTO lzn_ReSetPrices (ProductId, RankId, SalePrice)
    SELECT p.[ProductId], rp.[RankId],
        ROUND(CASE rp.[PriceOperations]
            WHEN '+' THEN lzb.Base + rp.[PriceValue]
            WHEN '-' THEN lzb.Base - rp.[PriceValue]
            WHEN '*' THEN lzb.Base * rp.[PriceValue]
            WHEN '/' THEN IF(IFNULL(rp.[PriceValue], 0) = 0, 0, lzb.Base / rp.[PriceValue])
            ELSE lzb.Base END, IFNULL(BitNumber, 2))
    FROM [Lanvoza_Products] p
    INNER JOIN (SELECT p2.[ProductId] AS lzPid, rp2.[RankId] AS lzRank,
            CASE rp2.[PriceType] WHEN 'CostPrice' THEN p2.[CostPrice] WHEN 'MarketPrice' THEN p2.[MarketPrice] ELSE p2.[SalePrice] END AS Base
        FROM [Lanvoza_Products] p2 INNER JOIN [Lanvoza_CategoryRankPrice] rp2 ON rp2.[CategoryId] = vCat) lzb ON lzb.lzPid = p.[ProductId]
    INNER JOIN [Lanvoza_CategoryRankPrice] rp ON rp.[CategoryId] = vCat AND rp.[RankId] = lzb.lzRank
    WHERE p.[CategoryId] = vCat OR (vPath IS NOT NULL AND p.[CategoryId] IN (SELECT c.[CategoryId] FROM [Lanvoza_Categories] c WHERE c.[Path] LIKE CONCAT(vPath, '|%')));
    DELETE pp FROM [Lanvoza_ProductPrices] pp INNER JOIN lzn_ReSetPrices t ON t.ProductId = pp.[ProductId] AND t.RankId = pp.[RankId];
    INSERT INTO [Lanvoza_ProductPrices] ([ProductId], [RankId], [SalePrice]) SELECT t.ProductId, t.RankId, t.SalePrice FROM lzn_ReSetPrices t;
    SELECT COUNT(*) AS [Count] FROM lzn_ReSetPrices t WHERE t.SalePrice < 0;
END
GO
CREATE PROCEDURE sp_cc_Product_Create(IN CategoryId INT, IN TypeId INT, IN BrandId INT, IN SKU NVARCHAR(255), IN SupplierId INT, IN ProductName NVARCHAR(255),
    IN ShortDescription LONGTEXT, IN Unit NVARCHAR(255), IN Weight INT, IN Description LONGTEXT, IN Title NVARCHAR(255), IN Meta_Description LONGTEXT,
    IN Meta_Keywords LONGTEXT, IN ThumbnailsUrl NVARCHAR(255), IN InFocusImageUrl NVARCHAR(255), IN Recommended TINYINT(1), IN Latest TINYINT(1),
    IN Hotsale TINYINT(1), IN SpecialOffer TINYINT(1), IN CostPrice DECIMAL(18,2), IN MarketPrice DECIMAL(18,2), IN Upselling TINYINT(1),
    IN SalePrice DECIMAL(18,2), IN Stock INT, IN QuantityLimit INT, IN MinQuantity INT, IN AddedDate DATETIME, IN VistiCounts DECIMAL(18,2),
    IN DisplaySequence DECIMAL(18,2), OUT ProductId INT)
BEGIN
    INSERT INTO [Lanvoza_Products] ([CategoryId], [TypeId], [BrandId], [SKU], [SupplierId], [ProductName], [ShortDescription], [Unit], [Weight],
        [Description], [Title], [Meta_Description], [Meta_Keywords], [ThumbnailsUrl], [InFocusImageUrl], [Recommended], [Latest], [Hotsale],
        [SpecialOffer], [CostPrice], [MarketPrice], [Upselling], [SalePrice], [Stock], [QuantityLimit], [MinQuantity], [AddedDate], [VistiCounts],
        [DisplaySequence], [Deleted])
    VALUES (CategoryId, TypeId, BrandId, SKU, SupplierId, ProductName, ShortDescription, Unit, IFNULL(Weight, 0),
        Description, Title, Meta_Description, Meta_Keywords, ThumbnailsUrl, InFocusImageUrl, IFNULL(Recommended, 0), IFNULL(Latest, 0), IFNULL(Hotsale, 0),
        IFNULL(SpecialOffer, 0), CostPrice, MarketPrice, IFNULL(Upselling, 0), IFNULL(SalePrice, 0), Stock, QuantityLimit, MinQuantity,
        IFNULL(AddedDate, NOW()), IFNULL(VistiCounts, 0), IFNULL(DisplaySequence, 0), 0);
    SET ProductId = LAST_INSERT_ID();
END
GO
CREATE PROCEDURE sp_cc_Product_Update(IN CategoryId INT, IN TypeId INT, IN BrandId INT, IN SKU NVARCHAR(255), IN SupplierId INT, IN ProductName NVARCHAR(255),
    IN ShortDescription LONGTEXT, IN Unit NVARCHAR(255), IN Weight INT, IN Description LONGTEXT, IN Title NVARCHAR(255), IN Meta_Description LONGTEXT,
    IN Meta_Keywords LONGTEXT, IN ThumbnailsUrl NVARCHAR(255), IN InFocusImageUrl NVARCHAR(255), IN Recommended TINYINT(1), IN Latest TINYINT(1),
    IN Hotsale TINYINT(1), IN SpecialOffer TINYINT(1), IN CostPrice DECIMAL(18,2), IN MarketPrice DECIMAL(18,2), IN Upselling TINYINT(1),
    IN SalePrice DECIMAL(18,2), IN Stock INT, IN QuantityLimit INT, IN MinQuantity INT, IN AddedDate DATETIME, IN VistiCounts DECIMAL(18,2),
    IN DisplaySequence DECIMAL(18,2), IN ProductId INT)
BEGIN
    UPDATE [Lanvoza_SKUs] s SET s.[SKU] = SKU
    WHERE s.[ProductId] = ProductId AND IFNULL(s.[AttributeNames], '') = '' AND IFNULL(s.[AttributeValues], '') = '' AND s.[SKU] <> SKU
        AND NOT EXISTS (SELECT 1 FROM (SELECT s2.[SKU] AS lzSku FROM [Lanvoza_SKUs] s2) lzs WHERE lzs.lzSku = SKU);
    UPDATE [Lanvoza_Products] p SET p.[CategoryId] = CategoryId, p.[TypeId] = TypeId, p.[BrandId] = BrandId, p.[SKU] = SKU, p.[SupplierId] = SupplierId,
        p.[ProductName] = ProductName, p.[ShortDescription] = ShortDescription, p.[Unit] = Unit, p.[Weight] = IFNULL(Weight, 0),
        p.[Description] = Description, p.[Title] = Title, p.[Meta_Description] = Meta_Description, p.[Meta_Keywords] = Meta_Keywords,
        p.[ThumbnailsUrl] = ThumbnailsUrl, p.[InFocusImageUrl] = InFocusImageUrl, p.[Recommended] = IFNULL(Recommended, 0), p.[Latest] = IFNULL(Latest, 0),
        p.[Hotsale] = IFNULL(Hotsale, 0), p.[SpecialOffer] = IFNULL(SpecialOffer, 0), p.[CostPrice] = CostPrice, p.[MarketPrice] = MarketPrice,
        p.[Upselling] = IFNULL(Upselling, 0), p.[SalePrice] = IFNULL(SalePrice, 0), p.[Stock] = Stock, p.[QuantityLimit] = QuantityLimit,
        p.[MinQuantity] = MinQuantity, p.[AddedDate] = IFNULL(AddedDate, p.[AddedDate]), p.[VistiCounts] = IFNULL(VistiCounts, p.[VistiCounts]),
        p.[DisplaySequence] = IFNULL(DisplaySequence, p.[DisplaySequence])
    WHERE p.[ProductId] = ProductId;
END
GO
CREATE PROCEDURE sp_Products_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN CategoryId INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    SET @CategoryId = CategoryId;
    SET @Path = (SELECT c.[Path] FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = CategoryId);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[AddedDate], p.[SalePrice], p.[MarketPrice], p.[CostPrice], p.[Stock], p.[Recommended], p.[Latest],
        p.[Hotsale], p.[SpecialOffer], p.[VistiCounts], p.[ThumbnailsUrl], p.[CategoryId], p.[Upselling], p.[DisplaySequence]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_Products_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT p.*, c.[Name] AS [CategoryName], b.[BrandName] AS [BrandName]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    LEFT JOIN [Lanvoza_Categories] c ON c.[CategoryId] = p.[CategoryId]
    LEFT JOIN [Lanvoza_BrandCategories] b ON b.[BrandId] = p.[BrandId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_ProductSKUs_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT r.[SKU], r.[ProductId], r.[Stock], r.[Price], IFNULL(r.[Price], 0) AS [SKUPrice], r.[AttributeNames], r.[AttributeValues],
        p.[ProductName], p.[ThumbnailsUrl], p.[CostPrice], p.[MarketPrice], p.[SalePrice], IFNULL(r.[Price], 0) + IFNULL(p.[SalePrice], 0) AS [RealPrice],
        p.[Upselling], p.[Weight]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cd_SKUProducts_Get(IN UserId INT, IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    DECLARE vRank INT DEFAULT NULL;
    SELECT up.[UserRank] INTO vRank FROM [Lanvoza_UserProfile] up WHERE up.[UserId] = UserId;
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT r.[SKU], r.[ProductId], r.[Stock], IFNULL(r.[Price], 0) AS [SKUPrice], r.[AttributeNames], r.[AttributeValues],
        p.[ProductName], p.[ThumbnailsUrl], p.[CostPrice], p.[MarketPrice], IFNULL(pp.[SalePrice], p.[SalePrice]) AS [SalePrice],
        IFNULL(pp.[SalePrice], p.[SalePrice]) + IFNULL(r.[Price], 0) AS [RealPrice], p.[Weight], p.[MinQuantity], p.[QuantityLimit]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = vRank
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_ProductVistied_Get(IN UserRank INT, IN ProductIds LONGTEXT)
BEGIN
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[MarketPrice], p.[SalePrice], p.[Stock],
        IFNULL(pp.[SalePrice], p.[SalePrice]) AS [RankPrice]
    FROM [Lanvoza_Products] p
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = UserRank
    WHERE FIND_IN_SET(p.[ProductId], ProductIds) > 0 AND p.[Upselling] = 1
    ORDER BY FIND_IN_SET(p.[ProductId], ProductIds);
END
GO
CREATE PROCEDURE sp_cc_GroupBuyProducts_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN sqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(sqlPopulate);
    SELECT v.* FROM lzn_Rows r INNER JOIN [vw_Lanvoza_GroupBuy] v ON v.[GroupBuyId] = r.[GroupBuyId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_Supplier_CreateUpdateDelete(IN Action INT, IN SupplierId INT, IN Name NVARCHAR(255), IN TelPhone NVARCHAR(255),
    IN CellPhone NVARCHAR(255), IN Address LONGTEXT, IN Remark LONGTEXT, IN Contact NVARCHAR(255))
BEGIN
    IF Action = 0 THEN
        INSERT INTO [Lanvoza_Suppliers] ([Name], [TelPhone], [CellPhone], [Address], [Remark], [Contact])
        SELECT Name, TelPhone, CellPhone, Address, Remark, Contact FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM [Lanvoza_Suppliers] s WHERE s.[Name] = Name);
    ELSEIF Action = 1 THEN
        UPDATE [Lanvoza_Suppliers] s SET s.[Name] = Name, s.[TelPhone] = TelPhone, s.[CellPhone] = CellPhone, s.[Address] = Address,
            s.[Remark] = Remark, s.[Contact] = Contact
        WHERE s.[SupplierId] = SupplierId
            AND NOT EXISTS (SELECT 1 FROM (SELECT s2.[SupplierId] AS lzId, s2.[Name] AS lzName FROM [Lanvoza_Suppliers] s2) lzs
                WHERE lzs.lzName = Name AND lzs.lzId <> SupplierId);
    ELSEIF Action = 2 THEN
        UPDATE [Lanvoza_Products] p SET p.[SupplierId] = NULL WHERE p.[SupplierId] = SupplierId;
        DELETE s FROM [Lanvoza_Suppliers] s WHERE s.[SupplierId] = SupplierId;
    END IF;
END
GO
CREATE PROCEDURE sp_cc_Suppliers_Get(IN PageIndex INT, IN PageSize INT, OUT Total INT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    SELECT s.* FROM [Lanvoza_Suppliers] s ORDER BY s.[SupplierId] DESC LIMIT vStart, vSize;
    SELECT COUNT(*) INTO Total FROM [Lanvoza_Suppliers];
END
GO
CREATE PROCEDURE sp_cc_NoProductCheck_Get()
BEGIN
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[SalePrice], p.[Stock], p.[AddedDate], p.[Upselling], p.[ThumbnailsUrl]
    FROM [Lanvoza_Products] p
    WHERE IFNULL(p.[CategoryId], 0) = 0 OR NOT EXISTS (SELECT 1 FROM [Lanvoza_Categories] c WHERE c.[CategoryId] = p.[CategoryId])
    ORDER BY p.[ProductId] DESC;
END
GO
CREATE PROCEDURE sp_cc_ProductBrowseDetails_Get(IN ProductId INT, IN RankId INT)
BEGIN
    DECLARE vCategory INT DEFAULT NULL;
    DECLARE vType INT DEFAULT NULL;
    SELECT p.[CategoryId], p.[TypeId] INTO vCategory, vType FROM [Lanvoza_Products] p WHERE p.[ProductId] = ProductId;
    SELECT p.*, c.[Name] AS [Name], b.[BrandName] AS [BrandName], s.[Name] AS [SupplierName],
        IFNULL(pp.[SalePrice], IFNULL(p.[SalePrice], 0)) AS [RankPrice]
    FROM [Lanvoza_Products] p
    LEFT JOIN [Lanvoza_Categories] c ON c.[CategoryId] = p.[CategoryId]
    LEFT JOIN [Lanvoza_BrandCategories] b ON b.[BrandId] = p.[BrandId]
    LEFT JOIN [Lanvoza_Suppliers] s ON s.[SupplierId] = p.[SupplierId]
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = RankId
    WHERE p.[ProductId] = ProductId;
    SELECT a.[ProductAccessoriesSKU], p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[SalePrice], p.[MarketPrice],
        IFNULL(pp.[SalePrice], p.[SalePrice]) AS [RankPrice]
    FROM [Lanvoza_ProductAccessories] a INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = a.[ProductAccessoriesId]
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = RankId
    WHERE a.[ProductId] = ProductId AND p.[Upselling] = 1;
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[SalePrice], p.[MarketPrice], IFNULL(pp.[SalePrice], p.[SalePrice]) AS [RankPrice]
    FROM [Lanvoza_RelatedProducts] rp INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = rp.[RelatedProductId]
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = RankId
    WHERE rp.[ProductId] = ProductId AND p.[Upselling] = 1;
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ThumbnailsUrl], p.[SalePrice], p.[MarketPrice], IFNULL(pp.[SalePrice], p.[SalePrice]) AS [RankPrice]
    FROM [Lanvoza_Products] p
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = RankId
    WHERE p.[CategoryId] = vCategory AND p.[ProductId] <> ProductId AND p.[Upselling] = 1
    ORDER BY p.[DisplaySequence] DESC, p.[ProductId] DESC LIMIT 10;
    SELECT s.* FROM [Lanvoza_SKUs] s
    WHERE s.[ProductId] = ProductId AND IFNULL(s.[AttributeNames], '') <> '' AND IFNULL(s.[AttributeValues], '') <> '';
    SELECT a.[AttributeId], a.[AttributeName], pa.[ValueStr]
    FROM [Lanvoza_ProductAttributes] pa INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId]
    WHERE pa.[ProductId] = ProductId ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT a.[AttributeName] AS [Attributename] FROM [Lanvoza_Attributes] a
    WHERE a.[TypeId] = vType AND a.[UsageMode] = 3 ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT i.* FROM [Lanvoza_ProductImages] i WHERE i.[ProductId] = ProductId ORDER BY i.[ProductImageId];
END
GO
CREATE PROCEDURE sp_cc_ProductBrowseList_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN UserRank INT, IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT p.[ProductId], p.[ProductName], p.[SKU], p.[ShortDescription], p.[ThumbnailsUrl], p.[InFocusImageUrl], p.[MarketPrice], p.[SalePrice],
        p.[Stock], p.[VistiCounts], p.[AddedDate], p.[DisplaySequence], p.[Recommended], p.[Latest], p.[Hotsale], p.[SpecialOffer], p.[Unit],
        IFNULL(pp.[SalePrice], p.[SalePrice]) AS [RankPrice]
    FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId]
    LEFT JOIN [Lanvoza_ProductPrices] pp ON pp.[ProductId] = p.[ProductId] AND pp.[RankId] = UserRank
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_Products_GetByQuery(IN SqlPopulate LONGTEXT)
BEGIN
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT p.* FROM lzn_Rows r INNER JOIN [Lanvoza_Products] p ON p.[ProductId] = r.[ProductId] ORDER BY r.lzn_Index;
END
GO
CREATE PROCEDURE sp_Product_GetExportList(IN SqlPopulate LONGTEXT)
BEGIN
    CALL lzn_PopulateRows(SqlPopulate);
    DROP TEMPORARY TABLE IF EXISTS lzn_ExportIds;
    CREATE TEMPORARY TABLE lzn_ExportIds (ProductId INT NOT NULL PRIMARY KEY);
    INSERT IGNORE INTO lzn_ExportIds (ProductId) SELECT r.[ProductId] FROM lzn_Rows r;
    PREPARE lzn_export FROM @lzn_query;
    EXECUTE lzn_export;
    DEALLOCATE PREPARE lzn_export;
    SELECT s.* FROM [Lanvoza_SKUs] s INNER JOIN lzn_ExportIds e ON e.ProductId = s.[ProductId] ORDER BY s.[ProductId], s.[SKU];
    SELECT pa.[ProductId], pa.[AttributeId], a.[AttributeName], pa.[ValueStr]
    FROM [Lanvoza_ProductAttributes] pa INNER JOIN lzn_ExportIds e ON e.ProductId = pa.[ProductId]
    LEFT JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.[AttributeId];
    SELECT i.[ProductId], i.[ImageUrl] FROM [Lanvoza_ProductImages] i INNER JOIN lzn_ExportIds e ON e.ProductId = i.[ProductId];
END
GO
CREATE PROCEDURE sp_cc_ProductTypes_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    SELECT t.[TypeId], t.[TypeName], t.[Remark],
        (SELECT GROUP_CONCAT(b.[BrandName] ORDER BY b.[DisplaySequence] SEPARATOR ',') FROM [Lanvoza_ProductTypeBrands] tb
            INNER JOIN [Lanvoza_BrandCategories] b ON b.[BrandId] = tb.[BrandId] WHERE tb.[ProductTypeId] = t.[TypeId]) AS [BrandNames]
    FROM lzn_Rows r INNER JOIN [Lanvoza_ProductTypes] t ON t.[TypeId] = r.[TypeId]
    WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize ORDER BY r.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_Attributes_Get(IN PageIndex INT, IN PageSize INT, IN IsCount TINYINT(1), IN SqlPopulate LONGTEXT)
BEGIN
    DECLARE vSize BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
    DECLARE vStart BIGINT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * IF(IFNULL(PageSize, 0) > 0, PageSize, 0);
    CALL lzn_PopulateRows(SqlPopulate);
    DROP TEMPORARY TABLE IF EXISTS lzn_PageAttributes;
    CREATE TEMPORARY TABLE lzn_PageAttributes (lzn_Index INT NOT NULL PRIMARY KEY, AttributeId INT NOT NULL);
    INSERT INTO lzn_PageAttributes (lzn_Index, AttributeId)
    SELECT r.lzn_Index, r.[AttributeId] FROM lzn_Rows r WHERE r.lzn_Index > vStart AND r.lzn_Index <= vStart + vSize;
    SELECT v.[AttributeId], v.[ValueStr], v.[ListItemId] FROM [Lanvoza_AttributeValues] v INNER JOIN lzn_PageAttributes pa ON pa.AttributeId = v.[AttributeId]
    ORDER BY v.[AttributeId], v.[ListItemId];
    SELECT a.[AttributeId], a.[AttributeName], IFNULL(a.[DisplaySequence], 0) AS [DisplaySequence], a.[TypeId], IFNULL(a.[UsageMode], 0) AS [UsageMode],
        t.[TypeName]
    FROM lzn_PageAttributes pa INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = pa.AttributeId
    LEFT JOIN [Lanvoza_ProductTypes] t ON t.[TypeId] = a.[TypeId]
    ORDER BY pa.lzn_Index;
    SELECT COUNT(*) AS [TotalRecords] FROM lzn_Rows;
END
GO
CREATE PROCEDURE sp_cc_SpecFields_GetAllByType(IN TypeId INT)
BEGIN
    SELECT a.[AttributeId], a.[AttributeName], IFNULL(a.[DisplaySequence], 0) AS [DisplaySequence], a.[TypeId], IFNULL(a.[UsageMode], 0) AS [UsageMode]
    FROM [Lanvoza_Attributes] a WHERE a.[TypeId] = TypeId AND a.[UsageMode] IN (2, 3) ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT v.[AttributeId], v.[ValueStr], v.[ListItemId] FROM [Lanvoza_AttributeValues] v INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = v.[AttributeId]
    WHERE a.[TypeId] = TypeId AND a.[UsageMode] IN (2, 3) ORDER BY v.[AttributeId], v.[ListItemId];
END
GO
CREATE PROCEDURE sp_cc_Attributes_GetAllByType(IN TypeId INT)
BEGIN
    SELECT a.[AttributeId], a.[AttributeName], IFNULL(a.[DisplaySequence], 0) AS [DisplaySequence], a.[TypeId], IFNULL(a.[UsageMode], 0) AS [UsageMode]
    FROM [Lanvoza_Attributes] a WHERE a.[TypeId] = TypeId AND IFNULL(a.[UsageMode], 0) NOT IN (2, 3) ORDER BY a.[DisplaySequence], a.[AttributeId];
    SELECT v.[AttributeId], v.[ValueStr], v.[ListItemId] FROM [Lanvoza_AttributeValues] v INNER JOIN [Lanvoza_Attributes] a ON a.[AttributeId] = v.[AttributeId]
    WHERE a.[TypeId] = TypeId AND IFNULL(a.[UsageMode], 0) NOT IN (2, 3) ORDER BY v.[AttributeId], v.[ListItemId];
END
GO
CREATE PROCEDURE sp_cc_Attribute_SwapDisplaySequence(IN AttributeId INT, IN ReplaceAttributeId INT)
BEGIN
    DECLARE vSeq INT DEFAULT NULL;
    DECLARE vOtherSeq INT DEFAULT NULL;
    SELECT IFNULL(a.[DisplaySequence], 0) INTO vSeq FROM [Lanvoza_Attributes] a WHERE a.[AttributeId] = AttributeId;
    SELECT IFNULL(a.[DisplaySequence], 0) INTO vOtherSeq FROM [Lanvoza_Attributes] a WHERE a.[AttributeId] = ReplaceAttributeId;
    IF vSeq IS NOT NULL AND vOtherSeq IS NOT NULL THEN
        IF vSeq = vOtherSeq THEN
            SET vOtherSeq = vSeq + 1;
        END IF;
        UPDATE [Lanvoza_Attributes] a SET a.[DisplaySequence] = vOtherSeq WHERE a.[AttributeId] = AttributeId;
        UPDATE [Lanvoza_Attributes] a SET a.[DisplaySequence] = vSeq WHERE a.[AttributeId] = ReplaceAttributeId;
    END IF;
END
GO
CREATE TABLE [Lanvoza_AgentThemes] (
    [UserId] INT NOT NULL,
    [ThemeName] NVARCHAR(128) NOT NULL,
    PRIMARY KEY ([UserId], [ThemeName])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
CREATE TABLE [Lanvoza_OpenIdSettings] (
    [OpenIdType] NVARCHAR(128) NOT NULL,
    [Name] NVARCHAR(256) NOT NULL,
    [Description] LONGTEXT,
    [Settings] LONGTEXT,
    PRIMARY KEY ([OpenIdType])
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
GO
