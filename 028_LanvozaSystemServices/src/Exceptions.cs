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
    /// Creating or updating a user failed; CreateUserStatus tells why.
    /// </summary>
    [Serializable]
    public class CreateUserException : HiException
    {
        private CreateUserStatus status;

        public CreateUserException(CreateUserStatus status)
            : base(ExceptionType.CreateUser, status.ToString())
        {
            this.status = status;
        }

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

        public CreateUserStatus CreateUserStatus
        {
            get { return this.status; }
        }
    }
}
