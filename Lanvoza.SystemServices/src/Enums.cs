namespace Lanvoza.SystemServices
{
    /// <summary>
    /// The state of a user account, kept as a smallint in the user profile; All (9999, the value the
    /// pages pass for "any state") is only a query filter.
    /// </summary>
    public enum UserAccountStatus
    {
        All = 9999,
        WaitForReview = 1,
        Normal = 2,
        Approved = Normal,
        Banned = 3,
        Disapproved = 4
    }

    /// <summary>
    /// The outcome of creating, updating or deleting a user; the user procedures return it as an int.
    /// Both versions' names are kept; names that mean the same outcome share one value.
    /// </summary>
    public enum CreateUserStatus
    {
        UnknownFailure = 0,
        Success = 1,
        Created = 1,
        Updated = 2,
        Deleted = 3,
        DeleteSuccess = 3,
        ProfileUpdated = 4,
        DuplicateUsername = 5,
        DuplicateUserName = 5,
        DuplicateEmail = 6,
        DuplicateEmailAddress = 6,
        InvalidPassword = 7,
        InvalidEmail = 8,
        DisallowedUsername = 9,
        InvalidUserName = 10,
        InvalidQuestionAnswer = 11,
        ProviderError = 12,
        UnexpectedError = 13
    }

    /// <summary>
    /// The outcome of a sign-in attempt.
    /// </summary>
    public enum LoginUserStatus
    {
        Unknown = 0,
        None = 0,
        Success = 1,
        InvalidCredentials = 2,
        InvalidCredential = 2,
        AccountPending = 3,
        IsPendingApproval = 3,
        NotApproved = 3,
        AccountUnapproved = 3,
        AccountDisapproved = 4,
        IsDisapproved = 4,
        AccountBanned = 5,
        IsBanned = 5,
        Banned = 5,
        Disabled = 6,
        AccountDeleted = 7,
        UnknownError = 8,
        UnknowError = 8,
        Error = 8
    }

    /// <summary>
    /// How a forgotten password is recovered. The back office's choices (EmailLink, EmailPassword, QuestionAndAnswer) are
    /// what the recovery page reads as EmailUID, EmailNewPwd and Queation; the back office's names come first, so that
    /// its list keeps them as its values.
    /// </summary>
    public enum PasswordRecovery
    {
        EmailLink = 0,
        EmailUID = 0,
        EmailPassword = 1,
        EmailNewPwd = 1,
        Queation = 4,
        QuestionAndAnswer = 4
    }

    /// <summary>
    /// Where uploaded files are kept.
    /// </summary>
    public enum UploadSaveType
    {
        Local = 0,
        HttpServer = 0,
        DataBase = 1,
        FTP = 2,
        FtpServer = 2
    }

    /// <summary>
    /// The kind of watermark printed on uploaded product images.
    /// </summary>
    public enum WarterPrintType
    {
        NotPrint = 0,
        Text = 1,
        Picture = 2,
        TextImage = 3,
        FreeImage = 4
    }

    /// <summary>
    /// Where a watermark is placed on an image: Upper, Middle and Lower centred across, the other
    /// names at that row and column.
    /// </summary>
    public enum WarterPrintPosition
    {
        Upper = 0,
        Middle = 1,
        Lower = 2,
        Upper_Left = 3,
        Upper_Center = 4,
        Upper_Right = 5,
        Middle_Left = 6,
        Middle_Center = 7,
        Middle_Right = 8,
        Lower_Left = 9,
        Lower_Center = 10,
        Lower_Right = 11
    }

    public enum ExceptionType
    {
        UnknownError = 0,
        SiteSettingSerializationError = 1,
        AccessDenied = 2,
        ResourceNotFound = 3,
        CreateUser = 4,
        SqlServerError = 5,
        UserLoginDisabled = 6,
        UploadImage = 7
    }

    /// <summary>
    /// Why a visitor is shown the error page (its ErrorId query value).
    /// </summary>
    public enum HiErrorCode
    {
        AccessDeniedError = 1,
        CreateUserError = 2,
        DataProviderError = 3,
        EmailTemplateNotFound = 4,
        EmailUnableToSend = 5,
        ImageInvalid = 6,
        InvalidXml = 7,
        RequiredControlsError = 8,
        ResourceNotFound = 9,
        SiteUrlDataProviderError = 10,
        SkinNotFound = 11,
        SkinNotSet = 12,
        UnRegisteredSite = 13,
        UserAccountInvalid = 14,
        UserLoginDisabled = 15
    }

    /// <summary>
    /// The gender a user gives in the profile (kept as an int).
    /// </summary>
    public enum Gender
    {
        NotSet = 0,
        Male = 1,
        Female = 2
    }
}
