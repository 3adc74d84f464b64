/*
 * Defines the site's own exception type, which carries a kind (ExceptionType), the details of the
 * request it happened in and how often it occurred, plus subclasses that each fix the kind and
 * give a default message. Log copies the request details from the current HttpContext, stamps both
 * dates and passes the exception to the core service data provider to write to the exception log.
 * GetExceptions and DeleteExceptions page through and remove entries of that log through the same
 * provider. CreateUserException also keeps the CreateUserStatus that says why creating or updating
 * a user failed.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// An error of the site itself, with the kind of error in ExceptionType.
    /// </summary>
    [Serializable]
    public class HiException : ApplicationException
    {
        private ExceptionType exceptionType;
        private int exceptionID;
        private string loggedException;
        private string userAgent;
        private string ipAddress;
        private string httpReferrer;
        private string httpVerb;
        private string httpPathAndQuery;
        /// <summary>
        /// Both dates start at the moment the exception object is built; Log sets them again to the
        /// time of logging.
        /// </summary>
        private DateTime dateCreated = DateTime.Now;
        private DateTime dateLastOccurred = DateTime.Now;
        /// <summary>
        /// Starts at 0; within this class only its setter changes it.
        /// </summary>
        private int frequency;

        /// <summary>
        /// Without a type argument, exceptionType keeps its default of 0, so ExceptionType is
        /// UnknownError and Category is 0.
        /// </summary>
        public HiException()
        {
        }

        public HiException(string message)
            : base(message)
        {
        }

        public HiException(ExceptionType type, string message)
            : base(message)
        {
            this.exceptionType = type;
        }

        public HiException(ExceptionType type, string message, Exception inner)
            : base(message, inner)
        {
            this.exceptionType = type;
        }

        public ExceptionType ExceptionType
        {
            get { return this.exceptionType; }
        }

        /// <summary>
        /// The kind of error as the exception log (Lanvoza_Exceptions.Category) keeps it.
        /// </summary>
        public int Category
        {
            // The enum's number, e.g. an AccessDeniedException gives 2 and a CreateUserException
            // gives 4.
            get { return (int)this.exceptionType; }
        }

        public int ExceptionID
        {
            get { return this.exceptionID; }
            set { this.exceptionID = value; }
        }

        /// <summary>
        /// The logged text of the exception (read back from the exception log).
        /// </summary>
        public string LoggedException
        {
            get { return this.loggedException; }
            set { this.loggedException = value; }
        }

        public string UserAgent
        {
            get { return this.userAgent; }
            set { this.userAgent = value; }
        }

        public string IPAddress
        {
            get { return this.ipAddress; }
            set { this.ipAddress = value; }
        }

        public string HttpReferrer
        {
            get { return this.httpReferrer; }
            set { this.httpReferrer = value; }
        }

        public string HttpVerb
        {
            get { return this.httpVerb; }
            set { this.httpVerb = value; }
        }

        public string HttpPathAndQuery
        {
            get { return this.httpPathAndQuery; }
            set { this.httpPathAndQuery = value; }
        }

        public DateTime DateCreated
        {
            get { return this.dateCreated; }
            set { this.dateCreated = value; }
        }

        public DateTime DateLastOccurred
        {
            get { return this.dateLastOccurred; }
            set { this.dateLastOccurred = value; }
        }

        public int Frequency
        {
            get { return this.frequency; }
            set { this.frequency = value; }
        }

        /// <summary>
        /// A page of the exception log (Lanvoza_Exceptions).
        /// </summary>
        public static RecordSet<int, HiException> GetExceptions(Pagination pagination)
        {
            return CoreServiceDataProvider.Instance().GetExceptions(pagination);
        }

        public static void DeleteExceptions(System.Collections.Generic.IList<int> deleteList)
        {
            CoreServiceDataProvider.Instance().DeleteExceptions(deleteList);
        }

        /// <summary>
        /// Writes the exception to the exception log with the request it happened in.
        /// </summary>
        public void Log()
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            // Outside a request there is no HttpContext; the request fields then keep their
            // current values, which are null unless a setter filled them.
            if (context != null)
            {
                this.userAgent = context.Request.UserAgent;
                this.ipAddress = context.Request.UserHostAddress;
                // UrlReferrer is null when the request has no Referer header, so it is checked
                // before ToString is called.
                this.httpReferrer = (context.Request.UrlReferrer == null) ? null : context.Request.UrlReferrer.ToString();
                this.httpVerb = context.Request.HttpMethod;
                // Only the path and query are kept, not the scheme or host.
                this.httpPathAndQuery = context.Request.Url.PathAndQuery;
            }
            // Logging counts as the first and the latest occurrence, so both dates get the current
            // local time.
            this.dateCreated = DateTime.Now;
            this.dateLastOccurred = DateTime.Now;
            CoreServiceDataProvider provider = CoreServiceDataProvider.Instance();
            // Instance can give null, and then Log returns without writing anything and without
            // throwing.
            if (provider != null)
            {
                provider.LogException(this);
            }
        }
    }

    /// <summary>
    /// The requested object (order, product, ...) does not exist.
    /// </summary>
    [Serializable]
    public class ResourceNotFoundException : HiException
    {
        public ResourceNotFoundException()
            : base(ExceptionType.ResourceNotFound, "The resource was not found.")
        {
        }

        public ResourceNotFoundException(string message)
            : base(ExceptionType.ResourceNotFound, message)
        {
        }
    }

    /// <summary>
    /// The current user lacks the privilege the page or action requires.
    /// </summary>
    [Serializable]
    public class AccessDeniedException : HiException
    {
        public AccessDeniedException()
            : base(ExceptionType.AccessDenied, "Access denied.")
        {
        }

        public AccessDeniedException(string message)
            : base(ExceptionType.AccessDenied, message)
        {
        }
    }

    /// <summary>
    /// The site does not let users sign in now (SiteSettings.AllowLogin is off).
    /// </summary>
    [Serializable]
    public class UserLoginDisabledException : HiException
    {
        public UserLoginDisabledException()
            : base(ExceptionType.UserLoginDisabled, "Signing in is disabled.")
        {
        }
    }

    /// <summary>
    /// A posted file could not be saved as an image.
    /// </summary>
    [Serializable]
    public class UploadImageException : HiException
    {
        public UploadImageException()
            : base(ExceptionType.UploadImage, "The posted file is no acceptable image.")
        {
        }

        public UploadImageException(string message)
            : base(ExceptionType.UploadImage, message)
        {
        }
    }

    /// <summary>
    /// An error with no more particular cause.
    /// </summary>
    [Serializable]
    public class UnknownErrorException : HiException
    {
        public UnknownErrorException()
            : base(ExceptionType.UnknownError, "An unknown error occurred.")
        {
        }
    }

    /// <summary>
    /// Creating or updating a user failed; CreateUserStatus tells why.
    /// </summary>
    [Serializable]
    public class CreateUserException : HiException
    {
        private CreateUserStatus status;

        /// <summary>
        /// The message is the name of the status. A value with two names, such as 6 (DuplicateEmail
        /// and DuplicateEmailAddress), may come out under either name, because Enum.ToString does
        /// not say which one it picks.
        /// </summary>
        public CreateUserException(CreateUserStatus status)
            : base(ExceptionType.CreateUser, status.ToString())
        {
            this.status = status;
        }

        /// <summary>
        /// Use this overload to give a readable message while keeping the status for code that
        /// checks it.
        /// </summary>
        public CreateUserException(CreateUserStatus status, string message)
            : base(ExceptionType.CreateUser, message)
        {
            this.status = status;
        }

        public CreateUserException(CreateUserStatus status, string message, Exception inner)
            : base(ExceptionType.CreateUser, message, inner)
        {
            this.status = status;
        }

        /// <summary>
        /// Named after its type, so in code inside this class the name CreateUserStatus refers to
        /// this property, not to the enum.
        /// </summary>
        public CreateUserStatus CreateUserStatus
        {
            get { return this.status; }
        }
    }
}
